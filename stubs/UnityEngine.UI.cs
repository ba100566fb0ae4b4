// Stand-in for Unity's UI package: the widgets that src/ reads and sets, holding their values.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}

	public class Slider : Behaviour {
		public float value;
		public bool interactable = true;
	}
}
