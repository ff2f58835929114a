/*
 * On Start, once the tutorial is finished, waits for the fade-in, then 1.2 s, then until no
 * message box or base window is open. It then has the mechanic report the damaged planes by radio
 * and message box. The all-planes-OK report is given only after ShowNoDamagedPlanesText sets the
 * static flag, and any report clears that flag again.
 */
using UnityEngine;
using System.Collections;

public class Mechanic : MonoBehaviour {
	static bool missionFinished = false;

	public void Start()
	{
		StartCoroutine(StartYielded());
	}

	public static void ShowNoDamagedPlanesText()
	{
		missionFinished = true;
	}

	public IEnumerator StartYielded()
	{
		if(!Tutorial.IsFinished())
			yield break;
	
		while(Fade.IsFadingIn())
			yield return null;
		
		yield return new WaitForSeconds(1.2f);
		
		while(MessageBox.IsOpen() || BaseMenu.IsOpenedAnyBaseWindow())
			yield return null;
	
		int count = GetDamagedPlanesCount();
		if(count < 1) {
			if(!missionFinished)
				yield break;
	
			Radio.Stop();
			Radio.MessageBase("MechanicAllPlanesOK");
			MessageBox.ShowMechanic(Trl.Get("t_MechanicAllPlanesOK"));
		}else if(count == 1){
			Radio.Stop();
			Radio.MessageBase("MechanicPlaneDamaged");
			MessageBox.ShowMechanic(Trl.Get("t_MechanicPlaneDamaged"));
		}else{
			Radio.Stop();
			Radio.MessageBase("MechanicPlanesDamaged");
			MessageBox.ShowMechanic(Trl.Get("t_MechanicPlanesDamaged"));
		}
		missionFinished = false;
	}
		
	public static int GetDamagedPlanesCount()
	{
		int count = 0;
		foreach(PlayerPlane p in Player.planes) {
			if(p == null)
				continue;
			if(p.IsDamaged())
				count++;
		}
		return count;
	}
}
