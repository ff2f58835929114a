// Stand-in for Rewired's Player.MapHelper: looks up the bindings of a player's devices.
using System.Collections.Generic;

namespace Rewired
{
	public class MapHelper
	{
		ControllerHelper controllers;

		public MapHelper(ControllerHelper controllers)
		{
			this.controllers = controllers;
		}

		public IEnumerable<ActionElementMap> ElementMapsWithAction(string actionName, bool skipDisabledMaps)
		{
			foreach (Controller c in controllers.Assigned())
			{
				if (skipDisabledMaps && !c.map.enabled)
					continue;
				foreach (ActionElementMap m in c.map.AllMaps)
				{
					if (m.actionName == actionName)
						yield return m;
				}
			}
		}

		public ActionElementMap GetFirstAxisMapWithAction(ControllerType controllerType, string actionName, bool skipDisabledMaps)
		{
			foreach (ActionElementMap m in ElementMapsWithAction(actionName, skipDisabledMaps))
			{
				if (m.controllerMap.controllerType == controllerType && m.elementType == ControllerElementType.Axis)
					return m;
			}
			return null;
		}
	}
}
