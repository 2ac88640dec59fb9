/*
 * Turns a WinForms Padding into invariant-culture text and back, so output from SerializePadding
 * parses back to the same padding, while any malformed text yields the caller's default rather
 * than an exception.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Writes a padding as "left,top,right,bottom" and reads it back.
    /// </summary>
    public static class PaddingSerializer
    {
        private const char Separator = ',';

        public static string SerializePadding(Padding padding)
        {
            // Example: Padding(1, 2, 3, 4) gives "1,2,3,4".
            return String.Format(CultureInfo.InvariantCulture, "{0}{4}{1}{4}{2}{4}{3}",
                                 padding.Left, padding.Top, padding.Right, padding.Bottom, Separator);
        }

        /// <summary>
        /// Text that is not four whole numbers gives defaultValue.
        /// </summary>
        public static Padding DeserializePadding(string value, Padding defaultValue)
        {
            if (String.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            string[] parts = value.Split(Separator);
            // "1,2,3" or "1,2,3,4,5" falls back to the default.
            if (parts.Length != 4)
            {
                return defaultValue;
            }

            var sides = new int[4];
            for (int i = 0; i < sides.Length; i++)
            {
                // Trim accepts "1, 2, 3, 4"; a sign like "-1" parses, but a value outside Int32
                // fails and gives the default.
                if (!Int32.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out sides[i]))
                {
                    return defaultValue;
                }
            }

            return new Padding(sides[0], sides[1], sides[2], sides[3]);
        }
    }
}
