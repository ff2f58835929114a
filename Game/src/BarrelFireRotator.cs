/*
 * On enable, gives each child fire of a barrel a z rotation from a shared angle table and resets
 * it to a reduced scale, then grows it every frame.
 */
using UnityEngine;

public class BarrelFireRotator : MonoBehaviour
{
	private Transform[] fires;
	public static int[] angle = new int[] { 0, 127, 66, 85, 44, 72, 83, 185, 243, 135, 83, 12, 77, 139, 170, 320, 47, 310 };
	public static int index = 0;

	private Vector3 scale;

	public void Awake() {
		int count = 0;
		foreach (Transform t in transform)
			count++;

		if (count < 1)	return;

		fires = new Transform[count];

		count = 0;
		foreach (Transform t in transform)
			fires[count++] = t;

		scale = fires[0].localScale * 0.6f;
		scale.z *= 2f;
	}

	public void OnEnable() {
		if (fires==null)
			return;

		// The static index is shared by every instance, so barrels take successive angles; with 18
		// angles and 3 fires it restarts whenever it reaches 15 or more.
		if (index >= angle.Length - fires.Length) {
			index = 0;
		}
		
		for (int i=0; i<fires.Length; i++) {
			Vector3 v = fires[i].localEulerAngles;
			v.z = angle[index++];
			fires[i].localEulerAngles = v;
			
			fires[i].localScale = scale;
		}
	}
	
	public void Update() {
		if (fires==null)
			return;

		foreach (Transform f in fires) {
			f.localScale += scale*Time.deltaTime*8;
		}
	}
}
