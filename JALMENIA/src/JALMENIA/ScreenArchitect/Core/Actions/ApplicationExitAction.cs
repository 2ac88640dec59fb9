/*
 * Closes the main window, from whichever thread the action is invoked on.
 */
using System.Collections.Generic;
using JALMENIA.Commons;

namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public class ApplicationExitAction : AbstractAction
    {
        public new const string ActionName = "Application.Exit";

        public ApplicationExitAction()
            : base(ActionName, "E&xit", ActionStatus.Enabled)
        {
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            MainForm form = MainForm.Instance;

            Proc p = delegate { form.Close(); };
            // Close has to run on the UI thread. A call from another thread is marshalled with
            // Invoke, which waits until the form has handled it.
            if (form.InvokeRequired)
            {
                form.Invoke(p);
            }
            else
            {
                p();
            }
        }
    }
}
