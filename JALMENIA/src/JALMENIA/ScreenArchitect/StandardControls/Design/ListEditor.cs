/*
 * Edits a string list from a property grid in a modal dialog. EditValue gets the editor service
 * and shows a private form whose text box holds one item per line. On OK it returns a new list
 * read back from those lines. Without a service the value comes back untouched, and a null value
 * is shown as an empty list.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    /// <summary>
    /// Modal editor for an ItemList of strings: a dialog with one item per line. Blank lines are
    /// dropped, since the stored list cannot hold empty items.
    /// </summary>
    public class ListEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The as cast leaves editorService null when the provider lacks the service or returns
            // another type, which leads to the early return.
            IWindowsFormsEditorService editorService = provider == null ? null : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null)
            {
                return value;
            }
            // The direct cast throws InvalidCastException for a non-null value that is not an
            // ItemList<string>.
            using (ListEditorForm form = new ListEditorForm((ItemList<string>)value ?? new ItemList<string>()))
            {
                // Cancel returns the value unchanged.
                return editorService.ShowDialog(form) == DialogResult.OK ? form.Items : value;
            }
        }

        private class ListEditorForm : Form
        {
            private readonly TextBox _text = new TextBox();

            public ListEditorForm(ItemList<string> items)
            {
                Text = "Edit Items";
                ClientSize = new System.Drawing.Size(300, 260);
                StartPosition = FormStartPosition.CenterParent;
                MinimizeBox = MaximizeBox = ShowInTaskbar = false;

                _text.Multiline = true;
                _text.AcceptsReturn = true;
                _text.ScrollBars = ScrollBars.Vertical;
                _text.SetBounds(8, 8, 284, 210);
                _text.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                // Each item becomes one line of the text box, in list order.
                _text.Lines = items.ToArray();

                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
                ok.SetBounds(136, 228, 75, 23);
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
                cancel.SetBounds(217, 228, 75, 23);
                Controls.AddRange(new System.Windows.Forms.Control[] { _text, ok, cancel });
                AcceptButton = ok;
                CancelButton = cancel;
            }

            /// <summary>
            /// Builds a new list on every read, so this form never changes the list passed to its
            /// constructor.
            /// </summary>
            public ItemList<string> Items
            {
                get
                {
                    ItemList<string> items = new ItemList<string>();
                    foreach (string line in _text.Lines)
                    {
                        // Each line is trimmed before it is stored, so "  a " becomes "a", and a
                        // line made only of spaces is dropped.
                        if (line.Trim().Length > 0)
                        {
                            items.Add(line.Trim());
                        }
                    }
                    return items;
                }
            }
        }
    }
}
