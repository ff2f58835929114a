using UnityEngine;

/// <summary>
/// Missiles and their dummies (the models hung under the plane) come from Resources/MISSILES; a
/// type without one gives null.
/// </summary>
public class MissileManager
{
	public static Missile Get(eMissile type)
	{
		GameObject prefab = Resources.Load("MISSILES/" + type) as GameObject;
		if (prefab == null)
			return null;
		return Object.Instantiate(prefab).GetComponent<Missile>();
	}

	public static GameObject GetDummy(eMissile type)
	{
		return Resources.Load("MISSILES/" + type + "_dummy") as GameObject;
	}
}
