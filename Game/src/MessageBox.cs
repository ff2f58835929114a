/*
 * A single modal message window used through static methods. Each Show variant calls ShowP with a
 * portrait index (0 nurse, 1 mechanic, nation+2 otherwise) and a button layout. Callers poll
 * IsOpen and read the static yes flag once it is closed. ShowP resets yes, enables the buttons,
 * fills the text, activates the window and then sizes the background to the text height.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {
	public static bool yes;
	public TextMesh tm;
	public Transform bkg;
	public Transform anchorL;
	public GameObject[] portraits;
	public GameObject[] buttons;
	public static MessageBox instance = null;

	public void Awake()
	{
		instance = this;
		// The window starts hidden, so IsOpen is false until a Show call.
		gameObject.SetActive(false);
		
		// An optional fifth button carries an in-app purchase, and its name format is set here.
		if(buttons.Length >= 5) {
			IAP_click_Purchase purchase = buttons[4].GetComponent<IAP_click_Purchase>();
			if(purchase == null)
				purchase = buttons[4].GetComponentInChildren<IAP_click_Purchase>();
			if(purchase != null)
				purchase.nameTextFormat = "tIAPGoldNameAddFormat";
		}
	}

	public void OnDisable()
	{
		BaseMenu.RestoreColorSet();
		Radio.Stop();
	}
	
	public static bool IsOpen()
	{
		if(instance == null)
			return false;
		return instance.gameObject.activeSelf;
	}
	
	public static void Show(string t)
	{
		instance.ShowP(t, Player.GetNation()+2, false, false);
	}

	public static void ShowYesNo(string t)
	{
		instance.ShowP(t, Player.GetNation()+2, true, false);
	}

	public static void ShowNurse(string t)
	{
		instance.ShowP(t, 0, false, false);
	}
	
	public static void ShowMechanic(string t)
	{
		instance.ShowP(t, 1, false, false);
	}
	
	public static void ShowMechanicYesNo(string t)
	{
		instance.ShowP(t, 1, true, false);
	}
	
	public static void ShowGoldInApp()
	{
		ShowGoldInApp(Trl.Get("tNoGoldWarning"));
	}
	
	public static void ShowGoldInApp(string t)
	{
		instance.ShowP(t, Player.GetNation()+2, false, true);
	}

	void ShowP(string t, int p, bool question, bool goldInApp)
	{
		// Without in-app purchase support, a gold request becomes a plain box that shows only the
		// close button.
		if(!Platform.useIAP)
			goldInApp = false;
		// The plain layout shows button 0. The gold layout shows button 1 and the purchase button.
		// A question shows buttons 2 and 3.
		buttons[0].SetActive(!question && !goldInApp);//close
		buttons[1].SetActive(!question && goldInApp);//yes
		buttons[2].SetActive(question);//yes
		buttons[3].SetActive(question);//no
		if(buttons.Length >= 5)
			buttons[4].SetActive(goldInApp);//inGame
		// Cleared on every show, so yes only reflects an answer given to this box.
		yes = false;
		ColorSetup.Set(8);
		foreach(GameObject g in portraits)
			g.SetActive(false);
		portraits[p].SetActive(true);
		tm.text = t + "\n\n";
		gameObject.SetActive(true);
		
		// The text is wrapped to the distance to anchorL after the window is active and measured
		// only after TextChanged. This way the bounds include the wrapping and the two trailing
		// newlines.
		tm.gameObject.SendMessage("SetWidth", ((anchorL.position.x - tm.transform.position.x) / MUI_data.scale) );
		
		tm.gameObject.SendMessage("TextChanged");
		float y = tm.GetComponent<Renderer>().bounds.size.y;
		y /= MUI_data.scale;
		Vector3 v = bkg.localPosition;
		// For example, text 8 units tall places the background at y=3.1.
		v.y = y - 4.9f;
		bkg.localPosition = v;
	}

	public void Yes()
	{
		yes = true;
	}
	
	void OnPurchasedIAP(IAP_click_Purchase purchase)
	{
		// A finished purchase, received by message, is forwarded as a click on button 1.
		buttons[1].SendMessage("Click"); //call IAP_click_close_Yes
	}
}
