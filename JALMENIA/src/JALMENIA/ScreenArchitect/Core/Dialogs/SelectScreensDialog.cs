using System.Collections.Generic;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeModel.Nodes;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Lets the user tick screens from a list; the preselected ones start ticked.
    /// </summary>
    public partial class SelectScreensDialog : Form
    {
        public SelectScreensDialog()
        {
            InitializeComponent();
        }

        public List<ScreenNode> SelectedScreens
        {
            get
            {
                var selected = new List<ScreenNode>();
                foreach (ScreenNode node in screensListBox.CheckedItems)
                {
                    selected.Add(node);
                }
                return selected;
            }
        }

        /// <summary>
        /// preselected may be null; its screens are matched to the list by ArtifactId.
        /// </summary>
        public void SetScreens(List<ScreenNode> screens, List<ScreenNode> preselected)
        {
            screensListBox.Items.Clear();
            foreach (var screen in screens)
            {
                var node = screen;
                screensListBox.Items.Add(node, preselected != null && preselected.Exists(x => x.ArtifactId == node.ArtifactId));
            }
        }
    }
}
