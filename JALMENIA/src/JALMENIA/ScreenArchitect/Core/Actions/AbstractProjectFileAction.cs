/*
 * Base class for actions that open, create or close Enterprise Architect project files. It holds
 * the link to the modelling tool and the bootstrapper, and recomputes its status whenever the link
 * reports that a project opened or closed. OpenFile runs on the calling thread: it connects the
 * link if needed, opens the project, then records the file in the most-recently-used list.
 * OpenFileAsync runs OpenFile on a pool thread and reports failures on the UI thread. If opening
 * throws, the file never reaches the recently-used list.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Utility;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Services;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public abstract class AbstractProjectFileAction : AbstractAction
    {
        /// <summary>
        /// Supplies the add-in environment used for status and the container used to resolve the
        /// recently-used service.
        /// </summary>
        protected readonly IBootStrapper _bootStrapper;
        protected readonly IEnterpriseArchitectLink _link;

        protected AbstractProjectFileAction(string name, string text, Keys defaultShortcutKey,
                                            IEnterpriseArchitectLink link, IBootStrapper bootStrapper)
            : base(name, text, ActionStatus.Enabled, defaultShortcutKey)
        {
            if (link == null)
            {
                throw new ArgumentNullException("link");
            }
            if (bootStrapper == null)
            {
                throw new ArgumentNullException("bootStrapper");
            }
            _link = link;
            _bootStrapper = bootStrapper;

            // Both events share one handler, so status is recomputed the same way whichever one
            // fires.
            _link.ProjectOpened += Link_ProjectStatusChanged;
            _link.ProjectClosed += Link_ProjectStatusChanged;

            // Sets the initial status at once. This calls the most-derived UpdateStatus before a
            // subclass constructor body has run, so overrides may rely only on the two fields
            // assigned above.
            Link_ProjectStatusChanged(this, EventArgs.Empty);
        }

        private void Link_ProjectStatusChanged(object sender, EventArgs e)
        {
            UpdateStatus();
        }

        protected virtual void UpdateStatus()
        {
            // An Undefined environment makes the action Unavailable whatever the project state.
            // Otherwise it is Enabled only while no project is open; for example, an open project
            // gives Disabled.
            if (_bootStrapper.AddinEnvironment == AddinEnvironment.Undefined)
            {
                Status = ActionStatus.Unavailable;
                return;
            }
            Status = (_link.IsProjectOpen ? ActionStatus.Disabled : ActionStatus.Enabled);
        }

        protected void OpenFile(string fileName, string password)
        {
            // Connecting first lets OpenFile be called on a link that has never connected; an
            // already connected link is reused.
            if (!_link.IsConnected)
            {
                _link.Connect();
            }

            string projectName = fileName;
            // Only strings the helper marks as connection strings that need a password get it
            // injected. A plain file path goes to OpenProject unchanged, and the password argument
            // is then ignored.
            if (OleDbHelper.IsEaConnectionString(fileName))
            {
                if (OleDbHelper.RequiresPassword(fileName))
                {
                    projectName = OleDbHelper.InjectPassword(fileName, password);
                }
            }

            // If this throws, the recently-used update below is skipped and the exception reaches
            // the caller.
            _link.OpenProject(projectName);

            IMostRecentlyUsedItemsService mru = _bootStrapper.Container.Resolve<IMostRecentlyUsedItemsService>();
            // The stored name is the one as given, without any injected password.
            mru.AddFile(fileName);
        }

        /// <summary>
        /// Open File Asynchronously
        /// </summary>
        public void OpenFileAsync(string fileName, string password, Action<Exception> errorAction)
        {
            // The caller returns at once. There is no success callback: errorAction is called only
            // when OpenFile throws.
            ThreadPool.QueueUserWorkItem(o =>
                                             {
                                                 try
                                                 {
                                                     OpenFile(fileName, password);
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     // Invoke moves the exception to the main form's UI
                                                     // thread and blocks this pool thread until
                                                     // errorAction returns.
                                                     MainForm.Instance.Invoke(errorAction, ex);
                                                 }
                                             });
        }

        protected SaveFileDialog CreateNewProjectDialog()
        {
            SaveFileDialog dialog = new SaveFileDialog();

            // The extension is given without a dot; together with the filter it steers the dialog
            // to .eap files. The caller owns the returned dialog.
            dialog.DefaultExt = "eap";
            dialog.Filter = "Enterprise Architect Project|*.eap";
            dialog.Title = "New Screen Architect / Enterprise Architect Project";
            return dialog;
        }
    }
}
