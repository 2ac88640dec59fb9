/*
 * Declares the general options view. Log level and screenshot-on-error can be read and written,
 * the two location properties can only be set, and four events report clicks.
 */
using System;

namespace ScreenArchitect.Dialogs.Options
{
    public interface IGeneralConfigDetailsView
    {
        String LogLevel { get; set; }
        String LogFileLocation { set; }
        String ScreenShotsLocation { set; }
        bool TakeScreenShotOnError { get; set; }
        event EventHandler DownloadLogFilesClicked;
        event EventHandler LogFileLocationDoubleClicked;
        event EventHandler ScreenShotsLocationDoubleClicked;
        event EventHandler TakeTestScreenShotsClicked;
    }
}
