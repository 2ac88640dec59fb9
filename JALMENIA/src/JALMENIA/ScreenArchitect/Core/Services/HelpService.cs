/*
 * Works out one help file path at construction and opens it through WinForms Help.ShowHelp, owned
 * by the main form, at the contents, index or search page.
 */
using System;
using System.IO;
using System.Windows.Forms;
using JALMENIA.EnterpriseArchitect.Core;


namespace JALMENIA.ScreenArchitect.Core.Services {

    public class HelpService : IHelpService {
        private readonly string _helpUrl;

        /// <summary>
        /// Joins the bootstrapper's current path with helpPath; the other constructor instead joins
        /// helpPath, as a directory, with helpFileName.
        /// </summary>
        public HelpService(IBootStrapper bootStrapper, string helpPath) {

            var currentPath = bootStrapper.CurrentPath;
            this._helpUrl = Path.Combine(currentPath, helpPath);
        }

        public HelpService(string helpFileName, string helpPath) {
            this._helpUrl = Path.Combine(helpPath, helpFileName);
        }
        #region IHelpService Members

        public void ShowHelpContents() {

            Help.ShowHelp(MainForm.Instance, this._helpUrl, HelpNavigator.TableOfContents);
        }

        public void ShowHelpIndex() {

            Help.ShowHelp(MainForm.Instance, this._helpUrl, HelpNavigator.Index);
        }

        public void ShowHelpSearch() {

            Help.ShowHelp(MainForm.Instance, this._helpUrl, HelpNavigator.Find, "");
        }

        #endregion
    }
}
