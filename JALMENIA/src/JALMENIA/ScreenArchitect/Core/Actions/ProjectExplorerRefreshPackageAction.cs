/*
 * Reloads the project explorer tree, either one package or all of it, depending on the arguments
 * passed when invoking. The enabled state depends only on whether a project is open and is
 * re-checked on every explorer selection change.
 */
using System;
using System.Collections.Generic;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerRefreshPackageAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.RefreshPackage";
        private readonly IProjectExplorer _projectExplorer;
        private readonly INodeRepository _nodeRepository;

        public ProjectExplorerRefreshPackageAction(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer, INodeRepository nodeRepository)
            : base(ActionName, "Refresh", Keys.None, link, bootStrapper)
        {
            if (projectExplorer == null) throw new ArgumentNullException("projectExplorer");
            if (nodeRepository == null) throw new ArgumentNullException("nodeRepository");

            _projectExplorer = projectExplorer;
            _nodeRepository = nodeRepository;

            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected override void UpdateStatus()
        {
            // No selection is required, because invoking without arguments reloads the whole tree.
            Status = _link.IsProjectOpen && _projectExplorer != null
                         ? ActionStatus.Enabled
                         : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // With exactly one entry, that entry is read as the Guid stored under "PackageId". For
            // example, {PackageId: g} reloads only package g. An empty dictionary, or one with two
            // or more entries, reloads everything.
            if (args.Count == 1)
            {
                var packageId = (Guid)args["PackageId"];
                _projectExplorer.ReloadPackageById(packageId);
            }
            else
            {
                _projectExplorer.Reload();
            }
        }
    }
}
