/*
 * Read-only logging switches: whether logging is enabled, its level, and screenshot capture.
 */
namespace ScreenArchitect.Logging
{
    public interface ILoggingConfig
    {
        bool IsEnabled { get; }
        string Level { get; }
        bool TakeScreenShots { get;}
    }
}
