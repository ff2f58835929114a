// Stand-in for Unity's Font: a name and a size.
namespace UnityEngine
{
	public class Font : Object
	{
		public int fontSize = 13;
		public Material material;
	}
}
