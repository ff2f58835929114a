// Stand-in for Unity UI's Text: text settings; preferred size is a plain estimate from its lines and their length.
using System;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public int fontSize = 14;

		string[] Lines { get { return (text ?? "").Split('\n'); } }

		// Each glyph is taken as half as wide as the font size.
		public float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string l in Lines) longest = Math.Max(longest, l.Length);
				return longest * fontSize * 0.5f;
			}
		}

		public float preferredHeight { get { return Lines.Length * fontSize; } }
	}
}
