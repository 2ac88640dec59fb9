/*
 * Connects the screen designer to the modelling host. Once the host reports a connection, it adds
 * main, tree-view and diagram menus and subscribes to element clicks and to project open, close
 * and disconnect events. Opening a project prompts for a database password and caches it when the
 * connection string needs one. Closing a project closes open screens through the screen
 * controller, and disconnecting closes the designer form. Menu commands and screen-element clicks
 * show the designer form on its own STA thread, which is started on first use and reused after
 * that.
 */
using System;
using System.Windows.Forms;
using Castle.Windsor;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Action = JALMENIA.ScreenArchitect.Core.Actions.HelpAboutAction;
using CancelEventArgs = JALMENIA.Commons.CancelEventArgs;
using CancelEventHandler = JALMENIA.Commons.CancelEventHandler;
using MenuItem = JALMENIA.EnterpriseArchitect.Core.MenuItem;

namespace JALMENIA.ScreenArchitect.Addin
{
    [CLSCompliant(false)]
    public class ScreenArchitectPrototypeAddin : AbstractAddinApplication
    {
        /// <summary>
        /// The ampersand marks the following letter as the menu item's access key.
        /// </summary>
        private const string AboutMenuName = "&About";
        private const string DesignScreenMenuName = "&Design Screen";
        private const string LaunchScreenArchitectMenuName = "&Launch Screen Architect";
        private const string MainMenuName = "&Screen Architect";
        private const string NewScreenMenuName = "&New Screen";

        /// <summary>
        /// Supplies the screen repository and screen controller to the menu and click handlers.
        /// </summary>
        private readonly IWindsorContainer _container;
        private readonly Commons.Licensing.ILicensingController _licensingController;
        private readonly AlviTec.EnterpriseArchitect.API.Orm.StoreConnector _connector;
        private MenuItem _aboutMenu;
        private MenuItem _designScreenMenu;
        private MenuItem _diagramMenu;
        private MenuItem _launchScreenArchitectMenu;
        private MenuItem _mainMenu;
        /// <summary>
        /// Thread running the designer form's message loop. It stays null until
        /// ShowFormAndKeepVisible first starts it, and whether it is null decides if dialogs are
        /// owned by the designer form.
        /// </summary>
        private System.Threading.Thread _messageLoop;
        private MenuItem _newScreenMenu;
        private MenuItem _treeViewMenu;
        /// <summary>
        /// Set by ProjectOpened after the credentials check. It is true when the repository's
        /// connection string names an existing file.
        /// </summary>
        private bool _isFileRepository;

        public ScreenArchitectPrototypeAddin(
            AlviTec.EnterpriseArchitect.API.Utility.ICredentialsCache credentialsCache,
            IWindsorContainer container,
            Commons.Licensing.ILicensingController licensingController,
            AlviTec.EnterpriseArchitect.API.Orm.StoreConnector connector) : base(credentialsCache)
        {
            // Each dependency is required because the handlers use these fields without checking
            // for null.
            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }
            if (licensingController == null)
            {
                throw new ArgumentNullException(nameof(licensingController));
            }
            if (connector == null)
            {
                throw new ArgumentNullException(nameof(connector));
            }

            _container = container;
            _licensingController = licensingController;
            _connector = connector;
            // Menus and the other handlers are created in Initialize when Connected fires, not at
            // construction.
            base.Connected += ScreenArchitectPrototypeAddin_Connected;
        }

        private void ScreenArchitectPrototypeAddin_Connected(object sender, EventArgs e)
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializeHandlers();
            InitializeMainMenu();
            InitializeTreeViewMenu();
            InitializeDiagramMenu();
            // This runs after InitializeMainMenu because ToggleProjectState, subscribed here,
            // writes to _launchScreenArchitectMenu, which must already exist.
            InitializeProjectHandlers();
        }

        private void InitializeHandlers()
        {
            base.ElementClicked += ScreenArchitectPrototypeAddin_ElementClicked;
            base.ProjectClosing += ScreenArchitectPrototypeAddin_ProjectClosing;
            base.ProjectOpened += ScreenArchitectPrototypeAddin_ProjectOpened;
        }

        private void ScreenArchitectPrototypeAddin_ProjectOpened(object sender, EventArgs e)
        {
            // Without an initialised IoC container holding a credentials cache, both the password
            // check and the repository-type update are skipped, so _isFileRepository keeps its
            // earlier value.
            if (!Commons.IoC.IsInitialized
                || !Commons.IoC.Container.Kernel.HasComponent(typeof(AlviTec.EnterpriseArchitect.API.Utility.ICredentialsCache)))
            {
                return;
            }
            // Cancelling the password prompt makes the host close the project.
            if (!GetPasswordIfRequired())
            {
                ForceClose();
            }
            // File.Exists is false for a server connection string, so only file-based repositories
            // set this flag to true.
            _isFileRepository = System.IO.File.Exists(Repository.ConnectionString);
        }

        private bool GetPasswordIfRequired()
        {
            var cache = Commons.IoC.Resolve<AlviTec.EnterpriseArchitect.API.Utility.ICredentialsCache>();
            var cs = Repository.ConnectionString;
            // A prompt appears only for host-format connection strings that need a password and
            // have none cached. Every other case returns true at once.
            if (AlviTec.EnterpriseArchitect.API.Utility.OleDbHelper.IsEaConnectionString(cs)
                && AlviTec.EnterpriseArchitect.API.Utility.OleDbHelper.RequiresPassword(cs))
            {
                if (!cache.HasPassword(cs))
                {
                    // Prompt for password and continue until we receive a valid one, or the user cancels 
                    string password = null;
                    do
                    {
                        var dialog = new Core.Dialogs.PasswordDialog();
                        // Once the designer thread runs, the prompt is owned by the designer form.
                        DialogResult result = _messageLoop == null ? dialog.ShowDialog() : dialog.ShowDialog(MainForm.Instance);

                        if (result != DialogResult.OK)
                        {
                            return false;
                        }
                        // An invalid entry shows a warning and loops back to a fresh dialog, so
                        // the loop ends only on a valid password or a non-OK result.
                        if (AlviTec.EnterpriseArchitect.API.Utility.OleDbHelper.IsValidPassword(cs, dialog.Password))
                        {
                            password = dialog.Password;
                        }
                        else
                        {
                            MessageBox.Show("Invalid password, please try again", "Invalid Password", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    } while (password == null);
                    // Stored under this connection string, so the HasPassword check above skips
                    // the prompt next time the same string is used.
                    cache.SetPassword(cs, password);
                }
            }
            return true;
        }

        private void ScreenArchitectPrototypeAddin_ProjectClosing(object sender, CancelEventArgs e)
        {
            if (Commons.IoC.IsInitialized)
            {
                // Until the controller is registered there are no screens to close, and the close
                // goes ahead.
                if (Commons.IoC.Container.Kernel.HasComponent(typeof(IScreenController)))
                {
                    var screenController = _container.Resolve<IScreenController>();
                    // The result of CloseAll becomes the cancel flag, so a true return stops the
                    // project from closing.
                    e.Cancel = screenController.CloseAll(CloseBehaviour.WithoutCancel);
                }
            }
        }

        /// <summary>
        /// Gates a handler behind the licensing check. The returned handler calls innerHandler only
        /// when CheckExecutionConditions passes and otherwise ignores the event.
        /// </summary>
        private EventHandler<T> WrapHandler<T>(EventHandler<T> innerHandler) where T : EventArgs
        {
            if (innerHandler == null)
            {
                throw new ArgumentNullException(nameof(innerHandler));
            }
            return (sender, e) =>
            {
                if (_licensingController.CheckExecutionConditions())
                {
                    innerHandler(sender, e);
                }
            };
        }

        private void ScreenArchitectPrototypeAddin_ElementClicked(object sender, ElementClickedEventArgs e)
        {
            if (ScreenArchitect.EnterpriseArchitectStore.StandardStereotypes.IsScreen(e.Element.Stereotype))
            {
                var dialog = new Core.Dialogs.ScreenContextDialog();
                // Yes opens the designer if licensing allows and suppresses the host's own dialogs
                // even when the check fails. Cancel only suppresses them. Any other result leaves
                // the host's default behaviour in place. Once the designer thread runs, the dialog
                // is shown on it, owned by the designer form: Mono's modal loop walks the
                // process's list of open forms, which the designer thread changes meanwhile.
                switch (_messageLoop == null ? dialog.ShowDialog() : Commons.Controls.DlgBox.ShowDialog(dialog, MainForm.Instance))
                {
                    case DialogResult.Yes:
                        if (_licensingController.CheckExecutionConditions())
                        {
                            DesignElement(e.Element);
                        }
                        e.SurpressDialogs = true;
                        break;
                    case DialogResult.Cancel:
                        e.SurpressDialogs = true;
                        break;
                }
            }
        }

        private void InitializeProjectHandlers()
        {
            base.Disconnected += ScreenArchitectPrototypeAddin_Disconnected;
            base.ProjectOpened += ScreenArchitectPrototypeAddin_ToggleProjectState;
            base.ProjectClosed += ScreenArchitectPrototypeAddin_ToggleProjectState;
        }

        private static void ScreenArchitectPrototypeAddin_Disconnected(object sender, EventArgs e)
        {
            // If the designer form was never shown, it has no handle and there is nothing to
            // close. From another thread, Close runs on the form's own thread through Invoke, as
            // Windows Forms requires.
            if (MainForm.Instance.IsHandleCreated)
            {
                Commons.Proc act = () => MainForm.Instance.Close(true);
                if (MainForm.Instance.InvokeRequired)
                {
                    MainForm.Instance.Invoke(act);
                }
                else
                {
                    act();
                }
            }
        }

        private void ScreenArchitectPrototypeAddin_ToggleProjectState(object sender, EventArgs e)
        {
            // Runs on every project open and close so the Launch item follows the project state.
            _launchScreenArchitectMenu.IsEnabled = IsProjectOpen;
        }

        private void InitializeTreeViewMenu()
        {
            // The tree-view submenu gets New Screen and Design Screen, and both click handlers
            // pass through WrapHandler.
            _treeViewMenu = base.TreeViewMenu.Add(MainMenuName);

            _newScreenMenu = _treeViewMenu.Add(NewScreenMenuName);
            _newScreenMenu.Clicked += WrapHandler<MenuItemEventArgs>(NewScreenMenu_Clicked);
            _newScreenMenu.PreparingState += NewScreenMenu_PreparingState;

            _designScreenMenu = _treeViewMenu.Add(DesignScreenMenuName);
            _designScreenMenu.Clicked += WrapHandler<MenuItemEventArgs>(DesignScreenMenu_Clicked);
            _designScreenMenu.PreparingState += DesignScreenMenu_PreparingState;
        }

        private static void DesignScreenMenu_PreparingState(object sender, MenuItemEventArgs e)
        {
            // Enabled only when the tree selection is an element with the screen stereotype.
            // Packages, diagrams and other elements leave it disabled.
            EA.ObjectType selectedType = e.Repository.GetTreeSelectedItem(out object selectedItem);
            if (selectedType == EA.ObjectType.otElement)
            {
                var selectedElement = (EA.Element)selectedItem;
                if (EnterpriseArchitectStore.StandardStereotypes.IsScreen(selectedElement.Stereotype))
                {
                    e.MenuItem.IsEnabled = true;
                    return;
                }
            }
            e.MenuItem.IsEnabled = false;
        }

        private void DesignScreenMenu_Clicked(object sender, MenuItemEventArgs e)
        {
            // The stereotype is not checked here. PreparingState has already disabled the item for
            // anything but screen elements.
            var selectedType = e.Repository.GetTreeSelectedItem(out object selectedItem);
            if (selectedType == EA.ObjectType.otElement)
            {
                DesignElement((EA.Element)selectedItem);
            }
            else
            {
                MessageBox.Show("Unsupported item");
            }
        }

        private void DesignElement(EA.Element element)
        {
            // Disposing the returned object at the end of the block queues the focus callback
            // after the screen is opened in the editor.
            using (ShowFormAndKeepVisible())
            {
                var screenRepo = _container.Resolve<ScreenRepository>();
                // Maps the host element to its screen through the repository resolved from the
                // container.
                var screen = EnterpriseArchitectStore.Utils.ScreenStoreUtils.GetScreenForEaElement(screenRepo, element);
                var screenController = _container.Resolve<IScreenController>();
                screenController.EditScreen(screen, LoadBehaviour.Reload);
            }
        }

        private void NewScreenMenu_PreparingState(object sender, MenuItemEventArgs e)
        {
            EA.ObjectType currentSelection = Repository.GetTreeSelectedItemType();
            // A new screen needs a package as its parent, so any other selection disables the
            // item.
            e.MenuItem.IsEnabled = (currentSelection == EA.ObjectType.otPackage);
        }

        private void NewScreenMenu_Clicked(object sender, MenuItemEventArgs e)
        {
            using (ShowFormAndKeepVisible())
            {
                var screenController = _container.Resolve<IScreenController>();
                var package = Repository.GetTreeSelectedPackage();
                // Parses the package's GUID string. new Guid throws FormatException if the string
                // is not in a GUID format.
                screenController.NewScreen(new Guid(package.PackageGUID));
            }
        }

        private IDisposable ShowFormAndKeepVisible()
        {
            // On the first call, after the licensing check, the designer form's message loop
            // starts on a new thread and this call blocks until the form reports startup.
            if (_messageLoop == null)
            {
                if (!_licensingController.CheckExecutionConditions())
                {
                    // A failed check returns a do-nothing disposable and leaves _messageLoop null,
                    // so the next call runs the check again.
                    return new Commons.DisposableAction(() => { });
                }
                _messageLoop = new System.Threading.Thread(
                    () => Application.Run(MainForm.Instance));
                // Windows Forms needs a single-threaded apartment for its message loop and
                // COM-based controls.
                _messageLoop.SetApartmentState(System.Threading.ApartmentState.STA);
                _messageLoop.Start();
                MainForm.WaitForStartup();
            }
            else
            {
                // Ensure form is visible and in-front of EA
                MainForm.Instance.Invoke(new Commons.Proc(() => MainForm.Instance.Show()));
            }

            // On dispose this asks FocusHelper to keep focus on the designer form, passing 500.
            // The caller's using block decides when that happens.
            return new Commons.DisposableAction(() => Commons.Controls.FocusHelper.EnqueRetainFocusCallback(MainForm.Instance, 500));
        }


        #region DiagramMenu

        private void InitializeDiagramMenu()
        {
            // Adds only the top-level diagram menu entry, with no items under it.
            _diagramMenu = base.DiagramMenu.Add(MainMenuName);
        }

        #endregion

        #region MainMenu

        private void InitializeMainMenu()
        {
            _mainMenu = base.MainMenu.Add(MainMenuName);
            _aboutMenu = _mainMenu.Add(AboutMenuName);
            _launchScreenArchitectMenu = _mainMenu.Add(LaunchScreenArchitectMenuName);

            _aboutMenu.Clicked += AboutMenu_Clicked;
            // Set once here at start-up. ToggleProjectState and PreparingState keep it current
            // afterwards.
            _launchScreenArchitectMenu.IsEnabled = IsProjectOpen;
            _launchScreenArchitectMenu.Clicked += WrapHandler<MenuItemEventArgs>(LaunchScreenArchitectMenu_Clicked);
            _launchScreenArchitectMenu.PreparingState += LaunchScreenArchitectMenu_PreparingState;
        }

        private void LaunchScreenArchitectMenu_PreparingState(object sender, MenuItemEventArgs e)
        {
            _launchScreenArchitectMenu.IsEnabled = IsProjectOpen;
        }

        private void LaunchScreenArchitectMenu_Clicked(object sender, MenuItemEventArgs e)
        {
            // The empty block is enough: entering it shows or starts the form, and leaving it runs
            // the focus callback.
            using (ShowFormAndKeepVisible())
            {
            }
        }

        private void AboutMenu_Clicked(object sender, MenuItemEventArgs e)
        {
            // About is not wrapped in WrapHandler, so it opens even when the licensing check
            // fails.
            Action action = new Action(_licensingController, new Core.Services.UiService(), _connector);
            action.Invoke(null);
        }

        #endregion

        public override bool IsFileRepository
        {
            get
            {
                // Reading this before a project opens throws, because only ProjectOpened sets the
                // backing field.
                if(IsProjectOpen)
                {
                    return _isFileRepository;
                }
                else
                {
                    throw new InvalidOperationException("Can not retrieve value for IsFileRepository property until a project has been opened");
                }
            }
        }
    }
}
