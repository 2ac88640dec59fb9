using System.Drawing;

namespace ScreenArchitect.Controls.Shape.Design
{
    /// <summary>
    /// Defaults of the box shape's text.
    /// </summary>
    public static class Fonts
    {
        public static readonly Color DefaultBoxTextColor = Color.Black;

        public static readonly Font DefaultBoxShapeFont = new Font(FontFamily.GenericSansSerif, 8.25F);
    }
}
