/*
 * Whether navigation happens: never, or on click.
 */
namespace JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine
{
	public enum NavigationBehavior
	{
		None,
		OnClick
	}
}
