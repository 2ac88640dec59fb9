using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Asks for the name of a new node of the project tree; kind ("package", "screen") names it in
    /// the title and the prompt.
    /// </summary>
    public partial class NewNodeNameDialog : Form
    {
        public NewNodeNameDialog(string kind)
        {
            InitializeComponent();
            Text = "New " + kind;
            promptLabel.Text = string.Format("Name of the new {0}:", kind);
        }

        public string NewNodeName
        {
            get { return nameTextBox.Text; }
        }
    }
}
