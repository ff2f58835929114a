using UnityEngine;

/// <summary>
/// Lives in the mission scene; BaseMenu clears on when the base opens.
/// </summary>
public class Mission : MonoBehaviour
{
	public static bool on;

	public void Awake()
	{
		on = true;
	}
}
