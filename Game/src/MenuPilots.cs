/*
 * Pilot list window with three modes: assign (0), train (1) and recruit (2). Enabling it sets a
 * flag, so the next Update rebuilds the list through a coroutine delayed by one frame. The rebuild
 * destroys the old buttons and clones the hidden icon into a two-column grid: pilots in base, then
 * in a plane, then wounded, followed by generated recruits in modes 1 and 2 when the tutorial
 * allows. Button slots match pilot indices, and recruits come after the pilot count, which
 * SelectFirstButton relies on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuPilots : MonoBehaviour {
	public GameObject icon;
	public static int seat;
	public GameObject trainWindow;
	public GameObject hangarWindow;
	public GameObject baseWindow;
	public GameObject buttonShowRecruit;
	public TextMesh[] infoSkillsDescr;
	/// <summary>
	/// GoBack turns mode 2 back into 1 and keeps the window open, while modes 0 and 1 close it.
	/// </summary>
	int mode;
	/// <summary>
	/// Indexed by pilot index, with recruit slots after Player.GetPilotsCount(). Pilots that are
	/// skipped leave null slots.
	/// </summary>
	GameObject[] buttons;
	/// <summary>
	/// Index of the first button created, or -1 when none was created.
	/// </summary>
	int firstButtonIndex = -1;
	/// <summary>
	/// Scroll offset of the first recruit row, equal to -(row * 3.2).
	/// </summary>
	float showRecruitOffsetY;
	bool fillPilots;
	/// <summary>
	/// Button whose pilot was opened in the training window. On the next enable only its skills are
	/// refreshed, not the whole list.
	/// </summary>
	PilotInfoTag buttonOpenedTraining;

	public static MenuPilots instance = null;

	public void Awake()
	{
		instance = this;
		icon.SetActive(false);
		buttonShowRecruit.SetActive(false);
		// Keeps only the first line of each translated skill description.
		for(int i=0; i<infoSkillsDescr.Length; i++) {
			string t = Trl.Get(infoSkillsDescr[i].text);
			int n = t.IndexOf('\n');
			if(n >= 0)
				t = t.Substring(0, n);
			infoSkillsDescr[i].text = t;
		}
	}

	public void OnEnable()
	{
		// Coming back from training refreshes just that button. Any other enable rebuilds the list
		// in the next Update.
		if(buttonOpenedTraining != null) {
			buttonOpenedTraining.UpdateSkills();
			buttonOpenedTraining = null;
		}else
			fillPilots = true;
	
		// At the pilots tutorial step new recruits are rolled on every enable.
		if(Tutorial.GetStep() == (int)eTutorial.pilots)
			InitPilotsToRecruit();
	}
	
	public void OnDisable()
	{
		// If the skill info panel (the parent of infoSkillsDescr[0]) was left open, it is closed
		// and the scroll child, found even while inactive, is shown again.
		if(infoSkillsDescr[0].transform.parent.gameObject.activeSelf) {
			infoSkillsDescr[0].transform.parent.gameObject.SetActive(false);
			MUI_Scroll scr = GetComponentInChildren<MUI_Scroll>(true);//includes deactivetd
			if(scr != null)
				scr.gameObject.SetActive(true);
		}
	}

	public void Assign()
	{
		mode = 0;
	}
	
	public bool IsAssignMode()
	{
		return mode == 0;
	}
	
	public void Train()
	{
		mode = 1;
	}

	public void Recruit()
	{
		mode = 2;
	}

	public void GoBack()
	{
		// Assign mode returns to the hangar and train mode to the base. Recruit mode instead falls
		// back to the train list.
		if(mode == 0)
			hangarWindow.SetActive(true);
		if(mode == 1)
			baseWindow.SetActive(true);
		
		if(mode == 2){
			mode = 1;
			UpdatePilotsList(true);
		}else {
			gameObject.SetActive(false);
		}
	}
	
	public void StartTraining(PilotInfoTag button, Pilot p)
	{
		// Works only in train mode. The button is remembered so that OnEnable can refresh it and
		// the controller reselects it on return.
		if(mode != 1)
			return;
		
		ControllerSelectionWindow c = gameObject.GetComponent<ControllerSelectionWindow>();
		if(c != null)
			c.OneTimeChangeDefaultFirstSelected(button.tmB.transform.parent.gameObject);
		
		buttonOpenedTraining = button;
		trainWindow.SetActive(true);
		gameObject.SetActive(false);
	}
	
	public void Update()
	{
		if(fillPilots) {
			fillPilots = false;
			UpdatePilotsList(false);
		}
	}

	Pilot[] pilotsToRecruit;
	public void InitPilotsToRecruit()
	{
		// Range(4, 7) with ints gives 4 to 6 recruits. Slot k gets skill k % 4, so with 6 recruits
		// slots 4 and 5 repeat the skills of slots 0 and 1.
		int count = UnityEngine.Random.Range(4, 7);
		pilotsToRecruit = new Pilot[count];
		while(count-- > 0) {
			Pilot p = new Pilot();
			pilotsToRecruit[count] = p;
			p.Init((ePilotSkill)(count % 4));
		}
	}
	
	public void RemovePilot(Pilot p)
	{
		// The slot is matched by reference and nulled, so the rebuild skips it. The rebuild then
		// runs with afterRecruit set to move the selection.
		for(int i=0; i<pilotsToRecruit.Length; i++) {
			if(pilotsToRecruit[i] == p)
				pilotsToRecruit[i] = null;
		}
		UpdatePilotsList(true);
	}
	
	public void UpdatePilotsList(bool afterRecruit)
	{
		StartCoroutine(UpdateLater(afterRecruit));
	}

	public IEnumerator UpdateLater(bool afterRecruit)
	{
		yield return null;
		// Recruits are generated the first time a train or recruit list is built, and they are
		// kept for later rebuilds.
		if(mode > 0 && pilotsToRecruit == null)
			InitPilotsToRecruit();
		if(buttons != null) {
			foreach(GameObject b in buttons) {
				if(b != null) {
					// Destroy only takes effect at the end of the frame, so the old button is
					// deactivated to hide it at once.
					b.SetActive(false);
					Destroy(b);
				}
			}
		}
		
		firstButtonIndex = -1;
		// Sized for every pilot, plus every recruit slot in modes 1 and 2, so each button can be
		// stored at its pilot index.
		if(mode > 0)
			buttons = new GameObject[pilotsToRecruit.Length + Player.GetPilotsCount()];
		else
			buttons = new GameObject[Player.GetPilotsCount()];
		// Grid cursor: x flips between -0.95 and 0.95, and y grows after each right-column button.
		// The first two buttons share row 0, and the third starts row 1.
		int y = 0;
		float x = -0.95f;
		
		int i=0;
		Pilot pilot = null;
		
		// Three passes over the same pilots group them by state: in base, in a plane, then
		// wounded. In assign mode, pilots without skill in PilotsInPlane.pilotType are left out.
		for(; i<Player.GetPilotsCount(); i++) {
			pilot = Player.GetPilot(i);
			if(mode == 0 && pilot.skills[(int)PilotsInPlane.pilotType] < 1)
				continue;
			if(pilot.GetState() == ePilotState.inBase) {
				CreateButton(i, x, y, pilot, mode);
				if(firstButtonIndex < 0)
					firstButtonIndex = i;
				x *= -1f;
				if(x < 0f)
					y++;
			}
		}
		i=0;
		for(; i<Player.GetPilotsCount(); i++) {
			pilot = Player.GetPilot(i);
			if(mode == 0 && pilot.skills[(int)PilotsInPlane.pilotType] < 1)
				continue;
			if(pilot.GetState() == ePilotState.inPlane) {
				CreateButton(i, x, y, pilot, mode);
				if(firstButtonIndex < 0)
					firstButtonIndex = i;
				x *= -1f;
				if(x < 0f)
					y++;
			}
		}
		i=0;
		for(; i<Player.GetPilotsCount(); i++) {
			pilot = Player.GetPilot(i);
			if(mode == 0 && pilot.skills[(int)PilotsInPlane.pilotType] < 1)
				continue;
			if(pilot.GetState() == ePilotState.wounded) {
				CreateButton(i, x, y, pilot, mode);
				if(firstButtonIndex < 0)
					firstButtonIndex = i;
				x *= -1f;
				if(x < 0f)
					y++;
			}
		}

		buttonShowRecruit.SetActive(false);
		showRecruitOffsetY = 0f;
		int start = Player.GetPilotsCount();
		if(mode > 0 && Tutorial.ShowPilots()) {
			i=0;
			for(; i<pilotsToRecruit.Length; i++) {
				pilot = pilotsToRecruit[i];
				if(pilot == null)
					continue;
				// Recruit buttons always use mode 2 and are stored after all pilot slots.
				CreateButton(i+start, x, y, pilot, 2);
				if(firstButtonIndex < 0)
					firstButtonIndex = i+start;
				if(!buttonShowRecruit.activeSelf) {
					// For example, recruits starting on row 3 give an offset of -9.6.
					showRecruitOffsetY = -(y*3.2f);
					buttonShowRecruit.SetActive(true);
				}
				x *= -1f;
				if(x < 0f)
					y++;
			}
		}
		
		// The scroll may be on this object or on a child. Its size is recomputed for the new
		// buttons.
		MUI_Scroll scroll = GetComponent<MUI_Scroll>();
		if(scroll == null)
			scroll = GetComponentInChildren<MUI_Scroll>();
		if(scroll != null)
			scroll.AutoCalculateSize();
		
		// With recruits listed, the selection goes through OnShowRecruits. Otherwise the first
		// listed button is selected.
		if(afterRecruit) {
			if(buttonShowRecruit.activeSelf)
				OnShowRecruits();
			else
				SelectFirstButton(true);
		}
	}
	/// <summary>
	/// Clones the hidden template at 3.6 units per column step and 3.2 per row, times
	/// MUI_data.scale. For example, x=0.95 on row 1 gives (3.42, -3.2). The template is active only
	/// while it is cloned, so the copy starts active.
	/// </summary>
	void CreateButton(int i, float x, int y, Pilot pilot, int m)
	{
		icon.SetActive(true);
		buttons[i] = Instantiate(icon, icon.transform.position + new Vector3(x * 3.6f, -y * 3.2f, 0) * MUI_data.scale, icon.transform.rotation);
		icon.SetActive(false);
		Vector3 v = buttons[i].transform.localScale;
		// Assigning parent keeps the world scale, which changes localScale, so the saved local
		// scale is put back.
		buttons[i].transform.parent = icon.transform.parent;
		buttons[i].transform.localScale = v;
		buttons[i].SendMessage("SetParentWnd", this);
		if(pilot != null)
			buttons[i].SendMessage("SetMode", m);
		if(pilot != null)
			buttons[i].SendMessage("SetPilot", pilot);
	}
	
	void OnShowRecruits()
	{
		MUI_Scroll scroll = GetComponent<MUI_Scroll>();
		if(scroll == null)
			scroll = GetComponentInChildren<MUI_Scroll>();
		if(scroll != null) {
			// Works as a toggle. If localPosition.y is within 2 of -showRecruitOffsetY, or the
			// view is at the bottom, it scrolls to the top and selects the first pilot. Otherwise
			// it scrolls to the recruits and selects the first one.
			if(Mathf.Abs(scroll.transform.localPosition.y + showRecruitOffsetY) < 2f || scroll.IsScrolledToBottom()) {
				scroll.ScrollTo(0, 0);
				SelectFirstButton(false);
			}else {
				scroll.ScrollTo(0, showRecruitOffsetY);
				SelectFirstButton(true);
			}
		}
	}
	
	void SelectFirstButton(bool recruit)
	{
		int selectIndex = firstButtonIndex;
		// Picks the first non-null recruit slot, falling back to firstButtonIndex if there is none.
		if(recruit && buttons != null) {
			selectIndex = Player.GetPilotsCount();
			while(selectIndex < buttons.Length) {
				if(buttons[selectIndex] != null)
					break;
				selectIndex++;
			}
			if(selectIndex >= buttons.Length)
				selectIndex = firstButtonIndex;
		}
		
		ControllerSelectionWindow c = gameObject.GetComponent<ControllerSelectionWindow>();
		// Each index is checked for range and null, so an empty list or a missing controller
		// window selects nothing.
		if(c != null && buttons != null && selectIndex >= 0 && selectIndex < buttons.Length && buttons[selectIndex] != null) {
			PilotInfoTag button = buttons[selectIndex].GetComponent<PilotInfoTag>();
			if(button != null)
				c.SelectObject(button.tmB.transform.parent.gameObject);
		}
	}
}
