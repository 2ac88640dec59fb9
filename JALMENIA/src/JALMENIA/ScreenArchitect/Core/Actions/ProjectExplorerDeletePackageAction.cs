/*
 * Deletes the package selected in the project explorer after the user confirms, first closing the
 * screens found in the selection through the screen controller. Status follows the explorer's
 * selection and needs an open project and a selected package that has a parent, so a package
 * without a parent cannot be deleted here. The package is then reloaded from the package store by
 * Guid and deleted. A message is shown if the store returns nothing.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;

using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using ScreenArchitect.Properties;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerDeletePackageAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.DeletePackage";

        private readonly PackageStore _packageStore;
        private readonly IProjectExplorer _projectExplorer;
        private readonly IScreenController _screenController;

        public ProjectExplorerDeletePackageAction(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, IScreenController screenController, PackageStore packageStore)
            : base(ActionName, "Delete Package", Keys.None, link, bootStrapper)
        {
            if (projectExplorer == null)
            {
                throw new ArgumentNullException("projectExplorer");
            }

            if (packageStore == null)
            {
                throw new ArgumentNullException("packageStore");
            }

            if (screenController == null)
            {
                throw new ArgumentNullException("screenController");
            }
            _projectExplorer = projectExplorer;
            _packageStore = packageStore;
            _screenController = screenController;
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        #region Base class overrides

        protected override void UpdateStatus()
        {
            // HasParent keeps the action disabled for a package with no parent, even when it is
            // selected.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedPackage != null
                     && _projectExplorer.SelectedPackage.HasParent
                         ? ActionStatus.Enabled
                         : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            PackageNode selectedPackage = _projectExplorer.SelectedPackage;
            // Returns without prompting when nothing is selected.
            if (selectedPackage == null)
                return;

            // Any result other than OK cancels the deletion before any screen is closed or
            // anything is deleted.
            if (MessageBox.Show(String.Format("Delete \"{0}\" are you sure?", selectedPackage.Name),
                                "Confirm package deletion...", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }
            //Close all open screens that are children of this package:
            IList<ScreenNode> screens = _projectExplorer.GetScreensInSelection();
            // Close takes screen ids, so the Guid of each node from GetScreensInSelection is
            // collected and passed as an array.
            List<Guid> screenIds = new List<Guid>();
            foreach (ScreenNode screenNode in screens)
            {
                screenIds.Add(screenNode.Guid);
            }
            // Screens are closed before the store deletion and stay closed even if GetPackage then
            // returns null.
            _screenController.Close(screenIds.ToArray(), true);

            // Loaded by Guid because the store deletes package objects, not explorer nodes.
            var package = _packageStore.GetPackage(selectedPackage.Guid);
            if (package != null)
            {
                _packageStore.Delete(package);
            }
            else
            {
                // Reached when the store has no package for the selected node's Guid; nothing is
                // deleted.
                MessageBox.Show(MainForm.Instance, Resources.ProjectExplorerDeletePackageAction_FailedToDeletePackageFetchOfPackageReturnedNull);
            }
        }

        #endregion Base class overrides
    }
}
