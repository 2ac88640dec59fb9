/*
 * Shared default text styles: 8.25-point generic sans-serif, black for labels and blue underlined
 * for link labels. The fonts are single static instances, so callers must not dispose them.
 */
using System.Drawing;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    public static class Fonts
    {
        public static readonly Color DefaultLabelColor = Color.Black;
        public static readonly Font DefaultLabelFont = new Font(FontFamily.GenericSansSerif, 8.25f);

        public static readonly Color DefaultLinkLabelColor = Color.Blue;
        public static readonly Font DefaultLinkLabelFont = new Font(FontFamily.GenericSansSerif, 8.25f, FontStyle.Underline);
    }
}
