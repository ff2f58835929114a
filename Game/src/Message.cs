/*
 * Shows one message at a time. Show replaces the text, tells the text object it changed, opens the
 * window and sets its hide time; Update closes the window once that time passes.
 */
using UnityEngine;

/// <summary>
/// On-screen message line: Show puts the text up for the given seconds.
/// </summary>
public class Message : MonoBehaviour
{
	public TextMesh text;
	public GameObject window;

	static Message instance;
	float hideTime;

	public void Awake()
	{
		instance = this;
		window.SetActive(false);
	}

	public static void Show(string s, float seconds)
	{
		// Before any Message has woken, Show does nothing.
		if (instance == null)
			return;
		instance.text.text = s;
		instance.text.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
		instance.window.SetActive(true);
		instance.hideTime = Time.time + seconds;
	}

	public static bool IsVisible()
	{
		return instance != null && instance.window.activeSelf;
	}

	public void Update()
	{
		if (window.activeSelf && Time.time >= hideTime)
			window.SetActive(false);
	}
}
