/*
 * Shows a modal preview of the screen that is selected in the project explorer. Any pending
 * designer changes for that screen are saved first and the screen is then reloaded from the
 * repository, so the preview reflects the latest edits. The enabled state tracks the explorer
 * selection through SelectionChanged.
 */
using System;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerPreviewScreenAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.PreviewScreen";
        private readonly IProjectExplorer _projectExplorer;
        private readonly IScreenController _screenController;
        private readonly ScreenRepository _screenRepository;

        public ProjectExplorerPreviewScreenAction(IScreenController screenController, IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, ScreenRepository screenRepository)
            : base(ActionName, "Generate Pre&view", Keys.None, link, bootStrapper)
        {
            if (projectExplorer == null) throw new ArgumentNullException("projectExplorer");
            if (screenController == null) throw new ArgumentNullException("screenController");
            if (screenRepository == null) throw new ArgumentNullException("screenRepository");

            _projectExplorer = projectExplorer;
            _screenController = screenController;
            _screenRepository = screenRepository;

            // This subscription keeps the action enabled only while a screen is selected.
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void UpdateStatus()
        {
            // Needs an open project and a selected screen node. Selecting a package disables the
            // action.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedScreen != null
                         ? ActionStatus.Enabled
                         : ActionStatus.Disabled;
        }

        protected override void DoInvoke(System.Collections.Generic.Dictionary<string, object> args)
        {
            var selectedScreen = _projectExplorer.SelectedScreen;
            // A selection that is empty at invoke time ends the action before anything is saved.
            if(selectedScreen == null)
            {
                return;
            }
            // Saving comes before the repository read. Reading first would return the last saved
            // state without the open designer's edits.
            _screenController.SaveChanges(selectedScreen.ArtifactId);
            Screen screen = _screenRepository.Get(selectedScreen.ArtifactId);
            // A screen the repository cannot find produces no dialog.
            if(screen == null)
            {
                return;
            }

            var previewDialog = new PreviewScreenDialog(screen);
            // The dialog is modal and owned by MainForm.Instance, so it blocks until the user
            // closes it.
            previewDialog.ShowDialog(MainForm.Instance);
        }

    }
}
