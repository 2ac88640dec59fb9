using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	/// <summary>
	/// A placeholder is stored by its stereotype alone; text, bounds and link are common.
	/// </summary>
	public class PlaceholderShapeToElementContributor : AbstractStandardControlToElementContributor
	{
		public PlaceholderShapeToElementContributor()
			: base(typeof(PlaceholderShapeControl), Stereotypes.PlaceholderShape)
		{
		}
	}
}
