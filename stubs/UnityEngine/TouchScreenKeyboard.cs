// Stand-in for Unity's TouchScreenKeyboard: no on-screen keyboard unless the host says so.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		public static bool isSupported;
	}
}
