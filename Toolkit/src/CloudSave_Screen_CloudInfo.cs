using UnityEngine;

/// <summary>
/// Screen shown on the first cloud visit that explains the cloud save and asks whether to use it.
/// </summary>
public class CloudSave_Screen_CloudInfo : CloudSave_Screen
{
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
	public void OnClickYes()
	{
		CloudSave_Controller.Instance.On_CloudInfo_Yes();
	}

	//----------------------------------------------------------------
	public void OnClickNo()
	{
		CloudSave_Controller.Instance.On_CloudInfo_No();
	}

	//----------------------------------------------------------------
	public void OnClickBack()
	{
		CloudSave_Controller.Instance.On_CloudInfo_Back();
	}
}
