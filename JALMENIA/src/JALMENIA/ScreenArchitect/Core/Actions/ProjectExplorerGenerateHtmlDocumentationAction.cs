/*
 * Makes HTML documentation generation available from the project explorer. All generation work is
 * inherited from the base class; this class only ties the enabled state to whether a package is
 * selected, updating it on each selection change.
 */
using System;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerGenerateHtmlDocumentationAction : AbstractGenerateHtmlDocumentationAction
    {
        public const string ActionName = "Action.ProjectExplorerGenerareHtmlDocumentation";
        private readonly IProjectExplorer _projectExplorer;


        public ProjectExplorerGenerateHtmlDocumentationAction(IProjectExplorer projectExplorer, IEnterpriseArchitectLink link)
            : base(ActionName, link)
        {
            if (projectExplorer == null) throw new ArgumentNullException("projectExplorer");
            _projectExplorer = projectExplorer;
            // This subscription is what keeps Status current. Without it, Status would only change
            // when the base class updates it.
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }


        protected override void UpdateStatus()
        {
            // Enabled only when a project is open and a package is selected. Selecting a screen
            // node disables it, because only SelectedPackage is tested.
            if (_link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedPackage != null)
            {
                Status = ActionStatus.Enabled;
            }
            else
            {
                Status = ActionStatus.Disabled;
            }
        }
    }
}
