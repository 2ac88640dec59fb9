using System;
using System.Drawing;
using System.Globalization;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Writes a color as "NamedColor:Name" or "ARGBColor:a:r:g:b" and reads it back.
    /// </summary>
    public static class ColorSerializer
    {
        private const char Separator = ':';

        /// <summary>
        /// Named colors (known and system colors) keep their name; all others are written as
        /// ARGB. Color.Empty is written as an empty string, which reads back as Color.Empty.
        /// </summary>
        public static string SerializeColor(Color color)
        {
            if (color.IsEmpty)
            {
                return String.Empty;
            }

            if (color.IsNamedColor)
            {
                return String.Format("{0}{1}{2}", ColorFormat.NamedColor, Separator, color.Name);
            }

            return String.Format(CultureInfo.InvariantCulture, "{0}{1}{2}{1}{3}{1}{4}{1}{5}",
                                 ColorFormat.ARGBColor, Separator, color.A, color.R, color.G, color.B);
        }

        /// <summary>
        /// Null or empty text gives Color.Empty; text in neither format throws FormatException.
        /// </summary>
        public static Color DeserializeColor(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return Color.Empty;
            }

            string[] parts = value.Trim().Split(Separator);
            if (parts.Length == 2 && parts[0] == ColorFormat.NamedColor.ToString())
            {
                return Color.FromName(parts[1]);
            }

            if (parts.Length == 5 && parts[0] == ColorFormat.ARGBColor.ToString())
            {
                return Color.FromArgb(ParseComponent(parts[1]), ParseComponent(parts[2]),
                                      ParseComponent(parts[3]), ParseComponent(parts[4]));
            }

            throw new FormatException(String.Format("\"{0}\" is not a serialized color.", value));
        }

        private static int ParseComponent(string value)
        {
            return Int32.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
