using System;
using System.Windows.Forms;

namespace JALMENIA.Commons.Controls
{
    /// <summary>
    /// Shows the wait cursor until disposed, then puts back the cursor that was current before.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private readonly Cursor _previous;

        public WaitCursor()
        {
            _previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = _previous;
        }
    }
}
