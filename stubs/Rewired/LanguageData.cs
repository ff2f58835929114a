// Stand-in for Rewired's ControlMapper LanguageData: the texts of the controls setup screen.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class LanguageData : ScriptableObject
	{
		private string _yes = "Yes";
		private string _no = "No";
		private string _add = "Add";
		private string _replace = "Replace";
		private string _remove = "Remove";
		private string _cancel = "Cancel";
		private string _none = "None";
		private string _okay = "Okay";
		private string _done = "Done";
		private string _default = "Default";
	}
}
