/*
 * Model for a straight line shape, holding orientation, color and width in pixels. Clone makes a
 * shallow copy that keeps the same Id.
 */
using System;
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.ShapeControls.Models
{
    [Serializable]
    public class LineShapeControl : Control
    {
        public LineOrientation Orientation { get; set; }

        public Color ForeColor { get; set; }

        public int LineWidth { get; set; }

        public override object Clone()
        {
            return MemberwiseClone();
        }
    }
}
