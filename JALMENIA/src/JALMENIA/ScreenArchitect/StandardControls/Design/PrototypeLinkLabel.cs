/*
 * Link-style label for prototype screens that starts transparent, never underlined, in the default
 * link font and color, and at the shared default width. It also carries a navigation Link and two
 * Guid identifiers. The Color property sets both ForeColor and LinkColor, so the plain text and
 * the link part always share one color. The Link getter creates an empty Link on first read. The
 * background is painted only in design mode.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    [ToolboxName("Link")]
    [Designer(typeof(PrototypeLinkLabelDesigner))]
    [ToolboxBitmap(typeof(LinkLabel))]
    [Model(typeof(LinkLabelControl))]
    public class PrototypeLinkLabel : LinkLabel, IArtifactReference, ILinkable
    {
        private JALMENIA.ScreenArchitect.PrototypeModel.Link _link;
        /// <summary>
        /// Each new instance gets a fresh id, which can be overwritten through ArtifactId.
        /// </summary>
        private Guid _artifactId = Guid.NewGuid();

        public PrototypeLinkLabel()
        {
            LinkBehavior = LinkBehavior.NeverUnderline;
            // The style must be on before a transparent BackColor is assigned, because Control
            // rejects a transparent back color without it.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Font = Fonts.DefaultLinkLabelFont;
            Color = Fonts.DefaultLinkLabelColor;

            // Only the width is reset to the shared default; the height the LinkLabel already
            // chose is kept.
            Size = new Size(ControlDefaults.Width, Size.Height);

        }

        [TypeConverter(typeof(ColorConverter))]
        [Category("Appearance")]
        [Description("Color of link text")]
        [DisplayName("ForeColor")]
        [DesignOnly(true)]
        public Color Color
        {
            get { return ForeColor; }
            // Writing sets both colors, but reading returns only ForeColor.
            set { ForeColor = value; LinkColor = value; }
        }

        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof (UITypeEditor))]
        [Localizable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }

        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        [Category("Interaction")]
        [DesignOnly(true)]
        [Description("Where the prototype will navigate to when this element is clicked")]
        public JALMENIA.ScreenArchitect.PrototypeModel.Link Link
        {
            // Lazily creates and stores an empty Link, so a read never returns null, even right
            // after null was assigned.
            get { return _link ?? (_link = new JALMENIA.ScreenArchitect.PrototypeModel.Link()); }
            set { _link = value; }
        }



        #region Transparency code
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Outside design mode nothing is painted here, so the parent shows through; in the
            // designer the normal background paint runs.
            if (DesignMode)
            {
                base.OnPaintBackground(e);
            }
        }
        #endregion
    }
}
