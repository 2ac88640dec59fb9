using System.Drawing;

namespace ScreenArchitect.Generator.Html.Rendering
{
    /// <summary>
    /// Colours as CSS values.
    /// </summary>
    public static class ColorUtils
    {
        /// <summary>
        /// "#RRGGBB", or "transparent" for a fully transparent colour.
        /// </summary>
        public static string ToHtmlColor(this Color color)
        {
            if (color.A == 0)
            {
                return "transparent";
            }
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }
    }
}
