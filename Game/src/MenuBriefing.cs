/*
 * On enable, closes itself with a radio message and a message box if the fuel needed for the
 * planes is below 1, or if the player lacks that much fuel. Otherwise it shows the generated
 * briefing, waits until the box closes, then shows windowShow and, in the paid game, the token
 * text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuBriefing : MonoBehaviour {
	public GameObject windowShow;
	public TextMesh textTokens;

	public void OnEnable()
	{
		if(windowShow != null)
			windowShow.SetActive(false);
		
		if(Player.GetFuelAmountForPlanes() < 1) {
			Radio.MessageBase("NoPlanesForFly");
			MessageBox.Show(Trl.Get("t_NoPlanesForFly"));
			gameObject.SetActive(false);
			return;
		}
		
		// For example, 1200 needed with 900 held gives 300, which is shown as the missing amount.
		int fuelRequired = Player.GetFuelAmountForPlanes() - Player.GetFuel();
		if(fuelRequired > 0) {
			Radio.MessageBase("NoFuelForPlanes");
			MessageBox.Show(Trl.GetFormat("t_NoFuelForPlanes", ""+fuelRequired));
			gameObject.SetActive(false);
			return;
		}
		
		StartCoroutine(StartBriefing());
	}

	public IEnumerator StartBriefing()
	{
		string text = BriefingGenerator.GetBriefing();
	
		if(text != null && text != ""){
			MessageBox.Show(text);
			while(MessageBox.IsOpen())
				yield return null;
		}
		if(windowShow != null)
			windowShow.SetActive(true);
		
		if(Platform.paidGame && textTokens != null){
			textTokens.text = Trl.Get("tMissionTokens_paid");
			textTokens.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
		}
	}
}
