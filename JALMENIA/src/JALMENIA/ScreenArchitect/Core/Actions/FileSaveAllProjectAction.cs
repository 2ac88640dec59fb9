/*
 * Saves all pending screen changes through the screen controller when invoked, bound to
 * Ctrl+Shift+F. Outside the integrated add-in environment it is enabled only while the link
 * reports an open project. Inside that environment it is unavailable.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using JALMENIA.Commons;
using JALMENIA.Commons.Controls;

using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class FileSaveAllProjectAction : AbstractProjectFileAction
    {
        public const string ActionName = "File.SaveAll";

        private readonly IScreenController _screenController;

        #region constructors and initializers

        public FileSaveAllProjectAction(IScreenController screenController, IEnterpriseArchitectLink link,
            IBootStrapper bootStrapper)
            : base(ActionName, "Save All", Keys.F | Keys.Shift | Keys.Control, link, bootStrapper)
        {
            if (screenController == null)
            {
                throw new ArgumentNullException("screenController");
            }

            _screenController = screenController;
        }

        #endregion constructors and initializers

        #region base class overrides

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // Passes true and ignores the returned result, unlike GeneratePrototypeAction, which
            // passes false and stops when the result is false.
            _screenController.SaveAllChanges(true);
        }

        protected override void UpdateStatus()
        {
            if (_bootStrapper.AddinEnvironment == AddinEnvironment.Integrated)
            {
                Status = ActionStatus.Unavailable;
            }
            else
            {
                Status = _link.IsProjectOpen ? ActionStatus.Enabled : ActionStatus.Disabled;
            }
        }

        #endregion base class overrides
    }
}
