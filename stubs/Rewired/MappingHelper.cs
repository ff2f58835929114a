// Stand-in for Rewired's ReInput.MappingHelper: the actions, one for every name asked for.
using System.Collections.Generic;

namespace Rewired
{
	public class MappingHelper
	{
		Dictionary<string, InputAction> actions = new Dictionary<string, InputAction>();

		public InputAction GetAction(string actionName)
		{
			InputAction a;
			if (!actions.TryGetValue(actionName, out a))
			{
				a = new InputAction(actionName);
				actions[actionName] = a;
			}
			return a;
		}
	}
}
