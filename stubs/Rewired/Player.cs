// Stand-in for Rewired's Player: reads actions from the devices assigned to one player.
using System;

namespace Rewired
{
	public class Player
	{
		public int id;
		public ControllerHelper controllers = new ControllerHelper();

		public Player(int id)
		{
			this.id = id;
		}

		// The device pushed furthest gives the value.
		public float GetAxis(string actionName)
		{
			float ret = 0;
			foreach (Controller c in controllers.Assigned())
			{
				float v = c.GetAxis(actionName);
				if (Math.Abs(v) > Math.Abs(ret))
					ret = v;
			}
			return ret;
		}

		public bool GetButton(string actionName)
		{
			foreach (Controller c in controllers.Assigned())
			{
				if (c.GetButton(actionName))
					return true;
			}
			return false;
		}

		// Down when any assigned device's press went down in this frame.
		public bool GetButtonDown(string actionName)
		{
			bool down = false;
			foreach (Controller c in controllers.Assigned())
				down |= c.GetButtonDown(actionName);
			return down;
		}

		public bool IsCurrentInputSource(string actionName, ControllerType controllerType)
		{
			foreach (Controller c in controllers.Assigned())
			{
				if (c.type == controllerType && c.GetAxis(actionName) != 0)
					return true;
			}
			return false;
		}

		public void SetVibration(int motorIndex, float motorLevel, float duration, bool stopOtherMotors)
		{
			foreach (Joystick j in controllers.Joysticks)
			{
				if (!j.supportsVibration)
					continue;
				if (stopOtherMotors)
				{
					for (int i = 0; i < j.vibrationMotorCount; i++)
						j.SetVibration(i, 0, 0);
				}
				j.SetVibration(motorIndex, motorLevel, duration);
			}
		}
	}
}
