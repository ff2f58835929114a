// Stand-in for Rewired's ActionElementMap: binds one element of a device to an action.
namespace Rewired
{
	public class ActionElementMap
	{
		public ControllerMap controllerMap;
		public string actionName;
		public ControllerElementType elementType;
		public string elementIdentifierName;
	}
}
