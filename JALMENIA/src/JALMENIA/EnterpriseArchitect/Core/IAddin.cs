/*
 * Mirrors the EA_-prefixed callbacks that Enterprise Architect calls on an add-in, and all of them
 * except EA_Disconnect receive the current Repository. They cover the add-in's connection
 * lifetime, building and clicking menus, output-window clicks, help, file open and close, and pre-
 * and post-events for creating and deleting model items. They also cover technology import and
 * removal, transforms, and context-item changes. EA_Connect and EA_Disconnect bracket the add-in's
 * lifetime, and the other callbacks arrive between them.
 */
using EA;

namespace JALMENIA.EnterpriseArchitect.Core
{
	public interface IAddin
	{
		/// <summary>
		/// Called when the add-in is loaded; the returned string goes back to the host.
		/// </summary>
		string EA_Connect(Repository repository);
		void EA_Disconnect();
		/// <summary>
		/// Returns object, so an implementation chooses the shape of the menu items it hands back
		/// for the given location and menu name.
		/// </summary>
		object EA_GetMenuItems(Repository repository, string location, string menuName);
		/// <summary>
		/// Reports an item's state through the two ref flags, which the implementation sets before
		/// returning.
		/// </summary>
		void EA_GetMenuState(Repository repository, string location, string menuName, string itemName, ref bool isEnabled, ref bool isChecked);
		void EA_MenuClick(Repository repository, string location, string menuName, string itemName);

		void EA_OnOutputItemClicked(Repository repository, string tabName, string lineText, long ID);
		void EA_OnOutputItemDoubleClicked(Repository repository, string tabName, string lineText, long lineNo);
		void EA_ShowHelp(Repository repository, string location, string menuName, string itemName);

		void EA_FileOpen(Repository repository);
		void EA_FileClose(Repository repository);
		
		/// <summary>
		/// In EA's event model, returning false from a pre-delete hook vetoes the delete.
		/// </summary>
		bool EA_OnPreDeleteElement(Repository repository, EventProperties info);
		bool EA_OnPreDeleteConnector(Repository repository, EventProperties info);
		bool EA_OnPreDeleteDiagram(Repository repository, EventProperties info);
		bool EA_OnPreDeletePackage(Repository repository, EventProperties info);
		bool EA_OnPreDeleteTechnology(Repository repository, EventProperties info);

		/// <summary>
		/// As with the pre-delete hooks, returning false here stops the new item from being
		/// created.
		/// </summary>
		bool EA_OnPreNewElement(Repository repository, EventProperties info);
		bool EA_OnPreNewConnector(Repository repository, EventProperties info);
		bool EA_OnPreNewAttribute(Repository repository, EventProperties info);
		bool EA_OnPreNewMethod(Repository repository, EventProperties info);
		bool EA_OnPreNewPackage(Repository repository, EventProperties info);

		// cannot stop these since they're already done
		bool EA_OnPostNewElement(Repository repository, EventProperties info);
		bool EA_OnPostNewConnector(Repository repository, EventProperties info);
		bool EA_OnPostNewAttribute(Repository repository, EventProperties info);
		bool EA_OnPostNewMethod(Repository repository, EventProperties info);
		bool EA_OnPostNewPackage(Repository repository, EventProperties info);

		/// <summary>
		/// These three return nothing, so the host gets no result back from them.
		/// </summary>
		void EA_OnDeleteTechnology(Repository repository, EventProperties info);
		void EA_OnImportTechnology(Repository repository, EventProperties info);
		void EA_OnPostTransform(Repository repository, EventProperties info);

		/// <summary>
		/// Raised when the selected item changes; guid and ot identify the new item.
		/// </summary>
		void EA_OnContextItemChanged(Repository repository, string guid, ObjectType ot);
		
		/// <summary>
		/// Unlike the change callback, this one returns a bool, which lets the implementation
		/// report back to the host after a double-click.
		/// </summary>
		bool EA_OnContextItemDoubleClicked(Repository repository, string guid, ObjectType ot);

		/// <summary>
		/// Called when the context item within the environment has been modified.
		/// </summary>
		/// <param name="guid">The GUID of the context item.</param>
		/// <param name="ot">The object type of the context item.</param>
		void EA_OnNotifyContextItemModified(Repository repository, string guid, ObjectType ot);
	}
}
