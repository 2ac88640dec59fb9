/*
 * Rebuilds a box shape from an Element. Activate returns a blank BoxShapeControl for the
 * stereotype written by BoxShapeToElementContributor, and Contribute then fills it from the same
 * tagged value names, each read paired with a default. Control here means the prototype model type
 * through the using alias, not the Windows Forms one imported for Padding and ContentAlignment.
 */
using System.Drawing;
using System.Windows.Forms;
using AlviTec.EnterpriseArchitect.API.Models;
using ScreenArchitect.Controls.Shape.Design;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.ControlBuilder;
using JALMENIA.ScreenArchitect.EnterpriseArchitectStore.Utils;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using Control = JALMENIA.ScreenArchitect.PrototypeModel.Control;

namespace JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder
{
	public class ElementToBoxShapeContributor : AbstractElementToControlContributor
	{
		public override bool CanContribute(Element sourceElement)
		{
			// Plain string equality, so the stereotype must match exactly, including case.
			return sourceElement.Stereotype == "ScreenArchitect.BoxShape";
		}

		public override void Contribute(Control destinationControl, Element sourceElement)
		{
			// The control must be a BoxShapeControl, such as the one Activate returns; any other
			// type fails this cast.
			var destinationBoxShape = (BoxShapeControl)destinationControl;

			destinationBoxShape.BackColor = sourceElement.ReadColorTaggedValue("BackColor", Color.Blue);
			destinationBoxShape.ForeColor = sourceElement.ReadColorTaggedValue("ForeColor", Color.Green);
			destinationBoxShape.Padding = sourceElement.ReadPaddingTaggedValue("Padding", new Padding(1));
			destinationBoxShape.TextPadding = sourceElement.ReadPaddingTaggedValue("TextPadding", new Padding(2));
			destinationBoxShape.TextColor = sourceElement.ReadColorTaggedValue("TextColor", Fonts.DefaultBoxTextColor);
			destinationBoxShape.TextAlign = sourceElement.ReadTaggedValue("TextAlign", ContentAlignment.MiddleCenter);
			destinationBoxShape.Font = sourceElement.ReadFontTaggedValue("Font", Fonts.DefaultBoxShapeFont);

			// we read the font a second time here as its known that it will be disposed in GraphicsInvalidate operations
			destinationBoxShape.Font = sourceElement.ReadFontTaggedValue("Font", Fonts.DefaultBoxShapeFont);
		}

		public override bool CanActivate(Element element)
		{
			return element.Stereotype == "ScreenArchitect.BoxShape";
		}


		/// <summary>
		/// The element argument is unused, and properties are set later by Contribute.
		/// </summary>
		public override Control Activate(Element element)
		{
			return new BoxShapeControl();
		}
	}
}
