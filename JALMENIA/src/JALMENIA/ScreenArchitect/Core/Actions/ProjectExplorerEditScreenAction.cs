/*
 * Opens the screen that is selected in the project explorer in the screen designer. The
 * constructor subscribes to the explorer's SelectionChanged event, so the action is enabled only
 * while a screen node is selected. Invoking resolves the node's ArtifactId to a full Screen
 * through the repository and hands it to the screen controller.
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
    public class ProjectExplorerEditScreenAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.EditScreen";
        private readonly IProjectExplorer _projectExplorer;
        private readonly IScreenController _screenController;
        private readonly ScreenRepository _screenRepository;

        public ProjectExplorerEditScreenAction(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, IScreenController screenController, ScreenRepository screenRepository)
            : base(ActionName, "Edit Screen", Keys.None, link, bootStrapper)
        {
            if (projectExplorer == null) throw new ArgumentNullException("projectExplorer");
            if (screenController == null) throw new ArgumentNullException("screenController");
            if (screenRepository == null) throw new ArgumentNullException("screenRepository");

            _projectExplorer = projectExplorer;
            _screenController = screenController;
            _screenRepository = screenRepository;

            // Each selection change re-runs UpdateStatus, which keeps Status in step with whether
            // a screen is selected.
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void UpdateStatus()
        {
            // Requires an open project and a selected screen node. A package selection leaves the
            // action disabled.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedScreen != null
                         ? ActionStatus.Enabled
                         : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // Reads SelectedScreen without checking it, so this relies on the action being enabled
            // only while a screen is selected.
            ScreenNode screen = _projectExplorer.SelectedScreen;
            Screen screenToEdit = _screenRepository.Get(screen.ArtifactId);
            // If the repository has no screen for this ArtifactId, the action does nothing and
            // opens no designer.
            if (screenToEdit != null)
            {
                // LoadBehaviour.None is passed to the controller unchanged along with the loaded
                // screen.
                _screenController.EditScreen(screenToEdit, LoadBehaviour.None);
            }
        }
    }
}
