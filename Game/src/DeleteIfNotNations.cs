/*
 * Destroys its object unless the player's nation is in the list, so an empty list always destroys
 * it.
 */
using UnityEngine;

public class DeleteIfNotNations : MonoBehaviour {
	public eNation[] nations;

	public void Start() 
	{
		foreach(eNation n in nations){
			if(Player.GetNation() == (int)n){
				Destroy(this);
				return;
			}
		}
		Destroy(gameObject);
	}
}
