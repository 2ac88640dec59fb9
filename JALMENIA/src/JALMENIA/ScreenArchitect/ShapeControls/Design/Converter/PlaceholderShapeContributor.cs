using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using ScreenArchitect.Controls.Shape.Design;

namespace JALMENIA.ScreenArchitect.ShapeControls.Design.Converter
{
	/// <summary>
	/// Only activates: a placeholder has nothing beyond the common properties and the link, which
	/// the common and navigator contributors copy.
	/// </summary>
	public class PlaceholderShapeContributor : AbstractContributor<PrototypePlaceholderShape, PlaceholderShapeControl>
	{
		public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
		{
			return false;
		}

		public override void Contribute(Control destinationControl, IComponent sourceComponent)
		{
		}

		public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
		{
			return false;
		}

		public override void Contribute(IComponent destinationComponent, Control sourceControl)
		{
		}
	}
}
