using System;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Event arguments that let a handler ask for the operation to be cancelled.
    /// </summary>
    public class CancelEventArgs : EventArgs
    {
        private bool _cancel;

        public CancelEventArgs() : this(false) {}

        public CancelEventArgs(bool cancel)
        {
            _cancel = cancel;
        }

        public virtual bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
    }

    /// <summary>
    /// Cancellable event arguments that carry the item concerned.
    /// </summary>
    public class CancelEventArgs<T> : CancelEventArgs
    {
        public CancelEventArgs(T item) : this(item, false) {}

        public CancelEventArgs(T item, bool cancel) : base(cancel)
        {
            Item = item;
        }

        public T Item { get; set; }
    }

    /// <summary>
    /// Raised where the operation goes ahead regardless: setting Cancel is ignored.
    /// </summary>
    public class CantCancelEventArgs : CancelEventArgs
    {
        public override bool Cancel
        {
            get { return false; }
            set { }
        }
    }
}
