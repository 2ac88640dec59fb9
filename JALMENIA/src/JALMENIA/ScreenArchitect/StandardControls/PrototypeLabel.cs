/*
 * Label for prototype screens, drawn by hand on a transparent-background control. The text is
 * painted in the fore color across the whole client area, placed by a StringFormat built from
 * TextAlign. The window uses the WS_EX_TRANSPARENT style so whatever lies beneath shows through.
 * Changing the alignment repaints both the label and its parent, and the static helpers split a
 * ContentAlignment into horizontal and vertical StringAlignment values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using ScreenArchitect.Controls.Standard.Design;
using Label = System.Windows.Forms.Label;

namespace JALMENIA.ScreenArchitect.StandardControls{

    [Designer(typeof(PrototypeLabelDesigner))]
    [ToolboxName("Label")]
    [ToolboxBitmap(typeof(Label))]
    [Model(typeof(LabelControl))]
    public class PrototypeLabel : TransparentBackgroundControl,IArtifactReference
    {
        /// <summary>
        /// Each mask combines the three alignments in one column or row, so a single bitwise AND
        /// tells which side a value falls on.
        /// </summary>
        static ContentAlignment anyRight = ContentAlignment.BottomRight | ContentAlignment.MiddleRight | ContentAlignment.TopRight;
        static ContentAlignment anyBottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
        static ContentAlignment anyCenter = ContentAlignment.BottomCenter | ContentAlignment.MiddleCenter | ContentAlignment.TopCenter;
        static ContentAlignment anyMiddle = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;

        private ContentAlignment _textAlign = ContentAlignment.TopLeft;
        private Guid _artifactId = Guid.NewGuid();
        public PrototypeLabel() {
            ForeColor = Fonts.DefaultLabelColor;
            Size = new System.Drawing.Size(ControlDefaults.Width, Size.Height);
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        #region Designable Properties

        [Category("Appearance")]
        [Description("Text Allignment")]
        [DefaultValue(ContentAlignment.TopLeft)]
        public virtual ContentAlignment TextAlign
        {
            get { return _textAlign; }
            // The parent is repainted along with its children, because the area behind the label
            // comes from the parent's drawing.
            set {
                _textAlign = value;
                Invalidate();
                if(Parent != null) {
                    Parent.Invalidate(true);
                }
            }
        }

        #endregion

        #region Overriden Methods
        
        protected override void OnPaint(PaintEventArgs e) {
            var r = new RectangleF(0, 0, Width, Height);
            // The format and the brush are created for each paint and disposed at the end of it.
            using (StringFormat f = StringFormatForAlignment(TextAlign))
            {
                using(var b = new SolidBrush(ForeColor)) {
                    e.Graphics.DrawString(Text, Font, b, r, f);
                }
            }
            
            base.OnPaint(e);
        }

        #endregion

        #region Internal Static helpers
        
        /// <summary>
        /// Horizontal position: any right value gives Far, any center value gives Center, and
        /// everything else gives Near. For example, MiddleRight matches anyRight and yields Far,
        /// while TopLeft matches neither mask and yields Near.
        /// </summary>
        internal static System.Drawing.StringAlignment TranslateAlignment(ContentAlignment align)
        {
            if ((align & anyRight) != 0)
                return System.Drawing.StringAlignment.Far;
            else if ((align & anyCenter) != 0)
                return System.Drawing.StringAlignment.Center;
            return System.Drawing.StringAlignment.Near;
        }

        /// <summary>
        /// Vertical position follows the same scheme: bottom values give Far, middle values give
        /// Center and top values give Near. For example, BottomCenter yields Far.
        /// </summary>
        internal static System.Drawing.StringAlignment TranslateLineAlignment(ContentAlignment align)
        {
            if ((align & anyBottom) != 0)
                return System.Drawing.StringAlignment.Far;
            else if ((align & anyMiddle) != 0)
                return System.Drawing.StringAlignment.Center;
            return System.Drawing.StringAlignment.Near;
        }

        /// <summary>
        /// The caller owns the returned StringFormat and must dispose it, as OnPaint does.
        /// </summary>
        internal static System.Drawing.StringFormat StringFormatForAlignment(ContentAlignment align)
        {
            var format = new StringFormat();
            format.Alignment = TranslateAlignment(align);
            format.LineAlignment = TranslateLineAlignment(align);

            return format;
        }
        #endregion

        protected override CreateParams CreateParams
        {
            get{
                CreateParams createParams = base.CreateParams;
                // WS_EX_TRANSPARENT makes the windows beneath paint first, so they show through
                // the label's unpainted background.
                createParams.ExStyle |= 0x00000020; //WS_EX_TRANSPARENT
        
                return createParams;
            }
        }

        #region Overriden Properties
        
        /// <summary>
        /// Overridden only to attach the multiline editor in the property grid; get and set pass
        /// straight through to the base.
        /// </summary>
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [Localizable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
        #endregion

        /// <summary>
        /// Shown as read-only in the property grid but still written out by the designer
        /// serializer.
        /// </summary>
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }

        public Guid ArtifactId {
            get { return _artifactId; }
            set { _artifactId = value; }
        }
        
    }
    
}
