// Stand-in for Rewired's ReInput.PlayerHelper: the players, made on first request.
using System.Collections.Generic;

namespace Rewired
{
	public class PlayerHelper
	{
		public List<Player> AllPlayers = new List<Player>();

		public Player GetPlayer(int playerId)
		{
			Player p = AllPlayers.Find(x => x.id == playerId);
			if (p == null)
			{
				p = new Player(playerId);
				AllPlayers.Add(p);
			}
			return p;
		}
	}
}
