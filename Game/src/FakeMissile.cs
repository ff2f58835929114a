/*
 * Moves the object toward its parent along local z every frame and hides the renderer once z is
 * below 38.
 */
using UnityEngine;

public class FakeMissile : MonoBehaviour {
	public float speed = 700;
	public float delay = 0.2f;
	
	Renderer r;

	public void Awake()
	{
		r = GetComponent<Renderer>();
	}

	public void OnEnable()
	{
		// With the defaults it starts at z=140 and, at 700 per second, is hidden after about 0.15
		// s.
		transform.localPosition = new Vector3(0, 0, speed * delay);
		r.enabled = true;
	}

	public void Update () 
	{
		Vector3 p = transform.localPosition;
		p.z -= speed * Time.deltaTime;
		transform.localPosition = p;
		if(transform.localPosition.z < 38){
			r.enabled = false;
		}
	}
}
