/*
 * Shows translated status messages in a TextMesh and translates this screen's child UI Text labels
 * when it starts. Every message goes through TranslateTextWithErrorParse, which lets
 * CloudSave_Utils.ParseErrorCode split out an error key and extra code, then translates through
 * the CloudSave_GameInterface.instance singleton, which must exist first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudSave_Screen : MonoBehaviour, CloudSave_CoroutineCallback
{
	public TextMesh messageField;
	
	void Start()
	{
		// Hides a blank message field at start so no empty line is shown.
		if (messageField != null && messageField.text.Length == 0)
			messageField.gameObject.SetActive(false);
		TranslateScreenTexts();
	}
	
	public virtual void ActivateScreen()
	{
	}

	public virtual void DeactivateScreen()
	{
	}

	public virtual void OnStartCoroutine(CloudSave_ServerCoroutine coroutine)
	{
	}

	public virtual void OnEndCoroutine(CloudSave_ServerCoroutine coroutine)
	{
	}

	public virtual void InfoMessage(string strMsg)
	{
		SetInfoMessageText(TranslateTextWithErrorParse(strMsg));
	}
	
	public virtual void InfoMessage(string strMsg1, string strMsg2)
	{
		SetInfoMessageText(TranslateTextWithErrorParse(strMsg1) + " " + TranslateTextWithErrorParse(strMsg2));
	}

	public virtual void SetInfoMessageText(string strMsg)
	{
		if (messageField != null)
		{
			messageField.text = strMsg;
			if (strMsg.Length > 0)
			{
				messageField.gameObject.SetActive(true);
				// DontRequireReceiver means no error is raised when no component handles
				// Calculate.
				messageField.gameObject.SendMessage("Calculate", SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				messageField.gameObject.SetActive(false);
			}
		}
	}
	
	protected string TranslateText(string msg)
	{
		return CloudSave_GameInterface.instance.TranslateText(msg);
	}
	
	public static string TranslateTextWithErrorParse(string msg)
	{
		string strResult;
		string errorTranslation;
		string errorExtCode;
		
		if (CloudSave_Utils.ParseErrorCode(msg, out errorTranslation, out errorExtCode))
		{
			strResult = CloudSave_GameInterface.instance.TranslateText(errorTranslation);
			// An extra error code is appended untranslated after the translated error text.
			if (errorExtCode.Length > 0)
				strResult = strResult + " " + errorExtCode;
		}
		else
			strResult = CloudSave_GameInterface.instance.TranslateText(msg);
		return strResult;
	}
	
	protected void TranslateScreenTexts()
	{
		Text[] childrens = gameObject.GetComponentsInChildren<Text>(true);
		
		foreach(Text child in childrens)
		{
			// Only labels starting with 't' count as translation keys; the length check keeps
			// index 0 from throwing on empty text.
			if (child.text.Length > 0 && child.text[0] == 't')
				child.text = TranslateText(child.text);
		}
	}
}
