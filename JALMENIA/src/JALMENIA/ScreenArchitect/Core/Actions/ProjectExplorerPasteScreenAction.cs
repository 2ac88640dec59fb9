/*
 * Pastes a screen, placed on the clipboard as a Guid under the "ScreenReference" format, into the
 * package selected in the project explorer. The stored screen is loaded, cloned, given fresh ids
 * throughout its whole control tree, moved to the target package and saved as a new screen. The
 * new screen is then re-read, selected in the explorer and given a fresh preview image. The
 * package store and model repository are resolved from the kernel on each paste rather than
 * injected. Any exception during the paste is logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using Castle.Core.Logging;
using Castle.MicroKernel;
using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Services;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using System.Windows.Forms;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;
using ContainerControl = JALMENIA.ScreenArchitect.PrototypeModel.ContainerControl;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerPasteScreenAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.PasteScreen";
        private readonly IKernel _kernel;
        private readonly IPreviewGenerationService _generationService;
        private readonly IProjectExplorer _projectExplorer;
        /// <summary>
        /// Starts as NullLogger.Instance, so Error calls work even if no logger is ever assigned
        /// through the Logger property.
        /// </summary>
        private ILogger _logger = NullLogger.Instance;

        public ProjectExplorerPasteScreenAction(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, IKernel kernel, IPreviewGenerationService generationService)
            : base(ActionName, "&Paste Screen", Keys.Control | Keys.V, link, bootStrapper)
        {
            if (projectExplorer == null) throw new ArgumentNullException("projectExplorer");
            if (kernel == null) throw new ArgumentNullException("kernel");
            if (generationService == null) throw new ArgumentNullException("generationService");
            
            _projectExplorer = projectExplorer;
            _kernel = kernel;
            _generationService = generationService;

            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void UpdateStatus()
        {
            // Pasting needs an open project and a selected package as the target. A screen
            // selection disables it.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedPackage != null
                         ? ActionStatus.Enabled
                         : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // The wait cursor is disposed when Execute returns, including when it has caught and
            // logged an exception.
            using(new WaitCursor())
            {
                Execute();
            }
        }

        private void Execute()
        {
            try
            {
                var packageStore = _kernel.Resolve<PackageStore>();
                var modelRepository = _kernel.Resolve<IModelRepository<Screen>>();

                object data = Clipboard.GetData("ScreenReference");
                // If the clipboard holds no data in this format, or data that is not a Guid, the
                // paste does nothing.
                if (data is Guid)
                {
                    Package targetPackage = packageStore.GetPackage(_projectExplorer.SelectedPackage.Id);
                    var screenReference = (Guid)data;
                    Screen original = modelRepository.Get(screenReference);
                    Package originalPackage = original.Package;
                    var copy = (Screen)original.Clone();
                    // The ids are reset before saving, so the copy and each of its nested controls
                    // get their own identities instead of the original's.
                    CleanArtifact(copy);
                    copy.Package = targetPackage;
                    // SortOrder is reset to 0 for the copy instead of keeping the original's
                    // position.
                    copy.SortOrder = 0;

                    // Packages are compared by PackageId. For example, pasting "Login" into its
                    // own package saves it as "Copy of Login", and a null name becomes "Copy of
                    // screen". Pasting into a different package keeps the name unchanged.
                    if (originalPackage.PackageId == targetPackage.PackageId)
                    {
                        copy.Name = "Copy of " + (copy.Name ?? "screen");
                    }

                    modelRepository.Save(copy);

                    // The screen is re-read by its new Id, so the selection and preview use the
                    // saved instance rather than the in-memory clone.
                    Screen saved = modelRepository.Get(copy.Id);
                    _projectExplorer.SelectScreen(saved);

                    // Waits until the preview service is idle before requesting the new screen's
                    // preview image.
                    _generationService.WaitUntilIdle();
                    _generationService.UpdatePreviewImage(saved);
                }

            }
            catch (Exception ex)
            {
                Logger.Error("Exception occured while pasting screen", ex);
            }
        }

        /// <summary>
        /// Sets InternalKey to null and gives the artifact a new Guid. It then recurses into the
        /// Controls of any ContainerControl, so children at every nesting depth are renewed too.
        /// Artifacts that are not containers stop the recursion.
        /// </summary>
        private static void CleanArtifact(Artifact artifact)
        {
            artifact.InternalKey = null;
            artifact.Id = Guid.NewGuid();
            var container = artifact as ContainerControl;
            if (container != null)
            {
                foreach (var control in container.Controls)
                {
                    CleanArtifact(control);
                }
            }
        }
    }

}
