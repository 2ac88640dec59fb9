/*
 * Exposes the application's default Properties.Settings through the settings interface as
 * read-only properties. Each property reads the underlying setting on every access.
 */
using ScreenArchitect.Dialogs.Options;

namespace ScreenArchitect.Config
{
    public class ScreenArchitectSettingsConfigAdaptor : IScreenArchitectSettings
    {
        static Properties.Settings Settings { get { return Properties.Settings.Default; } }

        public string DefaultOutputFolder { get { return Settings.DefaultOutputFolder; } }
        public string LastHtmlDocumentationPath { get { return Settings.LastHtmlDocumentationPath; } }
        public bool IsLoggingEnabled { get { return Settings.IsLoggingEnabled; } }
        public bool TakeScreenShotOnError { get { return Settings.TakeScreenShotOnError; } }
        public string LogLevel { get { return Settings.LogLevel; } }

        public InformationFlowGenerationMode InformationFlowGenerationMode 
        { 
            get
            {
                // The stored mode is a string parsed case-sensitively. Any value Enum.Parse
                // rejects, including null or empty, falls back to DontGenerate.
                try
                {
                    return (InformationFlowGenerationMode)System.Enum.Parse(typeof(InformationFlowGenerationMode), Properties.Settings.Default.InformationFlowGenerationMode);
                }
                catch
                {
                    return InformationFlowGenerationMode.DontGenerate;
                }
            }
        }
    }
}
