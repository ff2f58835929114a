/*
 * Requests a password-reset email. The field is prefilled from the email stored in ObscuredPrefs,
 * and the entered address is checked for format before a SendResetPassword request starts. After a
 * successful send a done message is shown, and further requests are refused until the screen is
 * activated again.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CloudSave_Screen_ResetPassword : CloudSave_Screen
{
	public MUI_InputText emailField = null;

	private CloudSave_ServerCoroutine_SendResetPassword runningCoroutine = null;

	private string email = string.Empty;

	/// <summary>
	/// Set by a successful request and reset only in ActivateScreen; while true,
	/// OnClickResetPassword does nothing.
	/// </summary>
	private bool passwordSend = false;

	public override void ActivateScreen()
	{
		gameObject.SetActive(true);

		InfoMessage("tCloudSendResetPasswordStartInfo");
		passwordSend = false;

		if (ObscuredPrefs.HasKey("CloudSave_email"))
		{
			email = ObscuredPrefs.GetString("CloudSave_email");
			emailField.text = email;
		}
		else
		{
			email = string.Empty;
			emailField.text = string.Empty;
		}
	}

	public override void DeactivateScreen()
	{
		if (runningCoroutine != null)
		{
			runningCoroutine.Destroy();
			runningCoroutine = null;
		}

		gameObject.SetActive(false);
	}

	public override void OnStartCoroutine(CloudSave_ServerCoroutine coroutine)
	{
		if (coroutine != runningCoroutine)
		{
			Debug.LogError("coroutine != runningCoroutine");
			return;
		}

		InfoMessage(string.Empty);
	}

	public override void OnEndCoroutine(CloudSave_ServerCoroutine coroutine)
	{
		if (coroutine == null)
		{
			return;
		}

		if (coroutine != runningCoroutine)
		{
			Debug.LogError("coroutine != runningCoroutine");
			return;
		}

		passwordSend = runningCoroutine.GetResult();
		runningCoroutine.Destroy();
		runningCoroutine = null;

		// On failure the start message cleared by OnStartCoroutine is not shown again, and another
		// attempt is allowed.
		if (!passwordSend)
		{
			return;
		}

		InfoMessage("tCloudSendResetPasswordDoneInfo");
	}

	public void OnClickBack()
	{
		CloudSave_Controller.Instance.On_ResetPasswordScreen_Back();
	}

	public void OnClickResetPassword()
	{
		if (runningCoroutine != null)
		{
			return;
		}

		if (passwordSend)
		{
			return;
		}

		// Read at click time, so edits made after activation are what gets sent.
		email = emailField.text;
		if (!CloudSave_Utils.TestValidEmailFormat(email))
		{
			InfoMessage("tCloudEnterValidEmailMessage");
			return;
		}

		runningCoroutine = CloudSave_ServerCoroutine.Instantiate(CloudSave_ServerCoroutine.CoroutineType.SendResetPassword, this) as CloudSave_ServerCoroutine_SendResetPassword;
		runningCoroutine.InitParams(email);
		StartCoroutine(runningCoroutine.Run());
	}
}
