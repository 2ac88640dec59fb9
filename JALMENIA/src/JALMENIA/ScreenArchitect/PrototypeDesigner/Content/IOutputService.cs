/*
 * Writes a message to output, with optional params arguments.
 */
namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	public interface IOutputService
	{
		void Write(string message, params object[] args);
	}
}
