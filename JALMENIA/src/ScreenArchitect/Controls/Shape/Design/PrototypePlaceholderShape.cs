/*
 * Draws a gray wireframe placeholder with crossed diagonals and centred black text. Painting goes
 * through the static Render, which takes only a size, font and text, so ForeColor and BackColor
 * play no part. Text changes invalidate the control, and ResizeRedraw repaints on size changes.
 * Link is created on first read. The constructor copies the box shape's default font and hands the
 * control to the IControlAdoptor resolved from IoC.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using Control = System.Windows.Forms.Control;

namespace ScreenArchitect.Controls.Shape.Design
{
    /// <summary>
    /// A wireframe box crossed by its diagonals with a centred text, standing for content not yet
    /// designed. Its font is fixed; the model keeps none.
    /// </summary>
    [ToolboxName("Placeholder")]
    [ToolboxCategory(ToolboxCategories.Shapes)]
    [ToolboxBitmap(typeof(PrototypePlaceholderShape), "PlaceholderShape.png")]
    [Model(typeof(PlaceholderShapeControl))]
    [Designer(typeof(PrototypePlaceholderShapeDesigner))]
    public class PrototypePlaceholderShape : Control, IArtifactReference, ILinkable
    {
        private Link _link;
        private Guid _artifactId = Guid.NewGuid();

        public PrototypePlaceholderShape()
        {
            // No transparent-back-colour style is set because Render paints the whole area white.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Font = (Font)Fonts.DefaultBoxShapeFont.Clone();
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        public Guid ElementGuid { get; set; }

        [DesignOnly(true)]
        [Category("Interaction"), Description("Where the prototype will navigate to when this element is clicked")]
        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        public Link Link
        {
            get
            {
                // The getter never returns null: a null field is replaced by a new Link on the
                // next read.
                if (_link == null) {
                    _link = new Link();
                }
                return _link;
            }
            set { _link = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics, Size, Font, Text);
            base.OnPaint(e);
        }

        /// <summary>
        /// Draws the placeholder into a rectangle of the given size at the origin; the designer
        /// and the HTML export share it.
        /// </summary>
        public static void Render(Graphics graphics, Size size, Font font, string text)
        {
            // right and bottom are the last pixel column and row. DrawRectangle covers width plus
            // one pixel, so a 100x50 control gets an outline from (0,0) to (99,49), fully inside
            // the control.
            int right = size.Width - 1, bottom = size.Height - 1;
            graphics.FillRectangle(Brushes.White, 0, 0, size.Width, size.Height);
            graphics.DrawRectangle(Pens.Gray, 0, 0, right, bottom);
            // The two diagonals run corner to corner through the same end points as the outline.
            graphics.DrawLine(Pens.Gray, 0, 0, right, bottom);
            graphics.DrawLine(Pens.Gray, 0, bottom, right, 0);
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                // The text is centred over the full area and drawn after the lines, so it lies on
                // top of them.
                graphics.DrawString(text, font, Brushes.Black, new RectangleF(0, 0, size.Width, size.Height), format);
            }
        }
    }
}
