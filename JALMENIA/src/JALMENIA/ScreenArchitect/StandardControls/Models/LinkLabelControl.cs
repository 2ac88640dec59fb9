/*
 * Hyperlink label model whose defaults are blue, underlined 8.25-point sans-serif text aligned
 * top-left. It carries a Link that is created empty when read while unset, so reading it never
 * yields null.
 */
using System;
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public class LinkLabelControl : Control, ILinkable
	{
		private Color _foreColor = Color.Blue;
        private Font _font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Underline);
		private ContentAlignment _textAlign = ContentAlignment.TopLeft;

        private Link _link;
	    public Link Link
	    {
	        get
	        {
	            if (_link == null)
	                _link = new Link();
	            return _link;
	        }
	        set
	        {
	            _link = value;
	        }
	    }

		public Color ForeColor
		{
            get { return _foreColor; }
			set { _foreColor = value; }
		}

		public Font Font
		{
            get { return _font; }
			set { _font = value; }
		}

		public ContentAlignment TextAlign
		{
            get { return _textAlign; }
			set { _textAlign = value; }
		}

		#region Overrides of ICloneable

		/// <summary>
		/// A field-by-field copy, so the Font and any Link already created are the same objects in
		/// the clone and the original.
		/// </summary>
		public override object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
