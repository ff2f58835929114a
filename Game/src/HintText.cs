/*
 * Shows Fade's hint text. With changeOnEnable set, each enable picks a new hint and refreshes the
 * text.
 */
using UnityEngine;

public class HintText : MonoBehaviour {
	public bool changeOnEnable;
	
	public void Awake()
	{
		GetComponent<TextMesh>().text = Fade.text;
	}

	public void OnEnable()
	{
		if(!changeOnEnable)
			return;
			
		Fade.ChangeHint();
		GetComponent<TextMesh>().text = Fade.text;
		this.gameObject.SendMessage("TextChanged");
	}
}
