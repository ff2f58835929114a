using UnityEngine;

/// <summary>
/// Radio lines of the player's nation: clips in Resources/RADIO/&lt;dir&gt;/MISSION, BASE and INTRO.
/// A line doesn't cut into one that is playing (Stop first for that); a missing clip plays nothing.
/// </summary>
public class Radio
{
	/// <summary>
	/// Indexed by nation; US speaks English.
	/// </summary>
	static string[] dirs = new string[] { "EN", "EN", "RU", "DE", "JP" };
	static AudioSource source;

	public static string GetRadioDir()
	{
		return dirs[Player.GetNation()];
	}

	public static void Message(eRadio r)
	{
		Play("MISSION/" + r);
	}

	public static void MessageBase(string name)
	{
		Play("BASE/" + name);
	}

	public static void MessageI(string name)
	{
		Play("INTRO/" + name);
	}

	public static void Stop()
	{
		if (source != null)
			source.Stop();
	}

	static void Play(string name)
	{
		if (source == null) {
			GameObject g = new GameObject("Radio");
			Object.DontDestroyOnLoad(g);
			source = g.AddComponent<AudioSource>();
		}
		if (source.isPlaying || MUI_data.GetFloat(eSlider.sound) < 0.1f)
			return;

		AudioClip clip = Resources.Load<AudioClip>("RADIO/" + GetRadioDir() + "/" + name);
		if (clip == null)
			return;
		source.clip = clip;
		source.volume = MUI_data.GetFloat(eSlider.sound);
		source.Play();
	}
}
