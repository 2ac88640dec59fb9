using System;
using JALMENIA.ScreenArchitect.PrototypeDesigner;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.Core
{
	/// <summary>
	/// Tells whether closing screens may be cancelled by the user.
	/// </summary>
	public enum CloseBehaviour
	{
		WithCancel,
		WithoutCancel
	}

	/// <summary>
	/// Combines all responsibilities of a service that can open and close MDI screens. It also responsible for 
	/// screen lifetimes and creation.
	/// </summary>
	public interface IScreenController
	{
		void NewScreen();
		void NewScreen(Guid packageId);
		void NewScreen(String name, Guid packageId);

		void EditScreen(Screen screen, LoadBehaviour loadBehaviour);
		
		/// <summary>
		/// The bool result tells whether every screen was closed.
		/// </summary>
		bool CloseAll(CloseBehaviour closeBehaviour);

		/// <summary>
		/// When silently is true, screens close without prompting the user.
		/// </summary>
		void Close(Screen screenToClose, bool silently);
		void Close(Guid[] screenGuids, bool silently);

		/// <summary>
		/// When silenty is true, changes are saved without prompting; the bool result tells whether
		/// the save finished.
		/// </summary>
		bool SaveAllChanges(bool silenty);
		void SaveChanges(Guid screenGuid);
	}

	public enum LoadBehaviour
	{
		Reload,
		None
	}
}
