/*
 * Exposes read-only settings: output and documentation paths, logging and screenshot-on-error
 * switches, log level, and the information flow generation mode.
 */
using ScreenArchitect.Dialogs.Options;

namespace ScreenArchitect.Config
{
    public interface IScreenArchitectSettings
    {
        string DefaultOutputFolder { get; }
        string LastHtmlDocumentationPath { get; }
        bool IsLoggingEnabled { get; }
        bool TakeScreenShotOnError { get; }
        string LogLevel { get; }
        InformationFlowGenerationMode InformationFlowGenerationMode { get; }
    }
}
