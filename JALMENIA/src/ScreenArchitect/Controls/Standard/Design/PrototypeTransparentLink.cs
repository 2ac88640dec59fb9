/*
 * A design-surface control with a see-through body that carries a navigation Link, an artifact
 * identifier and an element Guid, so a clickable area can sit over other elements. Its attributes
 * register it in the toolbox, give it its own designer and map it to the TransparentLinkControl
 * model. Each instance hands itself to the IControlAdoptor resolved from IoC during construction.
 * It paints a dotted grey outline and can be excluded from preview images.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using ScreenArchitect.Controls.Standard.Design;
using ScreenArchitect.Controls.Standard.Models;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Adaptors;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace ScreenArchitect.Controls.Standard.Design
{
    [ToolboxCategory("Controls")]
    [ToolboxName("Transparent Link")]
    [Designer(typeof(PrototypeTransparentLinkDesigner))]
    [Model(typeof(TransparentLinkControl))]
    [ToolboxBitmap(typeof (PrototypeTransparentLink), "transparent.png")]
    public class PrototypeTransparentLink : TransparentBackgroundControl, IArtifactReference, IPreviewExcludable, ILinkable
    {
        private Link _link;
        /// <summary>
        /// Each instance starts with a fresh Guid unless the setter overwrites it.
        /// </summary>
        private Guid _artifactId = Guid.NewGuid();

        [Localizable(true)]
        [Editor("System.ComponentModel.Design.MultilineStringEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Skips the assignment while the text is still empty and the new value equals
                // Name, as when the Windows Forms designer sets Text to the control's name on
                // creation, so a new link stays blank.
                if (IsSettingTextToName(value)) {
                    return;
                }
                base.Text = value;
            }
        }

        private bool IsSettingTextToName(string value)
        {
            return String.IsNullOrEmpty(base.Text) && value == Name;
        }

        public PrototypeTransparentLink()
        {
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
                // Created on first read, so the getter never returns null, even after Link is set
                // to null.
                if (_link == null) {
                    _link = new Link();
                }
                return _link;
            }
            set { _link = value; }
        }

        [DisplayName("Excluded From Preview?")]
        [Category("Appearance")]
        [Description("Exclude this control from being included in generated preview images")]
        [DesignOnly(true)]
        public bool ExcludeFromPreview { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The rectangle is one pixel narrower and shorter than the control, because
            // DrawRectangle covers width + 1 pixels; this keeps the outline inside the client
            // area.
            Pen pen = new Pen(Brushes.Gray, 1);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);

            base.OnPaint(e);
        }
    }
}
