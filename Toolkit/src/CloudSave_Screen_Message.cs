/*
 * Yes/no message dialog: Init sets the text and remembers the screen to return to and a callback,
 * and OK or Cancel passes both to the controller with true or false.
 */
using UnityEngine;

public class CloudSave_Screen_Message : CloudSave_Screen
{
	public TextMesh messageText = null;

	protected CloudSave_Screen backToScreen = null;
	protected System.Action<bool> resultCallback = null;

	//----------------------------------------------------------------
	public override void ActivateScreen()
	{
		gameObject.SetActive(true);
	}

	//----------------------------------------------------------------
	public override void DeactivateScreen()
	{
		gameObject.SetActive(false);
	}

	//----------------------------------------------------------------
	public void Init(string text, CloudSave_Screen _backToScreen, System.Action<bool> _resultCallback)
	{
		if (messageText != null)
		{
			messageText.text = text;
			// Uses DontRequireReceiver, so a text object without a TextChanged handler is accepted
			// here.
			messageText.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
		}

		backToScreen = _backToScreen;
		resultCallback = _resultCallback;
	}

	//----------------------------------------------------------------
	public void OnClickOK()
	{
		CloudSave_Controller.Instance.On_MessageScreen_Closed(backToScreen, resultCallback, true);
	}

	//----------------------------------------------------------------
	public void OnClickCancel()
	{
		CloudSave_Controller.Instance.On_MessageScreen_Closed(backToScreen, resultCallback, false);
	}

}
