using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Tells the user that the trial version is running and how much of the trial is left.
    /// Informational only.
    /// </summary>
    public partial class TrialDialog : Form
    {
        public TrialDialog(int remainingDays, int remainingRuns)
        {
            InitializeComponent();
            remainingLabel.Text = string.Format("{0} days / {1} runs remaining.", remainingDays, remainingRuns);
        }
    }
}
