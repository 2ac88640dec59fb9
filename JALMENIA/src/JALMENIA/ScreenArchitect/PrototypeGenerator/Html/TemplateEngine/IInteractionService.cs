/*
 * Maps one URL string to another.
 */
namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
	public interface IInteractionService
	{
		string ResolveUrl(string url);
	}
}
