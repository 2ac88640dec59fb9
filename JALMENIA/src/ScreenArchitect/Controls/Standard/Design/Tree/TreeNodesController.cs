/*
 * Edits a tree model for a designer dialog and keeps the model and a tree view in step. Each
 * command changes the model's node lists first and then refreshes the view, mostly inside a
 * RetainedState scope. That scope captures the view's selection and expanded nodes and restores
 * them when it is disposed. DialogShown loads icons, root nodes and expansion from the model into
 * the view, and DialogClosing writes the view's expansion back into each node's Expanded flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Design;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    public class TreeNodesController : ITreeNodesController
    {
        readonly TreeModel _model;
        readonly ITreeNodesEditorView _view;
        private readonly IWindowsFormsEditorService _formsEditorService;

        public TreeNodesController(TreeModel model, ITreeNodesEditorView view, IWindowsFormsEditorService service)
        {
            _model = model;
            _view = view;
            _formsEditorService = service;
        }

        /// <summary>
        /// Returns a new TreeModel that shares the same Icons and Nodes objects as the edited
        /// model, so later edits made through this controller also show through it.
        /// </summary>
        public TreeModel Model
        {
            get
            {
                return new TreeModel
                           {
                               Icons = _model.Icons,
                               Nodes = _model.Nodes
                           };
            }
        }

        public void AddRootNode()
        {
            var node = new Node(_model) { Text = "root" };
            _model.Nodes.Add(node);
            _view.AddNode(node);
            _view.EditNode(node);
        }

        /// <summary>
        /// A null or empty label keeps the old text, but the view is still refreshed and the
        /// properties pane shows the selected node again.
        /// </summary>
        public void SetName(Node node, string label)
        {
            if (!string.IsNullOrEmpty(label))
            {
                node.Text = label;
            }
            _view.Update(node);
            _view.ShowProperties(_view.GetSelectedNode());
        }

        /// <summary>
        /// The child is linked in both directions, and the parent is refreshed so the child exists
        /// in the view before editing starts.
        /// </summary>
        public void AddChildNode(Node node)
        {
            var child = new Node(_model) { Text = "child", Parent = node };
            node.Children.Add(child);
            _view.Update(node);
            _view.EditNode(child);
        }

        /// <summary>
        /// Moves the node one place earlier among its siblings, or among the roots when it has no
        /// parent; a node already at index 0 is left alone. For example, with [A,B,C] and C
        /// selected: index 2, removing gives [A,B], inserting at 1 gives [A,C,B].
        /// </summary>
        public void MoveUp(Node selected)
        {
            var nodes = selected.Parent == null ? _model.Nodes : selected.Parent.Children;
            var index = nodes.IndexOf(selected);

            if (index > 0)
            {
                nodes.RemoveAt(index);
                nodes.Insert(index - 1, selected);

                using (RetainedState())
                {
                    UpdateNodesParent(selected);
                }
            }
        }

        /// <summary>
        /// Works like MoveUp in the other direction, and the last sibling is left alone. For
        /// example, with [A,B,C] and A selected: index 0, removing gives [B,C], inserting at 1
        /// gives [B,A,C].
        /// </summary>
        public void MoveDown(Node selected)
        {
            var nodes = selected.Parent == null ? _model.Nodes : selected.Parent.Children;
            var index = nodes.IndexOf(selected);

            if (index < nodes.Count - 1)
            {
                nodes.RemoveAt(index);
                nodes.Insert(index + 1, selected);

                using (RetainedState())
                {
                    UpdateNodesParent(selected);
                }
            }
        }

        /// <summary>
        /// Refreshes the list that holds the node: the parent's view entry, or the whole root list
        /// when the node has no parent.
        /// </summary>
        private void UpdateNodesParent(Node selected)
        {
            if (selected.Parent != null)
            {
                _view.Update(selected.Parent);
            }
            else
            {
                _view.SetRootNodes(_model.Nodes.ToArray());
            }
        }

        /// <summary>
        /// The state is captured now and restored on Dispose, so model changes and view refreshes
        /// belong inside the using block.
        /// </summary>
        public IDisposable RetainedState()
        {
            return new SaveSelectionAndExpandedNodesState(_view);
        }

        /// <summary>
        /// The properties pane is cleared before removal so it no longer shows the node being
        /// deleted.
        /// </summary>
        public void DeleteNode(Node selected)
        {
            _view.ShowProperties(null);
            
            RemoveFromParent(selected);

            using (RetainedState())
            {
                UpdateNodesParent(selected);
            }
        }

        private void RemoveFromParent(Node selected)
        {
            if (selected.Parent != null)
            {
                selected.Parent.Children.Remove(selected);
            }
            else
            {
                _model.Nodes.Remove(selected);
            }
            selected.Parent = null;
        }

        public void EditText(Node node)
        {
            _view.EditNode(node);
        }

        /// <summary>
        /// Detaches source, refreshes its old place, then adds it as the last child of target and
        /// refreshes target, all in one retained-state scope.
        /// </summary>
        public void Move(Node source, Node target)
        {
            using (RetainedState())
            {
                RemoveFromParent(source);
                UpdateNodesParent(source);
                source.Parent = target;
                target.Children.Add(source);
                _view.Update(target);
            }
        }

        public void ShowProperties(Node selected)
        {
            _view.ShowProperties(selected);
        }

        public void NodeChanged(Node node)
        {
            using (RetainedState())
            {
                _view.Update(node);
            }
        }

        /// <summary>
        /// Captures the selection and the expanded nodes when constructed. Dispose restores
        /// expansion first, then the selection, then shows properties for that selection.
        /// </summary>
        public class SaveSelectionAndExpandedNodesState : IDisposable
        {
            private readonly ITreeNodesEditorView _view;
            private readonly IList<Node> _expandedNodes;
            private readonly Node _selectedNode;

            public SaveSelectionAndExpandedNodesState(ITreeNodesEditorView view)
            {
                _view = view;
                _selectedNode = _view.GetSelectedNode();
                _expandedNodes = _view.GetExpandedNodes();
            }

            public void Dispose()
            {
                _view.SetExpandedNodes(_expandedNodes);
                _view.SetSelectedNode(_selectedNode);
                _view.ShowProperties(_selectedNode);
            }
        }

        /// <summary>
        /// Opens the image list dialog on the current images and size, and any result other than OK
        /// leaves the model untouched. On OK, the existing Images collection is cleared and
        /// refilled in place, the size is stored and the view receives the icons.
        /// </summary>
        public void ConfigureImageList()
        {
            var dialog = new ImageListDialog
                {
                    Entries = _model.Icons.Images,
                    ListImageSize = _model.Icons.Size,
                    FormsEditorService = _formsEditorService
                };

            if (_formsEditorService.ShowDialog(dialog) != System.Windows.Forms.DialogResult.OK)
                return;
            
            _model.Icons.Images.Clear();
            _model.Icons.Images.AddRange(dialog.Entries);
            _model.Icons.Size = dialog.ListImageSize;

            _view.SetImageEntries(_model.Icons);
        }

        /// <summary>
        /// Sets the Expanded flag of every node in the flattened tree to whether the view's
        /// expanded list holds that same instance. The object casts force a reference comparison.
        /// </summary>
        private void SynchorizeExpanded()
        {
            var nodes = _view.GetExpandedNodes();

            foreach (var node in _model.Nodes.Flatten())
            {
                var current = node;
                node.Expanded = nodes.Any(n => (object)n == (object)current);
            }
        }

        /// <summary>
        /// Roots are set before expansion so the nodes already exist in the view. Expansion comes
        /// from the nodes whose Expanded flag is true.
        /// </summary>
        public void DialogShown()
        {
            _view.SetImageEntries(_model.Icons);
            _view.SetRootNodes(_model.Nodes.ToArray());

            _view.SetExpandedNodes(_model.Nodes.Flatten().Where(node => node.Expanded).ToList());
        }

        public void DialogClosing()
        {
            SynchorizeExpanded();
        }
    }
}
