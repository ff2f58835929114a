/*
 * On Start, if at least five missions are finished, waits for the fade-in, then 1.4 s, then until
 * no message box or base window is open. It may then offer to sell fuel for gold through the
 * mechanic's yes/no box, and it applies the trade only on yes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FuelExchange : MonoBehaviour {
	public void Start()
	{
		StartCoroutine(StartYielded());
	}

	public IEnumerator StartYielded()
	{
		if(Player.finishedMissions < 5)
			yield break;
		
		while(Fade.IsFadingIn())
			yield return null;

		yield return new WaitForSeconds(1.4f);
		
		while(MessageBox.IsOpen() || BaseMenu.IsOpenedAnyBaseWindow())
			yield return null;
	
		// Range(0, 4) returns 0 to 3, so the offer goes on only on 0, one time in four.
		if(UnityEngine.Random.Range(0, 4) > 0)
			yield break;
		
		if(Player.GetFuel() < 1500)
			yield break;
		
		int fuelAmount, goldAmount;
			
		// For example, 4500 fuel matches the 4000 tier, offering 3000 fuel for 12 gold. The
		// smallest offer, 500 for 2, needs at least 1500 fuel.
		if(Player.GetFuel() >= 6000){
			fuelAmount = 5000;
			goldAmount = 15;
		}else if(Player.GetFuel() >= 5000){
			fuelAmount = 4000;
			goldAmount = 14;
		}else if(Player.GetFuel() >= 4000){
			fuelAmount = 3000;
			goldAmount = 12;
		}else if(Player.GetFuel() >= 3000){
			fuelAmount = 2000;
			goldAmount = 9;
		}else if(Player.GetFuel() >= 2000){
			fuelAmount = 1000;
			goldAmount = 5;
		}else {
			fuelAmount = 500;
			goldAmount = 2;
		}

		MessageBox.ShowMechanicYesNo(Trl.GetFormat("t_MechanicSellFuelQuestion", ""+fuelAmount, ""+goldAmount));
		while(MessageBox.IsOpen())
			yield return null;

		if(MessageBox.yes){
			Player.AddFuel(-fuelAmount);
			Player.AddGold(goldAmount);
		}
	}
}
