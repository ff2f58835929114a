// Stand-in for Unity's LayerMask: layer names map to their index in the host's layer list.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		/// <summary>The project's layers by index (Unity's built-in five first).</summary>
		public static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		public static int NameToLayer(string name) { return layers.IndexOf(name); }

		public static int GetMask(params string[] names)
		{
			int mask = 0;
			foreach (string n in names)
			{
				int i = NameToLayer(n);
				if (i >= 0) mask |= 1 << i;
			}
			return mask;
		}

		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}
}
