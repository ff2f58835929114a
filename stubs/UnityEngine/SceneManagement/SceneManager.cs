// Stand-in for Unity's SceneManager: a load happens at the end of the frame; scenes have no content of their own.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static Scene active = new Scene("Main", 0);
		static string pending;
		static int nextHandle = 1;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { pending = sceneName; }

		internal static void ProcessPendingLoad()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			Engine.UnloadScene();
			active = new Scene(name, nextHandle++);
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			pending = null;
			active = new Scene("Main", 0);
			sceneLoaded = null;
		}
	}
}
