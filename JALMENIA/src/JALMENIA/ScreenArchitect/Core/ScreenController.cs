/*
 * Opens, focuses, saves and closes the screen designers that sit as PrototypeDesignerContent
 * documents in the dock panel. It finds them each time by scanning the panel's contents rather
 * than keeping its own list. Opening calls FocusScreenEditor first, so a screen that is already
 * open is only activated. Otherwise a background thread marshals designer creation onto the main
 * form's UI thread and then selects the screen in the project explorer. Saving and closing share
 * SaveAllChanges, which asks the user about dirty designers and saves them on a thread-pool thread
 * behind a modal progress window; the host's ProjectClosing event runs the same close-all path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

#pragma warning disable 618,612

using Castle.Core.Logging;

using ScreenArchitect;

using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.Commons.ExceptionHandling;

using JALMENIA.EnterpriseArchitect.Core;

using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.Core.Services;

using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core {
    /// <summary>
    /// A class to manage the Screens within the Screen Architect
    /// </summary>
    public class ScreenController : IScreenController {
        /// <summary>
        /// Read only in Link_ProjectClosing, to decide whether closing the project may be
        /// cancelled.
        /// </summary>
        private readonly IBootStrapper _bootStrapper;
        private readonly HostSurfaceManager _hostSurfaceManager;
        private readonly IEnterpriseArchitectLink _link;
        private readonly INodeRepository _nodeRepository;
        private readonly PackageStore _packageStore;
        /// <summary>
        /// The dock panel is the only record of open designers; FindScreens, SaveChanges and
        /// FocusScreenEditor all scan its Contents.
        /// </summary>
        private readonly IDockPanel _panel;
        private readonly IProjectExplorer _projectExplorer;
        private readonly ScreenRepository _screenRepository;
        private readonly IAlternativePropertiesSourceService _alternativePropertiesSource;

        /// <summary>
        /// Every dependency is required; a null one throws ArgumentNullException before any field
        /// is set or any event is subscribed.
        /// </summary>
        public ScreenController(
            IBootStrapper bootStrapper,
            IEnterpriseArchitectLink link,
            ScreenRepository screenRepository,
            IDockPanel panel,
            HostSurfaceManager hostSurfaceManager,
            PackageStore packageStore,
            INodeRepository nodeRepository,
            IProjectExplorer projectExplorer,
            IAlternativePropertiesSourceService alternativePropertiesSource) {
            if (link == null) {
                throw new ArgumentNullException("link");
            }
            if (bootStrapper == null) {
                throw new ArgumentNullException("bootStrapper");
            }
            if (screenRepository == null) {
                throw new ArgumentNullException("screenRepository");
            }
            if (panel == null) {
                throw new ArgumentNullException("panel");
            }
            if (hostSurfaceManager == null) {
                throw new ArgumentNullException("hostSurfaceManager");
            }
            if (packageStore == null) {
                throw new ArgumentNullException("packageStore");
            }
            if (nodeRepository == null) {
                throw new ArgumentNullException("nodeRepository");
            }
            if (projectExplorer == null) {
                throw new ArgumentNullException("projectExplorer");
            }

            if (alternativePropertiesSource == null) {
                throw new ArgumentNullException("alternativePropertiesSource");
            }

            _link = link;
            _bootStrapper = bootStrapper;
            _screenRepository = screenRepository;
            _panel = panel;
            _hostSurfaceManager = hostSurfaceManager;
            _packageStore = packageStore;
            _nodeRepository = nodeRepository;
            _projectExplorer = projectExplorer;
            _alternativePropertiesSource = alternativePropertiesSource;

            // From here on, closing the host project runs CloseAllScreens through
            // Link_ProjectClosing.
            _link.ProjectClosing += Link_ProjectClosing;
        }

        private ILogger _logger;

        public ILogger Logger {
            // Falls back lazily to NullLogger, so logging calls need no null check; assigning null
            // brings back the fallback on the next read.
            get { return _logger ?? (_logger = NullLogger.Instance); }
            set { _logger = value; }
        }

        public void NewScreen() {
            NewScreen(Guid.Empty);
        }
        public void NewScreen(Guid packageGuid) {
            NewScreen("New Screen", packageGuid);
        }

        /// <summary>
        /// Creates a 640x480 screen at (15, 15), saves it, then opens it. With an empty package
        /// guid the package is left null and the screen is opened unsaved, so the first save of
        /// the designer asks for one.
        /// </summary>
        public void NewScreen(string name, Guid packageGuid) {
            var screen = new Screen();
            screen.Location = new Point(15, 15);
            screen.Size = new Size(640, 480);
            screen.Name = name;
            if (packageGuid != Guid.Empty) {
                screen.Package = _packageStore.GetPackage(packageGuid);
            }
            else {
                // Not in the project tree yet, so nothing is selected there.
                MainForm.Instance.Invoke((Proc<Screen>)LoadDesignForScreenCore, screen);
                // Returns before the repository save, so the screen is not persisted until the
                // designer's own save.
                return;
            }

            // With a package, the screen is persisted first and then opened through EditScreen,
            // which focuses an existing designer or loads a new one and selects the screen in the
            // project explorer.
            _screenRepository.Save(screen);
            EditScreen(screen);
        }

        /// <summary>
        /// With LoadBehaviour.Reload the screen is fetched again by Id after the focus check, so
        /// the designer gets the stored data instead of the passed object; any other value opens
        /// the passed object as it is.
        /// </summary>
        public void EditScreen(Screen screen, LoadBehaviour loadBehaviour) {
            // the following check is two-fold:
            // 1. if called from the ProjectExplorer, it is possible to share a screen between EA packages (their window pickers can refer to the same screen)
            //    there is a corner case, where the same screen could be open twice (once for each package)
            // 2. if called internally from this class, the passed screen might not be loaded with data, so we need to find the actual screen object and compare
            if (FocusScreenEditor(screen)) {
                return;
            }

            if (loadBehaviour == LoadBehaviour.Reload) {
                screen = _screenRepository.Get(screen.Id);
            }

            LoadDesignerForScreen(screen);
        }

        public bool CloseAll(CloseBehaviour closeBehaviour) {
            // Returns true when the user cancelled, in which case no designer is closed.
            bool allowCancel = closeBehaviour == CloseBehaviour.WithCancel;
            return CloseAllScreens(allowCancel);
        }

        public bool SaveAllChanges(bool silently) {
            var screens = FindScreens();
            // Silent mode skips the prompt, saves through the progress window and always reports
            // success; otherwise false comes only from Cancel in the dialog.
            if (silently) {
                SaveDirtyScreens(screens);
                return true;
            }

            return SaveAllChanges(screens, true) != DialogResult.Cancel;
        }

        public void Close(Guid[] screenGuids, bool silently) {
            var screens = FindScreens();
            // Each guid is looked up in the snapshot taken above; guids with no open designer are
            // skipped, and only the first matching designer is closed.
            foreach (var guid in screenGuids) {
                var match = screens.Find(x => x.IsDesignerForScreen(guid));
                if (match == null) {
                    continue;
                }
                CloseDesigner(match, silently);
            }
        }

        public void Close(Screen screenToClose, bool silently) {
            // InternalKey is unboxed to Guid, so it must hold a Guid or the cast throws.
            Close(new[] { (Guid)screenToClose.InternalKey }, silently);
        }

        public void SaveChanges(Guid screenGuid) {
            // Unlike SaveDirtyScreens, this saves synchronously on the calling thread with no
            // progress window, and only designers for this guid that report RequiresSave.
            foreach (var content in _panel.Contents) {
                var screenContent = content as PrototypeDesignerContent;
                if (screenContent == null || !screenContent.IsDesignerForScreen(screenGuid) || !screenContent.RequiresSave) {
                    continue;
                }

                screenContent.Save();
            }
        }

        private void Link_ProjectClosing(object sender, CancelEventArgs e) {
            // Only the stand-alone environment lets the user cancel; CloseAllScreens returns true
            // on Cancel, which becomes e.Cancel.
            bool allowCancel = _bootStrapper.AddinEnvironment == AddinEnvironment.StandAlone;
            e.Cancel = CloseAllScreens(allowCancel);
        }

        /// <summary>
        /// Returns Yes without showing anything when no designer is dirty. Otherwise the dialog
        /// lists the dirty names and only Yes saves; No returns without saving, and callers go on
        /// because they stop only on Cancel.
        /// </summary>
        private DialogResult SaveAllChanges(List<PrototypeDesignerContent> screens, bool allowCancel) {
            var screenNames = FetchDirtyScreenNames(screens);

            if (screenNames.Count > 0) {
                var saveAllDialog = new SaveAllDialog();
                saveAllDialog.AllowCancel = allowCancel;
                saveAllDialog.ItemNames = screenNames;
                var result = saveAllDialog.ShowDialog(MainForm.Instance);
                switch (result) {
                    case DialogResult.Yes:
                        SaveDirtyScreens(screens);
                        break;
                }

                return result;
            }

            return DialogResult.Yes;
        }

        private bool CloseAllScreens(bool allowCancel) {
            var screens = FindScreens();
            // Cancel leaves every designer open and reports true to the caller.
            if (SaveAllChanges(screens, allowCancel) == DialogResult.Cancel) {
                return true;
            }

            foreach (var screen in screens) {
                // Closed silently because the dialog above has already dealt with unsaved changes.
                CloseDesigner(screen, true);
            }

            // Blocks until preview generation is idle before reporting that everything closed.
            IoC.Resolve<IPreviewGenerationService>().WaitUntilIdle();

            return false;
        }

        private static void CloseDesigner(PrototypeDesignerContent designer, bool silently) {
            // Invoke runs the close on the designer's UI thread and waits for it; the handle and
            // disposal checks run there too, so a designer already torn down is left alone.
            designer.Invoke(
                (Proc)(() => {
                         if (designer.IsHandleCreated && !designer.IsDisposed && !designer.Disposing) {
                             designer.Close(silently);
                         }
                     }));
        }

        /// <summary>
        /// The saves run on a thread-pool thread while ShowDialog below keeps the calling thread in
        /// a modal loop, with progress reported through the window's IProgressCallback. For
        /// example, three designers give Begin(0, 3), three rounds of SetText, Save and
        /// Increment(1), then End.
        /// </summary>
        private void SaveDirtyScreens(List<PrototypeDesignerContent> screens) {
            var screensToSave = ContentRequiringSave(screens);
            var progressWindow = new ProgressWindow() {
                Text = "Saving screens..."
            };
            IProgressCallback callback = progressWindow;

            ThreadPool.QueueUserWorkItem((s) => {
                try {
                    callback.Begin(0, screensToSave.Count);

                    foreach (var content in screensToSave) {
                        callback.SetText("Saving screen \"" + content.FullName + "\"");
                        content.Save();
                        callback.Increment(1);
                    }

                    callback.End();
                }
                catch (Exception fault) {
                    // A failing save stops the remaining ones; End is still called before the
                    // exception dialog is shown.
                    callback.End();
                    IoC.Resolve<ExceptionHandlingService>().CaptureExceptionAndShowDialog(fault);
                }
            });

            progressWindow.ShowDialog(Form.ActiveForm);
        }

        private List<PrototypeDesignerContent> ContentRequiringSave(List<PrototypeDesignerContent> screens) {
            var screensRequiringSave = new List<PrototypeDesignerContent>();

            foreach (var content in screens) {
                screensRequiringSave.Add(content);
            }

            return screensRequiringSave;
        }

        /// <summary>
        /// Collects the FullName of designers whose RequiresSave is true, in panel order; an empty
        /// result means the save dialog is skipped.
        /// </summary>
        private List<String> FetchDirtyScreenNames(IEnumerable<PrototypeDesignerContent> screens) {
            var screenNames = new List<string>();
            foreach (var screen in screens) {
                if (screen.RequiresSave) {
                    screenNames.Add(screen.FullName);
                }
            }

            return screenNames;
        }

        /// <summary>
        /// Takes a snapshot of designer documents and ignores other panel content, so closing
        /// designers later does not change the list being iterated.
        /// </summary>
        private List<PrototypeDesignerContent> FindScreens() {
            var contents = new List<PrototypeDesignerContent>();
            foreach (var content in _panel.Contents) {
                var screenContent = content as PrototypeDesignerContent;
                if (screenContent != null) {
                    contents.Add(screenContent);
                }
            }

            return contents;
        }

        /// <summary>
        /// Returns at once. The new thread waits on the UI-thread Invoke, so the project explorer
        /// selection happens only after the designer has been created or its failed load has been
        /// logged.
        /// </summary>
        private void LoadDesignerForScreen(Screen screen) {
            var thread = new Thread(
                delegate() {
                    using (new WaitCursor()) {
                        MainForm.Instance.Invoke((Proc<Screen>)LoadDesignForScreenCore, screen);
                        _projectExplorer.SelectScreen(screen);
                    }
                }
                );

            thread.Start();
        }

        /// <summary>
        /// Must run on the UI thread; callers reach it through MainForm.Instance.Invoke.
        /// </summary>
        private void LoadDesignForScreenCore(Screen screen) {
            try {
                var content = new PrototypeDesignerContent(_screenRepository, _alternativePropertiesSource);
                content.Text = "Designer";
                // Saving is hooked so that a screen without a package asks for one before the save
                // goes ahead.
                content.Saving += content_Saving;

                HostControl hc = _hostSurfaceManager.GetHost(screen);
                content.SetHostControl(hc);
                _panel.ShowContentAsDocument(content);
                // Marks the freshly loaded surface as saved, so loading it does not count as an
                // unsaved change.
                hc.HostSurface.SetSaved();
                ResetRootControlLocationAndAnchor(hc.HostSurface);
                // Each resize of the document puts the root control back at the default offset and
                // anchor.
                content.SizeChanged += (a, b) => ResetRootControlLocationAndAnchor(hc.HostSurface);

            } catch (Exception e) {
                // Load failures are only logged, and with the default NullLogger they leave no
                // trace; the caller goes on as if loading succeeded.
                Logger.Error(string.Format("Exception was raised while loading the designer for screen: {0}", screen.Id), e);
            }
        }
        
        /// <summary>
        /// Moves the designer's root control to DesignerDefaults.ScreenOffsetLeft and
        /// ScreenOffsetTop with a Top|Left anchor, and does nothing when all three already match.
        /// </summary>
        private static void ResetRootControlLocationAndAnchor(HostSurface hostSurface) {
            var designer = (System.Windows.Forms.Control)((System.ComponentModel.Design.IDesignerHost)hostSurface.GetService(typeof(System.ComponentModel.Design.IDesignerHost))).RootComponent;
            if (designer.Location.X != DesignerDefaults.ScreenOffsetLeft
                || designer.Location.Y != DesignerDefaults.ScreenOffsetTop
                || designer.Anchor != (AnchorStyles.Top | AnchorStyles.Left)) {
                // initialDirty is true when the surface did not require saving before this reset;
                // in that case it is marked saved again afterwards, so the reset alone does not
                // make the screen dirty.
                var initialDirty = !hostSurface.RequiresSave;
                var propertyDescriptorCollection = System.ComponentModel.TypeDescriptor.GetProperties(designer);
                propertyDescriptorCollection["Anchor"].SetValue(designer, AnchorStyles.Top | AnchorStyles.Left);
                propertyDescriptorCollection["Top"].SetValue(designer, DesignerDefaults.ScreenOffsetTop);
                propertyDescriptorCollection["Left"].SetValue(designer, DesignerDefaults.ScreenOffsetLeft);
                if (initialDirty) {
                    hostSurface.SetSaved();
                }
            }
        }

        /// <summary>
        /// Runs before each designer save. With no package the user must pick one: OK assigns it to
        /// the screen, and any other result sets e.Cancel.
        /// </summary>
        private void content_Saving(object sender, ScreenSavingEventArgs e) {
            // there is no package defined, so we ask to select one
            if (e.Screen.Package == null) {
                var selectPackageDialog = new SelectPackageDialog(_packageStore, _screenRepository, _nodeRepository);
                if (selectPackageDialog.ShowDialog(MainForm.Instance) == DialogResult.OK) {
                    e.Screen.Package = selectPackageDialog.SelectedPackage;
                }
                else {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Returns true after activating the first designer for the screen on the UI thread; false
        /// means no designer is open for it.
        /// </summary>
        private bool FocusScreenEditor(Screen screen) {
            foreach (var content in _panel.Contents) {
                var editor = content as PrototypeDesignerContent;
                if (editor == null || !editor.IsDesignerForScreen(screen)) {
                    continue;
                }

                MainForm.Instance.Invoke((Proc)(() => _panel.Activate(content)));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the overload that takes LoadBehaviour, this never reloads from the repository;
        /// NewScreen uses it right after saving.
        /// </summary>
        public void EditScreen(Screen screen) {
            if (FocusScreenEditor(screen)) {
                return;
            }

            LoadDesignerForScreen(screen);
        }
    }
}
