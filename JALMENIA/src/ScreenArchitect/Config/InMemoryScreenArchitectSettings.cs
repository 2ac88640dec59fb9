/*
 * Settings implementation with plain settable properties that hold their values in memory rather
 * than reading the application's stored settings.
 */
using ScreenArchitect.Dialogs.Options;

namespace ScreenArchitect.Config
{
    public class InMemoryScreenArchitectSettings : IScreenArchitectSettings
    {
        public string DefaultOutputFolder { get; set; }
        public string LastHtmlDocumentationPath { get; set; }
        public bool IsLoggingEnabled { get; set; }
        public bool TakeScreenShotOnError { get; set; }
        public string LogLevel { get; set; }
        public InformationFlowGenerationMode InformationFlowGenerationMode { get; set; }
    }
}
