using System;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Asks which project to open. ShowDialog returns Yes to open Source (a project file path or a
    /// repository connection string "name --- DBType=n;Connect=..."), No to create a new project,
    /// or Cancel.
    /// </summary>
    public partial class OpenProjectDialog : Form
    {
        public OpenProjectDialog()
        {
            InitializeComponent();
        }

        public string Source
        {
            get { return sourceTextBox.Text; }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Enterprise Architect Project|*.eap";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    sourceTextBox.Text = dialog.FileName;
                }
            }
        }
    }
}
