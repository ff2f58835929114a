// Stand-in for Unity's AudioSource: plays nothing, but keeps what it was asked to play and for how long.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		float startedAt = -1f;

		public bool isPlaying
		{
			get { return startedAt >= 0 && clip != null && (Time.time - startedAt < clip.length / (pitch == 0 ? 1 : pitch)); }
		}

		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1f; }
		public void Pause() { startedAt = -1f; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}
}
