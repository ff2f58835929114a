/*
 * Always reports Steam as not initialized, and its overlayActivated event silently ignores every
 * subscriber added or removed.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour
{

	public static bool Initialized
	{
		get
		{
			return false;
		}
	}

	public int gameAppId = 0;

	private BoolEvent overlayActivatedEvent;

	public delegate void BoolEvent(bool arg);
	public static event BoolEvent overlayActivated
	{
		add
		{
		}

		remove
		{
		}
	}
}
