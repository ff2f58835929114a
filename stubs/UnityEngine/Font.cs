// Stand-in for Unity's Font: a name, a size and a material.
namespace UnityEngine
{
	public class Font : Object
	{
		public int fontSize = 13;
		public Material material;
	}
}
