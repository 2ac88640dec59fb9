/*
 * Holds the look and navigation target of a link control: an underlined 8.25-point sans-serif
 * font, a blue text color, a lazily created Link and a preview-exclusion flag.
 */
using System.Drawing;
using ScreenArchitect.Controls.Standard.Design;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace ScreenArchitect.Controls.Standard.Models
{
    [System.Serializable]
    public class TransparentLinkControl : Control, IPreviewExcludable, ILinkable
    {
        private Font _font = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Underline);
        private Color _foreColor = Color.Blue;

        private Link _link;
        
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

        /// <summary>
        /// The getter never returns null, because the first read creates an empty Link and keeps
        /// it, so later reads and edits act on that same instance.
        /// </summary>
        public Link Link
        {
            get
            {
                if(_link == null)
                {
                    _link = new Link();
                }
                return _link;
            }
            set { _link = value; }
        }

        public bool ExcludeFromPreview { get; set; }

        /// <summary>
        /// MemberwiseClone is a shallow copy, so the clone shares the Font and Link objects with
        /// the original; assigning a new Link to one leaves the other unchanged.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
