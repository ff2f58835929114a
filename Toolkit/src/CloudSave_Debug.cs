using UnityEngine;

/// <summary>
/// Testing switches; being static, each keeps its value across scene loads until reassigned.
/// </summary>
public static class CloudSave_Debug {
	//Debug log sent to Debug.log
	public static bool debugLog = false;
	
	//Force erase Cloud game credentials at game begining
	public static bool testDeleteCloudPlayerPrefs = false;
	
	// Disable cloud load&save in Editor mode.
	public static bool testEditorDontAutoLoginToMainMenu = true;
	
	// Min delay between store a new game save.
	public static int testMinDelayBetweenSaves = 1;
}
