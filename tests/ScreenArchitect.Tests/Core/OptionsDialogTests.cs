/*
 * Checks that the options dialog loads the user settings into its General and Navigation pages,
 * and that pressing OK writes the edited values back so they survive a Reload. The settings object
 * is fetched by reflection and is shared with the rest of the process. For that reason the test
 * first records the four values it touches, and the finally block puts them back and saves them
 * whatever the asserts do.
 */
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using ScreenArchitect.Config;
using ScreenArchitect.Dialogs.Options;
using Xunit;

namespace ScreenArchitect.Tests.Core
{
    public class OptionsDialogTests
    {
        /// <summary>
        /// The program's user settings (Settings.Default, internal to the 004 assembly).
        /// </summary>
        internal static ApplicationSettingsBase UserSettings =>
            (ApplicationSettingsBase)typeof(ScreenArchitectSettingsConfigAdaptor).Assembly
                .GetType("ScreenArchitect.Properties.Settings").GetProperty("Default").GetValue(null);

        /// <summary>
        /// These are the settings the test changes. Their order matches the saved array, which the
        /// finally block restores index by index.
        /// </summary>
        private static readonly string[] Names = { "LogLevel", "IsLoggingEnabled", "TakeScreenShotOnError", "InformationFlowGenerationMode" };

        [Fact]
        public void Options_dialog_shows_the_settings_and_saves_the_edited_pages_on_OK()
        {
            var settings = UserSettings;
            // The snapshot is taken before anything is changed, so the restore puts back the
            // values that were there before the test and not the test's own.
            var saved = Names.Select(n => settings[n]).ToArray();
            // Known starting values let the dialog's fields be checked against them, and make the
            // later edits real changes.
            settings["LogLevel"] = "WARN";
            settings["InformationFlowGenerationMode"] = InformationFlowGenerationMode.GenerateWithFlowFromScreen.ToString();
            try
            {
                UiThread.Run(() =>
                {
                    using (var dialog = new ConfigurationDialog())
                    {
                        dialog.Show();
                        // Single() fails unless the dialog holds exactly one tab control. Each
                        // page's first child control is cast to its details view.
                        var pages = dialog.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().ToList();
                        Assert.Equal(new[] { "General", "Navigation" }, pages.Select(p => p.Text));
                        var general = (GeneralConfigDetailsView)pages[0].Controls[0];
                        var navigation = (INavigationConfigDetailsView)pages[1].Controls[0];
                        Assert.Equal("WARN", general.LogLevel);
                        Assert.Equal(InformationFlowGenerationMode.GenerateWithFlowFromScreen, navigation.InformationFlowGenerationMode);

                        general.LogLevel = "DEBUG";
                        general.IsLoggingEnabled = false;
                        general.TakeScreenShotOnError = false;
                        navigation.InformationFlowGenerationMode = InformationFlowGenerationMode.GenerateWithFlowFromControl;
                        // Clicking the accept button is the OK path. The dialog is disposed right
                        // after, so the values must be written during this click for the checks
                        // below to pass.
                        dialog.AcceptButton.PerformClick();
                    }
                });

                // Reload reads the saved file, so this also checks that OK saved.
                settings.Reload();
                // A new adaptor is built after the reload, so the values it returns come from what
                // was read back.
                var adaptor = new ScreenArchitectSettingsConfigAdaptor();
                Assert.Equal("DEBUG", adaptor.LogLevel);
                Assert.False(adaptor.IsLoggingEnabled);
                Assert.False(adaptor.TakeScreenShotOnError);
                Assert.Equal(InformationFlowGenerationMode.GenerateWithFlowFromControl, adaptor.InformationFlowGenerationMode);
            }
            finally
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    settings[Names[i]] = saved[i];
                }
                // Saving is needed here because Reload above read the test's values from the saved
                // file. Without this call the edited values would stay on disk.
                settings.Save();
            }
        }
    }
}
