namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	/// <summary>
	/// Provides file extension constants.
	/// </summary>
	public static class FileExtensions
	{
		/// <summary>
		/// Provides the extension for files containing HTML documents.
		/// </summary>
		public const string Html = ".htm";

		/// <summary>
		/// Provides the extension for files containing Portable Network Graphics.
		/// </summary>
		public const string Png = ".png";
	}
}
