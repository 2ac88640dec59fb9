/*
 * Fixes the line shape to vertical and gives new instances a 10 by 100 default size. The base
 * class then paints along the left edge, and its designer allows only top and bottom resizing.
 */
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace ScreenArchitect.Controls.Shape.Design
{
    [ToolboxName("Vertical line")]
    [ToolboxCategory(ToolboxCategories.Shapes)]
    [ToolboxBitmap(typeof(PrototypeVerticalLineShape), "VerticalLineShape.png")]
    [Model(typeof(LineShapeControl))]
    public class PrototypeVerticalLineShape : PrototypeLineShape
    {
        public override LineOrientation Orientation
        {
            get { return LineOrientation.Vertical; }
        }

        protected override Size DefaultSize
        {
            get { return new Size(10, 100); }
        }
    }
}
