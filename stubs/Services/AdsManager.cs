// Stand-in for the game's ad service: no ad network here, so an ad is only logged.
using UnityEngine;

public static class AdsManager
{
	public static void ShowFullScreenAd()
	{
		Debug.Log("AdsManager: full screen ad requested (none shown)");
	}
}
