using System;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Tells the user that the licence's maintenance period ended before this version. OK means the
    /// user wants to enter a new licence key; Cancel means the application will not run. It has the
    /// first-install dialog's layout.
    /// </summary>
    public class MaintenanceExpiredDialog : FirstInstallDialog
    {
        private DateTime _expiryDate;

        public MaintenanceExpiredDialog()
        {
            titleLabel.Text = "Maintenance has expired";
            cancelButton.Text = "Cancel";
            ExpiryDate = DateTime.MinValue;
        }

        /// <summary>
        /// The end of the maintenance period; shown in the message.
        /// </summary>
        public DateTime ExpiryDate
        {
            get { return _expiryDate; }
            set
            {
                _expiryDate = value;
                messageLabel.Text = string.Format(
                    "The maintenance period of your license ended on {0}. Your license does not cover this version of Screen Architect.\r\n\r\nTo continue, enter a license key for this version.",
                    value.ToShortDateString());
            }
        }
    }
}
