namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html
{
	/// <summary>
	/// Settings of the HTML generator: the folder the pages are written to.
	/// </summary>
	public class HtmlGeneratorSettings : AbstractGeneratorSettings
	{
		public string OutputPath { get; set; }
	}
}
