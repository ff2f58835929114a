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
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception e) { Write(LogType.Exception, e); }
	}
}
