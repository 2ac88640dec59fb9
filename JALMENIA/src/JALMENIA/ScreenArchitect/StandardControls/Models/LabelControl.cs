/*
 * Text label model whose defaults are top-left alignment, an 8.25-point generic sans-serif font
 * and black text.
 */
using System;
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class LabelControl : Control
	{
		private ContentAlignment _textAlign = ContentAlignment.TopLeft;
		private Font _font = new Font(FontFamily.GenericSansSerif, 8.25F);
		private Color _foreColor = Color.Black;

	    public ContentAlignment TextAlign
	    {
	        get { return _textAlign; }
	        set { _textAlign = value; }
	    }

	    public Font Font
	    {
	        get { return _font; }
	        set { _font = value; }
	    }

	    public Color ForeColor
		{
            get { return _foreColor; }
			set { _foreColor = value; }
		}

		#region Overrides of ICloneable

		/// <summary>
		/// A field-by-field copy, so the clone and the original refer to the same Font object.
		/// </summary>
		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
