/*
 * Two flags for a project tree view: whether to attach default handlers and whether to include
 * screens. As struct fields, both default to false.
 */
namespace JALMENIA.ScreenArchitect.Core.Controls
{
	public struct ProjectTreeViewOptions
	{
		public bool AttachDefaultHandlers;
		public bool IncludeScreens;
	}
}
