/*
 * On enable, shows the fuel needed for the planes in its TextMesh.
 */
using UnityEngine;

public class FuelForMission : MonoBehaviour {
	public void OnEnable () {
		GetComponent<TextMesh>().text = ""+Player.GetFuelAmountForPlanes();
	}
}
