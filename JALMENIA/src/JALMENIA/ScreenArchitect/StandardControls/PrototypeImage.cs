/*
 * Control that draws its design-time image stretched to its bounds and carries a navigation link
 * for clicks in the prototype. When no image is set, each paint builds a placeholder: a white
 * bitmap with a black border and a resource icon centered in it. The placeholder is disposed after
 * drawing. Setting the image repaints the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models;

namespace JALMENIA.ScreenArchitect.StandardControls {

    [Designer(typeof(PrototypeImageDesigner))]
    [DesignTimeVisible(true)]
    [ToolboxName("Image")]
    [ToolboxBitmap(typeof(PictureBox))]
    [Model(typeof(ImageControl))]
    public class PrototypeImage : System.Windows.Forms.Control, ILinkable, IArtifactReference
    {
        private Image _image;
        private Link _link;
        private Guid _artifactId = Guid.NewGuid();
        public PrototypeImage() {
            // Uses a square default size instead of the ControlDefaults.Width used by the other
            // prototype controls.
            Size = new Size(96, 96);
            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        #region Designable Properties

        [Category("Contents")]
        [Description("The image to be displayed by this control")]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        [DesignOnly(true)]
        public Image Image {
            get { return _image; }
            set { 
                _image = value;
                // Repaints at once, so the new image, or the placeholder after the image is
                // cleared, appears right away.
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ArtifactId {
            get { return _artifactId; }
            set { _artifactId = value; }
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Guid ElementGuid { get; set; }

        [Description("Where the prototype will navigate to when this element is clicked")]
        [Category("Interaction")]
        [Editor(typeof(LinkEditor), typeof(UITypeEditor))]
        [DesignOnly(true)]
        public Link Link
        {
            get {
                // Created on first read, so the getter never returns null, even after null has
                // been assigned.
                if(_link == null) {
                    _link = new Link();
                }
                return _link;
            }
            set { _link = value; }
        }
        #endregion


        #region Overriden Methods
        
        protected override void OnPaint(PaintEventArgs e) {
            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            var r = new Rectangle(0, 0, Width, Height);
            Image image = _image ?? GetDefaultImage(Size);
            if (image != null) {
                // The image is stretched to fill the whole client rectangle, so its aspect ratio
                // is not kept.
                graphics.DrawImage(image, r);
            }
            // Only the placeholder built for this paint is disposed; the assigned image stays
            // owned by the Image property.
            if (image != null && image != _image) {
                image.Dispose();
            }
            
            base.OnPaint(e);
        }

        #endregion

        internal static Image GetDefaultImage(Size size)
        {
            var image = new Bitmap(size.Width, size.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.FillRectangle(Brushes.White, 0, 0, size.Width, size.Height);
                // The width and height are reduced by one so the right and bottom border lines
                // fall inside the bitmap.
                graphics.DrawRectangle(Pens.Black, 0, 0, (size.Width - 1), (size.Height - 1));
                Image magnifier = global::ScreenArchitect.Properties.Resources.default_image;
                // Centers the icon: for a control 96 pixels wide and an icon 32 pixels wide, x is
                // (96 - 32) / 2 = 32.
                int x = (size.Width - magnifier.Width)/2;
                int y = (size.Height - magnifier.Height)/2;
                graphics.DrawImage
                (magnifier, x, y, magnifier.Width, magnifier.Height);
                magnifier.Dispose();
            }
            return image;
        }

    }
}
