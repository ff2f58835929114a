// Stand-in for Unity's AudioClip: a name and a length; no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		// The length is the data chunk's size over the byte rate in the header.
		internal static AudioClip FromWav(byte[] wav)
		{
			int byteRate = System.BitConverter.ToInt32(wav, 28);
			for (int i = 12; i + 8 <= wav.Length; i += 8 + System.BitConverter.ToInt32(wav, i + 4))
				if (System.Text.Encoding.ASCII.GetString(wav, i, 4) == "data")
					return new AudioClip { length = byteRate > 0 ? (float)System.BitConverter.ToInt32(wav, i + 4) / byteRate : 0 };
			return new AudioClip();
		}
	}
}
