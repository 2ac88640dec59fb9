using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
    /// <summary>
    /// Holds a value that a loader supplies on first read. Reading and writing are locked, so the
    /// loader runs at most once.
    /// </summary>
    [Serializable]
    public class LazyLoader<T>
    {
        private readonly object _lock = new object();
        private JALMENIA.Commons.Func<T> _loader;
        private T _value;

        public LazyLoader()
        {
        }

        public LazyLoader(T value)
        {
            _value = value;
        }

        public LazyLoader(JALMENIA.Commons.Func<T> loader)
        {
            _loader = loader;
        }

        public T Value
        {
            get
            {
                lock (_lock)
                {
                    if (_loader != null)
                    {
                        _value = _loader();
                        _loader = null;
                    }
                    return _value;
                }
            }
            set
            {
                lock (_lock)
                {
                    _value = value;
                    _loader = null;
                }
            }
        }
    }
}
