/*
 * Closes the open project, and is enabled only while one is open. It flips the availability rule
 * of its base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class FileCloseProjectAction : AbstractProjectFileAction
    {
        public new const string ActionName = "File.CloseProject";

        public FileCloseProjectAction(IEnterpriseArchitectLink link, IBootStrapper bootStrapper)
            : base(ActionName, "&Close", Keys.None, link, bootStrapper)
        {
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // When the link says the project cannot be closed, the invoke does nothing and reports
            // nothing.
            if (_link.CanCloseProject)
            {
                _link.CloseProject();
            }
        }

        /// <summary>
        /// Unavailable when the environment is Undefined, otherwise Enabled exactly while a project
        /// is open. The base constructor also runs this; it reads only _link and _bootStrapper,
        /// which the base assigns before that call.
        /// </summary>
        protected override void UpdateStatus()
        {
            if (_bootStrapper.AddinEnvironment == AddinEnvironment.Undefined)
            {
                Status = ActionStatus.Unavailable;
                return;
            }
            Status = (_link.IsProjectOpen ? ActionStatus.Enabled : ActionStatus.Disabled);
        }
    }
}
