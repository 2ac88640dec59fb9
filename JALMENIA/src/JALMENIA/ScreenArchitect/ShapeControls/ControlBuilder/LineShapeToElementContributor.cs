/*
 * Stores a LineShapeControl in an element. The base constructor receives the control type and the
 * line stereotype, and Contribute adds the line's own tagged values after the base part runs.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	/// <summary>
	/// Writes a line's colour, width and orientation; ElementToLineShapeContributor reads them.
	/// </summary>
	public class LineShapeToElementContributor : AbstractStandardControlToElementContributor
	{
		public LineShapeToElementContributor()
			: base(typeof(LineShapeControl), Stereotypes.LineShape)
		{
		}

		public override void Contribute(Element destinationElement, Control sourceControl)
		{
			// The base contribution runs first, so the line's tagged values are written after
			// whatever the base writes.
			base.Contribute(destinationElement, sourceControl);

			var sourceLine = (LineShapeControl) sourceControl;
			destinationElement.WriteColorTaggedValue(TaggedValueNames.ForeColor, sourceLine.ForeColor);
			destinationElement.WriteTaggedValue(TaggedValueNames.LineWidth, sourceLine.LineWidth);
			destinationElement.WriteTaggedValue(TaggedValueNames.LineOrientation, sourceLine.Orientation);
		}
	}
}
