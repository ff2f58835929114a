// Stand-in for Rewired's Player.ControllerHelper: the devices assigned to a player.
using System.Collections.Generic;

namespace Rewired
{
	public class ControllerHelper
	{
		public bool hasKeyboard = true;
		public bool hasMouse = true;
		/// <summary>
		/// Each helper makes its own keyboard and mouse, while in Rewired every player shares the
		/// one system keyboard and mouse.
		/// </summary>
		public Controller Keyboard = new Controller(ControllerType.Keyboard);
		public Controller Mouse = new Controller(ControllerType.Mouse);
		public List<Joystick> Joysticks = new List<Joystick>();
		public MapHelper maps;

		public ControllerHelper()
		{
			maps = new MapHelper(this);
		}

		public int joystickCount { get { return Joysticks.Count; } }

		public void AddController(Joystick joystick, bool removeFromOtherPlayers)
		{
			if (removeFromOtherPlayers)
			{
				foreach (Player p in ReInput.players.AllPlayers)
					p.controllers.RemoveController(joystick);
			}
			RemoveController(joystick);
			Joysticks.Add(joystick);
		}

		public void RemoveController(Joystick joystick)
		{
			Joysticks.Remove(joystick);
		}

		public IEnumerable<Controller> Assigned()
		{
			if (hasKeyboard)
				yield return Keyboard;
			if (hasMouse)
				yield return Mouse;
			foreach (Joystick j in Joysticks)
				yield return j;
		}
	}
}
