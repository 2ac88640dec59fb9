using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering
{
	/// <summary>
	/// A screen link becomes the file name of the screen's page, or "#" when no page was named for
	/// that screen (it is not generated); an empty link becomes "#"; other URLs stay as they are.
	/// </summary>
	public class InteractionService : IInteractionService
	{
		private readonly FileNameGenerator _fileNameGenerator;

		public InteractionService(FileNameGenerator fileNameGenerator)
		{
			_fileNameGenerator = fileNameGenerator;
		}

		public string ResolveUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return "#";
			}
			Link link = new Link(url);
			if (link.Type == LinkType.Screen)
			{
				return _fileNameGenerator.FindFileName(link.ScreenId, FileExtensions.Html) ?? "#";
			}
			return url;
		}
	}
}
