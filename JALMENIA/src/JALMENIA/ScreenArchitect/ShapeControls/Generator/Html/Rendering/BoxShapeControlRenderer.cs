/*
 * Draws a box shape control for the PNG renderer base. It makes a 32-bit ARGB bitmap the size of
 * the control and passes the box's colors, paddings, font, alignment and text to a shared drawing
 * routine.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using ScreenArchitect.Controls.Shape;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace JALMENIA.ScreenArchitect.ShapeControls.Generator.Html.Rendering
{
	public class BoxShapeControlRenderer : AbstractImageControlRenderer<BoxShapeControl>
	{
        protected override Image RenderImage(Control control)
        {
            var boxShapeControl = (BoxShapeControl) control;

            // A zero or negative width or height makes the Bitmap constructor throw.
            Bitmap bitmap = new Bitmap(boxShapeControl.Size.Width, boxShapeControl.Size.Height, PixelFormat.Format32bppArgb);
            using (Graphics canvas = Graphics.FromImage(bitmap))
            {
                // Antialiasing is off for both shapes and text, so edges and glyphs are drawn with
                // hard pixels.
                canvas.SmoothingMode = SmoothingMode.None;
                canvas.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;

                global::ScreenArchitect.Controls.Shape.Design.PrototypeBoxShape.RenderBox(
                    canvas,
                    boxShapeControl.Size, boxShapeControl.Padding,
                    boxShapeControl.ForeColor, boxShapeControl.BackColor,
                    boxShapeControl.TextPadding, boxShapeControl.TextColor, boxShapeControl.Font,
                    boxShapeControl.TextAlign, boxShapeControl.Text);
            }
            return bitmap;
        }
	}
}
