using System;
using System.ComponentModel.Design;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Castle.MicroKernel.Registration;
using JALMENIA.Commons;
using JALMENIA.Commons.Clipboard;
using JALMENIA.Commons.Controls;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Actions;
using JALMENIA.ScreenArchitect.Core.Content;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using WeifenLuo.WinFormsUI.Docking;
using ScreenArchitect;

namespace JALMENIA.ScreenArchitect.Core
{
    /// <summary>
    /// The designer's main window: menus, the docking panel and the status bar. There is one per
    /// process; it runs its own message loop (Application.Run(MainForm.Instance)), on the host's
    /// designer thread when hosted.
    /// </summary>
    public partial class MainForm : Form, IStatusMessageController
    {
        private const string ReadyText = "Ready";

        private static readonly object _instanceLock = new object();
        private static readonly ManualResetEvent _shownEvent = new ManualResetEvent(false);
        private static MainForm _instance;

        private bool _forceClose;

        private MainForm()
        {
            InitializeComponent();
            // The theme takes over the factories of the panel's own default theme.
            dockPanel.Theme = new FlatDockPanelTheme(dockPanel.Theme);
        }

        /// <summary>
        /// Created on first use, without a window handle: the handle only exists once the form
        /// has been shown, so IsHandleCreated tells whether it ever was.
        /// </summary>
        public static MainForm Instance
        {
            get
            {
                lock (_instanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new MainForm();
                    }
                    return _instance;
                }
            }
        }

        /// <summary>
        /// Blocks until the form has been shown on its own thread, so Invoke can be used on it.
        /// </summary>
        public static void WaitForStartup()
        {
            _shownEvent.WaitOne();
        }

        /// <summary>
        /// force closes the form for good, which ends its message loop; otherwise this is a plain
        /// Close(), which only hides the form when hosted.
        /// </summary>
        public void Close(bool force)
        {
            _forceClose = force;
            Close();
        }

        #region IStatusMessageController Members

        public void SetStatus(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Proc<string>(SetStatus), message);
                return;
            }
            resetStatusTimer.Stop();
            statusLabel.Text = message;
        }

        public void SetStatusAndResetToReadyAfterDelay(string message)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Proc<string>(SetStatusAndResetToReadyAfterDelay), message);
                return;
            }
            SetStatus(message);
            resetStatusTimer.Start();
        }

        #endregion

        /// <summary>
        /// The UI-bound services are registered here, on the form's own thread once its handle
        /// exists; the menus are built after that, as actions may depend on those services.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (IoC.IsInitialized)
            {
                RegisterIfMissing<IWin32Window>(this);
                RegisterIfMissing<IDockPanel>(new DockPanelWrapper(dockPanel));
                // The screen controller opens its designers in this dock panel, so the add-in holds
                // one only once the designer runs.
                RegisterIfMissing<IScreenController, ScreenController>();
                RegisterIfMissing<IStatusMessageController>(this);
                RegisterIfMissing<IClipboardMonitorService>(new ClipboardMonitorService());
                ShowDockWindows();
                BuildActionMenuItems();
            }
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            _shownEvent.Set();
        }

        /// <summary>
        /// When hosted, the add-in shows the form again later on the same thread, so closing it
        /// (by the user or the exit action) only hides it. Close(true) really closes it.
        /// Stand-alone, changed screens are offered for saving first, as on File > Close; Cancel
        /// keeps the form open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!_forceClose && e.CloseReason == CloseReason.UserClosing && IsHosted())
            {
                e.Cancel = true;
                Hide();
            }
            else if (e.CloseReason == CloseReason.UserClosing && !IsHosted() && IoC.IsInitialized
                     && IoC.Container.Kernel.HasComponent(typeof(IScreenController)))
            {
                e.Cancel = IoC.Resolve<IScreenController>().CloseAll(CloseBehaviour.WithCancel);
            }
            base.OnFormClosing(e);
        }

        private static bool IsHosted()
        {
            return IoC.IsInitialized
                && IoC.Container.Kernel.HasComponent(typeof(IBootStrapper))
                && IoC.Resolve<IBootStrapper>().AddinEnvironment == AddinEnvironment.Integrated;
        }

        /// <summary>
        /// Each component gets its own name, since the form itself is registered under two
        /// services.
        /// </summary>
        private static void RegisterIfMissing<T>(T instance) where T : class
        {
            if (!IoC.Container.Kernel.HasComponent(typeof(T)))
            {
                IoC.Container.Register(Component.For<T>().Instance(instance).Named("MainForm." + typeof(T).Name));
            }
        }

        /// <summary>
        /// As above, for a component the container builds.
        /// </summary>
        private static void RegisterIfMissing<TService, TImplementation>() where TService : class where TImplementation : TService
        {
            if (!IoC.Container.Kernel.HasComponent(typeof(TService)))
            {
                IoC.Container.Register(Component.For<TService>().ImplementedBy<TImplementation>().Named("MainForm." + typeof(TService).Name));
            }
        }

        /// <summary>
        /// The explorer is a container component, created here on the form's thread; the
        /// toolbox, the property grid and the output window are the designers' services.
        /// </summary>
        private void ShowDockWindows()
        {
            var toolbox = new ToolboxContent();
            RegisterIfMissing(toolbox.ToolboxService);
            RegisterIfMissing(toolbox.ToolboxRegister);
            // The toolbox creates its items on the surface of the active designer.
            IoC.Resolve<HostSurfaceManager>().ActiveDesignSurfaceChanged += (sender, e) =>
                ((Toolbox)toolbox.ToolboxService).DesignerHost = e.NewSurface == null ? null : (IDesignerHost)e.NewSurface.GetService(typeof(IDesignerHost));
            var propertyGrid = new PropertyGridContent();
            RegisterIfMissing<IPropertyGridService>(new AlternativeSourcesDecorator(propertyGrid, IoC.Resolve<IAlternativePropertiesSourceService>()));
            var output = new OutputContent();
            RegisterIfMissing<IOutputService>(output);
            RegisterIfMissing<IProjectExplorer, ProjectExplorer>();
            var explorer = IoC.Resolve<IProjectExplorer>() as ProjectExplorer;
            if (explorer != null)
            {
                explorer.Show(dockPanel, DockState.DockLeft);
            }
            toolbox.Show(dockPanel, DockState.DockLeft);
            propertyGrid.Show(dockPanel, DockState.DockRight);
            output.Show(dockPanel, DockState.DockBottom);
        }

        /// <summary>
        /// Items take text, image and shortcut from their action; an action the container does
        /// not hold gets no item.
        /// </summary>
        private void BuildActionMenuItems()
        {
            var actions = IoC.Resolve<ActionContainer>();
            var builder = new ActionToolStripMenuItemBuilder();
            AddActionItem(fileMenu, actions[typeof(FileNewProjectAction)], builder);
            AddActionItem(fileMenu, actions[typeof(FileOpenProjectAction)], builder);
            AddActionItem(fileMenu, actions[typeof(FileCloseProjectAction)], builder);
            AddActionItem(fileMenu, actions[typeof(AddNewScreenAction)], builder);
            AddActionItem(fileMenu, actions[typeof(SaveAction)], builder);
            AddActionItem(fileMenu, actions[typeof(FileSaveAllProjectAction)], builder);
            AddActionItem(fileMenu, actions[typeof(FileSaveProjectAsAction)], builder);
            // The hosted add-in's config registers a silent service; the stand-alone designer lists
            // the recent projects here, in place of a hidden placeholder item.
            if (!IoC.Container.Kernel.HasComponent(typeof(IMostRecentlyUsedItemsService)))
            {
                var recentFilesItem = new ToolStripMenuItem("Recent Files");
                fileMenu.DropDownItems.Add(recentFilesItem);
                RegisterIfMissing<IMostRecentlyUsedItemsService>(new MostRecentlyUsedItemsService(fileMenu, recentFilesItem,
                    new MruFileStore(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScreenArchitect", "recent.txt"))));
            }
            AddActionItem(fileMenu, actions[typeof(ApplicationExitAction)], builder);
            AddActionItems(editMenu, actions, builder, typeof(EditUndoAction), typeof(EditRedoAction), typeof(EditCutAction), typeof(EditCopyAction),
                typeof(EditPasteAction), typeof(EditPasteImageAction), typeof(EditDeleteAction), typeof(EditSelectAllAction), typeof(EditClearSelectionAction));
            var formatMenu = new ToolStripMenuItem("F&ormat");
            menuStrip.Items.Insert(menuStrip.Items.IndexOf(toolsMenu), formatMenu);
            AddActionItems(formatMenu, actions, builder, typeof(ElementAlignLeft), typeof(ElementAlignHorizontalCenters), typeof(ElementAlignRight),
                typeof(ElementAlignTop), typeof(ElementAlignVerticalCenters), typeof(ElementAlignBottom), typeof(ElementSizeToControlWidth),
                typeof(ElementSizeToControlHeight), typeof(ElementSizeToControl), typeof(ElementMakeHorizontalSpaceEqual),
                typeof(ElementIncreaseHorizontalSpace), typeof(ElementDecreaseHorizontalSpace), typeof(ElementConcatenateHorizontalSpace),
                typeof(ElementMakeVerticalSpaceEqual), typeof(ElementIncreaseVerticalSpace), typeof(ElementDecreaseVerticalSpace),
                typeof(ElementConcatenateVerticalSpace), typeof(ElementBringToFront), typeof(ElementSendToBack), typeof(ElementBringForward),
                typeof(ElementSendBackward), typeof(ElementSnapToGridAction), typeof(ScreenLockControls), typeof(ScreenShowGrid));
            var generateMenu = new ToolStripMenuItem("&Generate");
            menuStrip.Items.Insert(menuStrip.Items.IndexOf(toolsMenu), generateMenu);
            AddActionItems(generateMenu, actions, builder, typeof(GeneratePrototypeAction), typeof(GenerateRtfDocumentationAction),
                typeof(GenerateHtmlDocumentationAction), typeof(RegenerateDiagramsAction));
            AddActionItem(toolsMenu, actions[typeof(ToolsOptionsAction)], builder);
            AddActionItems(helpMenu, actions, builder, typeof(HelpContentsAction), typeof(HelpIndexAction), typeof(HelpSearchAction));
            AddActionItem(helpMenu, actions[typeof(EnterLicenseKeyAction)], builder);
            AddActionItem(helpMenu, actions[typeof(HelpAboutAction)], builder);
        }

        private static void AddActionItems(ToolStripMenuItem menu, ActionContainer actions, ActionToolStripMenuItemBuilder builder, params Type[] actionTypes)
        {
            foreach (var type in actionTypes)
            {
                AddActionItem(menu, actions[type], builder);
            }
        }

        private static void AddActionItem(ToolStripMenuItem menu, IAction action, ActionToolStripMenuItemBuilder builder)
        {
            if (action == null)
            {
                return;
            }
            var item = new ToolStripMenuItem();
            builder.TakeControl(item, action);
            menu.DropDownItems.Add(item);
        }

        private void resetStatusTimer_Tick(object sender, EventArgs e)
        {
            resetStatusTimer.Stop();
            statusLabel.Text = ReadyText;
        }
    }
}
