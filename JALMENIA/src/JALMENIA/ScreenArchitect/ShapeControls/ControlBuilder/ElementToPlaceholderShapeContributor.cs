/*
 * Creates a PlaceholderShapeControl for an element with the placeholder stereotype and never fills
 * it, since CanContribute returns false for every element.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	/// <summary>
	/// Creates placeholders; there is nothing of their own to read.
	/// </summary>
	public class ElementToPlaceholderShapeContributor : AbstractElementToControlContributor
	{
		public override bool CanContribute(Element sourceElement)
		{
			// Refusing here keeps callers from running the empty Contribute, so the control keeps
			// only what is set outside this class.
			return false;
		}

		public override void Contribute(Control destinationControl, Element sourceElement)
		{
		}

		public override bool CanActivate(Element sourceElement)
		{
			return sourceElement.Stereotype == Stereotypes.PlaceholderShape;
		}

		public override Control Activate(Element sourceElement)
		{
			return new PlaceholderShapeControl();
		}
	}
}
