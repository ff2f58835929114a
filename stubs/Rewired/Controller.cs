// Stand-in for Rewired's Controller: an input device whose values the host sets by action name.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public class Controller
	{
		public string name;
		public ControllerType type;
		public ControllerMap map;

		Dictionary<string, float> values = new Dictionary<string, float>();
		// Frame in which a press was first read; -1 until it is read.
		Dictionary<string, int> downFrame = new Dictionary<string, int>();

		public Controller(ControllerType type, string name)
		{
			this.type = type;
			this.name = name;
			map = new ControllerMap(type);
		}

		public void SetAxis(string actionName, float value)
		{
			if (value != 0 && GetAxis(actionName) == 0)
				downFrame[actionName] = -1;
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

		// A press counts as down throughout the first frame in which it is read.
		public bool GetButtonDown(string actionName)
		{
			if (!GetButton(actionName))
				return false;
			if (downFrame[actionName] == -1)
				downFrame[actionName] = Time.frameCount;
			return downFrame[actionName] == Time.frameCount;
		}
	}
}
