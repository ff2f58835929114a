using UnityEngine;

/// <summary>
/// A closed route: the points in order, the last leading back to the first.
/// </summary>
public class Track : MonoBehaviour
{
	public Transform[] points;
}
