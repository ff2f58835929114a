/*
 * Each call to Fill destroys the dummies it made last time and then rebuilds them from the current
 * torpedos count.
 */
using UnityEngine;

/// <summary>
/// Shows one torpedo dummy per torpedo on the slots.
/// </summary>
public class TorpedoBay : MonoBehaviour
{
	public int torpedos;
	public Transform[] slots;
	GameObject[] dummies;

	public void Fill()
	{
		if (dummies != null)
			foreach (GameObject g in dummies)
				if (g != null)
					Destroy(g);
		dummies = null;

		GameObject dummyPrefab = MissileManager.GetDummy(eMissile.torpedo);
		if (slots == null || dummyPrefab == null)
			return;

		dummies = new GameObject[slots.Length];
		// Only the lower of the slot count and the torpedo count gets filled: with 3 slots, 5
		// torpedos fill all 3, and 2 torpedos fill slots 0 and 1 and leave slot 2 null.
		for (int i = 0; i < slots.Length && i < torpedos; i++) {
			dummies[i] = Instantiate(dummyPrefab, slots[i].position, slots[i].rotation);
			dummies[i].transform.parent = slots[i];
		}
	}
}
