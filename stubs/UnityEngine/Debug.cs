// Stand-in for Unity's Debug: prints to the console; hosts and tests can read what was logged.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Every message logged, with its type, in order (the host may clear it).</summary>
		public static readonly List<KeyValuePair<LogType, string>> messages = new List<KeyValuePair<LogType, string>>();
		/// <summary>Whether messages are also printed to the console.</summary>
		public static bool print = true;

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			lock (messages) messages.Add(new KeyValuePair<LogType, string>(type, text));
			if (print) Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception e) { Write(LogType.Exception, e); }
		public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { Write(LogType.Warning, string.Format(format, args)); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
