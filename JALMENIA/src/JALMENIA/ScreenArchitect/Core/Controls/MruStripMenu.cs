using System.Collections.Generic;

namespace JALMENIA.ScreenArchitect.Core.Controls
{
    /// <summary>
    /// The most recently used files, newest first and at most maxEntries of them, shown as menu
    /// items by a subclass. Clicking an item calls the clicked handler with the item's number
    /// (0 for the newest) and its file name.
    /// </summary>
    public abstract class MruStripMenu
    {
        public delegate void ClickedHandler(int number, string filename);

        private readonly ClickedHandler _clickedHandler;
        private readonly List<MruEntry> _entries = new List<MruEntry>();
        private readonly int _maxEntries;

        protected MruStripMenu(ClickedHandler clickedHandler, int maxEntries)
        {
            _clickedHandler = clickedHandler;
            _maxEntries = maxEntries;
        }

        protected IList<MruEntry> Entries
        {
            get { return _entries; }
        }

        /// <summary>
        /// The file name is also the name shown.
        /// </summary>
        public void AddFile(string filename)
        {
            AddFile(filename, filename);
        }

        /// <summary>
        /// A file already in the list moves to the top; the oldest entries beyond maxEntries drop
        /// out.
        /// </summary>
        public void AddFile(string filename, string entryname)
        {
            _entries.RemoveAll(entry => entry.FileName == filename);
            _entries.Insert(0, new MruEntry(filename, entryname));
            if (_entries.Count > _maxEntries)
            {
                _entries.RemoveRange(_maxEntries, _entries.Count - _maxEntries);
            }
            ShowEntries();
        }

        public void RemoveFile(int number)
        {
            _entries.RemoveAt(number);
            ShowEntries();
        }

        public void RemoveFile(string filename)
        {
            _entries.RemoveAll(entry => entry.FileName == filename);
            ShowEntries();
        }

        public void RemoveAll()
        {
            _entries.Clear();
            ShowEntries();
        }

        /// <summary>
        /// The entry keeps the name it is shown under.
        /// </summary>
        public void RenameFile(string oldFilename, string newFilename)
        {
            RenameFile(oldFilename, newFilename, null);
        }

        public void RenameFile(string oldFilename, string newFilename, string newEntryname)
        {
            foreach (MruEntry entry in _entries.FindAll(e => e.FileName == oldFilename))
            {
                entry.FileName = newFilename;
                entry.EntryName = newEntryname ?? entry.EntryName;
            }
            ShowEntries();
        }

        /// <summary>
        /// Replaces the entries with the store's ids 0 to maxEntries - 1.
        /// </summary>
        public void LoadFromStore(IMruStore store)
        {
            _entries.Clear();
            for (int id = 0; id < _maxEntries; id++)
            {
                MruEntry entry = store.GetEntry(id);
                if (entry != null)
                {
                    _entries.Add(entry);
                }
            }
            ShowEntries();
        }

        /// <summary>
        /// Writes the entries under ids 0, 1, ... and deletes the store's ids beyond them.
        /// </summary>
        public void SaveToStore(IMruStore store)
        {
            store.SetMaxEntries(_maxEntries);
            for (int id = 0; id < _maxEntries; id++)
            {
                if (id < _entries.Count)
                {
                    store.SetEntry(id, _entries[id].FileName, _entries[id].EntryName);
                }
                else
                {
                    store.DeleteEntry(id);
                }
            }
        }

        protected void OnClicked(int number)
        {
            _clickedHandler(number, _entries[number].FileName);
        }

        /// <summary>
        /// Brings the menu items in line with Entries.
        /// </summary>
        protected abstract void ShowEntries();
    }
}
