using System;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using WeifenLuo.WinFormsUI.Docking;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;
using ToolStrip=System.Windows.Forms.ToolStrip;

namespace JALMENIA.ScreenArchitect.Core.Content
{
    public partial class ProjectExplorer : DockContent, IProjectExplorer
    {
        private readonly IEnterpriseArchitectLink _link;
        private readonly INodeRepository _nodeRepository;
        private readonly PackageStore _packageStore;
        private readonly ScreenRepository _screenRepository;
        private bool _loaded;

        public ProjectExplorer(IEnterpriseArchitectLink link,PackageStore packageStore, 
                                    ScreenRepository screenRepository, INodeRepository nodeRepository)
        {
            if (link == null)
                throw new ArgumentNullException("link");
            if (packageStore == null)
                throw new ArgumentNullException("packageStore");
            if (screenRepository == null)
                throw new ArgumentNullException("screenRepository");
            if (nodeRepository == null)
                throw new ArgumentNullException("nodeRepository");

            _link = link;
            _packageStore = packageStore;
            _screenRepository = screenRepository;
            _nodeRepository = nodeRepository;

            // InitializeComponent creates treeView, so ConfigureTreeView must come after it.
            InitializeComponent();
            ConfigureTreeView();
        }

        #region "IProjectExplorer Implementation"

        public event EventHandler SelectionChanged;
        /// <summary>
        /// Subscribers are stored on the tree view itself, so they are raised by its populate and
        /// not by this panel.
        /// </summary>
        public event EventHandler PopulateComplete
        {
            add{ treeView.PopulateComplete += value;}
            remove { treeView.PopulateComplete -= value; }
        }

        /// <summary>
        /// Returns the primary selection node tag. In the case of no selection, returns null.
        /// </summary>
        public object Selection
        {
            // Reads the tree on its owning thread, so callers on any thread get the tag of the
            // selected node, or null when nothing is selected. The lambda writes the captured
            // local, which is returned after Invoke finishes.
            get{
                object tag = null;
                Proc proc = () => tag = treeView.SelectedNode == null ? null : treeView.SelectedNode.Tag;
                if(treeView.InvokeRequired)
                    treeView.Invoke(proc);
                else
                    proc();
                return tag;
            }
        }

        /// <summary>
        /// Returns true if the Project Tree view has a selection.
        /// </summary>
        public bool HasSelection
        {
            // HasSelection, SelectedPackage and SelectedScreen all go through Selection, so they
            // get the same thread marshalling.
            get { return Selection != null; }
        }

        /// <summary>
        /// Returns the Selected Package Node ... otherwise null
        /// </summary>
        public PackageNode SelectedPackage
        {
            get { return this.Selection as PackageNode; }
        }

        /// <summary>
        /// If Screen node is the selected item, return the screen node
        /// </summary>
        public ScreenNode SelectedScreen
        {
            get{ return Selection as ScreenNode;}
        }

        /// <summary>
        /// Return the current selection of screens ...
        /// </summary>
        public System.Collections.Generic.IList<ScreenNode> GetScreensInSelection()
        {
            // Unlike Selection, this does not marshal to the UI thread, so call it from the UI
            // thread.
            return treeView.SelectedScreens;
        }

        /// <summary>
        /// Reload the Project Explorer by completely reloading the packages.
        /// </summary>
        public void Reload()
        {
            treeView.Reload();
        }

        public bool IsLoaded
        {
            get { return _loaded; }
        }

        /// <summary>
        /// Marshals to the UI thread when called from another thread, like Selection.
        /// </summary>
        public void SelectScreen(Screen screen)
        {
            if (!treeView.InvokeRequired)
                treeView.Select(screen);
            else
                treeView.Invoke(new Proc(()=> treeView.Select(screen)));
        }

        /// <summary>
        /// The guid is not used; the whole tree is reloaded, the same as Reload.
        /// </summary>
        public void ReloadPackageById(Guid guid)
        {
            treeView.Reload();
        }
        #endregion

        #region ProjectTreeView Interface Implementation

        /// <summary>
        /// Configure the tree view for this object ... if a package explorer, then setup additional configuration
        /// </summary>
        private void ConfigureTreeView()
        {
            //set the repository, if we do this before we assign the repository though, we will get errors
            treeView.Repository = _nodeRepository;

            //configure the project tree view to include screens and attach the default handlers
            treeView.SetOptions(new ProjectTreeViewOptions()
                                    {
                                        AttachDefaultHandlers = true,
                                        IncludeScreens = true,
                                    });

            // SelectionChanged is raised from AfterSelect, so it fires on the UI thread.
            treeView.AfterSelect += treeView_AfterSelect;

            //Attach label edit behaviour
            var behaviour = new DefaultLabelEditBehaviour(_packageStore, _screenRepository);
            behaviour.AttachTo(treeView);
        }

        /// <summary>
        /// Handle the AfterSelect Event for the Tree View and fire the SelectionChanged Event
        /// </summary>
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            OnSelectionChanged();
        }

        /// <summary>
        /// Fire the SelectionChanged Event
        /// </summary>
        private void OnSelectionChanged()
        {
            if (SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Handlers and menu bindings are set up on Load rather than in the constructor. _loaded is
        /// set last, so IsLoaded stays false if either step throws.
        /// </summary>
        private void ProjectExplorer_Load(object sender, EventArgs e)
        {
            InitializeHandlers();
            InitializeMenuOptions();
            _loaded = true;
        }

        private void InitializeHandlers()
        {
            // Subscribing before checking IsProjectOpen means a project opened in between is not
            // missed, though Populate may then be called twice.
            _link.ProjectOpened += Link_ProjectOpened;
            _link.ProjectClosed += Link_ProjectClosed;
            if(_link.IsProjectOpen)
                Populate();
        }

        private void InitializeMenuOptions()
        {
            var builder = new ActionToolStripMenuItemBuilder();
            // The same action instance is bound to several menu items and buttons, so it is shared
            // between the context menus and the toolbar.
            var container = IoC.Resolve<ActionContainer>();

            //Configure the Document Button as RTF
            builder.TakeControl(rtfDocumentationToolStripMenuItem, container[typeof (ProjectExplorerGenerateRtfDocumentationAction)],
                                () => GetPackageId());

            builder.TakeControl(htmlDocumentationToolStripMenuItem, container[typeof(ProjectExplorerGenerateHtmlDocumentationAction)],
                                () => GetPackageId());

            //Configure the Generate Prototypes option
            builder.TakeControl(generatePrototypeToolStripMenuItem, container[typeof (GeneratePrototypeAction)],
                                () => GetSelectedScreens());

            builder.TakeControl(prototypeToolStripMenuItem, container[typeof (GeneratePrototypeAction)],
                                () => GetSelectedScreens());

            //Configure the Add Package / Add Screen Option
            builder.TakeControl(newScreenToolStripMenuItem, container[typeof (ProjectExplorerAddScreenAction)]);
            builder.TakeControl(newPackageToolStripMenuItem, container[typeof (ProjectExplorerAddPackageAction)]);

            //Configure the Delete Packages / Delete Screens Option
            builder.TakeControl(deletePackageToolStripMenuItem, container[typeof (ProjectExplorerDeletePackageAction)]);
            builder.TakeControl(deleteScreenToolStripMenuItem, container[typeof (ProjectExplorerDeleteScreenAction)]);
            builder.TakeControl(previewScreenToolStripMenuItem, container[typeof (ProjectExplorerPreviewScreenAction)]);

            //Configure Edit Screens Option
            builder.TakeControl(editScreenToolStripMenuItem, container[typeof (ProjectExplorerEditScreenAction)]);

            //Configure View Properties
            builder.TakeControl(viewPropertiesToolStripMenuItem, container[typeof (ProjectExplorerViewScreenProperties)]);
            builder.TakeControl(viewPackagePropertiesToolStripMenuItem, container[typeof(ProjectExplorerViewPackageProperties)]);

            //Configure Regenerate Diagram
            builder.TakeControl(regenerateDiagramsToolStripMenuItem, container[typeof(RegenerateDiagramsAction)],
                                () => GetSelectedScreens());
            
            builder.TakeControl(regenerateDiagramToolStripMenuItem, container[typeof(RegenerateDiagramsAction)],
                                () => GetSelectedScreens());

            //Configure Copy / Paste Actions
            builder.TakeControl(copyScreenToolStripMenuItem, container[typeof(ProjectExplorerCopyScreenAction)]);
            builder.TakeControl(pasteScreenToolStripMenuItem, container[typeof(ProjectExplorerPasteScreenAction)]);

            /* Tool Strip Items */
            {
                //Configure Add Package Button
                builder.TakeControl(addPackageToolStripButton, container[typeof(ProjectExplorerAddPackageAction)]);

                //Configure Add Screen Button
                builder.TakeControl(addScreenToolStripButton, container[typeof(ProjectExplorerAddScreenAction)]);

                //Configure the Generate Prototype Option
                builder.TakeControl(generatePrototypeToolStripButton, container[typeof(GeneratePrototypeAction)],
                                    () => GetSelectedScreens());

                //Configure the Document Button as RTF
                builder.TakeControl(generateRtfDocumentationToolStripButton, container[typeof(ProjectExplorerGenerateRtfDocumentationAction)],
                                    () => GetPackageId());

                //Configure the Document Button as HTML
                builder.TakeControl(generateHtmlDocuemntationToolStripButton, container[typeof(ProjectExplorerGenerateHtmlDocumentationAction)],
                                    () => GetPackageId());

                //Configure Refresh menu item
                builder.TakeControl(refreshToolStripMenuItem, container[typeof (ProjectExplorerRefreshPackageAction)],
                                    () => GetPackageId());
                
                //Configure the Preview Screen Button
                builder.TakeControl(previewScreenToolStripButton, container[typeof(ProjectExplorerPreviewScreenAction)]);

                //Configure Refresh button
                builder.TakeControl(refreshToolStripButton, container[typeof(ProjectExplorerRefreshPackageAction)]);
            }
        }

        /// <summary>
        /// The "SelectedScreens" entry is always present, even when the selection holds no screens.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> GetSelectedScreens()
        {
            return new System.Collections.Generic.Dictionary<string, object>()
                                      {
                                          {"SelectedScreens",GetScreensInSelection()}
                                      };
        }

        /// <summary>
        /// With no package selected, the dictionary is empty and there is no "PackageId" entry;
        /// Guid.Empty is never used as a fallback.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> GetPackageId()
        {
            var dict =  new System.Collections.Generic.Dictionary<string, object>();
            var node = treeView.SelectedPackage;
            if(node != null)
            {
                dict.Add("PackageId",node.Guid);
            }
            return dict;
        }

        /// <summary>
        /// HideOnClose keeps the panel alive when closed, but the link can still raise this after
        /// the panel is disposed. Calling Invoke on a disposed control throws, hence the IsDisposed
        /// check.
        /// </summary>
        private void Link_ProjectClosed(object sender, EventArgs e)
        {
            Proc proc = () => treeView.Nodes.Clear();
            if (!treeView.IsDisposed)
            {
                if (InvokeRequired)
                    Invoke(proc);
                else
                    proc();
            }
        }

        private void Link_ProjectOpened(object sender, EventArgs e)
        {
            //In case this is not executing on recently created thread, required to marshal to UI thread
            if (InvokeRequired)
                Invoke(new Proc(Populate));
            else
                Populate();
        }

        private void Populate()
        {
            // The using block restores the cursor even if Populate throws.
            using (new WaitCursor())
            {
                treeView.Populate();
            }
        }

        /// <summary>
        /// This runs for any node, package or screen; the node type is not checked here.
        /// </summary>
        private void treeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            IoC.Resolve<ActionContainer>().InvokeAction(typeof (ProjectExplorerEditScreenAction));
        }


        #endregion

        #region Context Menu Handling


        /// <summary>
        /// Context Menu Handler for ProjectTreeView
        /// </summary>
        private void treeView_ContextMenuRequest(object sender, ContextMenuRequestEventArgs e)
        {
            // Targets that are neither packages nor screens get no menu. The location is taken
            // relative to this panel.
            if (e.Target is PackageNode)
                packageContextMenuStrip.Show(this, e.Location);
            else if (e.Target is ScreenNode)
                screenContextMenuStrip.Show(this, e.Location);
        }

        /// <summary>
        /// The package menu and the screen menu each have their own Rename item; both start the
        /// same label edit.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeView.StartLabelEdit();
        }

        private void renameToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            treeView.StartLabelEdit();
        }

        #endregion

    }
}
