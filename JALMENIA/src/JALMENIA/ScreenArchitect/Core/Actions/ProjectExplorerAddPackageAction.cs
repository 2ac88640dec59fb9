/*
 * Adds a named sub-package beneath the package selected in the project explorer. The constructor
 * subscribes to the explorer's SelectionChanged event, so the status is recomputed whenever the
 * selection moves. The action is enabled only while a project is open and a package is selected.
 * DoInvoke asks for a name, loads the selected package from the package store, appends a new
 * package object with that name and saves the parent.
 */
using System;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;

using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using ScreenArchitect.Properties;
using PackageObject = JALMENIA.ScreenArchitect.PrototypeModel.Package;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerAddPackageAction : AbstractProjectFileAction
    {
        public const String ActionName = "ProjectExplorer.AddPackage";

        private readonly PackageStore _packageStore;
        private readonly IProjectExplorer _projectExplorer;

        public ProjectExplorerAddPackageAction(
            IBootStrapper bootStrapper, IEnterpriseArchitectLink link, IProjectExplorer projectExplorer, PackageStore packageStore)
            : base(ActionName, "Add &Package ...", Keys.None, link, bootStrapper)
        {
            if (projectExplorer == null)
            {
                throw new ArgumentNullException("projectExplorer");
            }

            if (packageStore == null)
            {
                throw new ArgumentNullException("packageStore");
            }

            _projectExplorer = projectExplorer;
            _packageStore = packageStore;
            // Selection changes drive UpdateStatus, since enablement depends on SelectedPackage.
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        #region Base class overrides

        protected override void UpdateStatus()
        {
            // Unlike the file actions, this check does not look at the add-in environment.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedPackage != null ?
                ActionStatus.Enabled : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            var newNodeDialog = new NewNodeNameDialog("package");

            // show dialog
            if (newNodeDialog.ShowDialog(MainForm.Instance) == DialogResult.OK)
            {
                // The selection is read after the name dialog closes; if nothing is selected by
                // then, the entered name is dropped without a message.
                PackageNode packageNode = _projectExplorer.SelectedPackage;
                if (packageNode != null)
                {
                    PackageObject package =_packageStore.GetPackage(packageNode.Guid);
                    // Null means the store returned no package for the node's Guid; the user is
                    // told and nothing is saved.
                    if(package == null)
                        {
                            MessageBox.Show(MainForm.Instance, Resources.ProjectExplorerAddPackageAction_FailedToRetrieveParentPackageDetails);
                            return;
                        }
                    PackageObject subPackage = new PackageObject();

                    subPackage.Name = newNodeDialog.NewNodeName;

                    package.Packages.Add(subPackage);
                    // The new child is persisted by saving its parent with the extended Packages
                    // collection; the child itself is never saved separately.
                    _packageStore.Save(package);
                }
            }
        }

        #endregion Base class overrides
    }
}
