// Stand-in for Unity's Screen: a size and dpi the host can set.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static float dpi = 96f;
	}
}
