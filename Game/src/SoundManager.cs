using UnityEngine;

/// <summary>
/// Plays Resources/SOUNDS/&lt;fx&gt; on the object's AudioSource (added when missing) at the sound
/// volume; a missing clip plays nothing.
/// </summary>
public class SoundManager
{
	public static void Play(eSoundFX fx, GameObject g)
	{
		AudioClip clip = Resources.Load<AudioClip>("SOUNDS/" + fx);
		if (clip == null || MUI_data.GetFloat(eSlider.sound) < 0.1f)
			return;

		AudioSource a = g.GetComponent<AudioSource>();
		if (a == null)
			a = g.AddComponent<AudioSource>();
		a.volume = MUI_data.GetFloat(eSlider.sound);
		a.PlayOneShot(clip);
	}
}
