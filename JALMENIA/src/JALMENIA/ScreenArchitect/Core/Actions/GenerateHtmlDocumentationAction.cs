/*
 * Generates an HTML report for a package into a folder the user chooses, and remembers that folder
 * in the application settings for the next run. The abstract class holds the dialog and report
 * logic and takes its action name from the subclass, which supplies only that name. The package
 * GUID comes from the base class's GetPackageGuid, using the invoke arguments.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using JALMENIA.Commons;
using JALMENIA.Commons.Controls;
using JALMENIA.EnterpriseArchitect.Core;
using ScreenArchitect.Properties;
namespace JALMENIA.ScreenArchitect.Core.Actions
{
    public abstract class AbstractGenerateHtmlDocumentationAction : AbstractProjectOpenAction
    {
        protected AbstractGenerateHtmlDocumentationAction(string name, IEnterpriseArchitectLink link)
            : base(name, "&HTML Report...", ActionStatus.Disabled, Keys.F7, link)
        {
        }

        protected override void DoInvoke(Dictionary<string, object> args)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.ShowNewFolderButton = true;
            string lastDocumentationPath = Settings.Default.LastHtmlDocumentationPath;
            // The saved path only preselects the folder when FileUtil accepts it; a setting it
            // rejects leaves the dialog's default selection.
            if (FileUtil.IsValidPath(lastDocumentationPath))
            {
                dlg.SelectedPath = lastDocumentationPath;
            }

            if (DlgBox.ShowDialog(dlg, MainForm.Instance) == DialogResult.OK)
            {
                // Stored and saved before the report runs, so the folder is remembered even if
                // generation fails.
                StoreLastDocumentationPath(dlg.SelectedPath);
                using (new WaitCursor())
                {
                    EA.Project project = _link.Repository.GetProjectInterface();
                    // Report files are written with the .htm extension into the selected folder;
                    // the completion message is shown while the wait cursor is still active.
                    project.RunHTMLReport(GetPackageGuid(args), dlg.SelectedPath, "", "", ".htm");
                    MessageBox.Show("HTML Generation complete");
                }
            }
        }

        private static void StoreLastDocumentationPath(string path)
        {
            Settings.Default.LastHtmlDocumentationPath = path;
            Settings.Default.Save();
        }
    }

    public class GenerateHtmlDocumentationAction : AbstractGenerateHtmlDocumentationAction
    {
        public const string ActionName = "Generate.HtmlDocumentation";

        public GenerateHtmlDocumentationAction(IEnterpriseArchitectLink link)
            : base(ActionName, link)
        {
        }
    }
}
