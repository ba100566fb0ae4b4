// Stand-in for Unity's scene manager: scenes are the names the host gives Engine.Boot, by build index.
// A load takes effect at the end of the frame; the host sets up the scene's objects on sceneLoaded.
using System;

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public int buildIndex;
		public string name;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() {
			return new Scene { buildIndex = Engine._activeScene, name = Engine._scenes[Engine._activeScene] };
		}

		public static void LoadScene(int sceneBuildIndex) {
			Engine._sceneToLoad = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName) {
			int index = Array.IndexOf(Engine._scenes, sceneName);
			if (index < 0) Debug.Log("Scene '" + sceneName + "' couldn't be loaded because it is not in the scene list");
			else LoadScene(index);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) {
			Engine._async = new AsyncOperation { _scene = Array.IndexOf(Engine._scenes, sceneName) };
			return Engine._async;
		}

		internal static void RaiseLoaded(Scene scene) {
			if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
		}
	}
}
