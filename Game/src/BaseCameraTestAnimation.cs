/*
 * Holds inspector settings for rotation, zoom and view-angle speeds and ranges; Start does
 * nothing.
 */
using UnityEngine;

public class BaseCameraTestAnimation : MonoBehaviour 
{
	public int num;
	public float rotateSpeed;
	public float zoomSpeed;
	public float zoomMin;
	public float zoomMax;
	public float viewAngleSpeed;
	public float viewAngleMin;
	public float viewAngleMax;

	void Start () 
	{
	
	}
}
