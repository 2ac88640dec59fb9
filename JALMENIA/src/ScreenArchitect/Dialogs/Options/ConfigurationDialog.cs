/*
 * Copies the user's logging and navigation settings into the two option pages when the dialog
 * loads, and writes the edited values back and saves them only when OK is clicked, so Cancel
 * leaves the settings as they were. The two location boxes only display values: they are filled
 * from LogDirectories and never written back. The other handlers answer events raised by the
 * general page. They pass the log-zip export and the test screenshot to services resolved from
 * IoC, and pass folder paths to Process.Start.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.ExceptionHandling;
using ScreenArchitect.Actions;
using ScreenArchitect.Config;
using ScreenArchitect.Logging;
using ScreenArchitect.Properties;

namespace ScreenArchitect.Dialogs.Options
{
    /// <summary>
    /// Tools > Options: the general and navigation pages, filled from the user's settings on load and
    /// saved to them on OK.
    /// </summary>
    public partial class ConfigurationDialog : Form
    {
        public ConfigurationDialog()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Nothing is written to settings here; the pages only receive copies of the current
            // values.
            Settings settings = Settings.Default;
            generalView.LogLevel = settings.LogLevel;
            generalView.IsLoggingEnabled = settings.IsLoggingEnabled;
            generalView.TakeScreenShotOnError = settings.TakeScreenShotOnError;
            generalView.LogFileLocation = LogDirectories.LogFilesDirectory;
            generalView.ScreenShotsLocation = LogDirectories.ScreenshotsDirectory;
            // The navigation mode is read through the settings config adaptor rather than from
            // Settings directly, while OK writes it back to Settings as the enum's name string.
            navigationView.InformationFlowGenerationMode = new ScreenArchitectSettingsConfigAdaptor().InformationFlowGenerationMode;
        }

        /// <summary>
        /// Runs before the form closes with DialogResult.OK, which the designer sets on this
        /// button; Save persists all four values in one call.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            Settings settings = Settings.Default;
            settings.LogLevel = generalView.LogLevel;
            settings.IsLoggingEnabled = generalView.IsLoggingEnabled;
            settings.TakeScreenShotOnError = generalView.TakeScreenShotOnError;
            settings.InformationFlowGenerationMode = navigationView.InformationFlowGenerationMode.ToString();
            settings.Save();
        }

        private void generalView_DownloadLogFilesClicked(object sender, EventArgs e)
        {
            IoC.Resolve<ActionContainer>().InvokeAction(typeof(SaveLogFilesToZipFileAction));
        }

        private void generalView_TakeTestScreenShotsClicked(object sender, EventArgs e)
        {
            // Each click passes a new Guid, so two test screenshots are never given the same
            // identifier.
            IoC.Resolve<ExceptionHandlingService>().TakeScreenShot(Guid.NewGuid());
        }

        private void generalView_LogFileLocationDoubleClicked(object sender, EventArgs e)
        {
            OpenFolder(LogDirectories.LogFilesDirectory);
        }

        private void generalView_ScreenShotsLocationDoubleClicked(object sender, EventArgs e)
        {
            OpenFolder(LogDirectories.ScreenshotsDirectory);
        }

        /// <summary>
        /// Mono may refuse to open a folder; the reason is shown.
        /// </summary>
        private void OpenFolder(string path)
        {
            try
            {
                // Any exception is caught and its message is shown over this dialog, so a failed
                // open never escapes the double-click handler.
                Process.Start(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message);
            }
        }
    }
}
