// Stand-in for Unity's LayerMask: layer names map to their index in the project's layer list.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct LayerMask
	{
		/// <summary>The project's layers by index: Unity's built-in five, then the game's own from
		/// "Layers.txt" beside the program ("index name" a line), as a project's settings hold them.</summary>
		public static readonly List<string> layers = Load(Path.Combine(AppContext.BaseDirectory, "Layers.txt"));

		static List<string> Load(string file)
		{
			List<string> l = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
			if (!File.Exists(file)) return l;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split(' ', 2);
				int i = int.Parse(p[0]);
				while (l.Count <= i) l.Add("");
				l[i] = p[1];
			}
			return l;
		}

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
	}
}
