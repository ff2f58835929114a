/*
 * Scene-persistent singleton holding forest and base prefabs, indexed by Player.GetNation(); a
 * later duplicate destroys only its own component.
 */
using UnityEngine;

public class BaseLocation : MonoBehaviour 
{
	public GameObject[] forestPrefab;
	public GameObject[] locationPrefab;

	public static BaseLocation instance;
	
	public void Awake() {
		if (instance!=null) {
			Destroy(this);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static GameObject GetForestPrefab() 
	{
		return instance.forestPrefab [Player.GetNation ()];
	}

	public static GameObject GetBaseLocationPrefab() 
	{
		return instance.locationPrefab [Player.GetNation ()];
	}
}
