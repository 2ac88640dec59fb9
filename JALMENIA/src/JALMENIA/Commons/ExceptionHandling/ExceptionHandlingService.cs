/*
 * Handles unhandled exceptions for a Windows Forms application. Start attaches handlers to
 * Application.ThreadException and AppDomain.UnhandledException, and Stop detaches the same
 * handlers. Each path goes through CaptureException, which marks the exception in its Data, logs
 * it under a new Guid and, when enabled, saves a PNG of each screen into the log folder. UI-thread
 * exceptions then show a ThreadExceptionDialog in interactive sessions and exit the application.
 * Domain exceptions show an ExceptionDialog on MainForm's thread, and the application exits only
 * if the user picks Abort.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Castle.Core;
using Castle.Core.Logging;
using JALMENIA.ScreenArchitect.Core;

namespace JALMENIA.Commons.ExceptionHandling
{
    public class ExceptionHandlingService : IStartable
    {
        /// <summary>
        /// Only the presence of this key in Exception.Data matters; SetHandled stores true under it
        /// and WasHandled tests Contains.
        /// </summary>
        private const string HandledKey = "HandledByExceptionHandlingService";
        private readonly ILogger _logger;
        private readonly string _logPath;
        private readonly IWin32Window _mainWindow;
        private readonly bool _takeScreenshots;

        public ExceptionHandlingService(ILogger logger, string logPath, bool takeScreenshots, IWin32Window mainWindow)
        {
            // A relative path is placed under the user's My Pictures folder, so "Logs" becomes My
            // Pictures\Logs; a rooted path is only normalized.
            if (!Path.IsPathRooted(logPath))
            {
                _logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), logPath);
            }
            else
            {
                _logPath = Path.GetFullPath(logPath);
            }

            _logger = logger;
            _takeScreenshots = takeScreenshots;
            _mainWindow = mainWindow;
        }

        public void Start()
        {
            // The handlers are added and removed as the same method groups, so Stop detaches
            // exactly what Start attached.
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            _logger.Debug("Exception handlers have been attached");
        }

        public void Stop()
        {
            Application.ThreadException -= Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomain_UnhandledException;
            _logger.Debug("Exception handlers have been removed");
        }

        /// <summary>
        /// Returns true once CaptureException has run for this exception object, because SetHandled
        /// puts the marker key into its Data dictionary.
        /// </summary>
        public static bool WasHandled(Exception ex)
        {
            return ex.Data.Contains(HandledKey);
        }

        private void SetHandled(Exception ex)
        {
            ex.Data[HandledKey] = true;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed object; anything that is not an Exception is ignored and
            // neither logged nor shown.
            var ex = e.ExceptionObject as Exception;

            if (ex != null)
            {
                CaptureExceptionAndShowDialog(ex);
            }
        }

        public void CaptureExceptionAndShowDialog(Exception ex)
        {
            // Passing false logs this as a domain exception rather than a UI-thread exception.
            Guid guid = CaptureException(ex, false);

            var dialog = new ExceptionDialog();
            dialog.SetDetails(ex, guid);

            // This event can be raised on a thread other than MainForm's. Invoke runs the dialog
            // on the form's thread and blocks the caller until it closes.
            if (MainForm.Instance.InvokeRequired)
            {
                MainForm.Instance.Invoke(new Action<ExceptionDialog>(ShowDialogAndCheckForAbort), new object[] {dialog});
            }
            else
            {
                ShowDialogAndCheckForAbort(dialog);
            }
        }

        private void ShowDialogAndCheckForAbort(ExceptionDialog dialog)
        {
            // A disposed form cannot own a dialog, so in that case the dialog is shown without an
            // owner.
            var abort = MainForm.Instance.IsDisposed      
                ? dialog.ShowDialog() == DialogResult.Abort 
                : dialog.ShowDialog(MainForm.Instance) == DialogResult.Abort;
            
            if (abort)
                HandleAbort();
        }
     
        private void HandleAbort()
        {
            _logger.Fatal("User selected to abort application, shutting down");
            Application.Exit();
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Logged with threadException true, and the screenshots are taken before any dialog
            // appears.
            Guid exceptionId = CaptureException(e.Exception, true);

            if (EnvironmentDetails.IsUserInteractive)
            {
                // The finally runs Application.Exit even if showing the dialog throws.
                // Non-interactive sessions only log and do not exit here.
                try
                {
                    ShowThreadExceptionDialog(e, exceptionId);
                }
                finally
                {
                    Application.Exit();
                }
            }
        }

        private void ShowThreadExceptionDialog(ThreadExceptionEventArgs e, Guid exceptionId)
        {
            try
            {
                var dlg = new ThreadExceptionDialog();
                dlg.SetDetails(e.Exception, exceptionId);
                dlg.ShowDialog(_mainWindow);
            }
            catch
            {
                // Used if the ThreadExceptionDialog cannot be created or shown. The same text
                // serves as both message and caption.
                MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        public Guid CaptureException(Exception ex, bool threadException)
        {
            SetHandled(ex);
            // A new Guid is made for each capture. It ties the log entry to the screenshot file
            // names and to the id shown in the dialogs.
            var exceptionId = Guid.NewGuid();
            _logger.Error(string.Format("Exception occured, exceptionId: {0}, thread exception: {1}", exceptionId, threadException), ex);

            if (_takeScreenshots)
            {
                TakeScreenShot(exceptionId);
            }

            return exceptionId;
        }

        /// <summary>
        /// Any failure while capturing is swallowed, so screenshots can never make exception
        /// handling itself throw. Nothing is captured in non-interactive sessions.
        /// </summary>
        public void TakeScreenShot(Guid exceptionId)
        {
            try
            {
                if (EnvironmentDetails.IsUserInteractive)
                {
                    TakeScreenShots(exceptionId);
                }
            }
            catch (Exception)
            {
                // unable to take screenshot
            }
        }

        private void TakeScreenShots(Guid exceptionId)
        {
            Screen[] allScreens = Screen.AllScreens;

            for (int i = 0; i < allScreens.Length; i++)
            {
                // Checked inside the loop, so the folder is created before the first file is
                // saved.
                if (!Directory.Exists(_logPath))
                {
                    Directory.CreateDirectory(_logPath);
                }

                // Screen numbers start at 1, so the second screen is saved as
                // ScreenShot_<guid>_2.png.
                string fileName = Path.Combine(_logPath, string.Format("ScreenShot_{0}_{1}.png", exceptionId, i + 1));
                ScreenShot(allScreens[i], fileName);
            }
        }

        private static void ScreenShot(Screen screen, string fileName)
        {
            // Only the screen's working area is captured. It is copied from the area's own origin,
            // which can be negative on multi-monitor setups, to the bitmap's top-left corner.
            Size bounds = new Size(screen.WorkingArea.Width, screen.WorkingArea.Height);
            Bitmap image = new Bitmap(bounds.Width, bounds.Height, PixelFormat.Format24bppRgb);

            Graphics g = Graphics.FromImage(image);
            g.CopyFromScreen(screen.WorkingArea.X, screen.WorkingArea.Y, 0, 0, bounds);

            image.Save(fileName, ImageFormat.Png);
        }
    }
}
