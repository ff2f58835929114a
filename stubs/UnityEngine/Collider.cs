// Stand-in for Unity's Collider: a component that can be switched off; no physics.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
