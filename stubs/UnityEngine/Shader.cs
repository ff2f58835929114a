// Stand-in for Unity's Shader: a name, and the global values materials would read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static int globalMaximumLOD = int.MaxValue;
		/// <summary>
		/// Unity exposes no such dictionaries; this stub keeps the global values in them.
		/// </summary>
		public static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();
		public static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

		public static void SetGlobalColor(string name, Color c) { globalColors[name] = c; }
		public static void SetGlobalFloat(string name, float f) { globalFloats[name] = f; }
		public static Color GetGlobalColor(string name) { return globalColors.TryGetValue(name, out Color c) ? c : new Color(0, 0, 0, 0); }
		public static float GetGlobalFloat(string name) { return globalFloats.TryGetValue(name, out float f) ? f : 0f; }
	}
}
