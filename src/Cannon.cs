using UnityEngine;

public class Cannon : MonoBehaviour {

	public delegate void OnCanonTutorialCompleteDelegate();
	public static event OnCanonTutorialCompleteDelegate OnCanonTutorialCompleteListener;

	/// <summary>
	/// Dragging turns the cannon about z to point at the finger.
	/// </summary>
	void OnMouseDrag(){
		Vector3 direction = Camera.main.ScreenToWorldPoint (Input.mousePosition) - transform.position;
		float angle = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3 (0f, 0f, angle);

		if (Globals.TUTORIAL_IN_PROGRESS && OnCanonTutorialCompleteListener != null) {
			OnCanonTutorialCompleteListener ();
		}
	}
}
