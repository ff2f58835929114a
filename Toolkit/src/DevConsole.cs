/*
 * On-screen log console kept as a single instance across scene loads. Static Log writes through
 * that instance, or buffers text in startText until an instance exists, and Start flushes the
 * buffer. Each entry may be filtered by prefix, echoed to Debug.Log, wrapped to the screen width
 * and appended to a UI Text. The oldest lines are dropped once the text is taller than the screen,
 * and the font size is set once from Screen.dpi to about 2.5 mm.
 */
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------
public class DevConsole : MonoBehaviour
{
	public bool outputToGUI = true;
	public bool outputToDebugLog = true;

	public Text textUI = null;
	/// <summary>
	/// Compared without regard to case. When the array is non-empty, only messages starting with
	/// one of these prefixes are kept; an empty array lets every message through.
	/// </summary>
	public string[] filterLogPrefixes;

	const float fontSizeMM = 2.5f;
	protected bool textScaleUpdated = false;

	protected static string startText = string.Empty;
	protected static DevConsole instance = null;

	//---------------------------------------------------------------------------
	void Awake()
	{
		// The first instance is kept, and any later copy destroys its own game object.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	//---------------------------------------------------------------------------
	private void Start()
	{
		UpdateTextScale();

		if (textUI && startText.Length > 0)
		{
			textUI.text = startText;
			startText = string.Empty;
			ClipText();
		}
	}

	//---------------------------------------------------------------------------
	private void Update()
	{
	}

	//---------------------------------------------------------------------------
	private void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	//---------------------------------------------------------------------------
	static public bool IsLogging()
	{
		if (instance != null)
		{
			return true;
		}

		return false;
	}

	//---------------------------------------------------------------------------
	static public void Log(string log)
	{
		if (!instance)
		{
			// Before any instance exists, each message is buffered and given a trailing newline if
			// it lacks one.
			startText += log;
			if (log.Length > 0 && log[log.Length - 1] != '\n')
			{
				startText += '\n';
			}

			return;
		}

		// A console that exists but is inactive drops messages rather than buffering them.
		if (!instance.gameObject.activeSelf)
		{
			return;
		}

		// Anything still buffered is written first, so messages keep their order.
		if (startText.Length > 0)
		{
			instance.LogInternal(startText);
			startText = string.Empty;
		}

		instance.LogInternal(log);
	}

	//---------------------------------------------------------------------------
	static public void Clear()
	{
		startText = string.Empty;

		if (!instance || !instance.gameObject.activeSelf)
		{
			return;
		}

		instance.ClearInternal();
	}

	//---------------------------------------------------------------------------
	void LogInternal(string log)
	{
		if (filterLogPrefixes.Length > 0)
		{
			int i;
			for (i = 0; i < filterLogPrefixes.Length; i++)
			{
				if (log.Length >= filterLogPrefixes[i].Length
				&& string.Compare(log.Substring(0, filterLogPrefixes[i].Length).ToLower(), filterLogPrefixes[i].ToLower()) == 0)
				{
					break;
				}
			}
			// Reaching the end of the loop without a break means no prefix matched.
			if (i >= filterLogPrefixes.Length)
			{
				return;
			}
		}

		if (outputToDebugLog)
		{
			Debug.Log(log);
		}

		if (outputToGUI)
		{
			log = BreakLogMsgToScreenWidth(log, false);

			textUI.text = textUI.text + log;
			if (log.Length > 0 && log[log.Length - 1] != '\n')
			{
				textUI.text += '\n';
			}

			ClipText();
		}
	}

	//---------------------------------------------------------------------------
	void ClipText()
	{
		int pos;

		// Height is scaled by the parent's y scale. Whole first lines are removed until the text
		// fits, stopping when no newline remains.
		while (textUI.text.Length > 0 && (textUI.preferredHeight * textUI.gameObject.transform.parent.transform.localScale.y) > Screen.height)
		{
			pos = textUI.text.IndexOf('\n');

			if (pos < 0)
			{
				break;
			}

			textUI.text = textUI.text.Substring(pos + 1);
		}
	}

	//---------------------------------------------------------------------------
	protected string BreakLogMsgToScreenWidth(string msg, bool recurrent)
	{
		// Width is measured by putting the text into textUI, so its real text is saved and
		// restored, and an inactive object is switched on for the measurement.
		bool wasActive = false;
		string previousText = string.Empty;

		if (!recurrent)
		{
			wasActive = textUI.gameObject.activeSelf;

			if (!wasActive)
			{
				textUI.gameObject.SetActive(true);
			}

			previousText = textUI.text;
		}

		textUI.text = msg;

		int currPos = msg.Length - 1;
		string clippedString = string.Empty;

		// Cuts at the last space until the text fits. Example: with "aaa bbb ccc" too wide, msg
		// becomes "aaa bbb" and clippedString " ccc", and this repeats while it is still too wide.
		while ((textUI.preferredWidth * textUI.gameObject.transform.parent.transform.localScale.x) > Screen.width && currPos > 0)
		{
			currPos = msg.LastIndexOf(' ', currPos);
			if (currPos < 0)
			{
				break;
			}

			clippedString = msg.Substring(currPos) + clippedString;
			msg = msg.Substring(0, currPos);
			currPos--;

			textUI.text = msg;
		}

		// If the cuts reach a space at index 0, msg is empty; the remainder is then used as the
		// line whole, so the same text is not split again.
		if (msg.Length == 0 && clippedString.Length > 0)
		{
			msg = clippedString;
			clippedString = string.Empty;
		}

		if (clippedString.Length > 0)
		{
			// The remainder, which still starts with its space, is wrapped recursively onto the
			// following lines.
			clippedString = BreakLogMsgToScreenWidth(clippedString, true);

			msg += "\n";
			msg += clippedString;
		}

		if (!recurrent)
		{
			if (!wasActive)
			{
				textUI.gameObject.SetActive(false);
			}

			textUI.text = previousText;
		}

		return msg;
	}

	//---------------------------------------------------------------------------
	private void ClearInternal()
	{
		textUI.text = string.Empty;
	}

	//---------------------------------------------------------------------------
	private void UpdateTextScale()
	{
		if (textScaleUpdated)
		{
			return;
		}

		textScaleUpdated = true;

		// Screen.dpi is 0 when unknown, and then the font size set in the scene is kept.
		if (Screen.dpi == 0)
		{
			return;
		}

		// Example: 2.5 mm is about 0.098 inch, and at 320 dpi that rounds to 31 pixels.
		float fontSizeInches = fontSizeMM / 25.4f;

		int fontSizePixel = Mathf.RoundToInt(fontSizeInches * Screen.dpi);

		textUI.fontSize = fontSizePixel;
	}
}
