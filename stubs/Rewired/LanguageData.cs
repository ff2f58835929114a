// Stand-in for Rewired's ControlMapper LanguageData: the texts of the controls setup screen.
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class LanguageData : ScriptableObject
	{
		public string _yes = "Yes";
		public string _no = "No";
		public string _add = "Add";
		public string _replace = "Replace";
		public string _remove = "Remove";
		public string _cancel = "Cancel";
		public string _none = "None";
		public string _okay = "Okay";
		public string _done = "Done";
		public string _default = "Default";
	}
}
