using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Shows dialogs modal to an owner. When the owner is a control living on another thread, the
    /// dialog is shown on the owner's thread and the caller waits for the result.
    /// </summary>
    public static class DlgBox
    {
        public static DialogResult ShowDialog(CommonDialog dialog, IWin32Window owner)
        {
            return ShowOnOwnerThread(owner, () => dialog.ShowDialog(owner));
        }

        public static DialogResult ShowDialog(Form dialog, IWin32Window owner)
        {
            return ShowOnOwnerThread(owner, () => dialog.ShowDialog(owner));
        }

        private static DialogResult ShowOnOwnerThread(IWin32Window owner, Func<DialogResult> show)
        {
            var control = owner as Control;
            if (control != null && control.InvokeRequired)
            {
                return (DialogResult)control.Invoke(show);
            }

            return show();
        }
    }
}
