// Stand-in for Unity's TextMesh: text settings; its size is a plain estimate from its lines and their length.
using System;

namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public Color color = Color.white;

		// Each glyph is taken as half as wide as a line is high.
		internal float LineHeight { get { return characterSize * (fontSize > 0 ? fontSize : 13) / 10f; } }

		internal Bounds LocalBounds()
		{
			string[] lines = (text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			float w = longest * LineHeight * 0.5f;
			float h = lines.Length * LineHeight;
			int a = (int)anchor;
			float x = a % 3 == 0 ? w / 2 : a % 3 == 1 ? 0 : -w / 2;
			float y = a / 3 == 0 ? -h / 2 : a / 3 == 1 ? 0 : h / 2;
			return new Bounds(new Vector3(x, y, 0), new Vector3(w, h, 0));
		}
	}
}
