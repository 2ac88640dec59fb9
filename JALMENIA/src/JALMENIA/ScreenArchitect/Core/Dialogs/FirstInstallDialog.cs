using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Welcome shown on the first start, while no licence key is stored. OK means the user wants to
    /// enter a licence key; Cancel means the user wants to use the trial.
    /// </summary>
    public partial class FirstInstallDialog : Form
    {
        public FirstInstallDialog()
        {
            InitializeComponent();
        }
    }
}
