using System;
using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Suspends the layout of a control until disposed. Tree views, list boxes and combo boxes
    /// also stop repainting between BeginUpdate and EndUpdate.
    /// </summary>
    public class WithoutLayout : IDisposable
    {
        private readonly Control _control;

        public WithoutLayout(Control control)
        {
            _control = control;
            _control.SuspendLayout();

            if (_control is TreeView)
            {
                ((TreeView)_control).BeginUpdate();
            }
            else if (_control is ListBox)
            {
                ((ListBox)_control).BeginUpdate();
            }
            else if (_control is ComboBox)
            {
                ((ComboBox)_control).BeginUpdate();
            }
        }

        public void Dispose()
        {
            if (_control is TreeView)
            {
                ((TreeView)_control).EndUpdate();
            }
            else if (_control is ListBox)
            {
                ((ListBox)_control).EndUpdate();
            }
            else if (_control is ComboBox)
            {
                ((ComboBox)_control).EndUpdate();
            }

            _control.ResumeLayout();
        }
    }
}
