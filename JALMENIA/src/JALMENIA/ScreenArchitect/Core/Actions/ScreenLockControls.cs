/*
 * Sends the standard LockControls designer command through the command performer. It is enabled
 * from the start and bound to Ctrl+L.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ScreenLockControls : AbstractScreenAction
    {
        public const string ActionName = "Screen.LockControls";

        public ScreenLockControls(ICommandPerformer commandPerformer)
            : base(ActionName, "Lock Controls", ActionStatus.Enabled, Keys.Control | Keys.L, commandPerformer, StandardCommands.LockControls)
        {
        }
    }
}
