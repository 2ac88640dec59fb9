using System;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Tells the user that the licence's maintenance period ended before this version. OK means the
    /// user wants to enter a new licence key; Cancel means the application will not run.
    /// </summary>
    public partial class MaintenanceExpiredDialog : Form
    {
        private DateTime _expiryDate;

        public MaintenanceExpiredDialog()
        {
            InitializeComponent();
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
