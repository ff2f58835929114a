using UnityEngine;

/// <summary>
/// On the mission camera. t is the camera in use (BaseCamera sets it on the base).
/// </summary>
public class PlaneCamera : MonoBehaviour
{
	public static Transform t;

	public void Awake()
	{
		t = transform;
	}
}
