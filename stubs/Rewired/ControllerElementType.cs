// Stand-in for Rewired's ControllerElementType: an axis or a button of a device.
namespace Rewired
{
	public enum ControllerElementType
	{
		Axis,
		Button
	}
}
