using System;

namespace JALMENIA.EnterpriseArchitect.Core
{
	/// <summary>
	/// Reference concrete implementations of this interface for Integrated or StandAlone add-in modes.
	/// </summary>
	public interface IAddinApplication : IEnterpriseArchitectLink
	{
		/// <summary>
		/// Menus the application exposes for the tree view, the diagram and the main window.
		/// </summary>
		Menu TreeViewMenu { get; set; }
		Menu DiagramMenu { get; set; }
		Menu MainMenu { get; set; }
		/// <summary>
		/// Raised when a model element is clicked.
		/// </summary>
		event EventHandler<ElementClickedEventArgs> ElementClicked;
	}
}
