/*
 * Toolbox category names; note that Standard's value is "Controls", not "Standard".
 */
namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox
{
	public static class ToolboxCategories
	{
		public const string Shapes = "Shapes";
		public const string Standard = "Controls";
	}
}
