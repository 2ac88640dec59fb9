using System;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Shown modally while a project opens; Complete closes it. Complete may come before the
    /// dialog is shown (from another thread, while it has no handle yet): it is then closed as
    /// soon as it is shown.
    /// </summary>
    public partial class OpenProjectProgressDialog : Form
    {
        private volatile bool _complete;

        public OpenProjectProgressDialog()
        {
            InitializeComponent();
        }

        public void Complete()
        {
            _complete = true;
            if (Visible)
            {
                Close();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_complete)
            {
                Close();
            }
        }
    }
}
