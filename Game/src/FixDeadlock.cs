/*
 * Picks the first undamaged plane. If there is none, it finishes repairing a damaged default
 * plane, or else the first damaged plane, and stops if there is no plane at all. It then heals,
 * for each crew role of that plane, the first wounded pilot who has skill in that role.
 */
using UnityEngine;

public class FixDeadlock : MonoBehaviour {
	void Start()
	{
		PlayerPlane p = GetPlane(false);
		if(p == null) {
			p = GetDefaultDamagedPlane(false);
			if(p == null) {
				p = GetPlane(true);
			}
			if(p == null)
				return;
			
			p.FinishRepair();
			//for debug
			Debug.Log("Plane fixed "+p.GetName());
		}
		
		ePilotSkill[] pilotTypes = p.GetPilotTypes();
		for(int i=0; i<pilotTypes.Length; i++){
			bool noneHealed = true;
			foreach(Pilot pilot in Player.pilots){
				if(noneHealed && pilot != null && pilot.IsWounded() && pilot.GetSkill((int)pilotTypes[i]) > 0){
					pilot.Heal();
					noneHealed = false;
				}
			}
		}
	}
	
	PlayerPlane GetDefaultDamagedPlane(bool damaged)
	{
		foreach(PlayerPlane p in Player.planes) {
			if(p != null && p.isDefaultPlane && p.IsDamaged())
				return p;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first non-null plane whose damaged state equals the argument.
	/// </summary>
	PlayerPlane GetPlane(bool damaged)
	{
		foreach(PlayerPlane p in Player.planes) {
			if(p != null) {
				if(p.IsDamaged() && damaged)
					return p;
				if(!p.IsDamaged() && !damaged)
					return p;
			}
		}
		return null;
	}
}
