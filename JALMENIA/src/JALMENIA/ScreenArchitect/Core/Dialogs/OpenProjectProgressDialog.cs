using System;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Dialogs
{
    /// <summary>
    /// Shown modally while a project opens; Complete closes it. Complete may come from another
    /// thread, also while the window is being created: it only posts the close to the dialog's own
    /// thread, or, before the dialog has a handle, leaves it to be closed as soon as it is shown.
    /// The close sets DialogResult, which ends the dialog also while the error dialog of a failed
    /// open disables it; Mono ignores Close on a disabled form.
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
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    if (Visible)
                    {
                        DialogResult = DialogResult.OK;
                    }
                }));
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (_complete)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
