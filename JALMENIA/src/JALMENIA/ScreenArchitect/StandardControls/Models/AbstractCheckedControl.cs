/*
 * Adds a checked state to the button model for checkable controls.
 */
using System;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public abstract class AbstractCheckedControl : ButtonControl
	{
		public bool Checked { get; set; }
	}
}
