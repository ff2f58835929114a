// Stand-in for Unity's AndroidJavaClass: a bridge to Java, which exists only on an Android device.
// As on any other platform, using it throws.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName)
		{
			throw new InvalidOperationException("No Java VM: " + className + "." + fieldName + " is only reachable on Android");
		}

		public void Dispose() { }
	}
}
