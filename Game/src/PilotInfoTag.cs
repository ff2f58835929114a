using UnityEngine;

/// <summary>
/// A pilot's button in MenuPilots. Click puts him in the hangar plane's seat MenuPilots.seat
/// (mode 0), opens his training (1) or recruits him while the barracks have room (2).
/// </summary>
public class PilotInfoTag : MonoBehaviour
{
	public TextMesh tmB;
	public TextMesh[] tmSkills;
	MenuPilots wnd;
	int mode;
	Pilot pilot;

	void SetParentWnd(MenuPilots w)
	{
		wnd = w;
	}

	void SetMode(int m)
	{
		mode = m;
	}

	void SetPilot(Pilot p)
	{
		pilot = p;
		tmB.text = Trl.Get("tPilotButton_" + mode);
		tmB.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
		UpdateSkills();
	}

	public void UpdateSkills()
	{
		for(int i = 0; i < tmSkills.Length; i++)
			tmSkills[i].text = "" + pilot.skills[i];
	}

	public void Click()
	{
		if(mode == 1) {
			wnd.StartTraining(this, pilot);
			return;
		}

		if(mode == 2) {
			// The player's own pilots are listed in recruit mode too; they are already his.
			if(Player.pilots.Contains(pilot))
				return;
			if(Player.GetPilotsCount() >= Player.pilotsInBarrack * Player.structures[(int)eBuilding.barracks]) {
				MessageBox.Show(Trl.Get("t_BarracksFull"));
				return;
			}
			Player.pilots.Add(pilot);
			Player.Save();
			wnd.RemovePilot(pilot);
			return;
		}

		if(pilot.IsWounded())
			return;

		// He leaves any seat he had; the seat's former pilot goes back to the base.
		foreach(PlayerPlane p in Player.planes)
			for(int i = 0; i < p.crew.Length; i++)
				if(p.crew[i] == pilot)
					p.crew[i] = null;
		PlayerPlane plane = PlayerPlanes.playerPlane;
		if(plane.crew[MenuPilots.seat] != null)
			plane.crew[MenuPilots.seat].state = ePilotState.inBase;
		plane.crew[MenuPilots.seat] = pilot;
		pilot.state = ePilotState.inPlane;
		Player.Save();
		wnd.GoBack();
	}
}
