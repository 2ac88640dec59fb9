/*
 * Turns the package picker into a screen picker: the constructor redoes the tree setup with
 * screens included, relabels the dialog and listens for the tree to finish populating. When it
 * does, a screen already held in SelectedScreen is selected. Each later selection enables OK only
 * for a screen, and OK replaces SelectedScreen with the repository's copy of the selected screen.
 */
using System;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.Core.Controls;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;
using Screen = JALMENIA.ScreenArchitect.PrototypeModel.Screen;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// The package picker with the screens shown: OK is offered once a screen is selected and
    /// SelectedScreen then holds it; a screen set before the dialog opens is preselected.
    /// </summary>
    public class SelectScreenDialog : SelectPackageDialog
    {
        private readonly ScreenRepository _screenRepository;

        public SelectScreenDialog(PackageStore packageStore, ScreenRepository screenRepository, INodeRepository nodeRepository)
            : base(packageStore, screenRepository, nodeRepository)
        {
            _screenRepository = screenRepository;
            // Replaces the base constructor's screenless options, and must run before the base
            // OnLoad populates the tree.
            treeView.SetOptions(new ProjectTreeViewOptions { IncludeScreens = true });
            promptLabel.Text = "Select the screen:";
            Text = "Select Screen";
            treeView.PopulateComplete += treeView_PopulateComplete;
        }

        public Screen SelectedScreen { get; set; }

        private void treeView_PopulateComplete(object sender, EventArgs e)
        {
            if (SelectedScreen != null)
                treeView.Select(SelectedScreen);
        }

        protected override void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            okButton.Enabled = treeView.IsScreenSelected;
        }

        protected override void okButton_Click(object sender, EventArgs e)
        {
            // The screen is looked up by ArtifactId, so the result comes from the repository
            // rather than from the tree node.
            SelectedScreen = _screenRepository.Get(treeView.SelectedScreen.ArtifactId);
        }
    }
}
