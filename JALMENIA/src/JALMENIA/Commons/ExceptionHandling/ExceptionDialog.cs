using System;
using System.Windows.Forms;

namespace JALMENIA.Commons.ExceptionHandling
{
    /// <summary>
    /// Reports a handled exception. Continue returns DialogResult.OK; Quit returns
    /// DialogResult.Abort, which means the user wants to quit the application.
    /// </summary>
    public partial class ExceptionDialog : Form
    {
        public ExceptionDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the message, the id under which the exception was logged and the full exception
        /// text.
        /// </summary>
        public void SetDetails(Exception exception, Guid exceptionId)
        {
            messageLabel.Text = exception.Message;
            exceptionIdLabel.Text = "Exception id: " + exceptionId;
            detailsTextBox.Text = exception.ToString();
        }
    }
}
