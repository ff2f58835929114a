// Stand-in for Rewired's Joystick: a gamepad the host attaches to a player, with vibration motors.
using UnityEngine;

namespace Rewired
{
	public class Joystick : Controller
	{
		public int vibrationMotorCount;
		float[] motorLevel;
		float[] motorUntil;

		/// <summary>
		/// The host sets the motor count here, while Rewired reads it from the device.
		/// </summary>
		public Joystick(int vibrationMotorCount = 2) : base(ControllerType.Joystick)
		{
			this.vibrationMotorCount = vibrationMotorCount;
			motorLevel = new float[vibrationMotorCount];
			motorUntil = new float[vibrationMotorCount];
		}

		public bool supportsVibration { get { return vibrationMotorCount > 0; } }

		public void SetVibration(int motorIndex, float motorLevel, float duration)
		{
			this.motorLevel[motorIndex] = motorLevel;
			motorUntil[motorIndex] = Time.unscaledTime + duration;
		}

		public float GetVibration(int motorIndex)
		{
			return Time.unscaledTime < motorUntil[motorIndex] ? motorLevel[motorIndex] : 0;
		}
	}
}
