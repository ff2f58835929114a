// Stand-in for Unity's Application: the data path and OpenURL (which prints the URL).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Where PlayerPrefs and saves live; the host (or a test) may point it elsewhere.</summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin");
		/// <summary>Every URL opened, in order.</summary>
		public static readonly List<string> openedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}
	}
}
