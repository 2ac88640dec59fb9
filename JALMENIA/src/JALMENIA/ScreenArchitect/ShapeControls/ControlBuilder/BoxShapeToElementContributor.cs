/*
 * Writes a box shape control into an Element. The stereotype comes from the base class, then
 * colors, text alignment, font and both paddings go into named tagged values that
 * ElementToBoxShapeContributor reads back.
 */
using AlviTec.EnterpriseArchitect.API.Models;
using ScreenArchitect.Controls.Shape.Design;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	public class BoxShapeToElementContributor : AbstractStandardControlToElementContributor
	{
		/// <summary>
		/// This stereotype string must equal the one ElementToBoxShapeContributor tests, or saved
		/// shapes won't be recognized when loaded.
		/// </summary>
		public BoxShapeToElementContributor()
			: base(typeof(BoxShapeControl), "ScreenArchitect.BoxShape")
		{
		}

		public override void Contribute(Element destinationElement, Control sourceControl)
		{
			base.Contribute(destinationElement, sourceControl);
			
			// The cast holds when CanContribute ran first, because it only accepts BoxShapeControl
			// or derived types.
			var sourceBoxShape = (BoxShapeControl) sourceControl;
			destinationElement.WriteColorTaggedValue("BackColor", sourceBoxShape.BackColor);
			destinationElement.WriteColorTaggedValue("ForeColor", sourceBoxShape.ForeColor);
			destinationElement.WriteColorTaggedValue("TextColor", sourceBoxShape.TextColor);
			destinationElement.WriteTaggedValue("TextAlign", sourceBoxShape.TextAlign);
			destinationElement.WriteFontTaggedValue("Font", sourceBoxShape.Font);
			destinationElement.WritePaddingTaggedValue("Padding", sourceBoxShape.Padding);
			destinationElement.WritePaddingTaggedValue("TextPadding", sourceBoxShape.TextPadding);
		}
	}
}
