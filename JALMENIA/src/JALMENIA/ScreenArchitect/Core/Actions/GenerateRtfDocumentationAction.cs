/*
 * Turns an invocation that names a package into the host's RTF report dialog. The abstract base
 * checks its owner window and dialog manager when it is built. On invoke, it reads the package id
 * from the arguments through the inherited GetPackageGuid, parses it as a Guid and passes it, with
 * the owner window, to the dialog manager. The concrete subclass adds only its action name.
 */
using System;
using System.Windows.Forms;

using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.EnterpriseArchitect.Core;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    /// <summary>
    /// Opens the host's RTF report dialog for the package given in the arguments.
    /// </summary>
    public abstract class AbstractGenerateRtfDocumentationAction : AbstractProjectOpenAction
    {
        private readonly IEaDialogManager _dialogManager;
        private readonly IWin32Window _owner;

        /// <summary>
        /// The action starts Disabled and is bound to F6. A null owner or dialog manager throws
        /// before either field is set.
        /// </summary>
        protected AbstractGenerateRtfDocumentationAction(string name, IWin32Window owner,
            IEnterpriseArchitectLink link, IEaDialogManager dialogManager)
            : base(name, "&Rich Text Format (RTF) Report...", ActionStatus.Disabled, Keys.F6, link)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            if (dialogManager == null)
            {
                throw new ArgumentNullException("dialogManager");
            }

            _owner = owner;
            _dialogManager = dialogManager;
        }

        #region Base class overrides

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            string packageGuid = GetPackageGuid(args);
            GenerateRtfDocumentWithDialog(packageGuid);
        }

        #endregion Base class overrides

        /// <summary>
        /// Saves a report with the basic template straight to a file; DoInvoke does not call it.
        /// </summary>
        private void GenerateRtfDocumentSilently(string packageGuid)
        {
            var saveDlg = new SaveFileDialog();
            saveDlg.DefaultExt = "rtf";
            saveDlg.Filter = "Rich Text Format|*.rtf";
            if (DlgBox.ShowDialog(saveDlg, MainForm.Instance) == DialogResult.OK)
            {
                using (new WaitCursor())
                {
                    // The report runs through the repository's project interface, with the
                    // template name "(basic template)" and the path chosen in the save dialog.
                    EA.Project project = _link.Repository.GetProjectInterface();
                    project.RunReport(packageGuid, "(basic template)", saveDlg.FileName);
                    MessageBox.Show("RTF Generation complete");
                }
            }
        }

        private void GenerateRtfDocumentWithDialog(string packageGuid)
        {
            // Throws FormatException when the package id is not a valid GUID string.
            Guid pkgGuid = new Guid(packageGuid);
            // Shown over the owner window given at construction, with the third argument left
            // null.
            _dialogManager.ShowRtfDialog(_owner, pkgGuid, null);
        }
    }

    /// <summary>
    /// Only supplies the ActionName constant; all behaviour comes from the abstract base.
    /// </summary>
    public class GenerateRtfDocumentationAction : AbstractGenerateRtfDocumentationAction
    {
        #region Action ID

        public const string ActionName = "Generate.RtfDocumentation";

        #endregion

        public GenerateRtfDocumentationAction(IWin32Window owner, IEnterpriseArchitectLink link, IEaDialogManager dialogManager)
            : base(ActionName, owner, link, dialogManager)
        {
        }

    }
}
