using UnityEngine;

public class PlaneBody : MonoBehaviour
{
	public string planeName = "";
	/// <summary>
	/// Hangar camera distance for this plane's size.
	/// </summary>
	public float zoom = 15f;
	public bool blockFrontDecal;
	public bool blockSideDecal;
	public float speed;

	/// <summary>
	/// The name without the maker's name before the first space, e.g. "Messerschmitt Bf 109" gives
	/// "Bf 109".
	/// </summary>
	public string GetPlaneNameShort()
	{
		int n = planeName.IndexOf(' ');
		return n >= 0 ? planeName.Substring(n + 1) : planeName;
	}
}
