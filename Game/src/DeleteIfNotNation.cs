/*
 * Destroys its object unless the player's nation matches, then removes itself.
 */
using UnityEngine;

public class DeleteIfNotNation : MonoBehaviour {
	public eNation nation;

	public void Awake() 
	{
		if(Player.GetNation() != (int)nation)
			Destroy(gameObject);
		Destroy(this);
	}
}
