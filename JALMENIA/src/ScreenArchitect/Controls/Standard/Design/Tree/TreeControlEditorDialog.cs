/*
 * Shows the Node models of a tree in a TreeView beside a property grid, and passes the editing
 * buttons, label edits, selection, property changes and drag-drop to Controller. Controller
 * answers through the ITreeNodesEditorView methods here to add, redraw, select and expand nodes.
 * Each TreeNode carries its Node in Tag, and every lookup between the two goes through it.
 * Controller must be set before the dialog is shown, because the Shown and FormClosing handlers
 * call it without a null check.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    /// <summary>
    /// The tree editor's view: every user action goes to the Controller, which changes the model
    /// and tells this view what to show.
    /// </summary>
    public partial class TreeControlEditorDialog : Form, ITreeNodesEditorView
    {
        public TreeControlEditorDialog()
        {
            InitializeComponent();
        }

        public ITreeNodesController Controller { get; set; }

        #region ITreeNodesEditorView Members

        public void AddNode(Node node)
        {
            treeView.AddNode(node);
        }

        public void EditNode(Node node)
        {
            var treeNode = treeView.FindNode(node);
            // Selecting the node first puts the label editor on the visible selection; the typed
            // text comes back through treeView_AfterLabelEdit.
            treeView.SelectedNode = treeNode;
            treeNode.BeginEdit();
        }

        public void Update(Node node)
        {
            treeView.Update(node);
        }

        public void SetRootNodes(Node[] nodes)
        {
            treeView.SetRootNodes(nodes);
        }

        public IList<Node> GetExpandedNodes()
        {
            // Collects expanded nodes from every level, not only the roots, and returns their Node
            // models from Tag rather than the TreeNodes, which is what SetExpandedNodes compares
            // against.
            return treeView.Nodes.Cast<TreeNode>().Flatten().Where(n => n.IsExpanded).Select(n => (Node)n.Tag).ToList();
        }

        public void SetExpandedNodes(IList<Node> nodes)
        {
            // Every node not in the list is collapsed, so an empty list collapses the whole tree.
            treeView.VisitAllNodes(n =>
            {
                if (nodes.Contains((Node)n.Tag))
                    n.Expand();
                else
                    n.Collapse();
            });
        }

        public Node GetSelectedNode()
        {
            // Null when nothing is selected; the button handlers use this to ignore clicks without
            // a selection.
            return treeView.SelectedNode == null ? null : (Node)treeView.SelectedNode.Tag;
        }

        public void SetSelectedNode(Node node)
        {
            treeView.SelectedNode = node == null ? null : treeView.FindNode(node);
        }

        public void ShowProperties(Node selected)
        {
            propertyGrid.SelectedObject = selected;
            // Shows the values again when the same node is passed after a change.
            propertyGrid.Refresh();
        }

        public void SetImageEntries(IconCollection collection)
        {
            // As in PrototypeTree: the white first image, and no list while there are no icons.
            treeView.ImageList = collection.Images.Count > 0 ? collection.ToImageListWithFirstImageWhite() : null;
        }

        #endregion

        private void TreeControlEditorDialog_Shown(object sender, System.EventArgs e)
        {
            Controller.DialogShown();
        }

        private void TreeControlEditorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether by OK, Cancel, Escape or the title bar, and never
            // cancels the close.
            Controller.DialogClosing();
        }

        private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The controller sets the text on the model and redraws the node from it.
            e.CancelEdit = true;
            // Label is null when the user cancels the edit, and it is passed on as it is.
            Controller.SetName((Node)e.Node.Tag, e.Label);
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Setting SelectedNode from code, as SetSelectedNode does, also raises this event.
            Controller.ShowProperties(GetSelectedNode());
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The grid has already written the new value into the Node; the controller only learns
            // which node changed.
            Controller.NodeChanged((Node)propertyGrid.SelectedObject);
        }

        private void addRootButton_Click(object sender, System.EventArgs e)
        {
            Controller.AddRootNode();
        }

        private void addChildButton_Click(object sender, System.EventArgs e)
        {
            if (GetSelectedNode() != null)
                Controller.AddChildNode(GetSelectedNode());
        }

        private void deleteButton_Click(object sender, System.EventArgs e)
        {
            if (GetSelectedNode() != null)
                Controller.DeleteNode(GetSelectedNode());
        }

        private void moveUpButton_Click(object sender, System.EventArgs e)
        {
            if (GetSelectedNode() != null)
                Controller.MoveUp(GetSelectedNode());
        }

        private void moveDownButton_Click(object sender, System.EventArgs e)
        {
            if (GetSelectedNode() != null)
                Controller.MoveDown(GetSelectedNode());
        }

        private void iconsButton_Click(object sender, System.EventArgs e)
        {
            Controller.ConfigureImageList();
        }

        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            treeView.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            // Re-evaluated on every mouse move, so the cursor shows the no-drop sign over empty
            // space, over the dragged node and over its descendants.
            e.Effect = GetDropTarget(e) != null ? DragDropEffects.Move : DragDropEffects.None;
        }

        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            var target = GetDropTarget(e);
            if (target != null)
                Controller.Move(GetDragged(e), target);
        }

        private static Node GetDragged(DragEventArgs e)
        {
            // Null when the drag carries no TreeNode, such as a file dragged in from outside.
            var treeNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            return treeNode == null ? null : (Node)treeNode.Tag;
        }

        /// <summary>
        /// The node under the mouse, unless it is the dragged node or lies below it.
        /// </summary>
        private Node GetDropTarget(DragEventArgs e)
        {
            var source = GetDragged(e);
            // e.X and e.Y are screen coordinates.
            var treeNode = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y)));
            var target = treeNode == null ? null : (Node)treeNode.Tag;
            // A target that is the dragged node or one of its descendants is refused, since the
            // node would end up inside its own subtree: dragging A over its grandchild C checks C,
            // then B, then A, and returns null.
            for (var node = target; node != null; node = node.Parent)
            {
                if (node == source)
                    return null;
            }
            return source == null ? null : target;
        }
    }
}
