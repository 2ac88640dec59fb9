/*
 * Property editor that opens a modal dialog to edit a Link. EditValue gets the Windows Forms
 * editor service from the provider. It gives the dialog a clone of the current link, or a new Link
 * when there is none, and returns the dialog's link only when the user confirms. Every other path
 * falls through to the base editor, which hands back the value it was given. GetPrototypeScreen
 * passes the dialog the Screen model kept in the containing PrototypeScreen's State, reached
 * through the action list that owns the property. Any exception is logged and rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Castle.Core.Logging;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls {
    public class LinkEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
            try {

                    if (context != null && provider != null) {
                        IWindowsFormsEditorService editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));

                        if (editorService != null) {
                            Link link = value as Link;
                        if (link == null) {
                            link = new Link();
                        }
                        else {
                            // The dialog works on this clone, and its link becomes the new value
                            // only on OK.
                            link = (Link) link.Clone();
                        }
                            var form = new LinkEditorForm(link, GetPrototypeScreen(context));
                            if (editorService.ShowDialog(form) == DialogResult.OK) {
                                return form.Link;
                            }
                        }
                    }
                // Reached on cancel, or when the context, provider or editor service is missing.
                return base.EditValue(context, provider, value);
            }
            catch (Exception ex) {
                IoC.Resolve<ILoggerFactory>().Create(GetType()).Error("Exception occured while display LinkEditor dialog", ex);
                throw;
            }

        }

        /// <summary>
        /// Returns null unless the instance is a LinkableDesignerActionList whose control sits in a
        /// PrototypeScreen with a "Screen" entry in State. The cast below throws if the component
        /// is not a Control.
        /// </summary>
        private Screen GetPrototypeScreen( ITypeDescriptorContext context ) {
            var list = context.Instance as LinkableDesignerActionList;
            if ( list != null ) {
                var cntrl = (System.Windows.Forms.Control) list.Component;
                var screen = cntrl.GetContainerControl() as PrototypeScreen;
                if ( screen != null && screen.State.ContainsKey("Screen") ) {
                    return screen.State["Screen"] as Screen;
                }
            }
            return null;
        }
    }
}
