using System;
using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Modal window showing the progress of work running on another thread. The work is usually
    /// queued before ShowDialog, so progress may be reported before the window has a handle: it
    /// is kept and shown once the window appears, and an End that came early closes the window
    /// as soon as it is shown. ShowDialog returns only after End.
    /// </summary>
    public partial class ProgressWindow : Form, IProgressCallback
    {
        private readonly object _lock = new object();
        private int _minimum;
        private int _maximum = 100;
        private int _value;
        private string _text = string.Empty;
        private bool _ended;
        private bool _closing;

        public ProgressWindow()
        {
            InitializeComponent();
        }

        public void Begin(int minimum, int maximum)
        {
            lock (_lock)
            {
                _minimum = minimum;
                _maximum = maximum;
                _value = minimum;
            }

            RequestUpdate();
        }

        public void SetText(string text)
        {
            lock (_lock)
            {
                _text = text;
            }

            RequestUpdate();
        }

        public void Increment(int value)
        {
            lock (_lock)
            {
                _value += value;
            }

            RequestUpdate();
        }

        public void End()
        {
            lock (_lock)
            {
                _ended = true;
            }

            RequestUpdate();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            UpdateFromState();
        }

        /// <summary>
        /// Only End closes the window; the user cannot close it while the work is running.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            lock (_lock)
            {
                if (!_ended && e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                }
            }

            base.OnFormClosing(e);
        }

        /// <summary>
        /// Without a handle the state is only kept; OnShown picks it up. The state is stored
        /// before the handle is checked, so nothing is lost when the handle appears in between.
        /// </summary>
        private void RequestUpdate()
        {
            if (IsHandleCreated)
            {
                BeginInvoke(new Proc(UpdateFromState));
            }
        }

        /// <summary>
        /// Runs on the window's thread.
        /// </summary>
        private void UpdateFromState()
        {
            int minimum;
            int maximum;
            int value;
            string text;
            bool ended;
            lock (_lock)
            {
                minimum = _minimum;
                maximum = Math.Max(_minimum, _maximum);
                value = Math.Min(Math.Max(_value, minimum), maximum);
                text = _text;
                ended = _ended;
            }

            progressBar.Minimum = minimum;
            progressBar.Maximum = maximum;
            progressBar.Value = value;
            messageLabel.Text = text;

            if (ended && !_closing)
            {
                _closing = true;
                Close();
            }
        }
    }
}
