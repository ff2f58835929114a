using UnityEngine;
using Rewired;
using System.Collections.Generic;

/// <summary>
/// Glyphs for gamepad elements, in the glyph font: Resources/INPUT/ControllerGlyphs lists
/// "element name=glyph" lines. Keyboard and mouse elements have none.
/// </summary>
public class ControllerGlyphs
{
	static Font font;
	static Dictionary<string, string> glyphs;

	public static void Init()
	{
		if (glyphs != null)
			return;
		glyphs = new Dictionary<string, string>();
		font = new Font();

		TextAsset t = Resources.Load("INPUT/ControllerGlyphs") as TextAsset;
		if (t == null)
			return;
		foreach (string line in t.text.Split('\n')) {
			int n = line.IndexOf('=');
			if (n > 0)
				glyphs[line.Substring(0, n)] = line.Substring(n + 1).Trim();
		}
	}

	public static bool GetGlyph(ActionElementMap elem, out Font glyphFont, out string text)
	{
		glyphFont = null;
		text = string.Empty;
		Init();
		if (elem.controllerMap.controllerType != ControllerType.Joystick || !glyphs.TryGetValue(elem.elementIdentifierName, out text))
			return false;
		glyphFont = font;
		return true;
	}
}
