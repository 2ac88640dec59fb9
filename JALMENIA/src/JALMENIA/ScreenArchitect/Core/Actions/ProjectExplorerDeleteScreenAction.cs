/*
 * Deletes the screen that is selected in the project explorer once the user confirms it. The
 * constructor subscribes to the explorer's SelectionChanged event, so the enabled state follows
 * the selection. Invoking loads the full Screen by the node's ArtifactId, closes it through the
 * screen controller and then deletes it from the repository.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerDeleteScreenAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.DeleteScreen";
        private readonly IProjectExplorer _projectExplorer;
        private readonly IScreenController _screenController;
        private readonly ScreenRepository _screenRepository;


        public ProjectExplorerDeleteScreenAction(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, IScreenController screenController, ScreenRepository screenRepository)
            : base(ActionName, "Delete Screen", Keys.None, link, bootStrapper)
        {
            if (projectExplorer == null) throw new ArgumentNullException("projectExplorer");
            if (screenRepository == null) throw new ArgumentNullException("screenRepository");
            if (screenController == null) throw new ArgumentNullException("screenController");

            _projectExplorer = projectExplorer;
            _screenRepository = screenRepository;
            _screenController = screenController;

            // After this subscription, every selection change re-evaluates Status through
            // UpdateStatus.
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void UpdateStatus()
        {
            // Enabled only when a project is open and a screen node is selected. A selected
            // package, or no selection at all, disables the action.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedScreen != null
                         ? ActionStatus.Enabled
                         : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            ScreenNode screen = _projectExplorer.SelectedScreen;
            // If the selection is empty by the time the action is invoked, it returns without
            // asking or deleting anything.
            if (screen == null) return;

            // Any result other than OK, including closing the message box, cancels the deletion.
            // The screen name is shown in quotes in the prompt.
            if (MessageBox.Show(string.Format("Delete \"{0}\" are you sure?", screen.Name),
                                "Confirm screen deletion...", MessageBoxButtons.OKCancel) != DialogResult.OK)
                return;

            Screen s = _screenRepository.Get(screen.ArtifactId);
            // The screen is closed in the controller before the repository delete runs, so the
            // controller acts on a screen that still exists. The true flag is passed through as
            // given.
            _screenController.Close(s, true);
            _screenRepository.Delete(s);
        }
    }
}
