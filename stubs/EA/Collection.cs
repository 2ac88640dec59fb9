// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
using System;
using System.Collections;
using System.Collections.Generic;

namespace EA
{
    /// <summary>
    /// The rows of one owner (root packages, child packages, diagrams or diagram objects), read
    /// from the database on first use and again on Refresh. AddNew returns an unsaved object that
    /// its own Update inserts; it appears here after Refresh.
    /// </summary>
    public class Collection : IEnumerable
    {
        private readonly Func<List<object>> _load;
        private readonly Func<string, string, object> _addNew;
        private readonly Action<object> _delete;
        private List<object> _items;

        internal Collection(Func<List<object>> load, Func<string, string, object> addNew, Action<object> delete)
        {
            _load = load;
            _addNew = addNew;
            _delete = delete;
        }

        public short Count
        {
            get { return (short)Items.Count; }
        }

        private List<object> Items
        {
            get { return _items ?? (_items = _load()); }
        }

        public object GetAt(short index)
        {
            return Items[index];
        }

        public object AddNew(string name, string type)
        {
            return _addNew(name, type);
        }

        public void DeleteAt(short index, bool refresh)
        {
            _delete(Items[index]);
            Items.RemoveAt(index);
            if (refresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// The first package or diagram with that name, or null when there is none.
        /// </summary>
        public object GetByName(string name)
        {
            foreach (object item in Items)
            {
                string itemName = item is Package package ? package.Name : item is Diagram diagram ? diagram.Name : null;
                if (itemName == name)
                {
                    return item;
                }
            }
            return null;
        }

        public void Refresh()
        {
            _items = _load();
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
