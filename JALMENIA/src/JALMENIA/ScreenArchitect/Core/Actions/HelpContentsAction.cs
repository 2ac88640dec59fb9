/*
 * Opens the help contents through the injected help service; the action is bound to Ctrl+F1 and
 * starts enabled.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EA;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Services;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class HelpContentsAction : AbstractAction
    {
        public const string ActionName = "Help.Contents";
        private readonly IHelpService _helpService;

        /// <summary>
        /// Created with ActionStatus.Enabled and without a link, so its status is not tied to an
        /// open project.
        /// </summary>
        public HelpContentsAction(IHelpService helpService) : base(ActionName, "&Contents", ActionStatus.Enabled, Keys.F1|Keys.Control)
        {
            _helpService = helpService;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            _helpService.ShowHelpContents();
        }
    }
}
