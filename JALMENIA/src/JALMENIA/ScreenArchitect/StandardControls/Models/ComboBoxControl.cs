/*
 * Drop-down list model whose clone copies each field, including the item list reference.
 */
using System;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class ComboBoxControl : AbstractListControl
	{
	    #region Overrides of ICloneable

		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
