/*
 * Tests the logging and exception-handling setup. Install builds a Castle kernel, applies the
 * configurator with a test config and resolves the logger factory. With logging enabled, a line
 * travels through log4net into the rolling log file, which is then read back with shared access;
 * with logging disabled, the null factory comes back. The other tests check that a captured
 * exception leaves a screenshot named by its id, and that saving log files produces a zip holding
 * the logs folder and the system info, with a timer answering the modal save dialog and the
 * message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Castle.Core.Logging;
using Castle.MicroKernel;
using Ionic.Zip;
using JALMENIA.Commons.ExceptionHandling;
using ScreenArchitect.Actions;
using ScreenArchitect.Logging;
using Xunit;

namespace ScreenArchitect.Tests.Logging
{
    /// <summary>
    /// Settable values, so each test chooses whether logging is on and at which level.
    /// </summary>
    public class TestLoggingConfig : ILoggingConfig
    {
        public bool IsEnabled { get; set; }
        public string Level { get; set; }
        public bool TakeScreenShots { get; set; }
    }

    public class LoggingTests
    {
        /// <summary>
        /// A new kernel on every call, so one test's logging setup is not resolved by another.
        /// </summary>
        private static ILoggerFactory Install(bool enabled)
        {
            var kernel = new DefaultKernel();
            new LoggingAndExceptionHandlingConfigurator(new TestLoggingConfig { IsEnabled = enabled, Level = "DEBUG" }).Install(kernel);
            return kernel.Resolve<ILoggerFactory>();
        }

        private static string ReadLogFile()
        {
            // log4net keeps the file open while it is configured.
            using (var stream = new FileStream(LogDirectories.LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        [Fact]
        public void With_logging_enabled_a_logged_line_reaches_the_rolling_log_file()
        {
            string text = "logged " + Guid.NewGuid();

            // DEBUG level lets this debug line through; the formatted text becomes "logged <guid>
            // at debug".
            Install(true).Create("Test").DebugFormat("{0} at {1}", text, "debug");
            string log = ReadLogFile();
            // Closes the file, so the other tests' libraries do not log into it.
            log4net.LogManager.ResetConfiguration();

            Assert.Contains(text + " at debug", log);
        }

        [Fact]
        public void With_logging_disabled_the_null_logger_is_used()
        {
            Assert.IsType<NullLogFactory>(Install(false));
        }

        [Fact]
        public void A_captured_exception_is_marked_handled_and_a_screenshot_is_saved_under_its_id()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sa-shots-" + Guid.NewGuid().ToString("N"));
            var error = new InvalidOperationException("failed");

            // CaptureException returns the id that names the screenshot file; the first shot ends
            // in _1.
            Guid id = new ExceptionHandlingService(NullLogger.Instance, folder, true, null).CaptureException(error, false);

            Assert.True(ExceptionHandlingService.WasHandled(error));
            Assert.True(File.Exists(Path.Combine(folder, "ScreenShot_" + id + "_1.png")));
            // Deletes the temp folder and its screenshot.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Saving_log_files_zips_the_logs_folder_and_the_system_info()
        {
            string zipPath = Path.Combine(Path.GetTempPath(), "sa-logs-" + Guid.NewGuid().ToString("N") + ".zip");
            // A known file in the logs directory, so the zip can be checked for it under logs/.
            string logPath = Path.Combine(LogDirectories.LogFilesDirectory, "zip-test.txt");
            Directory.CreateDirectory(LogDirectories.LogFilesDirectory);
            File.WriteAllText(logPath, "x");
            var closed = new List<string>();

            // The modal save dialog and the message box run their own loops, which tick this timer.
            var timer = new Timer { Interval = 200 };
            // On each tick, a form with a Save button gets the zip path typed into its editable
            // combo box, the one that is not a drop-down list, and Save is clicked. Any other
            // modal form has its control texts recorded and is then closed.
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    var controls = form.Controls.Cast<Control>().ToList();
                    var save = controls.FirstOrDefault(c => c is Button && c.Text == "Save");
                    if (save != null)
                    {
                        controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = zipPath;
                        ((Button)save).PerformClick();
                    }
                    else
                    {
                        closed.Add(string.Join("|", controls.Select(c => c.Text)));
                        form.Close();
                    }
                }
            };
            try
            {
                // Shown on the tests' UI thread, which runs the message loop.
                ScreenArchitect.Tests.Core.UiThread.Run(() =>
                {
                    timer.Start();
                    new SaveLogFilesToZipFileAction().Invoke(null);
                    // Disposed on the UI thread after Invoke returns, since the timer was started
                    // there.
                    timer.Dispose();
                });
            }
            finally
            {
                // The test log file is removed even if the action throws.
                File.Delete(logPath);
            }

            // Mono draws the message box text, so only its OK button can be seen.
            Assert.Equal(new[] { "OK" }, closed);
            using (var zip = ZipFile.Read(zipPath))
            {
                // Log files sit under a logs/ prefix, while SystemInfo.txt is at the root of the
                // zip.
                Assert.Contains("logs/zip-test.txt", zip.EntryFileNames);
                Assert.Contains("SystemInfo.txt", zip.EntryFileNames);
            }
            File.Delete(zipPath);
        }
    }
}
