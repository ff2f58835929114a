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
		bool isOpen;

		public void Open()
		{
			isOpen = true;
		}

		// The player closes the screen.
		public void Close(bool save)
		{
			if (!isOpen) return;
			isOpen = false;
			if (onScreenClosed != null) onScreenClosed();
		}
	}
}
