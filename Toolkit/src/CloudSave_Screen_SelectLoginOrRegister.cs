/*
 * First cloud-save screen, where the user picks register or login. Both choices go to the
 * controller's login screen, passing true for register and false for login, and Back uses the
 * controller's login back handler.
 */
using UnityEngine;

public class CloudSave_Screen_SelectLoginOrRegister : CloudSave_Screen
{
	public TextMesh infoTextTop = null;

	//----------------------------------------------------------------
	private void Start()
	{
		// The header is built once from two translated strings joined by a space; TextChanged is
		// sent with the default options, so the text object is expected to handle it.
		if (infoTextTop != null)
		{
			infoTextTop.text = TranslateText("tCloudSelectCloudInfo") + " " + TranslateText("tCloudSelectCloudInfo2");
			infoTextTop.gameObject.SendMessage("TextChanged");
		}
	}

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
	public void OnClickRegister()
	{
		CloudSave_Controller.Instance.OnSelectScreen_ShowLogin(true);
	}

	//----------------------------------------------------------------
	public void OnClickLogin()
	{
		CloudSave_Controller.Instance.OnSelectScreen_ShowLogin(false);
	}

	//----------------------------------------------------------------
	public void OnClickBack()
	{
		CloudSave_Controller.Instance.On_LoginScreen_Back();
	}
}
