using System.Collections;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    /// <summary>
    /// Provides static access to a thread-exclusive ILocalData interface.  Acts much like HttpContext.Current, but for
    /// thread vs http-request scope.
    /// </summary>
    public static class Local
    {
        /// <summary>
        /// Gets an instance of ILocalData that is exclusive to the local thread
        /// </summary>
        public static ILocalData Data
        {
            get {return _data; }
        }

        /// <summary>
        /// There is a single LocalData instance. Per-thread separation comes from the ThreadStatic
        /// field inside it.
        /// </summary>
        private static readonly ILocalData _data = new LocalData();
        
        // ReSharper disable ClassNeverInstantiated.Local
        private class LocalData : ILocalData
        {
            // ReSharper restore ClassNeverInstantiated.Local
            /// <summary>
            /// We need to store the Hashtable in its own private field to prevent infinite recursion
            /// </summary>
            [System.ThreadStatic]
            private static Hashtable _localData;
            private static readonly object LocalDataHashtableKey = new object();
            private static Hashtable LocalHashtable
            {
                get
                {
                    // A ThreadStatic field starts null on every new thread. Each thread therefore
                    // creates its own Hashtable on first access.
                    if (_localData == null)
                    {
                        //initialize our Hashtable
                        _localData = new Hashtable();
                    }
                    return _localData;
                }
            }

            public object this[object key]
            {
                get
                {
                    // A missing key gives null.
                    return LocalHashtable[key];
                }
                set
                {
                    LocalHashtable[key] = value;
                }
            }
            public int Count
            {
                get { return LocalHashtable.Count; }
            }
            public void Clear()
            {
                // Clears only the calling thread's entries.
                LocalHashtable.Clear();
            }
        }
    }
}
