using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Controls
{
    /// <summary>
    /// A <see cref="TreeView"/> based view on a packages/models from a project.
    /// </summary>
    /// <remarks>
    /// The number of nodes are infinite and populated on-demand, when needed.
    /// </remarks>
    public class ProjectTreeView : TreeViewEx
    {
        #region ProjectTreeViewDefaultHandler class
        /// <summary>
        /// Links the view to its repository's change events so the tree follows edits made
        /// elsewhere; Attach and Detach are idempotent through _attached.
        /// </summary>
        private class ProjectTreeViewDefaultHandler : IDisposable
        {
            #region Fields
            private readonly ProjectTreeView _view;
            private bool _attached;
            #endregion

            #region Constructors
            public ProjectTreeViewDefaultHandler(ProjectTreeView view)
            {
                if(view == null) throw new ArgumentNullException("view");
                _view = view;
            }
            #endregion

            #region Implementation Members
            /// <summary>
            /// Detaches the event handlers for this object.
            /// </summary>
            public void Dispose()
            {
                Detach();
            }

            /// <summary>
            /// Attaches the <see cref="ProjectTreeView"/> to its <see cref="INodeRepository"/> instance.
            /// </summary>
            public void Attach()
            {
                if(!_attached)
                {
                    // Handlers can only be attached once Repository is set, so SetOptions must run
                    // after the repository is assigned.
                    if(_view.Repository == null)
                        throw new ArgumentNullException("_view.Repository");

                    // Attach our event handlers to the repository
                    _view.Repository.NodesAdded += Repository_NodesAdded;
                    _view.Repository.NodesRemoved += Repository_NodesRemoved;
                    _view.Repository.NodesUpdated += Repository_NodesUpdated;

                    // Update the attached state
                    _attached = true;
                }
            }

            /// <summary>
            /// Detaches the <see cref="ProjectTreeView"/> from its <see cref="INodeRepository"/> instance.
            /// </summary>
            public void Detach()
            {
                // Detach uses the current Repository, so replacing Repository while attached would
                // unsubscribe from the new instance and leave the old one subscribed.
                if(_attached)
                {
                    // Detach our event handlers from the repository
                    _view.Repository.NodesAdded -= Repository_NodesAdded;
                    _view.Repository.NodesRemoved -= Repository_NodesRemoved;
                    _view.Repository.NodesUpdated -= Repository_NodesUpdated;

                    // Update the attached state
                    _attached = false;
                }
            }
            #endregion

            #region Model Event Handlers
            private void Repository_NodesUpdated(object sender, NodesEventArgs e)
            {
                _view.UpdateNodes(e.Nodes);
            }
            private void Repository_NodesRemoved(object sender, NodesEventArgs e)
            {
                _view.RemoveNodes(e.Nodes);
            }
            private void Repository_NodesAdded(object sender, NodesEventArgs e)
            {
                _view.AddNodes(e.Nodes);
            }
            #endregion
        }
        #endregion

        #region Constants
        private const int ModelImageIndex = 0;
        private const int PackageImageIndex = 1;
        private const int ScreenImageIndex = 2;
        #endregion

        #region Fields
        /// <summary>
        /// The placeholder is a dummy child that gives a node with unloaded children an expand
        /// glyph; it is recognised by its Tag equalling this string, not by its text.
        /// </summary>
        private string PlaceHolder = "PlaceHolder";
        private readonly ProjectTreeViewDefaultHandler _defaultHandler;
        private ProjectTreeViewOptions _options;
        private INodeRepository _repository;
        #endregion

        #region Properties
        /// <summary>
        /// Determines whether the selected tree node is a <see cref="Screen"/>.
        /// </summary>
        public bool IsScreenSelected
        {
            get { return (SelectedNode != null && SelectedNode.Tag is ScreenNode); }
        }

        /// <summary>
        /// Determines whether the selected tree node is a <see cref="Model"/>.
        /// </summary>
        public bool IsModelSelected
        {
            get
            {
                if(SelectedNode == null) return false;
                var packageNode = SelectedNode.Tag as PackageNode;
                if(packageNode == null) return false;
                // A package node without a parent is a model; a model is a package too, so
                // IsPackageSelected is also true then.
                return !packageNode.HasParent;
            }
        }

        /// <summary>
        /// Determines whether the selected tree node is a <see cref="Package"/>.
        /// </summary>
        public bool IsPackageSelected
        {
            get { return (SelectedNode != null && SelectedNode.Tag is PackageNode); }
        }

        /// <summary>
        /// Gets the <see cref="ScreenNode"/> associated with the selected node.
        /// </summary>
        public ScreenNode SelectedScreen
        {
            get
            {
                if(SelectedNode == null) return null;
                return (SelectedNode.Tag as ScreenNode);
            }
        }

        /// <summary>
        /// Gets the <see cref="PackageNode"/> associated with the selected node.
        /// </summary>
        public PackageNode SelectedPackage
        {
            get
            {
                if(SelectedNode == null) return null;
                return (SelectedNode.Tag as PackageNode);
            }
        }

        /// <summary>
        /// A selected screen yields just that screen; a selected package yields every screen below
        /// it from the repository, including unexpanded branches; anything else yields an empty
        /// list.
        /// </summary>
        public List<ScreenNode> SelectedScreens
        {
            get
            {
                var screens = new List<ScreenNode>();

                // If a screen was selected we add it, and do nothing else
                if(SelectedScreen != null)
                {
                    screens.Add(SelectedScreen);
                    return screens;
                }

                // If a Package was selected, we traverse the Package tree and add all the screens found
                var packageNode = SelectedPackage;
                if(packageNode != null)
                {
                    // Goes to the repository rather than the tree, because collapsed branches
                    // still hold only a placeholder.
                    screens.AddRange(_repository.GetAllChildren(packageNode).ForScreens());
                    return screens;
                }

                // Otherwise we just return an empty list
                return screens;
            }
        }

        /// <summary>
        /// Gets/sets the <see cref="INodeRepository"/> instance being displayed in this view.
        /// </summary>
        public INodeRepository Repository
        {
            get { return _repository; }
            set { _repository = value; }
        }
        #endregion

        #region Constructors & Destructors
        public ProjectTreeView()
        {
            InitializeComponent();
            SetStyle(ControlStyles.EnableNotifyMessage, true);
            _defaultHandler = new ProjectTreeViewDefaultHandler(this);
        }
        #endregion

        #region Implementation Members
        /// <summary>
        /// Applies <see cref="ProjectTreeViewOptions"/> for this instance.
        /// </summary>
        /// <param name="options"></param>
        public void SetOptions(ProjectTreeViewOptions options)
        {
            _options = options;

            // SetOptions must be called before nodes are expanded, because AddNodes reads
            // _options.IncludeScreens.
            if(_options.AttachDefaultHandlers)
                _defaultHandler.Attach();
            else
                _defaultHandler.Detach();
        }

        /// <summary>
        /// Forces the tree view to display a set of <see cref="Node"/> instances.
        /// </summary>
        /// <param name="nodes"></param>
        public void UpdateNodes(AbstractNode[] nodes)
        {
            // Nodes that are not yet in the tree are ignored; they get their current data from the
            // repository when their parent is first expanded.
            foreach(var node in nodes)
            {
                // This search is recursive over the whole tree, so each lookup costs time in
                // proportion to the number of loaded tree nodes.
                var treeNode = FindTreeNode(Nodes, node.Guid);
                if(treeNode != null)
                {
                    // Update the TreeView node text and tag (we don't re-order)
                    treeNode.Text = node.Name;
                    treeNode.Tag = node;
                }
            }
        }

        public void RemoveNodes(AbstractNode[] nodes)
        {
            foreach(var node in nodes)
            {
                // Nodes that are not loaded are skipped; a later expansion reads the repository,
                // which no longer returns them.
                var treeNode = FindTreeNode(Nodes, node.Guid);
                if(treeNode != null)
                {
                    var parentTreeNode = treeNode.Parent;
                    if(parentTreeNode != null)
                        parentTreeNode.Nodes.Remove(treeNode);
                    else
                        Nodes.Remove(treeNode);
                }
            }
        }

        public void AddNodes(AbstractNode[] nodes)
        {
            // We need to add to the tree view, but only when parent tree nodes are already present on the tree.
            // Otherwise the tree node children will get lost next time a node is expanded, because a node is
            // only populated the first time it is expanded.
            foreach(var node in nodes)
            {
                TreeNode parentTreeNode = null;
                if(node.HasParent)
                {
                    // If the parent is missing or still holds its placeholder, the node is
                    // skipped; the first expansion loads it from the repository, and adding it now
                    // would have it cleared with the placeholder.
                    parentTreeNode = FindTreeNode(Nodes, node.ParentGuid);

                    if(parentTreeNode == null ||
                       RequiresExpansion(parentTreeNode))
                        continue;
                }

                var packageNode = node as PackageNode;
                var screenNode = node as ScreenNode;

                if(packageNode != null)
                {
                    if(node.HasParent)
                    {
                        if(parentTreeNode == null)
                            throw new InvalidOperationException("parentTreeNode can not be null");

                        // Add a package as a child of a package node
                        parentTreeNode.Nodes.Insert(0, CreateNodeForSubPackage(packageNode));
                    }
                    else
                    {
                        // Add a package as a child of model node
                        Nodes.Insert(0, CreateNodeForPackage(packageNode));
                    }
                }
                else if(screenNode != null && _options.IncludeScreens)
                {
                    if(parentTreeNode == null)
                        throw new InvalidOperationException("parentTreeNode can not be null");

                    // Add a screen as a child of a package node
                    var screenTreeNode = CreateNodeForScreen(screenNode);

                    // KLUDGE: Insert alphabetically instead of at the end, but only if the
                    // collection is already sorted, and in that case only if we are not sorted
                    // by sort order.
                    if(IsSorted(parentTreeNode.Nodes))
                        InsertAfterPackages(parentTreeNode.Nodes, screenTreeNode);
                    else
                        InsertAlphabeticallyAfterPackages(parentTreeNode.Nodes, screenTreeNode);
                }
            }
        }

        /// <summary>
        /// This assumes packages come first; it counts leading package nodes and stops at the first
        /// non-package. For example, [pkg, pkg, screen] gives 2.
        /// </summary>
        private int IndexAfterPackages(TreeNodeCollection nodes)
        {
            // Find the position after the last package
            var targetIndex = 0;
            foreach(TreeNode node in nodes)
            {
                if(!(node.Tag is PackageNode))
                    break;

                targetIndex++;
            }

            return targetIndex;
        }

        private void InsertAfterPackages(TreeNodeCollection nodes, TreeNode newNode)
        {
            nodes.Insert(IndexAfterPackages(nodes), newNode);
        }

        private void InsertAlphabeticallyAfterPackages(TreeNodeCollection nodes, TreeNode newNode)
        {
            // Find the position after the last package
            var targetIndex = IndexAfterPackages(nodes);

            // Find the first screen that comes after the new screen name
            for(/* NOP */; targetIndex < nodes.Count; targetIndex++)
            {
                // String.CompareTo is culture-sensitive and case-aware, so the position follows
                // the current culture's ordering.
                if(nodes[targetIndex].Text.CompareTo(newNode.Text) > 0)
                    break;
            }

            // Insert the node at the position before the screen found
            nodes.Insert(targetIndex, newNode);
        }


        /// <summary>
        /// Returns true when any child carries a non-zero SortOrder, meaning sibling order is set
        /// explicitly; an empty collection returns false.
        /// </summary>
        private bool IsSorted(TreeNodeCollection nodes)
        {
            foreach(TreeNode node in nodes)
            {
                var abstractNode = node.Tag as AbstractNode;

                if(abstractNode != null && (abstractNode.SortOrder != 0))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Selects the tree node that represents a <see cref="Screen"/> in the tree view.
        /// </summary>
        /// <param name="screen"></param>
        public void Select(Screen screen)
        {
            // The stack holds the outermost package on top, so popping walks from the root down
            // and expands each level before searching inside it.
            var packageStack = GetPackageStack(screen);
            var currentNodes = Nodes;
            TreeNode foundNode = null;

            while(packageStack.Count > 0)
            {
                var package = packageStack.Pop();

                foundNode = FindTreeNode(currentNodes, package);
                // The walk stops silently if any ancestor is not shown, for example if it was
                // filtered out or not yet populated.
                if(foundNode == null) return;    // Exit early...
                ExpandNode(foundNode);
                currentNodes = foundNode.Nodes;
            }

            if(currentNodes != null)
            {
                foundNode = FindTreeNode(currentNodes, screen);
                if(foundNode != null) SelectedNode = foundNode;
            }
        }

        public void Reload()
        {
            // The tree is cleared first so nothing stale remains; Populate then refills it
            // asynchronously on a worker thread.
            Nodes.Clear();
            Repository.Clear();
            Populate();
        }

        /// <summary>
        /// Selects the tree node that represents a <see cref="Package"/> in the tree view.
        /// </summary>
        /// <param name="package"></param>
        public void Select(Package package)
        {
            var packageStack = GetPackageStack(package);
            var currentNodes = Nodes;
            TreeNode foundNode = null;

            while(packageStack.Count > 0)
            {
                var currentPackage = packageStack.Pop();

                foundNode = FindTreeNode(currentNodes, currentPackage);
                if(foundNode == null) return;    // Exit early...
                ExpandNode(foundNode);
                currentNodes = foundNode.Nodes;
            }

            // Selects the deepest package found; if the package chain is empty, nothing is
            // selected.
            if(foundNode != null) SelectedNode = foundNode;
        }

        public void Populate()
        {
            // Loading runs off the UI thread so a slow repository does not freeze the UI;
            // PopulateComplete signals when the tree is ready.
            var thread = new Thread(PopulateWorker);
            thread.Start();
        }

        private void PopulateWorker()
        {
            // Cache the models
            _repository.GetNodes();

            // Put it on the control
            Proc proc = (() =>
            {
                using(new WithoutLayout(this))
                {
                    foreach(PackageNode node in _repository.GetNodes())
                        Nodes.Add(CreateNodeForPackage(node));
                }
                CollapseAll();
                if(Nodes.Count > 0)
                    SelectedNode = Nodes[0];
                OnPopulateComplete();
            });

            // Call it sync if none Windows thread
            if(InvokeRequired)
                Invoke(proc);
            else
                proc();
        }
        #endregion

        #region OnEvents
        protected virtual void OnPopulateComplete()
        {
            if(PopulateComplete != null) PopulateComplete(this, EventArgs.Empty);
        }
        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            // Children are loaded before the base class raises BeforeExpand, so handlers already
            // see the real children.
            ExpandPlaceholder(e.Node);
            base.OnBeforeExpand(e);
        }
        protected virtual void OnContextMenuRequest(ContextMenuRequestEventArgs e)
        {
            if(ContextMenuRequest != null) ContextMenuRequest(this, e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
                DisplayContextMenu(e);
            base.OnMouseUp(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A right-click selects the node under the cursor first, so Selected* properties
            // reflect the context menu's target.
            if(e.Button == MouseButtons.Right)
                SelectedNode = GetNodeAt(e.X, e.Y);
            base.OnMouseDown(e);
        }
        #endregion

        #region Private Helpers
        private void DisplayContextMenu(MouseEventArgs e)
        {
            var mouseLocation = new Point(e.X, e.Y);
            var contextNode = GetNodeAt(mouseLocation);
            if(contextNode == null) return;

            // Must have a tag
            if(contextNode.Tag == null)
                return;

            // Calculate client position
            var location = PointToScreen(mouseLocation);
            // The location is converted into coordinates of the containing form, so this needs the
            // view to be hosted on a form.
            var clientLocation = FindForm().PointToClient(location);

            // Invoke event
            if(contextNode.Tag is PackageNode || contextNode.Tag is ScreenNode)
                OnContextMenuRequest(new ContextMenuRequestEventArgs(clientLocation, contextNode.Tag, contextNode));
        }

        private Stack<Package> GetPackageStack(Package package)
        {
            var packageStack = new Stack<Package>();
            while(package != null)
            {
                packageStack.Push(package);
                package = package.Parent;
            }

            return packageStack;
        }

        private Stack<Package> GetPackageStack(Screen screen)
        {
            if(screen == null)
                throw new ArgumentNullException("screen");

            return GetPackageStack(screen.Package);
        }

        private void ExpandNode(TreeNode node)
        {
            ExpandPlaceholder(node);
            node.Expand();
        }

        private bool RequiresExpansion(TreeNode treeNode)
        {
            // True only while the first child is the placeholder; once real children are loaded
            // this stays false, so loading happens once.
            return (treeNode.FirstNode != null && PlaceHolder.Equals(treeNode.FirstNode.Tag));
        }

        /// <summary>
        /// Populate <see cref="TreeNode"/> children for this instance when expanded.
        /// </summary>
        /// <param name="treeNode"></param>
        private void ExpandPlaceholder(TreeNode treeNode)
        {
            // Populate child nodes if we need to...
            if(RequiresExpansion(treeNode))
            {
                // The placeholder is removed before real children are added so it never appears
                // among them.
                treeNode.Nodes.Clear();
                AddNodesFromRepository(treeNode, false);
            }
        }

        private void AddNodes(TreeNodeCollection collection, AbstractNode[] nodes)
        {
            // Show a busy cursor...
            using(new WaitCursor())
                using(new WithoutLayout(this))
                {
                // Add packages
                foreach(var node in nodes)
                {
                    var packageNode = node as PackageNode;
                    if(packageNode != null)
                        collection.Add(CreateNodeForSubPackage(packageNode));
                }

                // Packages are added before screens so the packages-first order that
                // IndexAfterPackages expects holds.
                if(_options.IncludeScreens)
                {
                    // Add screens
                    foreach(var node in nodes)
                    {
                        var screenNode = node as ScreenNode;
                        if(screenNode != null)
                            collection.Add(CreateNodeForScreen(screenNode));
                    }
                }
            }
        }

        private void AddNodesFromRepository(TreeNode treeNode, bool fromSource)
        {
            // Pull our node collection
            var node = (AbstractNode)treeNode.Tag;
            var nodes = _repository.GetChildren(node, fromSource);

            // Children are fetched on the calling thread and only the tree change is marshalled to
            // the UI thread.
            Proc proc = () => AddNodes(treeNode.Nodes, nodes);

            // Call it sync if none Windows thread
            if(InvokeRequired)
                Invoke(proc);
            else
                proc();
        }

        /// <summary>
        /// Creates a <see cref="TreeNode"/> for a specific <see cref="Package"/> instance.
        /// </summary>
        /// <param name="packageNode"></param>
        /// <returns></returns>
        private TreeNode CreateNodeForPackage(PackageNode packageNode)
        {
            var treeNode = new TreeNode(packageNode.Name);
            treeNode.Tag = packageNode;

            // A placeholder is added only when the repository reports children, so leaf packages
            // show no expand glyph.
            if(_repository.HasChildren(packageNode))
            {
                // Add a placeholder
                var placeholderTreeNode = new TreeNode(PlaceHolder);
                placeholderTreeNode.Tag = PlaceHolder;
                treeNode.Nodes.Add(placeholderTreeNode);
            }

            return treeNode;
        }

        /// <summary>
        /// Creates a <see cref="TreeNode"/> for a specific <see cref="Package"/> instance.
        /// We only ever display a model package in the root of the tree.
        /// </summary>
        /// <param name="subPackageNode"></param>
        /// <returns></returns>
        private TreeNode CreateNodeForSubPackage(PackageNode subPackageNode)
        {
            var treeNode = CreateNodeForPackage(subPackageNode);
            // This sets the package icon explicitly; root nodes from CreateNodeForPackage keep the
            // default image index.
            treeNode.ImageIndex = treeNode.SelectedImageIndex = PackageImageIndex;
            return treeNode;
        }

        /// <summary>
        /// Creates a <see cref="TreeNode"/> for a specific <see cref="Screen"/> instance.
        /// </summary>
        /// <param name="screenNode"></param>
        /// <returns></returns>
        private TreeNode CreateNodeForScreen(ScreenNode screenNode)
        {
            var treeNode = new TreeNode(screenNode.Name);
            treeNode.Tag = screenNode;
            treeNode.ImageIndex = treeNode.SelectedImageIndex = ScreenImageIndex;
            return treeNode;
        }

        #region FindTreeNode()
        private TreeNode FindTreeNode(TreeNodeCollection nodes, Guid nodeGuid)
        {
            foreach(TreeNode currentNode in nodes)
            {
                var node = currentNode.Tag as AbstractNode;
                if(node != null && node.Guid == nodeGuid)
                    return currentNode;

                if(currentNode.Nodes.Count > 0)
                {
                    var nextNode = FindTreeNode(currentNode.Nodes, nodeGuid);
                    if(nextNode != null)
                        return nextNode;
                }
            }

            return null;
        }

        private TreeNode FindTreeNode(TreeNodeCollection nodes, Model model)
        {
            // InternalKey must hold a Guid, or the cast throws InvalidCastException.
            return FindTreeNode(nodes, (Guid)model.InternalKey);
        }
        #endregion
        #endregion

        #region IDisposable Members
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
                components.Dispose();
            if(disposing)
                _defaultHandler.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        public event EventHandler<ContextMenuRequestEventArgs> ContextMenuRequest;
        public event EventHandler PopulateComplete;
    }
}
