/*
 * Draws a placeholder shape for the PNG renderer base into a bitmap the size of the control, using
 * the control's text and the font of a newly created designer placeholder shape.
 */
using System.Drawing;
using ScreenArchitect.Controls.Shape;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace JALMENIA.ScreenArchitect.ShapeControls.Generator.Html.Rendering
{
    public class PlaceholderShapeControlRenderer : AbstractImageControlRenderer<PlaceholderShapeControl>
    {
        protected override Image RenderImage(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Size.Width, control.Size.Height);
            using (Graphics canvas = Graphics.FromImage(bitmap))
            {
                // This instance is created only so that its Font can be read.
                var controlModel = new global::ScreenArchitect.Controls.Shape.Design.PrototypePlaceholderShape();
                global::ScreenArchitect.Controls.Shape.Design.PrototypePlaceholderShape.Render(canvas, control.Size, controlModel.Font, control.Text);
            }
            return bitmap;
        }
    }
}
