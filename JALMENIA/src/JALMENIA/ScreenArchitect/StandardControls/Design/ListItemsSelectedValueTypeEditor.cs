/*
 * Property editor that shows a drop-down list of the edited object's ListItems strings, with an
 * empty entry first. It returns the entry the user picks.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.StandardControls.Design
{
    public class ListItemsSelectedValueTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider.GetService(typeof (IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null)
            {
                // Without the editor service no drop-down can be shown, so the value is returned
                // unchanged.
                return value;
            }
            ListBox list = new ListBox();
            list.Name = "listbox1";
            list.Dock = DockStyle.Fill;
            // Picking an entry closes the drop-down, which lets DropDownControl below return.
            list.SelectedIndexChanged += delegate
                                         {
                                             editorService.CloseDropDown();
                                         };
            string currentVal = (string) value;

            ItemList<string> listItems = TypeDescriptor.GetProperties(context.Instance)["ListItems"].GetValue(context.Instance) as ItemList<string>;
            // If ListItems is null or is not an ItemList<string>, only the empty entry is offered.
            listItems = listItems ?? new ItemList<string>();

            // Allow them to go "None"
            list.Items.Add("");
            for (int i = 0; i < listItems.Count; i++)
            {
                string item = listItems[i];
                list.Items.Add(item);
                // The empty entry sits at index 0, so item i is at list index i + 1. For example,
                // with items "A" and "B" and current value "B", index 2 is preselected.
                list.SetSelected(i + 1, item.Equals(currentVal));
            }

            editorService.DropDownControl(list);

            return list.SelectedItem;
        }
    }
}
