/*
 * Writes the device accelerometer's x, y and z readings, one per line, into its TextMesh every
 * frame.
 */
using UnityEngine;

public class DisplayAcceleration : MonoBehaviour {
	TextMesh tm;

	void Start()
	{
		tm = GetComponent<TextMesh>();
	}
	
	
	void Update () 
	{
		tm.text = Input.acceleration.x + "\n" + Input.acceleration.y + "\n" + Input.acceleration.z;
	}
}
