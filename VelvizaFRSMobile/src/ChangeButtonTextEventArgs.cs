/*
 * Carries a button caption from an event's sender to its handler; the text is fixed at
 * construction.
 */
using System;

namespace Velviza.FRS.Mobile
{
	public class ChangeButtonTextEventArgs : EventArgs
	{
		public ChangeButtonTextEventArgs(string buttonText)
		{
			ButtonText = buttonText;
		}

		public string ButtonText
		{
			get;
			private set;
		}
	}
}
