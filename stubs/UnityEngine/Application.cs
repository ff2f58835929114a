// Stand-in for Unity's Application: paths, platform and OpenURL (which prints the URL).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Where PlayerPrefs and saves live; the host (or a test) may point it elsewhere.</summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		public static string dataPath = AppContext.BaseDirectory;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string version = "1.0";
		public static string productName = "Game";
		public static bool isEditor;
		public static bool isMobilePlatform;
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Every URL opened, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool isPlaying = true;

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}

		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}
}
