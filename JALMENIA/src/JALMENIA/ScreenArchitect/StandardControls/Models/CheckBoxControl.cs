/*
 * Checkbox model; its clone copies each field of the checked button as it is.
 */
using System;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class CheckBoxControl : AbstractCheckedControl
	{
	    #region Overrides of ICloneable

		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
