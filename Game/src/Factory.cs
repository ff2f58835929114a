using UnityEngine;
using System.Collections;

/// <summary>
/// Added to a vehicle that turns out more of its kind: every delay seconds, up to count, a copy
/// (without the factory) starts at its place and inherits whether the vehicle was an objective when
/// the factory was added.
/// </summary>
public class Factory : MonoBehaviour
{
	public float delay = 20f;
	public int count = 5;
	bool objective;

	public void Awake()
	{
		Hull h = Hull.Get(transform);
		objective = h != null && h.objective;
	}

	public IEnumerator Start()
	{
		Vector3 pos = transform.position;
		Quaternion rot = transform.rotation;
		for (int i = 0; i < count; i++) {
			yield return new WaitForSeconds(delay);
			GameObject g = Instantiate(gameObject, pos, rot);
			Destroy(g.GetComponent<Factory>());
			g.transform.parent = transform.parent;
			g.SendMessage("SetObjective", objective);
		}
	}
}
