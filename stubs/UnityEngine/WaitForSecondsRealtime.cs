// Stand-in for Unity's WaitForSecondsRealtime (unscaled time).
namespace UnityEngine
{
	public sealed class WaitForSecondsRealtime : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}
}
