/*
 * Ordered list of values that round-trips through a '|'-separated string: the string constructor
 * splits and converts each piece to T, and ToString joins the values back. Each value is wrapped
 * in an IndexedValue holding its position. Every structural change reorders the backing list by
 * those positions and then renumbers them from 0, so an item's Index always equals its place in
 * _items. Move is built from adjacent swaps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace JALMENIA.Commons
{
    [Serializable]
    public class ItemList<T> : IEnumerable<T>
    {
        /// <summary>
        /// The same separator is used for parsing and for ToString, so a value whose text contains
        /// '|' comes back as several items.
        /// </summary>
        public const char Seperator = '|';
        private readonly List<IndexedValue> _items = new List<IndexedValue>();

        public ItemList()
        {
        }

        public ItemList(string itemList)
        {
            ParseItemList(itemList);
        }

        public int Count
        {
            get { return _items.Count; }
        }

        public T this[int index]
        {
            // The setter replaces the value in place; the item's position does not change.
            get { return _items[index].Value; }
            set { _items[index].Value = value; }
        }

        #region IEnumerable<T> Members

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            foreach (IndexedValue item in _items)
            {
                yield return item.Value;
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (IndexedValue item in _items)
            {
                yield return item.Value;
            }
        }

        #endregion

        public void Clear()
        {
            _items.Clear();
        }

        public void Add(T value)
        {
            // A new item gets index Count, so after Sort it sits at the end.
            _items.Add(new IndexedValue(value, _items.Count));
            Sort();
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
            // Sort renumbers the remaining items, so indexes 0,2,3 become 0,1,2.
            Sort();
        }

        public void Move(int oldIndex, int newIndex)
        {
            // Example: Move(3,1) swaps positions 3↔2 and then 2↔1, so the item moves to 1 and the
            // old items at 1 and 2 shift to 2 and 3. Equal indexes do nothing.
            if (oldIndex > newIndex)
            {
                for (int i = oldIndex; i > newIndex; i--)
                {
                    SwapIndexes(i, i - 1);
                }
            }
            else if (newIndex > oldIndex)
            {
                for (int i = oldIndex; i < newIndex; i++)
                {
                    SwapIndexes(i, i + 1);
                }
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();

            for (int i = 0; i < _items.Count; i++)
            {
                if (sb.Length > 0)
                    sb.Append(Seperator);

                sb.Append(this[i]);
            }

            return sb.ToString();
        }

        private void SwapIndexes(int index1, int index2)
        {
            // Only the Index fields are exchanged. Sort then moves the list entries so that their
            // order matches.
            _items[index1].SwapWith(_items[index2]);
            Sort();
        }

        private void ParseItemList(string itemList)
        {
            if (string.IsNullOrEmpty(itemList))
                return;

            // Empty pieces are dropped, so "1||2" gives two items. A piece that Convert.ChangeType
            // cannot convert to T throws, for example "a" as int.
            string[] arrItemList = itemList.Split(new[] { Seperator }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string id in arrItemList)
            {
                Add((T) Convert.ChangeType(id, typeof (T)));
            }
        }

        private void Sort()
        {
            // Indexes are distinct after every change, so the order is fully determined even
            // though List.Sort is not stable.
            _items.Sort((a, b) => a.Index.CompareTo(b.Index));

            for (int i = 0; i < _items.Count; i++)
            {
                _items[i].SetIndex(i);
            }
        }

        public T[] ToArray()
        {
            var results = new T[Count];

            for (int i = 0; i < results.Length; i++)
            {
                results[i] = this[i];
            }

            return results;
        }

        /// <summary>
        /// Marked Serializable so that the serializable outer list can serialize its entries.
        /// </summary>
        [Serializable]
        private class IndexedValue
        {
            private int _index;

            public IndexedValue(T value, int index)
            {
                Value = value;
                _index = index;
            }

            public T Value { get; set; }

            public int Index
            {
                get { return _index; }
            }

            /// <summary>
            /// Exchanges positions with the other entry while each keeps its own value.
            /// </summary>
            public void SwapWith(IndexedValue other)
            {
                int oldIndex = other.Index;
                other._index = _index;
                _index = oldIndex;
            }

            public void SetIndex(int index)
            {
                _index = index;
            }
        }
    }
}
