// Stand-in for the SourceGrid / DevAge.Drawing grid libraries (no registry serves them): only the members this code base uses.
using System.Drawing;

namespace DevAge.Drawing
{
    /// <summary>
    /// Names equal System.Drawing.ContentAlignment's (cells persist and map them by name).
    /// </summary>
    public enum ContentAlignment
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public interface IBorder
    {
    }

    /// <summary>
    /// One side of a border; a width of 0 draws nothing.
    /// </summary>
    public struct BorderLine
    {
        public static readonly BorderLine Black1Width = new BorderLine(Color.Black, 1);
        public static readonly BorderLine NoBorder = new BorderLine(Color.Black, 0);

        public Color Color;
        public int Width;

        public BorderLine(Color color, int width)
        {
            Color = color;
            Width = width;
        }
    }

    /// <summary>
    /// The four sides of a cell border; the default value shows no side.
    /// </summary>
    public struct RectangleBorder : IBorder
    {
        public BorderLine Top;
        public BorderLine Bottom;
        public BorderLine Left;
        public BorderLine Right;
    }
}
