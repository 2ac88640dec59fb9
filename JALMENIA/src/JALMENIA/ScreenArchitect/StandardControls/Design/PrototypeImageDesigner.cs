/*
 * Designer for the image prototype control. It filters the Image and Link properties and offers
 * two smart-tag action lists: the shared link list and an image list. The image list reads the
 * image from the control and writes the image and size back through the control's property
 * descriptors, so commands change the control the same way the property grid does. Selecting an
 * image opens an editor form seeded with the current image and applies its result only when the
 * form returns OK.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    class PrototypeImageDesigner : ControlDesigner {

        /// <summary>
        /// Created lazily by ActionLists and reused for the designer's lifetime.
        /// </summary>
        private DesignerActionListCollection _actions;
        
        public override DesignerActionListCollection ActionLists
        {
            get {
                if (_actions == null)
                {
                    _actions = new DesignerActionListCollection();
                    _actions.Add(new JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.LinkableDesignerActionList(Component));
                    _actions.Add(new ImageDesignerActionList(Component));
                }

                return _actions;
            }
        }

        #region Design Time Properties
        
        protected override void PreFilterProperties(System.Collections.IDictionary properties) {
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, new[] { "Image", "Link" });
        }
        #endregion

        public class ImageDesignerActionList: DesignerActionList {

            public ImageDesignerActionList(IComponent component) : base(component) {}


            private Image Image
            {
                get { return ImageControl.Image; }
                set { SetProperty("Image", value); }
            }

            /// <summary>
            /// The cast assumes the list was created for a PrototypeImage, as this designer's
            /// ActionLists does.
            /// </summary>
            private PrototypeImage ImageControl {
                get { return (PrototypeImage)Component; }
            }



            #region Action methods

            [Category("Commands")]
            [DisplayName("Reset control size")]
            [Description("Synchronize the controls size with the new image")]
            public void ResetControlSize() {
                // With no image there is no size to copy, so the command does nothing.
                if (Image != null) {
                    SetProperty("Size", Image.Size);
                }
            }

            [Category("Commands")]
            [Description("Select an image to displayed within the bounds of this control")]
            [DisplayName("Select Image...")]
            public void SelectImage()
            {
                var dialogService = (IWindowsFormsEditorService)GetService(typeof(IWindowsFormsEditorService));
                
                var dialog = new ImageEditorForm();
                dialog.Image = Image;
                if(dialog.ShowDialog() == DialogResult.OK) {
                    Image = dialog.Image;
                }
            }

            #endregion

            /// <summary>
            /// Goes through the PropertyDescriptor instead of assigning directly, so design-time
            /// component-change notifications are raised for the control.
            /// </summary>
            private void SetProperty(string propertyName, object value) {
                PropertyDescriptor desc = TypeDescriptor.GetProperties(ImageControl)[propertyName];
                desc.SetValue(ImageControl, value);
            }
        }
    }
}
