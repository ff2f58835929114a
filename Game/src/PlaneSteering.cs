using UnityEngine;

/// <summary>
/// On the player's plane. While Aim is held, aimTarget is the nearest enemy plane within 30
/// degrees of the nose and maxAimDistance; otherwise null.
/// </summary>
public class PlaneSteering : MonoBehaviour
{
	public float maxAimDistance = 1000f;

	public static GameObject aimTarget;
	static PlaneSteering instance;
	PlaneBody plane;

	public void Awake()
	{
		instance = this;
		plane = GetComponent<PlaneBody>();
	}

	public static PlaneBody GetPlane()
	{
		return instance != null ? instance.plane : null;
	}

	public void Update()
	{
		aimTarget = null;
		if (!ControllerInput.GetAim())
			return;

		float best = maxAimDistance;
		foreach (PlaneBody pb in FindObjectsOfType<PlaneBody>()) {
			Hull h = Hull.Get(pb.transform);
			Vector3 d = pb.transform.position - transform.position;
			if (pb == plane || h == null || h.party == eParty.friend || d.magnitude > best || Vector3.Angle(transform.forward, d) > 30f)
				continue;
			best = d.magnitude;
			aimTarget = pb.gameObject;
		}
	}
}
