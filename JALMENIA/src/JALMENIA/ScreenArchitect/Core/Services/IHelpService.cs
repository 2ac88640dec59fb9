namespace JALMENIA.ScreenArchitect.Core.Services
{
	/// <summary>
	/// Provides a helper interface to use the JALMENIA help library. Specific information can not be supplied
	/// because JALMENIA help is completely separate from the add-in.
	/// </summary>
	public interface IHelpService
	{
		/// <summary>
		/// Shows the help contents.
		/// </summary>
		void ShowHelpContents();

		/// <summary>
		/// Shows the help index.
		/// </summary>
		void ShowHelpIndex();

		/// <summary>
		/// Shows the help search.
		/// </summary>
		void ShowHelpSearch();
	}
}
