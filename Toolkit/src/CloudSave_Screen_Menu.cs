/*
 * Cloud-save menu screen that shows the logged-in account and previews of the local save and the
 * cloud save, then offers import or export depending on how the two saves compare. On activation
 * the local save is captured once, and the cloud save is downloaded unless the session already
 * holds it. At most one server request runs at a time, tracked in runningCoroutine, and every
 * button handler returns early while one is running. Importing or exporting an older save needs a
 * second click within 5 seconds of the warning; Update clears a warning that has not been
 * confirmed in time.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CloudSave_Screen_Menu : CloudSave_Screen
{
	public TextMesh loginInfoText = null;
	public TextMesh loginInfoText2 = null;
	public TextMesh previewLabelsText = null;
	public TextMesh localSavePreviewText = null;
	public TextMesh cloudSavePreviewText = null;
	public GameObject importButton = null;
	public GameObject exportButton = null;
	public CloudSave_Checkbox checkboxShowEmail = null;

	/// <summary>
	/// Non-null while a load or store request is in flight. It is cleared in OnEndCoroutine or
	/// DeactivateScreen, and callbacks from any other coroutine are rejected.
	/// </summary>
	private CloudSave_ServerCoroutine runningCoroutine = null;
	/// <summary>
	/// Snapshot of the game save taken at activation and replaced only by a successful import; this
	/// is the text that export uploads.
	/// </summary>
	private string localSave = string.Empty;
	/// <summary>
	/// Time.time of an unconfirmed "import older save" warning, with 0 meaning none is pending. The
	/// export field below works the same way for export.
	/// </summary>
	private float confirmImportOlderTime = 0f;
	private float confirmExportOlderTime = 0f;

	public override void ActivateScreen()
	{
		gameObject.SetActive(true);

		InfoMessage(string.Empty);
		FillLoginInfo();

		// Hidden until a comparison with the cloud save decides which of them apply.
		importButton.SetActive(false);
		exportButton.SetActive(false);

		if (previewLabelsText != null)
		{
			previewLabelsText.text = CloudSave_GameInterface.instance.GetSavePreviewLabels();
		}

		localSave = CloudSave_GameInterface.instance.ExportGameSave();
		localSavePreviewText.text = CloudSave_GameInterface.instance.GetSavePreview(localSave);

		if (CloudSave_UserSession.cloudSaveReceived)
		{
			UpdateAfterReceivedCloudSave();
		}
		else
		{
			cloudSavePreviewText.text = string.Empty;

			runningCoroutine = CloudSave_ServerCoroutine.Instantiate(CloudSave_ServerCoroutine.CoroutineType.LoadGameSave, this);
			StartCoroutine(runningCoroutine.Run());
		}
	}

	public override void DeactivateScreen()
	{
		if (runningCoroutine)
		{
			runningCoroutine.Destroy();
			runningCoroutine = null;
		}

		gameObject.SetActive(false);
	}

	public void Update()
	{
		// Example: a warning shown at Time.time 12.0 is cleared on the first frame after 17.0, and
		// the next click will warn again instead of acting.
		if (confirmImportOlderTime > 0f && Time.time - confirmImportOlderTime > 5f)
		{
			confirmImportOlderTime = 0f;
			InfoMessage(string.Empty);
		}

		if (confirmExportOlderTime > 0f && Time.time - confirmExportOlderTime > 5f)
		{
			confirmExportOlderTime = 0f;
			InfoMessage(string.Empty);
		}
	}

	public override void OnStartCoroutine(CloudSave_ServerCoroutine coroutine)
	{
		if (coroutine != runningCoroutine)
		{
			Debug.LogError("coroutine != runningCoroutine");
			return;
		}

		// A new request cancels any pending older-save confirmation, so the next click is treated
		// as a first click again.
		if (confirmImportOlderTime > 0f)
		{
			confirmImportOlderTime = 0f;
		}

		if (confirmExportOlderTime > 0f)
		{
			confirmExportOlderTime = 0f;
		}

		InfoMessage(string.Empty);

		importButton.SetActive(false);
		exportButton.SetActive(false);

		if (coroutine.GetCoroutineType() == CloudSave_ServerCoroutine.CoroutineType.LoadGameSave)
		{
			cloudSavePreviewText.text = TranslateText("tCloudDownloadingCloudSaveInfo");
		}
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

		if (runningCoroutine.GetCoroutineType() == CloudSave_ServerCoroutine.CoroutineType.LoadGameSave)
		{
			OnEndCoroutineLoad();
		}
		else if (runningCoroutine.GetCoroutineType() == CloudSave_ServerCoroutine.CoroutineType.StoreGameSave)
		{
			OnEndCoroutineStore();
		}
		else
		{
			Debug.LogError("unknown coroutine");
		}

		// Destroyed only after the handlers above, because they read the result from
		// runningCoroutine.
		runningCoroutine.Destroy();
		runningCoroutine = null;

		// This runs on failure too, so the buttons are rebuilt from whatever cloud save the
		// session already holds; after the request is cleared, so an upload to an empty cloud
		// can start.
		if (coroutine.GetCoroutineType() == CloudSave_ServerCoroutine.CoroutineType.LoadGameSave)
		{
			UpdateAfterReceivedCloudSave();
		}
	}

	protected void OnEndCoroutineLoad()
	{
		// On failure nothing is done here; OnEndCoroutine then rebuilds the buttons from the cloud
		// save the session already held.
		bool result = runningCoroutine.GetResult();

		if (result)
		{
			InfoMessage(string.Empty);
		}

		if (result)
		{
			string savedGame = (runningCoroutine as CloudSave_ServerCoroutine_LoadGameSave).GetResultLoadedSave();
			// Hands the downloaded text to the controller; UpdateAfterReceivedCloudSave, which
			// runs next, reads CloudSave_UserSession.cloudSave for the preview and the comparison.
			CloudSave_Controller.Instance.OnReceivedCloudSave(this, savedGame, true);
		}
	}

	protected void OnEndCoroutineStore()
	{
		bool result = runningCoroutine.GetResult();

		if (result)
		{
			CloudSave_Controller.Instance.OnSendSaveToCloud(this, localSave);

			InfoMessage(string.Empty);
			cloudSavePreviewText.text = CloudSave_GameInterface.instance.GetSavePreview(CloudSave_UserSession.cloudSave);

			exportButton.SetActive(false);
			importButton.SetActive(false);
		}
		else
		{
			// A failed upload leaves the cloud save unchanged, so the buttons and messages are
			// rebuilt from the same comparison as before.
			UpdateAfterReceivedCloudSave();
		}
	}

	protected void FillLoginInfo()
	{
		string email = CloudSave_UserSession.logged_email;

		if (checkboxShowEmail != null && !checkboxShowEmail.isChecked)
		{
			int i = email.IndexOf('@');
			if (i > 0)
			{
				string hiddenEmail = string.Empty;
				for (int p = 0; p < i; p++)
				{
					hiddenEmail += "*";
				}
				hiddenEmail += email.Substring(i);

				email = hiddenEmail;
			}
		}

		loginInfoText.text = TranslateText("tCloudInfoLoggedAsEmail") + " " + email;
		// Sent with the default options, so the text objects are expected to handle TextChanged.
		loginInfoText.gameObject.SendMessage("TextChanged");
		loginInfoText2.text = TranslateText("tCloudInfoAccountID") + " " + CloudSave_UserSession.GetStringUIDFromAccountID(CloudSave_UserSession.logged_account_id);
		loginInfoText2.gameObject.SendMessage("TextChanged");
	}

	protected void UpdateAfterReceivedCloudSave()
	{
		if (CloudSave_UserSession.cloudSave.Length > 0)
		{
			cloudSavePreviewText.text = CloudSave_GameInterface.instance.GetSavePreview(CloudSave_UserSession.cloudSave);
		}
		else
		{
			cloudSavePreviewText.text = TranslateText("tCloudNoSaveInCloudInfo");
		}

		// The cloud save is passed first: Better offers import, Worse offers export, and Conflict
		// offers both.
		var compareResult = CloudSave_GameInterface.instance.CompareSave(CloudSave_UserSession.cloudSave, localSave);
		importButton.SetActive(compareResult == CloudSave_GameInterface.CompareSaveResult.Better || compareResult == CloudSave_GameInterface.CompareSaveResult.Conflict);
		exportButton.SetActive(compareResult == CloudSave_GameInterface.CompareSaveResult.Worse || compareResult == CloudSave_GameInterface.CompareSaveResult.Conflict);

		// When the save is tied to a different, non-zero cloud account than the logged-in one,
		// export is withheld and only import is offered.
		if (compareResult == CloudSave_GameInterface.CompareSaveResult.Conflict && CloudSave_GameInterface.instance.GetSaveCloudUserId() != 0
			&& CloudSave_GameInterface.instance.GetSaveCloudUserId() != CloudSave_UserSession.logged_account_id)
		{
			exportButton.SetActive(false);
			InfoMessage("tCloudMessageSavesConflictInfoCloudMenuDifferentCloudUsers");
		}
		else if (compareResult == CloudSave_GameInterface.CompareSaveResult.Conflict)
		{
			InfoMessage("tCloudMessageSavesConflictInfoCloudMenu");
		}

		// An empty cloud with a better local save starts the upload at once; OnClickExport still
		// applies its own checks first.
		if (compareResult == CloudSave_GameInterface.CompareSaveResult.Worse && CloudSave_UserSession.cloudSave.Length == 0)
		{
			OnClickExport();
		}
	}

	public void OnClickBack()
	{
		CloudSave_Controller.Instance.On_MenuScreen_Back();
	}

	public void OnSwitchShowEmail(bool on)
	{
		FillLoginInfo();
	}

	public void OnClickSetPassword()
	{
		if (runningCoroutine != null)
		{
			return;
		}

		CloudSave_Controller.Instance.On_MenuScreen_SetPassword();
	}

	public void OnClickLogout()
	{
		if (runningCoroutine != null)
		{
			return;
		}

		CloudSave_Controller.Instance.On_MenuScreen_Logout();
	}

	public void OnClickImport()
	{
		// Refused while an export warning is pending, so the two confirmations never overlap.
		if (runningCoroutine != null || confirmExportOlderTime > 0f)
		{
			return;
		}

		if (CloudSave_UserSession.cloudSave.Length > 0)
		{
			// The first click on a cloud save older than the local one only warns and stamps the
			// time; a second click before Update clears the stamp goes on to import.
			if (CloudSave_GameInterface.instance.CompareSave(CloudSave_UserSession.cloudSave, localSave) == CloudSave_GameInterface.CompareSaveResult.Worse
				&& confirmImportOlderTime == 0f)
			{
				InfoMessage("tCloudConfirmImportWorseSaveMessage");
				confirmImportOlderTime = Time.time;
			}
			else
			{
				if (confirmImportOlderTime > 0f)
				{
					confirmImportOlderTime = 0f;
					InfoMessage(string.Empty);
				}

				CloudSave_GameInterface.instance.ImportGameSave(CloudSave_UserSession.cloudSave);

				// The local snapshot now equals the cloud save, so neither direction is offered
				// any more.
				localSave = CloudSave_UserSession.cloudSave;
				localSavePreviewText.text = CloudSave_GameInterface.instance.GetSavePreview(localSave);

				exportButton.SetActive(false);
				importButton.SetActive(false);
			}
		}
	}

	public void OnClickExport()
	{
		if (runningCoroutine != null || confirmImportOlderTime > 0f)
		{
			return;
		}

		// The arguments are reversed compared with UpdateAfterReceivedCloudSave: this asks whether
		// the local save is worse than the cloud save.
		if (CloudSave_GameInterface.instance.CompareSave(localSave, CloudSave_UserSession.cloudSave) == CloudSave_GameInterface.CompareSaveResult.Worse
			&& confirmExportOlderTime == 0f)
		{
			InfoMessage("tCloudConfirmExportWorseSaveMessage");
			confirmExportOlderTime = Time.time;
		}
		else
		{
			if (confirmExportOlderTime > 0f)
			{
				confirmExportOlderTime = 0f;
				InfoMessage(string.Empty);
			}

			CloudSave_Controller.Instance.SetLastStoreTime();

			runningCoroutine = CloudSave_ServerCoroutine.Instantiate(CloudSave_ServerCoroutine.CoroutineType.StoreGameSave, this);
			(runningCoroutine as CloudSave_ServerCoroutine_StoreGameSave).InitParams(localSave);
			StartCoroutine(runningCoroutine.Run());
		}
	}
}
