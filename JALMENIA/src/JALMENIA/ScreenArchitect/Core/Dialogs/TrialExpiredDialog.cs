namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Tells the user that the trial has expired. OK means the user wants to enter a licence key;
    /// Cancel means exit. It has the first-install dialog's layout.
    /// </summary>
    public class TrialExpiredDialog : FirstInstallDialog
    {
        public TrialExpiredDialog()
        {
            Text = "Screen Architect Trial";
            titleLabel.Text = "The trial has expired";
            messageLabel.Text = "The trial period of Screen Architect is over. To continue using Screen Architect, enter your license key.";
            cancelButton.Text = "Exit";
        }
    }
}
