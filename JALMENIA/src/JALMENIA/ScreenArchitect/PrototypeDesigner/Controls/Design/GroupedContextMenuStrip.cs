using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls.Design
{
	public class GroupedContextMenuStrip : ContextMenuStrip
	{
		/// <summary>
		/// Names the groups in the order they are added to the menu; names with no matching group
		/// are skipped.
		/// </summary>
		private StringCollection groupOrdering;
		private ContextMenuStripGroupCollection groups;
		private bool populated;

		public StringCollection GroupOrdering
		{
			get
			{
				if (groupOrdering == null)
				{
					groupOrdering = new System.Collections.Specialized.StringCollection();
				}
				return groupOrdering;
			}
		}

		public ContextMenuStripGroupCollection Groups
		{
			get
			{
				if (groups == null)
				{
					groups = new ContextMenuStripGroupCollection();
				}
				return groups;
			}
		}

		/// <summary>
		/// Set to false to make the next opening rebuild the items from Groups.
		/// </summary>
		public bool Populated
		{
			set { populated = value; }
		}

		/// <summary>
		/// Items are built once and reused; RefreshItems runs on every opening to update them.
		/// </summary>
		protected override void OnOpening(CancelEventArgs e)
		{
			// Suspend layout to prevent flicker each time
			// we add an item to the menu
			this.SuspendLayout();

			if (!populated)
			{
				Populate();
			}

			RefreshItems();

			// resume layout and perform the layout...
			this.ResumeLayout(true);
			this.PerformLayout();

			// Opening is cancelled when there are no items, so an empty menu is never shown.
			e.Cancel = this.Items.Count == 0;
			base.OnOpening(e);
		}

		public void Populate()
		{
			// Clearing first lets repeated calls rebuild the menu without duplicating items.
			Items.Clear();
			// for each group type in the stringcollection
			foreach (string groupName in GroupOrdering)
			{
				// if we have them, and they're the right items, add them!
				if (Groups.ContainsKey(groupName))
				{
					List<ToolStripItem> dropdownItems = groups[groupName].Items;
					// if there are other groups
					if (this.Items.Count > 0 && dropdownItems.Count > 0)
					{
						this.Items.Add(new ToolStripSeparator());
					}
					foreach (ToolStripItem item in dropdownItems)
					{
						this.Items.Add(item);
					}
				}
			}
			populated = true;
		}

		public virtual void RefreshItems()
		{
		}
	}
}
