/*
 * Exposes the controls of the general options page as plain properties and events, so the dialog
 * can fill and read the page without touching its controls. Each property reads or writes the
 * control's state directly and keeps no copy, so a getter returns whatever the user has changed
 * since the last set. The four events are forwarded to the buttons' Click and to the read-only
 * location boxes' DoubleClick, so subscribers attach to the controls themselves.
 */
using System;
using System.Windows.Forms;

namespace ScreenArchitect.Dialogs.Options
{
    /// <summary>
    /// The general options page: logging, the log and screenshot folders, and screenshots on errors.
    /// </summary>
    public partial class GeneralConfigDetailsView : UserControl, IGeneralConfigDetailsView
    {
        public GeneralConfigDetailsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One of ERROR, WARN, INFO and DEBUG; empty when the setting is none of them.
        /// </summary>
        public String LogLevel
        {
            // The list is drop-down only, so Text can hold nothing but one of the four listed
            // items or empty.
            get { return logLevelComboBox.Text; }
            set { logLevelComboBox.Text = value; }
        }

        /// <summary>
        /// Write-only: both locations are shown in read-only boxes and nothing reads them back from
        /// this view.
        /// </summary>
        public String LogFileLocation
        {
            set { logFileLocationTextBox.Text = value; }
        }

        public String ScreenShotsLocation
        {
            set { screenShotsLocationTextBox.Text = value; }
        }

        public bool IsLoggingEnabled
        {
            get { return loggingEnabledCheckBox.Checked; }
            set { loggingEnabledCheckBox.Checked = value; }
        }

        public bool TakeScreenShotOnError
        {
            get { return takeScreenShotOnErrorCheckBox.Checked; }
            set { takeScreenShotOnErrorCheckBox.Checked = value; }
        }

        /// <summary>
        /// Add and remove go straight to the button's Click, so subscribing twice calls the handler
        /// twice, and removing needs the same delegate.
        /// </summary>
        public event EventHandler DownloadLogFilesClicked
        {
            add { downloadLogFilesButton.Click += value; }
            remove { downloadLogFilesButton.Click -= value; }
        }

        public event EventHandler LogFileLocationDoubleClicked
        {
            add { logFileLocationTextBox.DoubleClick += value; }
            remove { logFileLocationTextBox.DoubleClick -= value; }
        }

        public event EventHandler ScreenShotsLocationDoubleClicked
        {
            add { screenShotsLocationTextBox.DoubleClick += value; }
            remove { screenShotsLocationTextBox.DoubleClick -= value; }
        }

        public event EventHandler TakeTestScreenShotsClicked
        {
            add { takeTestScreenShotButton.Click += value; }
            remove { takeTestScreenShotButton.Click -= value; }
        }
    }
}
