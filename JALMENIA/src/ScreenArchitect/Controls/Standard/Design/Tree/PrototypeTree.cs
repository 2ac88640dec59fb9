/*
 * Shows a tree model inside a design-time control and lets the designer edit that model in a modal
 * dialog. TreeExtensions copies model Node objects into WinForms TreeNode objects, naming each
 * TreeNode after its Node's Id so that lookup, selection restore and expansion can find it again.
 * PrototypeTree builds a fresh TreeView from its TreeModel whenever Model is assigned.
 * PrototypeTreeDesigner and TreeEditor both supply new models, the action list through the
 * property descriptor and the editor by returning the dialog's model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design.Serialization;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using Component=System.ComponentModel.Component;
using ScreenArchitect.Controls.Standard.Models.Tree;

namespace ScreenArchitect.Controls.Standard.Design.Tree
{
    public static class TreeExtensions
    {
        /// <summary>
        /// Searches every level by the key set in Synchronize, the Id as a string, and returns null
        /// when nothing matches.
        /// </summary>
        public static TreeNode FindNode(this TreeView treeview, Node node)
        {
            return treeview.Nodes.Find(node.Id.ToString(), true).FirstOrDefault();
        }
        /// <summary>
        /// Walks depth-first, parent before children: a root A with children B (which holds C) and
        /// D yields A, B, C, D.
        /// </summary>
        public static IEnumerable<Node> Flatten(this IEnumerable<Node> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var childNode in node.Children.Flatten())
                {
                    yield return childNode;
                }
            }
        }

        /// <summary>
        /// Same pre-order walk over WinForms nodes.
        /// </summary>
        public static IEnumerable<TreeNode> Flatten(this IEnumerable<TreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                foreach (var childNode in node.Nodes.Cast<TreeNode>().Flatten())
                {
                    yield return childNode;
                }
            }
        }
        
        public static void Update(this TreeView treeView, Node node)
        {
            var formsNode = treeView.FindNode(node);
            
            if (formsNode==null) {

                return;
            }

            // Synchronize clears and recreates the child nodes, so the old selected TreeNode may
            // no longer be in the tree. It is found again by name afterwards, and the selection
            // becomes null if no node has that name.
            var previouslySelected = treeView.SelectedNode;

            Synchronize(treeView, node, formsNode);

            if (previouslySelected != null)
            {
                treeView.SelectedNode = treeView.Nodes.Find(previouslySelected.Name, true).FirstOrDefault();
            }

            formsNode.ExpandAll();
        }
        public static void SetRootNodes(this TreeView treeView, params Node[] nodes)
        {
            // Existing nodes are cleared first, so calling this replaces the roots rather than
            // appending to them.
            treeView.Nodes.Clear();
            foreach (var node in nodes)
            {
                treeView.AddNode(node);  
            }
        }
        public static void VisitAllNodes(this TreeView treeView, Action<TreeNode> action)
        {
            var nodes = treeView.Nodes.Cast<TreeNode>().Flatten();

            foreach (var node in nodes)
            {
                action(node);
            }
        }

        public static void AddNode(this TreeView treeView, Node node)
        {
            var formsNode = new TreeNode();
            // The whole subtree is built before the node joins the tree.
            Synchronize(treeView, node, formsNode);
            treeView.Nodes.Add(formsNode);
        }

        public static void Synchronize(this TreeView treeView, Node from, TreeNode to)
        {
            to.Text = from.Text;
            // The Name holds the Id string that FindNode, Update and ExpandNodes search on.
            to.Name = from.Id.ToString();
            to.Tag = from;
            to.ImageIndex = from.ImageIndex;
            // Using the same index for the selected image keeps the icon unchanged when the node
            // is selected.
            to.SelectedImageIndex = from.ImageIndex;
            // Old children are dropped so that repeated synchronizing does not duplicate them.
            to.Nodes.Clear();
            
            foreach (var child in from.Children)
            {
                var childFormsNode = new TreeNode();
                // Each child is attached to its parent before its own subtree is filled in.
                to.Nodes.Add(childFormsNode);
                treeView.Synchronize(child, childFormsNode);
            }
        }
        public static void ExpandNodes(this TreeView treeView, IEnumerable<Node> nodes)
        {
            // Flatten lets expanded nodes at any depth be found. Find can return several TreeNodes
            // with the same Id, and each of them is expanded.
            foreach (var node in nodes.Flatten().Where(node=>node.Expanded))
            {
                foreach (var treeNode in treeView.Nodes.Find(node.Id.ToString(), true))
                {
                    treeNode.Expand();
                }
            }
        }
    }

    public class PrototypeTreeDesigner : ControlDesigner
    {
        private DesignerActionListCollection _actions;

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built lazily once; its only list exposes the Model property as a designer
                // action.
                if (_actions == null)
                {
                    _actions = new DesignerActionListCollection();
                    _actions.Add(new ModelPropertyDesignerActionList(Component));
                }

                return _actions;
            }
        }

        protected override void PreFilterProperties(System.Collections.IDictionary properties)
        {
            base.PreFilterProperties(properties);
            PropertyPruner.Prune(properties, new string[]
            {
            });
        }

        public class ModelPropertyDesignerActionList : DesignerActionList
        {
            public ModelPropertyDesignerActionList(IComponent component) : base(component)
            {
            }

            [Category("Contents")]
            [Editor(typeof(TreeEditor), typeof(UITypeEditor))]
            [Description("The model for this tree control i.e. the nodes, icons and formatting")]
            public TreeModel Model
            {
                get { return Tree.Model; }
                // Assignment goes through the property descriptor rather than straight to
                // Tree.Model, so the change passes through TypeDescriptor.
                set { SetProperty("Model", value); }
            }

            private PrototypeTree Tree
            {
                // The designed component is cast here, so this action list only works with a
                // PrototypeTree.
                get { return (PrototypeTree)Component; }
            }

            public void SetProperty(string propertyName, object value)
            {
                var property = TypeDescriptor.GetProperties(Tree)[propertyName];
                property.SetValue(Tree, value);
            }
        }
    }

    public class TreeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The dialog opens only when there is a context and the provider offers
            // IWindowsFormsEditorService. In every other case, and when the dialog is not closed
            // with OK, the base editor decides the result.
            if (context != null && provider != null)
            {
                var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (editorService != null)
                {

                    var view = new TreeControlEditorDialog();
                    // The controller starts from the current model, and the view is given the
                    // controller so the two refer to each other before the dialog is shown.
                    var controller = new TreeNodesController((TreeModel)value, view, editorService);
                    view.Controller = controller;

                    if (editorService.ShowDialog(view) == DialogResult.OK)
                    {
                        // The controller's model, not the original value, becomes the edited
                        // value.
                        return controller.Model;
                    }
                }
            }

            return base.EditValue(context, provider, value);
        }
    }


    [ToolboxName("Tree")]
    [ToolboxBitmap(typeof(TreeView))]
    [Model(typeof(global::ScreenArchitect.Controls.Standard.Models.TreeControl))]
    [Designer(typeof(PrototypeTreeDesigner))]
    [DesignTimeVisible(true)]
    public class PrototypeTree : Control, IArtifactReference
    {
        private TreeModel _model = new TreeModel();
        private Guid _artifactId = Guid.NewGuid();

        public PrototypeTree()
        {
            // Default width is 120 while the height stays at the control's default.
            Size = new Size(120, Size.Height);

            IoC.Resolve<IControlAdoptor>().AdoptControl(this);
        }

        [Category("Contents")]
        [Description("The tree controls model")]
        [Editor(typeof(TreeEditor), typeof(UITypeEditor))]
        [DesignOnly(true)]
        public TreeModel Model
        {
            get { return _model; }
            set
            {
                // Every assignment rebuilds the displayed tree, even when the same model is set
                // again.
                _model = value;
                RefreshView();
            }
        }

        public Guid ArtifactId
        {
            get { return _artifactId; }
            set { _artifactId = value; }
        }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), ReadOnly(true)]
	    public Guid ElementGuid { get; set; }
	    private void RefreshView()
        {
            // A new TreeView is built on each refresh, so the previous one's selection is not
            // carried over, and expansion comes only from each node's Expanded flag.
            var treeView = new TreeView();

            var haveImages = _model.Icons.Images.Count > 0;
            if (haveImages)
            {
                // An image list is attached only when the model has icons.
                treeView.ImageList = _model.Icons.ToImageListWithFirstImageWhite();
            }

            treeView.SetRootNodes(_model.Nodes.ToArray());
            treeView.ExpandNodes(_model.Nodes);
            
            treeView.Dock = DockStyle.Fill;

            try
            {
                // Layout is suspended while the old child is removed and the new one added, and it
                // is resumed in the finally block even if either step throws.
                SuspendLayout();

                Controls.Clear();
                Controls.Add(treeView);
            }
            finally
            {
                ResumeLayout(true);
            }
        }
    }
}
