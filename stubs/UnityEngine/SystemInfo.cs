// Stand-in for Unity's SystemInfo: a device id the host can set.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "standin-device-0001";
	}
}
