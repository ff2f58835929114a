using System;


namespace AppStoresSupport
{
	/// <summary>
	/// Serializable so these values can be stored and edited in Unity assets.
	/// </summary>
	[ Serializable ]
	public class AppStoreSetting
	{
		/// <summary>
		/// Only used for Amazon.
		/// </summary>
		public bool IsTestMode;				// for Amazon
		public string AppID = string.Empty;		// for verifying that purchases were made in your app for Windows and Tizen
		public string AppKey = string.Empty;		// for verifying that purchases were made in your app for Windows
	}
}
