using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Controls
{
	/// <summary>
	/// Provides the ability for shapes to indicate which commands they can provide. This is a simple mechanism that ignores
	/// the fact that later command providers can overwrite existing menu entries.
	/// </summary>
	public interface ICommandProvider
	{
		/// <summary>
		/// Gets the commands supported by the provider.
		/// </summary>
		IList<MenuCommand> GetCommands(IServiceProvider serviceProvider);

		/// <summary>
		/// Gets any custom menu entries supported by the provider.
		/// </summary>
		IList<MenuEntry> GetMenuEntries(IServiceProvider serviceProvider);
	}
}
