using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// TreeView that can start editing the selected node's label on request, e.g. from a
    /// Rename menu item.
    /// </summary>
    public class TreeViewEx : TreeView
    {
        /// <summary>
        /// Turns label editing on and starts editing the selected node; does nothing when no
        /// node is selected.
        /// </summary>
        public void StartLabelEdit()
        {
            if (SelectedNode != null)
            {
                LabelEdit = true;
                SelectedNode.BeginEdit();
            }
        }
    }
}
