/*
 * Component that stores a single integer rocket count, set in the editor or by code.
 */
using UnityEngine;

public class RocketBay : MonoBehaviour
{
	public int rockets;
}
