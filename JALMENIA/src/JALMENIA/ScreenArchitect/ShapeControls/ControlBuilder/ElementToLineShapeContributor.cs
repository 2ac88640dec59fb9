/*
 * Turns an element with the line stereotype into a LineShapeControl. Activate creates a blank
 * control, and Contribute fills its colour, width and orientation from the element's tagged
 * values. CanActivate and CanContribute accept the same stereotype, so every element this
 * activates it also fills.
 */
using System.Drawing;
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	/// <summary>
	/// Reads what LineShapeToElementContributor writes; an absent value gives a black horizontal
	/// line one pixel wide.
	/// </summary>
	public class ElementToLineShapeContributor : AbstractElementToControlContributor
	{
		public override bool CanContribute(Element sourceElement)
		{
			return sourceElement.Stereotype == Stereotypes.LineShape;
		}

		public override void Contribute(Control destinationControl, Element sourceElement)
		{
			// The cast assumes the caller pairs Contribute with a control created by Activate; any
			// other control type throws InvalidCastException.
			var destinationLine = (LineShapeControl) destinationControl;
			destinationLine.ForeColor = sourceElement.ReadColorTaggedValue(TaggedValueNames.ForeColor, Color.Black);
			destinationLine.LineWidth = sourceElement.ReadTaggedValue(TaggedValueNames.LineWidth, 1);
			destinationLine.Orientation = sourceElement.ReadTaggedValue(TaggedValueNames.LineOrientation, LineOrientation.Horizontal);
		}

		public override bool CanActivate(Element sourceElement)
		{
			return sourceElement.Stereotype == Stereotypes.LineShape;
		}

		public override Control Activate(Element sourceElement)
		{
			return new LineShapeControl();
		}
	}
}
