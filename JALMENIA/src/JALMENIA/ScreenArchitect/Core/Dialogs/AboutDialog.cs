using System;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// The about box: product name, version, end of maintenance, licence key and the store the
    /// application is connected to.
    /// </summary>
    public partial class AboutDialog : Form
    {
        /// <param name="maintenanceEnd">null (e.g. a trial licence) shows "-".</param>
        public AboutDialog(string version, DateTime? maintenanceEnd, string licenseKey, string connectionString, string storeType)
        {
            InitializeComponent();
            versionLabel.Text = "Version " + version;
            maintenanceLabel.Text = "Maintenance ends: " + (maintenanceEnd.HasValue ? maintenanceEnd.Value.ToShortDateString() : "-");
            licenseKeyTextBox.Text = licenseKey;
            storeTypeTextBox.Text = storeType;
            connectionStringTextBox.Text = connectionString;
        }
    }
}
