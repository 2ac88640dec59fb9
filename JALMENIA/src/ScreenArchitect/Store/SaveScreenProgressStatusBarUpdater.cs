/*
 * Shows save progress for a screen in the status bar, prefixing each message with the screen's
 * name.
 */
using System;
using ScreenArchitect.EventPublisher;

namespace ScreenArchitect.Store
{
    public class SaveScreenProgressStatusBarUpdater : 
        IListener<SaveScreenProgressUpdate>
    {
        private readonly IStatusMessageController _statusController;

        public SaveScreenProgressStatusBarUpdater(IStatusMessageController statusController)
        {
            if (statusController == null)
            {
                throw new ArgumentNullException("statusController");
            }

            _statusController = statusController;
        }

        /// <summary>
        /// A completed update is shown and later reset to the ready state; any other update
        /// replaces the status and stays until the next message.
        /// </summary>
        public void Handle(SaveScreenProgressUpdate subject)
        {
            string message = FormatMessage(subject);
            if (subject.Completed)
            {
                _statusController.SetStatusAndResetToReadyAfterDelay(message);
            }
            else
            {
                _statusController.SetStatus(message);
            }
        }

        /// <summary>
        /// A screen named "Login" with message "saved" gives "Screen Login - saved". Screen must
        /// not be null.
        /// </summary>
        private static string FormatMessage(SaveScreenProgressUpdate subject)
        {
            return string.Format("Screen {0} - {1}", subject.Screen.Name, subject.Message);
        }
    }
}
