using UnityEngine;

/// <summary>
/// The hangar's plane: shows one of the player's planes (a model per PlayerPlane.type) in its
/// colors. The statics describe the plane shown.
/// </summary>
public class PlayerPlanes : MonoBehaviour
{
	public GameObject[] planePrefabs;
	public Transform planePos;
	public GameObject[] bombButtons;

	public static PlayerPlanes instance;
	public static PlayerPlane playerPlane;
	public static GameObject currentPlane;
	public static PlaneBody planeBody;

	public void Awake()
	{
		instance = this;
		ShowPlane(0);
	}

	public void ShowPlane(int i)
	{
		if (currentPlane != null)
			Destroy(currentPlane);

		playerPlane = Player.planes[i];
		currentPlane = Instantiate(planePrefabs[playerPlane.type], planePos.position, planePos.rotation);
		currentPlane.transform.parent = planePos;
		planeBody = currentPlane.GetComponent<PlaneBody>();

		if (playerPlane.colorSetup != null)
			currentPlane.SendMessage("SetColorSetup", playerPlane.colorSetup);
		else
			currentPlane.SendMessage("SetColorID", playerPlane.colorID);
	}
}
