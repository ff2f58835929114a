using UnityEngine;

/// <summary>
/// Static fields rather than constants, so a game can reassign these settings at run time.
/// </summary>
public static class CloudSave_Config
{
	//Default server
	public static string gameHashCode = "YOUR_GAME_HASH_CODE";
	public static string URLtoServer = "http://cloud.example/Game/Server.php";
	public static string md5salt = "YOUR_MD5_SALT";

	public static bool useEncryption = false;
	
	//Minimum password length
	public static int minPasswordLength = 4;

	//Maximum time for login then a game isn't blocketd. If the game will be blocked, then we display main menu.
	public static int backgroundLoginTimeout = 10;

	//Maximum time for store cloud after a bad cloud storing that the game can display a save conflict resolving.
	public static int backgroundStoreTimeout = 15;
	
	//Public cloud save scene name
	public static string cloudSaveSceneName = "CloudSave";
}
