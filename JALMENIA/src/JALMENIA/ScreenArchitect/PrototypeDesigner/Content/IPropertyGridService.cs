/*
 * Gets, sets, clears and refreshes the objects selected in a property grid.
 */
namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	public interface IPropertyGridService
	{
		object[] GetSelection();
		void SetSelection(params object[] objects);
		void ClearSelection();
		void RefreshSelection();
	}
}
