// Stand-in for Rewired's ReInput: entry point to the players and the actions.
namespace Rewired
{
	public static class ReInput
	{
		public static PlayerHelper players = new PlayerHelper();
		public static MappingHelper mapping = new MappingHelper();
	}
}
