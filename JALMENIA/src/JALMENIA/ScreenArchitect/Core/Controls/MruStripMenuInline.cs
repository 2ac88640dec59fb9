/*
 * Shows the recently used entries as numbered items in the owner's drop-down, right after the
 * hidden placeholder. Each ShowEntries call removes and disposes the items made last time, then
 * rebuilds them from Entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.Core.Controls
{
    /// <summary>
    /// Shows the most recently used files as numbered items of the owner menu, in the place of the
    /// placeholder item, which is hidden.
    /// </summary>
    public class MruStripMenuInline : MruStripMenu
    {
        private readonly List<ToolStripMenuItem> _items = new List<ToolStripMenuItem>();
        private readonly ToolStripMenuItem _owner;
        private readonly ToolStripMenuItem _placeholder;

        public MruStripMenuInline(ToolStripMenuItem owner, ToolStripMenuItem placeholder, ClickedHandler clickedHandler,
                                  int maxEntries)
            : base(clickedHandler, maxEntries)
        {
            _owner = owner;
            _placeholder = placeholder;
            _placeholder.Visible = false;
        }

        protected override void ShowEntries()
        {
            foreach (ToolStripMenuItem item in _items)
            {
                _owner.DropDownItems.Remove(item);
                item.Dispose();
            }
            _items.Clear();

            // The items follow the placeholder in order: with the placeholder at index 2, three
            // entries land at 3, 4 and 5.
            int index = _owner.DropDownItems.IndexOf(_placeholder);
            for (int number = 0; number < Entries.Count; number++)
            {
                // A copy for each pass, because every lambda would otherwise share the loop
                // variable and see Entries.Count when clicked.
                int clicked = number;
                // The "&" makes the shown number the access key; entry 0 is shown as "1".
                var item = new ToolStripMenuItem(string.Format("&{0} {1}", number + 1, Entries[number].EntryName));
                item.Click += (sender, e) => OnClicked(clicked);
                _owner.DropDownItems.Insert(index + 1 + number, item);
                _items.Add(item);
            }
        }
    }
}
