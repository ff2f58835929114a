// Stand-in for Unity's AudioClip: a name and a length; no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}
}
