using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Asked when a screen element is double-clicked in the host: Yes opens it in the designer,
    /// No lets the host show its own dialog, Cancel does nothing.
    /// </summary>
    public partial class ScreenContextDialog : Form
    {
        public ScreenContextDialog()
        {
            InitializeComponent();
        }
    }
}
