/*
 * Offers a screen-creation command only while an open project has a package with a parent
 * selected. When invoked, it asks for a name and has the screen controller create the screen in
 * that package. Status is recomputed on every project explorer selection change through the
 * handler wired in the constructor. The package is read before the name dialog opens, so the
 * screen lands in the package that was selected when the command ran.
 */
using JALMENIA.Commons;
using System;
using System.Windows.Forms;

using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;

using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    /// <summary>
    /// Creates a named screen in the selected package.
    /// </summary>
    public class ProjectExplorerAddScreenAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.AddScreen";

        private readonly IProjectExplorer _projectExplorer;
        private readonly IScreenController _screenController;

        public ProjectExplorerAddScreenAction(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, IScreenController screenController)
            : base(ActionName, "Add &Screen ...", Keys.None, link, bootStrapper)
        {
            if (projectExplorer == null)
            {
                throw new ArgumentNullException("projectExplorer");
            }

            if (screenController == null)
            {
                throw new ArgumentNullException("screenController");
            }

            _projectExplorer = projectExplorer;
            _screenController = screenController;
            // Each selection change reruns UpdateStatus, so the menu state follows the tree.
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        #region Base class overrides

        /// <summary>
        /// Checks run left to right and stop at the first failure, so SelectedPackage is read only
        /// when a project is open and the explorer exists. For example, a selected root package has
        /// HasParent false, which leaves the action Disabled.
        /// </summary>
        protected override void UpdateStatus()
        {
            // A root package cannot take screens; a parent is required.
            if (_link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedPackage != null &&
                _projectExplorer.SelectedPackage.HasParent)
            {
                Status = ActionStatus.Enabled;
            }
            else
            {
                Status = ActionStatus.Disabled;
            }
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            PackageNode package = _projectExplorer.SelectedPackage;
            // Guards against a selection that cleared after the status was last computed.
            if (package == null)
            {
                return;
            }

            var newNodeDialog = new NewNodeNameDialog("screen");

            // show dialog
            if (newNodeDialog.ShowDialog(MainForm.Instance) == DialogResult.OK)
            {
                // Only the entered name and the package Guid reach the controller. A cancelled
                // dialog creates nothing.
                _screenController.NewScreen(newNodeDialog.NewNodeName, package.Guid);
            }
        }

        #endregion Base class overrides
    }
}
