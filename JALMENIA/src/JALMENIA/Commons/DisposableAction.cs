using System;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Runs the given delegate when disposed; disposing again does nothing.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        private Proc _action;

        public DisposableAction(Proc action)
        {
            _action = action;
        }

        public void Dispose()
        {
            Proc action = _action;
            _action = null;
            if (action != null)
            {
                action();
            }
        }
    }
}
