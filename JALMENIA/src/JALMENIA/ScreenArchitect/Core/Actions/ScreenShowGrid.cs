/*
 * Sends the standard ShowGrid designer command through the command performer. It is enabled from
 * the start and bound to Ctrl+G.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Content;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ScreenShowGrid : AbstractScreenAction
    {
        public const string ActionName = "Screen.ShowGrid";

        public ScreenShowGrid(ICommandPerformer commandPerformer)
            : base(ActionName, "Show Grid", ActionStatus.Enabled, Keys.Control | Keys.G, commandPerformer, StandardCommands.ShowGrid)
        {
        }

    }
}
