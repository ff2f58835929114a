using UnityEngine;

/// <summary>
/// Vehicle prefabs are Resources/ARMY/&lt;nation&gt;/&lt;type&gt;; null when the nation has none.
/// </summary>
public class ArmyManager
{
	public static GameObject Get(eNation nation, eqType type)
	{
		return Resources.Load("ARMY/" + nation + "/" + type) as GameObject;
	}
}
