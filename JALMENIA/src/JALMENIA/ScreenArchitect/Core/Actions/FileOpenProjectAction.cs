/*
 * Opens an existing project, either from a file name passed in the invoke arguments or from a
 * dialog that can also hand over to the new-project action. OpenProject closes the current project
 * and asks for a password when the source needs one. It then starts an asynchronous open while a
 * modal progress dialog is shown. The dialog is completed either from the project explorer's
 * PopulateComplete event or from the error callback, which also reports the failure through the
 * exception handling service.
 */
using System;
using System.Windows.Forms;
using Castle.Core.Logging;

using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.Commons.ExceptionHandling;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Dialogs;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using ScreenArchitect.Properties;
using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class FileOpenProjectAction : AbstractProjectFileAction
    {
        public const string ActionName = "File.OpenProject";
        /// <summary>
        /// Key looked up in the invoke arguments; its value is cast to string and used as the
        /// project source.
        /// </summary>
        public const string FileName = "FileName";

        private readonly ExceptionHandlingService _exceptionHandlingService;
        /// <summary>
        /// Starts as Castle's NullLogger, so Logger.Error calls discard their output until a real
        /// logger is assigned.
        /// </summary>
        private ILogger _logger = NullLogger.Instance;

        public FileOpenProjectAction(IEnterpriseArchitectLink link, IBootStrapper bootStrapper, ExceptionHandlingService exceptionHandlingService)
            : base(ActionName, "&Open", Keys.O | Keys.Control, link, bootStrapper)
        {
            if (exceptionHandlingService == null)
            {
                throw new ArgumentNullException("exceptionHandlingService");
            }

            _exceptionHandlingService = exceptionHandlingService;
        }

        #region base class overrides

        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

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
            // Supplying FileName bypasses the open dialog entirely and goes straight to
            // OpenProject.
            if (args.ContainsKey(FileName))
            {
                OpenProject((string) args[FileName]);
            }
            else
            {
                OpenProjectWithDialog();
            }
        }

        private void OpenProjectWithDialog()
        {
            var dialog = new OpenProjectDialog();
            DialogResult dr = dialog.ShowDialog(MainForm.Instance);
            // Yes opens the source chosen in the dialog and No runs FileNewProjectAction through
            // the ActionContainer. Any other result, such as cancelling, does nothing.
            switch (dr)
            {
                case DialogResult.Yes:
                    OpenProject(dialog.Source);
                    break;
                case DialogResult.No:
                    IoC.Resolve<ActionContainer>().InvokeAction(typeof (FileNewProjectAction));
                    break;
            }
        }

        private void CloseProgressDialog(OpenProjectProgressDialog dialog)
        {
            // The completion and error callbacks can run off the dialog's thread, so in that case
            // Complete is marshalled through Invoke rather than called directly.
            if (dialog.InvokeRequired)
            {
                dialog.Invoke(new Proc(() => dialog.Complete()));
            }
            else
            {
                dialog.Complete();
            }
        }

        private void OpenProject(string source)
        {
            if (_link.CanCloseProject)
            {
                _link.CloseProject();
            }
            // Still reporting it can be closed means the close did not happen, so the open is
            // abandoned and the current project stays.
            if (_link.CanCloseProject)
            {
                return;
            }

            // Stays empty when the source does not require a password.
            var password = "";
            if (AlviTec.EnterpriseArchitect.API.Utility.OleDbHelper.RequiresPassword(source))
            {
                var passwordDlg = new PasswordDialog();
                if (passwordDlg.ShowDialog(MainForm.Instance) == DialogResult.OK)
                {
                    password = passwordDlg.Password;
                }
                else
                {
                    // Cancelling the password prompt abandons the open; the previous project has
                    // already been closed at this point.
                    return;
                }
            }

            var progressDialog = new OpenProjectProgressDialog();
            var explorer = IoC.Resolve<IProjectExplorer>();
            // Subscribed before the open starts, so a populate that finishes quickly still
            // completes the progress dialog.
            explorer.PopulateComplete += (a, b) => CloseProgressDialog(progressDialog);

            using (new WaitCursor())
            {
                OpenFileAsync(source, password,
                    ex => HandleExceptionAndCloseProgressDialog(ex, progressDialog, explorer)
                );

                // Shown only after OpenFileAsync has been started, inside the wait cursor scope.
                // Complete, called from either callback, is what ends it.
                DlgBox.ShowDialog(progressDialog, IoC.Resolve<IWin32Window>());
            }
        }

        private void HandleExceptionAndCloseProgressDialog(Exception ex, OpenProjectProgressDialog progressDialog,
            IProjectExplorer explorer)
        {
            try
            {
                // Closing is wrapped so that a failure there is only logged, and the original
                // exception ex still reaches CaptureExceptionAndShowDialog.
                CloseProgressDialog(progressDialog);
            }
            catch (Exception e)
            {
                Logger.Error("Exception occured while trying to close progress dialog", e);
            }

            _exceptionHandlingService.CaptureExceptionAndShowDialog(ex);
        }

        #endregion base class overrides
    }
}
