/*
 * Text box model adding a multiline flag; cloning is a plain memberwise copy.
 */
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[System.Serializable]
	public class TextBoxControl : Control
	{
		public bool IsMultiline { get; set; }


		#region ICloneable Members

		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
