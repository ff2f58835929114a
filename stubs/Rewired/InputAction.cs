// Stand-in for Rewired's InputAction: an action's names as shown to the user.
namespace Rewired
{
	public class InputAction
	{
		private string _descriptiveName;
		private string _positiveDescriptiveName = "";
		private string _negativeDescriptiveName = "";

		public InputAction(string name)
		{
			_descriptiveName = name;
		}

		public string positiveDescriptiveName { get { return _positiveDescriptiveName; } }
		public string negativeDescriptiveName { get { return _negativeDescriptiveName; } }
	}
}
