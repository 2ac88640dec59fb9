/*
 * Creates a new project by copying a base project file found near the program to a path the user
 * picks, then opening the copy. DoInvoke shows the save dialog and closes any open project. Only
 * if that close took effect does it call CreateNewProject, which picks one of two base files by
 * the link's IsJet4Enabled flag and finds it with FindBaseFile. The action is unavailable in the
 * integrated add-in environment.
 */
using System;
using System.Windows.Forms;

using JALMENIA.Commons;
using JALMENIA.Commons.Controls;

using JALMENIA.EnterpriseArchitect.Core;
using System.IO;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class FileNewProjectAction : AbstractProjectFileAction
    {
        public const string ActionName = "File.NewProject";
        public const string BaseFileName = "ScreenArchitectBase.eap";
        public const string Access2000BaseFileName = "ScreenArchitectBase2000.eap";

        public FileNewProjectAction(IEnterpriseArchitectLink link, IBootStrapper bootStrapper)
            : base(ActionName, "&New", Keys.N | Keys.Control, link, bootStrapper)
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
                Status = ActionStatus.Enabled;
            }
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            SaveFileDialog saveDlg = CreateNewProjectDialog();

            if (DlgBox.ShowDialog(saveDlg, MainForm.Instance) == DialogResult.OK)
            {
                if (_link.CanCloseProject)
                {
                    _link.CloseProject();
                }

                // CanCloseProject is checked again after CloseProject, because a project that
                // still reports it can be closed was not closed, and nothing should be copied or
                // opened over it.
                if (!_link.CanCloseProject)
                {
                    CreateNewProject(saveDlg.FileName);
                }
            }
        }

        #endregion Base class overrides

        #region private functions

        private void CreateNewProject(string fileName)
        {
            // Overwrite is true, so an existing file at the chosen path is replaced by the base
            // copy before the base class's OpenFile opens it.
            File.Copy(FindBaseFile(_link.IsJet4Enabled ? Access2000BaseFileName : BaseFileName), fileName, true);

            OpenFile(fileName, null);
        }

        private string FindBaseFile(string fileName)
        {
            var program = new DirectoryInfo(_bootStrapper.CurrentPath);
            // The parent folder is tried before the program folder: with CurrentPath C:\App\bin
            // and BaseFileName, C:\App\ScreenArchitectBase.eap is checked first, then
            // C:\App\bin\ScreenArchitectBase.eap.
            var baseLocations = new[] { Path.Combine(program.Parent.FullName, fileName), Path.Combine(program.FullName, fileName) };
            foreach (var baseLocation in baseLocations)
            {
                if (File.Exists(baseLocation))
                {
                    return baseLocation;
                }
            }
            // Reached only when neither candidate location holds the file, so the new project is
            // never created from a missing base.
            throw new ApplicationException(String.Format("Could not find the base file \"{0}\" to create the new project from", fileName));
        }

        #endregion private functions
    }
}
