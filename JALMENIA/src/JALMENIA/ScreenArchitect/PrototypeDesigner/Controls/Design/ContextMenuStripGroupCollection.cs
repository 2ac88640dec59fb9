using System.Collections.Generic;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	/// <summary>
	/// The groups of a GroupedContextMenuStrip by name; reading a name that is not there yet
	/// creates its group.
	/// </summary>
	public class ContextMenuStripGroupCollection
	{
		private readonly Dictionary<string, ContextMenuStripGroup> _groups = new Dictionary<string, ContextMenuStripGroup>();

		public ContextMenuStripGroup this[string key]
		{
			get
			{
				ContextMenuStripGroup group;
				if (!_groups.TryGetValue(key, out group))
				{
					group = new ContextMenuStripGroup();
					_groups.Add(key, group);
				}
				return group;
			}
		}

		public bool ContainsKey(string key)
		{
			return _groups.ContainsKey(key);
		}
	}

	public class ContextMenuStripGroup
	{
		private readonly List<ToolStripItem> _items = new List<ToolStripItem>();

		public List<ToolStripItem> Items
		{
			get { return _items; }
		}
	}
}
