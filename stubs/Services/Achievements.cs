// Stand-in for the platform achievements service: no platform here, so calls are only logged.
using UnityEngine;

public static class Achievements
{
	public static void Init_FromInitNationOnClick()
	{
		Debug.Log("Achievements: init after nation chosen");
	}
}
