using System.ComponentModel.Design;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Content
{
	/// <summary>
	/// Proxies a command id such that it can be visibly performed.
	/// </summary>
	public interface ICommandPerformer
	{
		/// <summary>
		/// Calls the request command id.
		/// </summary>
		/// <param name="commandId">The command id.</param>
		void PerformCommand(CommandID commandId);
	}
}
