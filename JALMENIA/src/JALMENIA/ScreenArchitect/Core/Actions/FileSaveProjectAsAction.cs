/*
 * Saves the open file-based project under a new name by copying its file and reopening the copy.
 * DoInvoke records the current file path, asks for a destination and closes the project. Only when
 * the close took effect does it copy the file and open the destination through the link. The
 * action is enabled only for an open file repository outside the integrated environment.
 */
using System.Windows.Forms;

using JALMENIA.Commons;
using JALMENIA.Commons.Controls;

using JALMENIA.EnterpriseArchitect.Core;
using System.IO;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class FileSaveProjectAsAction : AbstractProjectFileAction
    {
        public const string ActionName = "File.SaveProjectAs";

        public FileSaveProjectAsAction(IEnterpriseArchitectLink link, IBootStrapper bootStrapper)
            : base(ActionName, "Save As...", Keys.None, link, bootStrapper)
        {
        }

        #region Base class overrides

        protected override void UpdateStatus()
        {
            if (_bootStrapper.AddinEnvironment == AddinEnvironment.Integrated)
            {
                Status = ActionStatus.Unavailable;
            }
            else
            {
                // IsFileRepository is required because DoInvoke treats the repository's connection
                // string as a file path to copy.
                Status = ( _link.IsProjectOpen && _link.IsFileRepository ? ActionStatus.Enabled : ActionStatus.Disabled );
            }
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // Captured before CloseProject, while the repository still describes the project being
            // saved under the new name.
            string projectFileName = _link.Repository.ConnectionString; // the currently opened file

            SaveFileDialog saveDlg = CreateNewProjectDialog();

            if (DlgBox.ShowDialog(saveDlg, MainForm.Instance) == DialogResult.OK)
            {
                if (_link.CanCloseProject)
                {
                    _link.CloseProject();
                }

                // A project that still reports it can be closed was not closed, so no copy is
                // made.
                if (!_link.CanCloseProject)
                {
                    SaveProjectAs(projectFileName, saveDlg.FileName);
                }
            }
        }

        #endregion Base class overrides

        #region Private functions

        private void SaveProjectAs(string sourceProjectFile, string destinationProjectFile)
        {
            // Overwrite is true, so an existing file at the destination is replaced. The link then
            // opens the copy rather than the original file.
            File.Copy(sourceProjectFile, destinationProjectFile, true);

            _link.OpenProject(destinationProjectFile);
        }

        #endregion Private functions
    }
}
