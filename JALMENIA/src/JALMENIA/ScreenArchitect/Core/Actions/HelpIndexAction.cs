/*
 * Opens the help index through the injected help service; the action starts enabled and has no
 * shortcut key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EA;
using JALMENIA.Commons;
using JALMENIA.EnterpriseArchitect.Core;
using JALMENIA.ScreenArchitect.Core.Services;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class HelpIndexAction : AbstractAction
    {
        public const string ActionName = "Help.Index";
        private readonly IHelpService _helpService;

        /// <summary>
        /// Takes no link, so its availability does not depend on whether a project is open.
        /// </summary>
        public HelpIndexAction(IHelpService helpService) : base(ActionName, "&Index", ActionStatus.Enabled)
        {
            _helpService = helpService;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            _helpService.ShowHelpIndex();
        }
    }
}
