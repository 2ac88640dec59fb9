/*
 * Opens the help search through the injected help service; the action starts enabled and has no
 * shortcut key.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using EA;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Services;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class HelpSearchAction : AbstractAction
    {
        public const string ActionName = "Help.Search";
        private readonly IHelpService _helpService;

        /// <summary>
        /// Takes no link, so it does not depend on an open project.
        /// </summary>
        public HelpSearchAction(IHelpService helpService) : base(ActionName, "&Search", ActionStatus.Enabled)
        {
            _helpService = helpService;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            _helpService.ShowHelpSearch();
        }
    }
}
