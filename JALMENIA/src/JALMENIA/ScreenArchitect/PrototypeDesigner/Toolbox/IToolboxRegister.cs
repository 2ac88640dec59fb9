using System;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox
{
	/// <summary>
	/// Provides a simple interface for adding and removing toolbox items.
	/// </summary>
	public interface IToolboxRegister
	{
		/// <summary>
		/// Adds the specified toolbox item to the toolbox windows.
		/// </summary>
		/// <param name="type"></param>
		void AddToolboxItem(Type type);

		/// <summary>
		/// Removes the the specified toolbox item if it exists, otherwise, does nothing.
		/// </summary>
		/// <param name="type"></param>
		void RemoveToolboxItem(Type type);
	}
}
