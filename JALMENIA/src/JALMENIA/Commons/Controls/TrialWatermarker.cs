using System;
using System.Drawing;
using System.Drawing.Text;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Covers an image with its text repeated in diagonal rows. The source image is not changed;
    /// a new bitmap of the same size is returned and the caller keeps ownership of the source.
    /// </summary>
    public class TrialWatermarker : ITrialWatermarker
    {
        private const int DefaultAlpha = 96;
        private const float Angle = -30f;

        public Image WatermarkImage(Image source, string text)
        {
            return WatermarkImage(source, text, DefaultAlpha);
        }

        /// <summary>
        /// alpha (0-255) is the opacity of the text.
        /// </summary>
        public Image WatermarkImage(Image source, string text, int alpha)
        {
            int width = source.Width;
            int height = source.Height;
            var result = new Bitmap(width, height);

            using (Graphics graphics = Graphics.FromImage(result))
            using (var font = new Font(FontFamily.GenericSansSerif, 14f, FontStyle.Bold))
            using (var brush = new SolidBrush(Color.FromArgb(alpha, Color.Red)))
            using (var format = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                // Trailing spaces count, so a text ending in " - " joins up with its repetition.
                format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

                graphics.DrawImage(source, 0, 0, width, height);
                graphics.TextRenderingHint = TextRenderingHint.AntiAlias;

                // Rows are laid out in a rotated square around the centre that is large enough
                // to cover the whole image whatever the angle.
                graphics.TranslateTransform(width / 2f, height / 2f);
                graphics.RotateTransform(Angle);

                SizeF textSize = graphics.MeasureString(text, font, PointF.Empty, format);
                float half = (float)Math.Sqrt((double)width * width + (double)height * height) / 2f;
                float step = Math.Max(textSize.Width, 1f);
                float rowStep = Math.Max(textSize.Height * 2f, 1f);
                int row = 0;
                for (float y = -half; y < half; y += rowStep, row++)
                {
                    // Every other row is shifted by half the text so the rows do not line up.
                    float offset = (row % 2) * step / 2f;
                    for (float x = -half - offset; x < half; x += step)
                    {
                        graphics.DrawString(text, font, brush, x, y, format);
                    }
                }
            }

            return result;
        }
    }
}
