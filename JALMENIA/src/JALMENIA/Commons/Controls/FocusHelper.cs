using System;
using System.Threading;
using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Keeps a form in front of a host application that takes the focus back once its own
    /// handling of a click has ended.
    /// </summary>
    public static class FocusHelper
    {
        /// <summary>
        /// Returns at once. After about ms milliseconds the form is activated and brought to the
        /// front on its own thread; a form without a handle by then is left alone.
        /// </summary>
        public static void EnqueRetainFocusCallback(Form form, int ms)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                Thread.Sleep(ms);
                if (!form.IsHandleCreated || form.IsDisposed)
                {
                    return;
                }

                try
                {
                    form.BeginInvoke(new Proc(() =>
                    {
                        form.Activate();
                        form.BringToFront();
                    }));
                }
                catch (InvalidOperationException)
                {
                    // The handle went away after the check; there is nothing left to activate.
                }
            });
        }
    }
}
