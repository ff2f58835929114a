// Stand-in for Rewired's ControllerMap: a device's bindings of elements to actions.
using System.Collections.Generic;

namespace Rewired
{
	public class ControllerMap
	{
		public ControllerType controllerType;
		public bool enabled = true;
		public List<ActionElementMap> AllMaps = new List<ActionElementMap>();

		public ControllerMap(ControllerType controllerType)
		{
			this.controllerType = controllerType;
		}

		public ActionElementMap Add(string actionName, ControllerElementType elementType, string elementIdentifierName)
		{
			var m = new ActionElementMap { controllerMap = this, actionName = actionName, elementType = elementType, elementIdentifierName = elementIdentifierName };
			AllMaps.Add(m);
			return m;
		}
	}
}
