namespace JALMENIA.Commons.ExceptionHandling
{
    /// <summary>
    /// Reports an unhandled exception after which the application closes; it offers OK only. In
    /// this namespace it takes the place of System.Windows.Forms.ThreadExceptionDialog.
    /// </summary>
    public class ThreadExceptionDialog : ExceptionDialog
    {
        public ThreadExceptionDialog()
        {
            Text = "Fatal Error";
            introLabel.Text = "A fatal error has occurred. The application will now close.";
            continueButton.Text = "OK";
            continueButton.Location = quitButton.Location;
            Controls.Remove(quitButton);
        }
    }
}
