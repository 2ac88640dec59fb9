/*
 * Fixes the line shape to horizontal and gives new instances a 100 by 10 default size. The base
 * class then paints along the top edge, and its designer allows only left and right resizing.
 */
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace ScreenArchitect.Controls.Shape.Design
{
    [ToolboxName("Horizontal line")]
    [ToolboxCategory(ToolboxCategories.Shapes)]
    [ToolboxBitmap(typeof(PrototypeHorizontalLineShape), "HorizontalLineShape.png")]
    [Model(typeof(LineShapeControl))]
    public class PrototypeHorizontalLineShape : PrototypeLineShape
    {
        public override LineOrientation Orientation
        {
            get { return LineOrientation.Horizontal; }
        }

        protected override Size DefaultSize
        {
            get { return new Size(100, 10); }
        }
    }
}
