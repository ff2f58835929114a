// Stand-in for Rewired's InputAction: an action's names as shown to the user.
namespace Rewired
{
	public class InputAction
	{
		public string _descriptiveName;
		public string _positiveDescriptiveName = "";
		public string _negativeDescriptiveName = "";

		public InputAction(string name)
		{
			_descriptiveName = name;
		}

		public string positiveDescriptiveName { get { return _positiveDescriptiveName; } }
		public string negativeDescriptiveName { get { return _negativeDescriptiveName; } }
	}
}
