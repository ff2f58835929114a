// Stand-in for Unity's IndexFormat: 16-bit mesh indices reach 65535 vertices, 32-bit ones more.
namespace UnityEngine.Rendering
{
	public enum IndexFormat { UInt16, UInt32 }
}
