/*
 * Base model for list-like controls, holding string items and the selected item's text.
 */
using System;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.StandardControls.Models
{
	[Serializable]
	public abstract class AbstractListControl : Control
	{
		private ItemList<string> _items;

		/// <summary>
		/// Created empty on first read; setting null makes the next read create a fresh empty list.
		/// </summary>
		public ItemList<string> Items
		{
			get
			{
				if (_items == null)
					_items = new ItemList<string>();
				return _items;
			}
			set
			{
				_items = value;
			}
		}

		public string SelectedItem { get; set; }
	}
}
