// Stand-in for Rewired's Controller: an input device whose values the host sets by action name.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Controller
	{
		public ControllerType type;
		public ControllerMap map;

		Dictionary<string, float> values = new Dictionary<string, float>();
		// Frame in which each press went down: the running frame, or between frames the next one.
		Dictionary<string, int> downFrame = new Dictionary<string, int>();

		public Controller(ControllerType type)
		{
			this.type = type;
			map = new ControllerMap(type);
		}

		public void SetAxis(string actionName, float value)
		{
			if (value != 0 && GetAxis(actionName) == 0)
				downFrame[actionName] = Time.frameCount;
			values[actionName] = value;
		}

		public void SetButton(string actionName, bool pressed)
		{
			SetAxis(actionName, pressed ? 1 : 0);
		}

		public float GetAxis(string actionName)
		{
			float v;
			values.TryGetValue(actionName, out v);
			return v;
		}

		public bool GetButton(string actionName)
		{
			return GetAxis(actionName) != 0;
		}

		// A press counts as down only in the frame in which it went down, read or not.
		public bool GetButtonDown(string actionName)
		{
			return GetButton(actionName) && downFrame[actionName] == Time.frameCount;
		}
	}
}
