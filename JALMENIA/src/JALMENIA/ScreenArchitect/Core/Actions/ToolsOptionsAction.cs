/*
 * Opens the options dialog modally over the given owner window whenever the action is invoked.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ScreenArchitect.Dialogs.Options;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ToolsOptionsAction : AbstractAction
    {
        public const string ActionName = "Tools.Options";
        private readonly IWin32Window _owner;

        public ToolsOptionsAction(IWin32Window owner)
            : base(ActionName, "&Options", ActionStatus.Enabled)
        {
            // The owner is stored without a check and is used only as the parent window of the
            // dialog.
            _owner = owner;
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            // A new ConfigurationDialog is created on every invocation, so no dialog state carries
            // over between openings.
            var configurationDialog = new ConfigurationDialog();
            configurationDialog.ShowDialog(_owner);
        }
    }
}
