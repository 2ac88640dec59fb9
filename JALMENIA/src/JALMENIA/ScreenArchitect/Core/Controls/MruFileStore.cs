using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace JALMENIA.ScreenArchitect.Core.Controls
{
    /// <summary>
    /// Keeps the most-recently-used entries in a text file: the first line holds the maximum
    /// number of entries, line id + 2 the entry with that id as "file name TAB entry name" (empty
    /// when there is none). The file is read once, when the store is made, and written on every
    /// change.
    /// </summary>
    public class MruFileStore : IMruStore
    {
        private const int DefaultMaxEntries = 4;

        private readonly Dictionary<int, MruEntry> _entries = new Dictionary<int, MruEntry>();
        private readonly string _path;
        private int _maxEntries = DefaultMaxEntries;

        public MruFileStore(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                string[] lines = File.ReadAllLines(path);
                _maxEntries = int.Parse(lines[0], CultureInfo.InvariantCulture);
                for (int id = 0; id + 1 < lines.Length; id++)
                {
                    string[] names = lines[id + 1].Split('\t');
                    if (names.Length == 2)
                    {
                        _entries[id] = new MruEntry(names[0], names[1]);
                    }
                }
            }
        }

        public void SetMaxEntries(int maxEntries)
        {
            _maxEntries = maxEntries;
            Write();
        }

        public void SetEntry(int id, string fileName, string entryName)
        {
            _entries[id] = new MruEntry(fileName, entryName);
            Write();
        }

        public void DeleteEntry(int id)
        {
            _entries.Remove(id);
            Write();
        }

        public MruEntry GetEntry(int id)
        {
            MruEntry entry;
            _entries.TryGetValue(id, out entry);
            return entry;
        }

        public int GetMaxEntries()
        {
            return _maxEntries;
        }

        private void Write()
        {
            var lines = new List<string> { _maxEntries.ToString(CultureInfo.InvariantCulture) };
            for (int id = 0; id < _maxEntries; id++)
            {
                MruEntry entry = GetEntry(id);
                lines.Add(entry == null ? "" : entry.FileName + "\t" + entry.EntryName);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, lines.ToArray());
        }
    }
}
