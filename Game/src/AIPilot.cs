using UnityEngine;

public class AIPilot : MonoBehaviour
{
	/// <summary>
	/// Set by InitiateLayerMasks.
	/// </summary>
	public static int groundLayerMask;
	public static int hullLayerMask;
	public static int hullGroundLayerMask;
}
