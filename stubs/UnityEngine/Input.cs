// Stand-in for Unity's Input: plain values the host sets (pointer, buttons, typed text, acceleration).
namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector2 mouseScrollDelta;
		public static bool mousePresent = true;
		public static Vector3 acceleration;
		public static string inputString = "";
		public static readonly bool[] mouseButtons = new bool[3];
		static readonly bool[] mouseButtonsBefore = new bool[3];

		// The engine calls this after each frame: this frame's state becomes the previous one, so Down lasts one frame.
		internal static void EndFrame()
		{
			mouseButtons.CopyTo(mouseButtonsBefore, 0);
			inputString = "";
		}

		public static bool GetMouseButton(int b) { return mouseButtons[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseButtons[b] && !mouseButtonsBefore[b]; }

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			mouseScrollDelta = Vector2.zero;
			acceleration = Vector3.zero;
			inputString = "";
			for (int i = 0; i < mouseButtons.Length; i++) mouseButtons[i] = mouseButtonsBefore[i] = false;
		}
	}
}
