using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Controls;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox
{
	/// <summary>
	/// Lists a Pointer entry and then the registered items under their category names, the
	/// categories in the order of their first item. A click on an item creates it on the root
	/// designer of DesignerHost, because Mono's drag and drop does not create toolbox items; with
	/// no DesignerHost the item stays selected for the surface to create. Pointer clears the
	/// selection.
	/// </summary>
	/// <remarks>
	/// Implements IToolboxService itself: Mono's ToolboxService base class is not implemented.
	/// </remarks>
	public class Toolbox : Panel, IToolboxService, IToolboxRegister
	{
		private const int RowHeight = 22;

		private readonly List<KeyValuePair<string, ToolboxItem>> _entries = new List<KeyValuePair<string, ToolboxItem>>();
		private ToolboxItem _selectedItem;

		public Toolbox()
		{
			AutoScroll = true;
			Populate();
		}

		public IDesignerHost DesignerHost { get; set; }

		/// <summary>
		/// The category of the item last picked in this toolbox.
		/// </summary>
		public string SelectedCategory { get; set; }

		public IToolboxRegister ToolboxRegister
		{
			get { return this; }
		}

		#region IToolboxRegister Members

		/// <summary>
		/// Names, bitmap and category come from ToolboxNameAttribute, ToolboxBitmapAttribute and
		/// ToolboxCategoryAttribute; without a category the item goes to ToolboxCategories.Standard.
		/// </summary>
		public void AddToolboxItem(Type type)
		{
			var item = new ToolboxItem(type);
			var name = (ToolboxNameAttribute)Attribute.GetCustomAttribute(type, typeof(ToolboxNameAttribute));
			if (name != null)
			{
				item.DisplayName = name.Name;
			}
			var bitmap = (ToolboxBitmapAttribute)Attribute.GetCustomAttribute(type, typeof(ToolboxBitmapAttribute));
			if (bitmap != null)
			{
				item.Bitmap = (Bitmap)bitmap.GetImage(type);
			}
			var category = (ToolboxCategoryAttribute)Attribute.GetCustomAttribute(type, typeof(ToolboxCategoryAttribute));
			AddToolboxItem(item, category != null ? category.Name : ToolboxCategories.Standard);
		}

		public void RemoveToolboxItem(Type type)
		{
			_entries.RemoveAll(e => e.Value.TypeName == type.FullName);
			Populate();
		}

		#endregion

		#region IToolboxService Members

		public CategoryNameCollection CategoryNames
		{
			get { return new CategoryNameCollection(_entries.Select(e => e.Key).Distinct().ToArray()); }
		}

		public void AddToolboxItem(ToolboxItem toolboxItem)
		{
			AddToolboxItem(toolboxItem, ToolboxCategories.Standard);
		}

		public void AddToolboxItem(ToolboxItem toolboxItem, string category)
		{
			_entries.Add(new KeyValuePair<string, ToolboxItem>(category, toolboxItem));
			Populate();
		}

		public void AddLinkedToolboxItem(ToolboxItem toolboxItem, IDesignerHost host)
		{
			AddToolboxItem(toolboxItem);
		}

		public void AddLinkedToolboxItem(ToolboxItem toolboxItem, string category, IDesignerHost host)
		{
			AddToolboxItem(toolboxItem, category);
		}

		public void RemoveToolboxItem(ToolboxItem toolboxItem)
		{
			_entries.RemoveAll(e => Equals(e.Value, toolboxItem));
			Populate();
		}

		public void RemoveToolboxItem(ToolboxItem toolboxItem, string category)
		{
			_entries.RemoveAll(e => e.Key == category && Equals(e.Value, toolboxItem));
			Populate();
		}

		public ToolboxItemCollection GetToolboxItems()
		{
			return new ToolboxItemCollection(_entries.Select(e => e.Value).ToArray());
		}

		public ToolboxItemCollection GetToolboxItems(IDesignerHost host)
		{
			return GetToolboxItems();
		}

		public ToolboxItemCollection GetToolboxItems(string category)
		{
			return new ToolboxItemCollection(_entries.Where(e => e.Key == category).Select(e => e.Value).ToArray());
		}

		public ToolboxItemCollection GetToolboxItems(string category, IDesignerHost host)
		{
			return GetToolboxItems(category);
		}

		public ToolboxItem GetSelectedToolboxItem()
		{
			return _selectedItem;
		}

		public ToolboxItem GetSelectedToolboxItem(IDesignerHost host)
		{
			return _selectedItem;
		}

		public void SetSelectedToolboxItem(ToolboxItem toolboxItem)
		{
			_selectedItem = toolboxItem;
			foreach (Control row in Controls)
			{
				if (row is Button)
				{
					row.BackColor = Equals(row.Tag, toolboxItem) ? SystemColors.Highlight : Color.Empty;
				}
			}
		}

		/// <summary>
		/// Called by the designer once it has created the selected item; the toolbox goes back to
		/// Pointer.
		/// </summary>
		public void SelectedToolboxItemUsed()
		{
			SetSelectedToolboxItem(null);
		}

		public bool SetCursor()
		{
			if (_selectedItem == null)
			{
				return false;
			}
			Cursor.Current = Cursors.Cross;
			return true;
		}

		public object SerializeToolboxItem(ToolboxItem toolboxItem)
		{
			return new DataObject(toolboxItem);
		}

		public ToolboxItem DeserializeToolboxItem(object serializedObject)
		{
			var data = serializedObject as IDataObject;
			return data == null ? null : data.GetData(typeof(ToolboxItem)) as ToolboxItem;
		}

		public ToolboxItem DeserializeToolboxItem(object serializedObject, IDesignerHost host)
		{
			return DeserializeToolboxItem(serializedObject);
		}

		public bool IsToolboxItem(object serializedObject)
		{
			return DeserializeToolboxItem(serializedObject) != null;
		}

		public bool IsToolboxItem(object serializedObject, IDesignerHost host)
		{
			return IsToolboxItem(serializedObject);
		}

		public bool IsSupported(object serializedObject, IDesignerHost host)
		{
			return IsToolboxItem(serializedObject);
		}

		public bool IsSupported(object serializedObject, ICollection filterAttributes)
		{
			return IsToolboxItem(serializedObject);
		}

		/// <summary>
		/// Creators are not supported: the toolbox lists only the types registered with it.
		/// </summary>
		public void AddCreator(ToolboxItemCreatorCallback creator, string format)
		{
			throw new NotSupportedException();
		}

		public void AddCreator(ToolboxItemCreatorCallback creator, string format, IDesignerHost host)
		{
			throw new NotSupportedException();
		}

		public void RemoveCreator(string format)
		{
			throw new NotSupportedException();
		}

		public void RemoveCreator(string format, IDesignerHost host)
		{
			throw new NotSupportedException();
		}

		#endregion

		private void Pick(string category, ToolboxItem item)
		{
			SetSelectedToolboxItem(item);
			if (item == null)
			{
				return;
			}
			SelectedCategory = category;
			if (DesignerHost != null)
			{
				((IToolboxUser)DesignerHost.GetDesigner(DesignerHost.RootComponent)).ToolPicked(item);
			}
		}

		private void Populate()
		{
			var rows = new List<Control> { CreateEntry(null, null) };
			foreach (var category in _entries.GroupBy(e => e.Key))
			{
				rows.Add(new Label { Text = category.Key, Font = new Font(Font, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft });
				rows.AddRange(category.Select(e => CreateEntry(e.Key, e.Value)));
			}

			SuspendLayout();
			while (Controls.Count > 0)
			{
				Controls[0].Dispose();
			}
			// Docked rows stack from the last one added, so they are added from the bottom up.
			for (int i = rows.Count - 1; i >= 0; i--)
			{
				rows[i].Dock = DockStyle.Top;
				rows[i].Height = RowHeight;
				Controls.Add(rows[i]);
			}
			ResumeLayout();
			SetSelectedToolboxItem(_selectedItem);
		}

		private Button CreateEntry(string category, ToolboxItem item)
		{
			var button = new Button
			{
				Text = item == null ? "Pointer" : item.DisplayName,
				Image = item == null ? null : item.Bitmap,
				ImageAlign = ContentAlignment.MiddleLeft,
				TextAlign = ContentAlignment.MiddleLeft,
				TextImageRelation = TextImageRelation.ImageBeforeText,
				FlatStyle = FlatStyle.Flat,
				Tag = item
			};
			button.FlatAppearance.BorderSize = 0;
			// The second press of a double-click ends in a Click as well; it places no second item.
			int clicks = 1;
			button.MouseDown += (s, e) => clicks = e.Clicks;
			button.Click += (s, e) =>
			{
				if (clicks < 2)
				{
					Pick(category, item);
				}
				clicks = 1;
			};
			return button;
		}
	}
}
