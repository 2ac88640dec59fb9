/*
 * Model for a box shape. It holds border, fill and text colors, paddings, font and alignment, plus
 * a Link that the HTML renderer uses as the image's target.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Control = JALMENIA.ScreenArchitect.PrototypeModel.Control;

namespace JALMENIA.ScreenArchitect.ShapeControls.Models
{
	[Serializable]
    public class BoxShapeControl : Control, ILinkable
	{
	    private Link _link;

	    public Padding Padding { get; set; }

	    public Color ForeColor { get; set; }

        public Color BackColor { get; set; }

        public Color TextColor { get; set; }

        public Font Font { get; set; }

        public ContentAlignment TextAlign { get; set; }

        public Padding TextPadding { get; set; }

        /// <summary>
        /// The getter creates an empty Link on first read, so it never returns null, even after
        /// null has been assigned.
        /// </summary>
        public Link Link
        {
            get
            {
                if (_link == null) _link = new Link();
                return _link;
            }
            set { _link = value; }
        }

	    /// <summary>
	    /// Makes a shallow copy: the clone keeps the same Id and shares Font, AttachedProperties
	    /// and any existing Link with the original.
	    /// </summary>
	    public override object Clone()
	    {
	        return MemberwiseClone();
	    }
	}
}
