using UnityEngine;

/// <summary>
/// Forwards only info messages to the base callback. Coroutine start and end are swallowed, and
/// with a null base callback everything is dropped.
/// </summary>
public class CloudSave_CoroutineCallback_InfoOnly : CloudSave_CoroutineCallback
{
	protected CloudSave_CoroutineCallback baseCallback;
	
	public CloudSave_CoroutineCallback_InfoOnly(CloudSave_CoroutineCallback _baseCallback)
	{
		baseCallback = _baseCallback;
	}
	
	public void OnStartCoroutine(CloudSave_ServerCoroutine coroutine)
	{
	}

	public void OnEndCoroutine(CloudSave_ServerCoroutine coroutine)
	{
	}

	public void InfoMessage(string strMsg)
	{
		if (baseCallback != null)
			baseCallback.InfoMessage(strMsg);
	}

	public void InfoMessage(string strMsg1, string strMsg2)
	{
		if (baseCallback != null)
			baseCallback.InfoMessage(strMsg1, strMsg2);
	}
}

/// <summary>
/// Base class the game subclasses. Every virtual member that isn't overridden only logs an error
/// and returns an empty string, 0, null, false, true or Equal.
/// </summary>
public class CloudSave_GameInterface : MonoBehaviour
{
	public enum CompareSaveResult
	{
		Equal,//save1 == save2
		Better,//save1 is better for the payer that save2
		Worse,//save2 is better for the payer that save1
		Conflict,//save1 and save2 cannot be compared.
	};
	
	public enum SoundType
	{
		ClickButton,
	};
	
	public static CloudSave_GameInterface instance = null;

	protected bool destroyingUnwantedThis = false;
	
	/// <summary>
	/// First instance becomes the singleton and survives scene loads. Any later copy flags itself
	/// and destroys its whole GameObject.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			destroyingUnwantedThis = true;
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Only the live instance clears the static reference, so a duplicate being destroyed leaves
	/// the survivor registered.
	/// </summary>
	public virtual void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public virtual string GetTextsLanguageID()
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}

	public virtual string TranslateText(string trl)
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}

	public virtual string GetGameID()
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}

	public virtual string GetGameVersion()
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}
	
	//return to main menu screen
	public virtual void BackToMainMenuScene()
	{
		Debug.LogError("must be implemented");
	}

	public virtual uint GetSaveCloudUserId()
	{
		Debug.LogError("must be implemented");
		return 0;
	}

	public virtual string GetSaveName()
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}
	
	//Cloud save send (whene CloudSave_GameParameters.sendSaveHasBeenChanged) or get on game loading cloud game save (CloudSave_GameParameters.getSaveOnLoad)
	public virtual string ExportGameSave()
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}
	
	//Cloud save received from server, get on game loading cloud game save
	public virtual void ImportGameSave(string cloudSave)
	{
		Debug.LogError("must be implemented");
	}
	
	//when theire is no registered user on cloud, so local game save (or other game options) must be send to the server on registration
	public virtual void DeleteLocalSaveOnRegister()
	{
		Debug.LogError("must be implemented");
	}

	//for http acces to the save. It's used when CloudSave_GameParameters.getSavePreviewByName is true.
	//return HTTP_GET variable list (var1=val1&var2=val2). This list can contain CloudSave_GameParameters.hGetVarSaveName that will be fill
	//by the save we want to get a preview
	public virtual string GetSavePreviewLabels()
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}
	
	//for http acces to the save. It's used when CloudSave_GameParameters.getSavePreviewByName is true.
	//return a formated text preview for a save, used to display information in saves list
	public virtual string GetSavePreview(string save)
	{
		Debug.LogError("must be implemented");
		return string.Empty;
	}
	
	/// <summary>
	/// Read from save1's side: Better means save1 is better for the player than save2. The default
	/// reports any two saves as Equal.
	/// </summary>
	public virtual CompareSaveResult CompareSave(string save1, string save2)
	{
		Debug.LogError("must be implemented");
		return CompareSaveResult.Equal;
	}
	
	//Return true if game can process save updated on cloud server, return false if the game save can't be update in the near future, for example a
	//turn fight is running, so cloud save will be process on the beginning of the next level or other safe aera.
	public virtual bool CanSendChangedLocalSaveInCurrentLevel()
	{
		Debug.LogError("must be implemented");
		return true;
	}
	
	public virtual GameObject GetCloudStatusLineObject()
	{
		Debug.LogError("must be implemented");
		return null;
	}
	
	public virtual bool ShowCloudSavesConflictMessageBox()
	{
		Debug.LogError("must be implemented");
		return false;
	}
	
	//sound from game
	public virtual void PlaySound(SoundType sndType)
	{
		Debug.LogError("must be implemented");
	}

	//Display Cloud BLOCKED/CHECKING/OFF screens
	public virtual void OnShowCloudScreens()
	{
		Debug.LogError("must be implemented");
	}
}
