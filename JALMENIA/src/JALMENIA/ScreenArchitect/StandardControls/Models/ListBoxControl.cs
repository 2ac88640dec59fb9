/*
 * List box model; its clone copies each field, including the item list reference.
 */
using System;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class ListBoxControl : AbstractListControl
	{
	    #region Overrides of ICloneable

		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
