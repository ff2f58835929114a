using UnityEngine;

/// <summary>
/// Drives its object along the track, point after point, round and round.
/// </summary>
public class TrackVehicle : MonoBehaviour
{
	public Track track;
	public float speed = 5f;
	int next;

	public void Update()
	{
		if (track == null || track.points.Length == 0)
			return;

		Vector3 target = track.points[next].position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		if (transform.position == target)
			next = (next + 1) % track.points.Length;
		else
			transform.LookAt(target);
	}
}
