using UnityEngine;

/// <summary>
/// A dropped bomb or torpedo: falls from the given velocity under gravity, nose along its path,
/// and is gone when it reaches the ground (y 0).
/// </summary>
public class Missile : MonoBehaviour
{
	public eParty party;
	public GameObject owner;
	public Vector3 velocity;
	public bool diveMode;

	public void SetupBomb(Vector3 pos, Quaternion rot, Vector3 vel, eParty p, GameObject o, bool dive)
	{
		transform.position = pos;
		transform.rotation = rot;
		velocity = vel;
		party = p;
		owner = o;
		diveMode = dive;
	}

	public void Update()
	{
		velocity.y -= 9.81f * Time.deltaTime;
		transform.position += velocity * Time.deltaTime;
		if (velocity != Vector3.zero)
			transform.rotation = Quaternion.LookRotation(velocity);
		if (transform.position.y <= 0)
			Destroy(gameObject);
	}
}
