// Stand-in for Unity's TouchScreenKeyboard: no on-screen keyboard unless the host says so.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		public static bool isSupported;
		public static bool hideInput;
		public string text;
		public bool active;
		public bool done;

		public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard { text = text, active = isSupported }; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection = true, bool multiline = false, bool secure = false)
		{
			return Open(text);
		}
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
}
