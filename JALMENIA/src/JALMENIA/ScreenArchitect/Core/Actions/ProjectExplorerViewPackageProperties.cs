/*
 * Opens the properties dialog of the package that is selected in the project explorer through the
 * injected dialog manager, parented to the given owner window. The action is enabled only while a
 * package is selected and a project is open, and it is re-checked on every selection change.
 */
using System;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerViewPackageProperties : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.ViewPackageProperties";
        private readonly IEaDialogManager _dialogManager;
        private readonly IWin32Window _owner;
        private readonly IProjectExplorer _projectExplorer;


        public ProjectExplorerViewPackageProperties(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, IWin32Window owner, IEaDialogManager dialogManager)
            : base(ActionName, "Properties...", Keys.None, link, bootStrapper)
        {
            // All three dependencies are checked here. The owner and dialog manager are both used
            // on every invocation.
            if (projectExplorer == null) throw new ArgumentNullException("projectExplorer");
            if (owner == null) throw new ArgumentNullException("owner");
            if (dialogManager == null) throw new ArgumentNullException("dialogManager");

            _projectExplorer = projectExplorer;
            _owner = owner;
            _dialogManager = dialogManager;

            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void UpdateStatus()
        {
            // Selecting a screen node disables this action, because only SelectedPackage is
            // tested.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedPackage != null
                         ? ActionStatus.Enabled
                         : ActionStatus.Disabled;
        }

        protected override void DoInvoke(System.Collections.Generic.Dictionary<string, object> args)
        {
            // The node is read without a null check, so this relies on Status having disabled the
            // action when no package is selected.
            PackageNode packageNode = _projectExplorer.SelectedPackage;
            // The package node's Guid identifies the package to the dialog manager. The null third
            // argument is passed as is.
            _dialogManager.ShowPackagePropertiesDialog(_owner, packageNode.Guid, null);
        }
    }
}
