using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;

namespace JALMENIA.ScreenArchitect.StandardControls.Design.Grid
{
    /// <summary>
    /// Edits a grid model in the modal GridEditorForm
    /// </summary>
    public class GridEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Only an OK result returns a new model built from the edited grid; otherwise the base
        /// editor returns the value unchanged.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && provider != null)
            {
                var editorService = (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));
                if (editorService != null)
                {
                    using (var form = new GridEditorForm((GridModel) value))
                    {
                        if (editorService.ShowDialog(form) == DialogResult.OK)
                        {
                            return form.Model;
                        }
                    }
                }
            }

            return base.EditValue(context, provider, value);
        }
    }
}
