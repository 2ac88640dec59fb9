/*
 * Event data holding a non-null Screen; as a CancelEventArgs it lets a handler set Cancel, and the
 * constructor throws on null.
 */
using System;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	public class ScreenSavingEventArgs : CancelEventArgs
	{
		readonly Screen _screen;

		public ScreenSavingEventArgs(Screen screen)
		{
			if (screen == null)
			{
				throw new ArgumentNullException("screen");
			}
			_screen = screen;
		}

		public Screen Screen
		{
			get { return _screen; }
		}
	}
}
