/*
 * Generic event data pairing an item with the name it had before a rename; both values are fixed
 * at construction.
 */
using System;

namespace JALMENIA.ScreenArchitect.PrototypeModel
{
	public class RenameEventArgs<T> : EventArgs
	{
		private readonly T _item;
		private readonly string _oldName;

		public RenameEventArgs(string oldName, T item)
		{
			_oldName = oldName;
			_item = item;
		}

		public string OldName
		{
			get { return _oldName; }
		}

		public T Item
		{
			get { return _item; }
		}
	}
}
