/*
 * Supplies the logging configuration from the application's saved settings: whether logging is on,
 * the log level name, and whether to take screenshots on error.
 */
namespace ScreenArchitect.Logging
{
    public class SettingsLoggingConfig : ILoggingConfig
    {
        public bool TakeScreenShots
        {
            get { return Properties.Settings.Default.TakeScreenShotOnError; }
        }

        public string Level
        {
            get { return Properties.Settings.Default.LogLevel; }
        }

        public bool IsEnabled
        {
            get { return Properties.Settings.Default.IsLoggingEnabled; }
        }
    }
}
