using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScreenArchitect.Controls.Standard.Generator.Html.Rendering
{
    /// <summary>
    /// Breaks label text into the lines the control shows, so the page wraps it at the same words.
    /// </summary>
    public static class LabelStringFormatter
    {
        /// <summary>
        /// Line breaks in the text are kept; each line is filled word by word while it still fits
        /// the width. A word wider than the width stands on a line of its own.
        /// </summary>
        public static IEnumerable<string> SplitOnWordBoundaries(string text, Font font, int width)
        {
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = null;
                foreach (string word in paragraph.Split(' '))
                {
                    string longer = line == null ? word : line + " " + word;
                    if (line != null && TextRenderer.MeasureText(longer, font).Width > width)
                    {
                        yield return line;
                        longer = word;
                    }
                    line = longer;
                }
                yield return line;
            }
        }
    }
}
