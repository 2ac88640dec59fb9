namespace JALMENIA.ScreenArchitect.Core.Controls
{
    /// <summary>
    /// One most-recently-used item: the file (or repository connection) to open and the name shown
    /// for it in the menu.
    /// </summary>
    public class MruEntry
    {
        public MruEntry(string fileName, string entryName)
        {
            FileName = fileName;
            EntryName = entryName;
        }

        public string FileName { get; set; }

        public string EntryName { get; set; }
    }
}
