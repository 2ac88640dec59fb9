using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Tells the user that the trial has expired. OK means the user wants to enter a licence key;
    /// Cancel means exit.
    /// </summary>
    public partial class TrialExpiredDialog : Form
    {
        public TrialExpiredDialog()
        {
            InitializeComponent();
        }
    }
}
