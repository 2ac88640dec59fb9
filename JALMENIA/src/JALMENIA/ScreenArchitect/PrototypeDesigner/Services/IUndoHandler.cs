/*
 * Undo and redo actions, each with a flag for whether it is currently enabled.
 */
namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Services
{
	public interface IUndoHandler
	{
		bool EnableUndo { get; }
		bool EnableRedo { get; }
		void Undo();
		void Redo();
	}
}
