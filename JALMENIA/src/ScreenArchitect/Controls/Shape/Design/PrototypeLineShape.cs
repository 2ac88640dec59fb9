/*
 * Base for the line shapes: subclasses supply the Orientation, and OnPaint uses it to fill a
 * LineWidth-thick band of ForeColor along the top or left edge over the control's full length. The
 * rest of the control shows BackColor, which starts transparent. The constructor hands the control
 * to the IControlAdoptor resolved from IoC.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace ScreenArchitect.Controls.Shape.Design
{
    /// <summary>
    /// A line LineWidth pixels thick in ForeColor along the top edge (horizontal) or the left edge
    /// (vertical), as the HTML export draws it with a CSS border.
    /// </summary>
    [Designer(typeof(PrototypeLineShapeDesigner))]
    public abstract class PrototypeLineShape : Control, IArtifactReference
    {
        private Guid _artifactId = Guid.NewGuid();
        private int _lineWidth = 1;

        protected PrototypeLineShape()
        {
            // This style must be set before BackColor becomes Transparent, because WinForms
            // rejects a transparent back colour without it.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            ForeColor = Color.Black;
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        [Browsable(false)]
        public abstract LineOrientation Orientation { get; }

        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public Guid ElementGuid { get; set; }

        /// <summary>
        /// DefaultValue(1) matches the field's initial value.
        /// </summary>
        [Category("Appearance"), DefaultValue(1)]
        public int LineWidth
        {
            get { return _lineWidth; }
            set { _lineWidth = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (var brush = new SolidBrush(ForeColor))
            {
                // Example: a 100x10 horizontal line with LineWidth 1 fills (0,0,100,1); the other
                // 9 rows show BackColor. A LineWidth larger than the control is cut off at its
                // edge.
                if (Orientation == LineOrientation.Horizontal)
                    e.Graphics.FillRectangle(brush, 0, 0, Width, LineWidth);
                else
                    e.Graphics.FillRectangle(brush, 0, 0, LineWidth, Height);
            }
            base.OnPaint(e);
        }
    }
}
