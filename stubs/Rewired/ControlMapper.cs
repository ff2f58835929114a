// Stand-in for Rewired's ControlMapper: the controls setup screen; nothing is drawn.
using System;
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class ControlMapper : MonoBehaviour
	{
		public LanguageData language;
		public bool showKeyboard = true;
		public bool showMouse = true;
		public event Action onScreenClosed;

		public void Open()
		{
		}
	}
}
