/*
 * Designer for the line shapes. It drops the resize handles across the line and passes ForeColor
 * and LineWidth to PropertyPruner as the properties to keep.
 */
using System.Collections;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace ScreenArchitect.Controls.Shape.Design
{
    /// <summary>
    /// A line is resized along its own direction only.
    /// </summary>
    internal class PrototypeLineShapeDesigner : ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                bool horizontal = ((PrototypeLineShape)Control).Orientation == LineOrientation.Horizontal;
                // Example: for a horizontal line, the top and bottom sizing bits are cleared, so
                // the height stays fixed and only the width can be dragged; the other base rules
                // remain.
                return base.SelectionRules & ~(horizontal ? SelectionRules.TopSizeable | SelectionRules.BottomSizeable
                                                          : SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
            }
        }

        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, "ForeColor", "LineWidth");
        }
    }
}
