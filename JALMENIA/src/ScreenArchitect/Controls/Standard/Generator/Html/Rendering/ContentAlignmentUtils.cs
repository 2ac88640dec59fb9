using System.Drawing;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.StandardControls;

namespace ScreenArchitect.Controls.Standard.Generator.Html.Rendering
{
    /// <summary>
    /// Places text in a control the way a label aligns it, so the generated page puts the text
    /// where the designer shows it.
    /// </summary>
    public static class ContentAlignmentUtils
    {
        /// <summary>
        /// The horizontal part: Near for the left column, Center, Far for the right column.
        /// </summary>
        public static StringAlignment TranslateAlignment(this ContentAlignment alignment)
        {
            return PrototypeLabel.TranslateAlignment(alignment);
        }

        /// <summary>
        /// The text renderer flags for the alignment, with word breaks as the label wraps its text.
        /// </summary>
        public static TextFormatFlags GetFlagsForAlignment(this ContentAlignment alignment)
        {
            var flags = TextFormatFlags.WordBreak;
            switch (alignment.TranslateAlignment())
            {
                case StringAlignment.Center: flags |= TextFormatFlags.HorizontalCenter; break;
                case StringAlignment.Far: flags |= TextFormatFlags.Right; break;
            }
            switch (PrototypeLabel.TranslateLineAlignment(alignment))
            {
                case StringAlignment.Center: flags |= TextFormatFlags.VerticalCenter; break;
                case StringAlignment.Far: flags |= TextFormatFlags.Bottom; break;
            }
            return flags;
        }

        /// <summary>
        /// Where text of the given size starts inside the container: a 40×20 text right-aligned
        /// at the bottom of a 100×50 control starts at (60, 30).
        /// </summary>
        public static Point CalculateOffset(Size container, Size text, ContentAlignment alignment)
        {
            return new Point(Share(container.Width - text.Width, alignment.TranslateAlignment()),
                             Share(container.Height - text.Height, PrototypeLabel.TranslateLineAlignment(alignment)));
        }

        private static int Share(int space, StringAlignment alignment)
        {
            switch (alignment)
            {
                case StringAlignment.Center: return space / 2;
                case StringAlignment.Far: return space;
                default: return 0;
            }
        }
    }
}
