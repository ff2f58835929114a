// Stand-in for Unity's Input: plain values the host sets (pointer, buttons, keys, typed text, acceleration).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		public static Vector3 mousePosition;
		public static Vector2 mouseScrollDelta;
		public static bool mousePresent = true;
		public static Vector3 acceleration;
		public static string inputString = "";
		public static bool multiTouchEnabled = true;
		public static readonly bool[] mouseButtons = new bool[3];
		static readonly bool[] mouseButtonsBefore = new bool[3];
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly List<Touch> touches = new List<Touch>();
		// The engine calls this after each frame: this frame's state becomes the previous one, so Down and Up last one frame.
		internal static void EndFrame()
		{
			mouseButtons.CopyTo(mouseButtonsBefore, 0);
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
			inputString = "";
		}

		public static bool GetMouseButton(int b) { return mouseButtons[b]; }
		public static bool GetMouseButtonDown(int b) { return mouseButtons[b] && !mouseButtonsBefore[b]; }
		public static bool GetMouseButtonUp(int b) { return !mouseButtons[b] && mouseButtonsBefore[b]; }
		public static bool GetKey(KeyCode k) { return keys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !keysBefore.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return !keys.Contains(k) && keysBefore.Contains(k); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetButton(string name) { return GetAxis(name) != 0; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }
		public static bool anyKey { get { return keys.Count > 0 || mouseButtons[0] || mouseButtons[1] || mouseButtons[2]; } }
		public static bool anyKeyDown { get { return GetMouseButtonDown(0) || GetMouseButtonDown(1) || GetMouseButtonDown(2) || !keysBefore.IsSupersetOf(keys); } }

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			mouseScrollDelta = Vector2.zero;
			acceleration = Vector3.zero;
			inputString = "";
			for (int i = 0; i < 3; i++) mouseButtons[i] = mouseButtonsBefore[i] = false;
			keys.Clear();
			keysBefore.Clear();
			axes.Clear();
			touches.Clear();
		}
	}
}
