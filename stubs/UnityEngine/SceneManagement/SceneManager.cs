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
		public static event UnityAction<Scene> sceneUnloaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName) { pending = sceneName; }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { pending = sceneName; }
		public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex.ToString(); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			pending = sceneName;
			var op = new AsyncOperation();
			loadOp = op;
			return op;
		}

		static AsyncOperation loadOp;

		internal static void ProcessPendingLoad()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			Scene old = active;
			Engine.UnloadScene();
			sceneUnloaded?.Invoke(old);
			active = new Scene(name, nextHandle++);
			Time.LevelLoaded();
			if (loadOp != null) { loadOp.isDone = true; loadOp = null; }
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			pending = null;
			loadOp = null;
			active = new Scene("Main", 0);
			sceneLoaded = null;
			sceneUnloaded = null;
		}
	}
}
