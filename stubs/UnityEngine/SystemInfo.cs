// Stand-in for Unity's SystemInfo: plain values the host can set.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier = "standin-device-0001";
		public static string deviceModel = "Stand-in";
		public static string operatingSystem = System.Environment.OSVersion.ToString();
		public static int systemMemorySize = 4096;
		public static int graphicsMemorySize = 1024;
	}
}
