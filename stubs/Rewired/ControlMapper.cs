// Stand-in for Rewired's ControlMapper: the controls setup screen; nothing is drawn, it only opens and closes.
using System;
using UnityEngine;

namespace Rewired.UI.ControlMapper
{
	public class ControlMapper : MonoBehaviour
	{
		public LanguageData language;
		public bool showKeyboard = true;
		public bool showMouse = true;
		public bool isOpen;
		public event Action onScreenClosed;

		public void Open()
		{
			isOpen = true;
		}

		public void Close(bool save)
		{
			if (!isOpen)
				return;
			isOpen = false;
			if (onScreenClosed != null)
				onScreenClosed();
		}
	}
}
