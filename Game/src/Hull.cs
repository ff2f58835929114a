using UnityEngine;

public class Hull : MonoBehaviour
{
	public eParty party;
	public bool objective;

	/// <summary>
	/// The hull of the object t belongs to: on t or its nearest parent.
	/// </summary>
	public static Hull Get(Transform t)
	{
		return t.GetComponentInParent<Hull>();
	}

	public void SetParty(eParty p)
	{
		party = p;
	}

	public void SetObjective(bool b)
	{
		objective = b;
	}
}
