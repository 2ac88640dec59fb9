/*
 * Copies a reference to the screen selected in the project explorer onto the clipboard, bound to
 * Ctrl+C. Selection changes re-run UpdateStatus, which enables the action only while a project is
 * open and a screen is selected.
 */
using JALMENIA.Commons;
using System;
using System.Windows.Forms;

using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ProjectExplorerCopyScreenAction : AbstractProjectFileAction
    {
        public const string ActionName = "ProjectExplorer.CopyScreen";

        private readonly IProjectExplorer _projectExplorer;

        public ProjectExplorerCopyScreenAction(IBootStrapper bootStrapper, IEnterpriseArchitectLink link,
            IProjectExplorer projectExplorer)
            : base(ActionName, "&Copy Screen", Keys.C | Keys.Control, link, bootStrapper)
        {
            if (projectExplorer == null)
            {
                throw new ArgumentNullException("projectExplorer");
            }

            _projectExplorer = projectExplorer;
            _projectExplorer.SelectionChanged += ProjectExplorer_SelectionChanged;
        }

        private void ProjectExplorer_SelectionChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        #region Base class overrides

        protected override void UpdateStatus()
        {
            // The null check on SelectedScreen is what lets DoInvoke read it without a check of
            // its own.
            Status = _link.IsProjectOpen && _projectExplorer != null && _projectExplorer.SelectedScreen != null ?
                ActionStatus.Enabled : ActionStatus.Disabled;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // Stores the screen's ArtifactId under the custom clipboard format "ScreenReference",
            // not its Guid.
            Clipboard.SetData("ScreenReference", _projectExplorer.SelectedScreen.ArtifactId);
        }

        #endregion Base class overrides
    }
}
