/*
 * Thin wrapper over modal WinForms dialogs and message boxes. Both message methods make the same
 * MessageBox call, so errors and plain messages look the same.
 */
using System;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Services
{
    public class UiService : IUIService
    {
        public DialogResult ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }

        public void ShowErrorMessage(String caption, string message)
        {
            MessageBox.Show(message, caption);
        }

        public void ShowMessage(String caption, string message)
        {
            MessageBox.Show(message, caption);
        }
    }
}
