/*
 * Draws a bordered, filled box with text in the designer. Painting goes through the static
 * RenderBox, which needs only a size, colours, font, alignment and text, so it can draw without a
 * control instance. Setters of TextColor, TextAlign and TextPadding, and text changes, invalidate
 * the control so the next paint uses the new value. ResizeRedraw repaints on size changes. The
 * constructor sets the default look and then hands the control to the IControlAdoptor resolved
 * from IoC.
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
    /// A filled box with a border and a text. Padding is the border's width on each side
    /// (ForeColor), the inside is filled with BackColor and the text is drawn in TextColor inside
    /// the fill, inset by TextPadding.
    /// </summary>
    [ToolboxName("Box")]
    [ToolboxCategory(ToolboxCategories.Shapes)]
    [ToolboxBitmap(typeof(PrototypeBoxShape), "BoxShape.png")]
    [Model(typeof(BoxShapeControl))]
    [Designer(typeof(PrototypeBoxShapeDesigner))]
    public class PrototypeBoxShape : Control, IArtifactReference, ILinkable
    {
        /// <summary>
        /// Stays null until Link is first read.
        /// </summary>
        private Link _link;
        /// <summary>
        /// Each new box gets a fresh id; the setter lets a stored id replace it.
        /// </summary>
        private Guid _artifactId = Guid.NewGuid();
        private Color _textColor = Fonts.DefaultBoxTextColor;
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// Insets the text by 2 pixels on every side inside the fill.
        /// </summary>
        private Padding _textPadding = new Padding(2);

        public PrototypeBoxShape()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Padding = new Padding(1);
            ForeColor = Color.Black;
            BackColor = Color.White;
            // The clone gives each box its own Font object instead of the shared static one.
            Font = (Font)Fonts.DefaultBoxShapeFont.Clone();
            // Called last, after all defaults are in place.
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
                // The getter never returns null: a null field, whether initial or set through the
                // setter, is replaced by a new Link on the next read.
                if (_link == null) {
                    _link = new Link();
                }
                return _link;
            }
            set { _link = value; }
        }

        [Category("Appearance")]
        public Color TextColor
        {
            get { return _textColor; }
            set { _textColor = value; Invalidate(); }
        }

        [Category("Appearance")]
        public ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; Invalidate(); }
        }

        [Category("Layout")]
        public Padding TextPadding
        {
            get { return _textPadding; }
            set { _textPadding = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Uses the full Size, not ClientSize, and draws from the origin.
            RenderBox(e.Graphics, Size, Padding, ForeColor, BackColor, TextPadding, TextColor, Font, TextAlign, Text);
            // Base painting runs after the box, so Paint event handlers draw on top of it.
            base.OnPaint(e);
        }

        /// <summary>
        /// Draws the box into a rectangle of the given size at the origin; the designer and the
        /// HTML export share it.
        /// </summary>
        public static void RenderBox(Graphics graphics, Size size, Padding padding, Color foreColor, Color backColor,
                                     Padding textPadding, Color textColor, Font font, ContentAlignment textAlign, string text)
        {
            var outer = new Rectangle(Point.Empty, size);
            // Example: size 100x40 with Padding 1 gives outer (0,0,100,40) and inner (1,1,98,38).
            var inner = Inset(outer, padding);
            using (var border = new Region(outer))
            using (var borderBrush = new SolidBrush(foreColor))
            using (var fillBrush = new SolidBrush(backColor))
            using (var textBrush = new SolidBrush(textColor))
            using (var format = new StringFormat())
            {
                // The border is the outer area minus the inner one, a ring as wide as the padding,
                // so the fill never overdraws it.
                border.Exclude(inner);
                graphics.FillRegion(borderBrush, border);
                graphics.FillRectangle(fillBrush, inner);
                // ContentAlignment has one bit per cell of a 3x3 grid: 0x111 left, 0x222 centre,
                // 0x444 right column; rows top, middle, bottom in ascending value.
                int align = (int)textAlign;
                // Example: MiddleCenter is 0x20, which has no 0x444 bit but has a 0x222 bit, so it
                // is centred. BottomRight is 0x400, which matches 0x444, so it is Far.
                format.Alignment = (align & 0x444) != 0 ? StringAlignment.Far : (align & 0x222) != 0 ? StringAlignment.Center : StringAlignment.Near;
                // Rows follow from magnitude: 0x400 is at least 0x100, so Far (bottom); 0x20 is at
                // least 0x10 but below 0x100, so Center.
                format.LineAlignment = align >= 0x100 ? StringAlignment.Far : align >= 0x10 ? StringAlignment.Center : StringAlignment.Near;
                // With the example above and TextPadding 2, the text is laid out in (3,3,94,34).
                graphics.DrawString(text, font, textBrush, Inset(inner, textPadding), format);
            }
        }

        private static Rectangle Inset(Rectangle rectangle, Padding padding)
        {
            // Math.Max keeps the size non-negative when padding exceeds it: a width of 3 with 2 on
            // each side gives 0, not -1.
            return new Rectangle(rectangle.Left + padding.Left, rectangle.Top + padding.Top,
                                 Math.Max(0, rectangle.Width - padding.Horizontal), Math.Max(0, rectangle.Height - padding.Vertical));
        }
    }
}
