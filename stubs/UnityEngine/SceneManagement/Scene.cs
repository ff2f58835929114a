// Stand-in for Unity's Scene: a name and a handle.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		readonly string sceneName;
		readonly int handle;

		internal Scene(string name, int handle) { sceneName = name; this.handle = handle; }

		public string name { get { return sceneName; } }

		public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
		public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
		public override bool Equals(object o) { return o is Scene s && s == this; }
		public override int GetHashCode() { return handle; }
	}
}
