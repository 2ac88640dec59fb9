/*
 * Converts a box shape in both directions between the prototype model and its design control. Each
 * direction copies the same seven properties, except that Font is skipped when the control's font
 * is null. Each CanContribute overload tests both types, so the matching Contribute can cast
 * without further checks.
 */
using System.ComponentModel;
using System.Drawing;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using ScreenArchitect.Controls.Shape.Design;

namespace JALMENIA.ScreenArchitect.ShapeControls.Design.Converter
{
	/// <summary>
	/// Copies colours, font, text alignment and paddings both ways between PrototypeBoxShape and
	/// BoxShapeControl. The font is cloned, so the two sides never share one Font.
	/// </summary>
	public class BoxShapeContributor : AbstractContributor<PrototypeBoxShape, BoxShapeControl>
	{
		public override bool CanContribute(Control destinationControl, IComponent sourceComponent)
		{
			return (destinationControl is BoxShapeControl) && (sourceComponent is PrototypeBoxShape);
		}

		public override void Contribute(Control destinationControl, IComponent sourceComponent)
		{
			// The casts rely on the type tests in CanContribute; calling Contribute with other
			// types throws InvalidCastException.
			var destination = (BoxShapeControl) destinationControl;
			var source = (PrototypeBoxShape) sourceComponent;
			destination.BackColor = source.BackColor;
			destination.ForeColor = source.ForeColor;
			destination.TextColor = source.TextColor;
			// Cloning gives the control a Font of its own, so disposing either side's font leaves
			// the other usable.
			destination.Font = (Font) source.Font.Clone();
			destination.TextAlign = source.TextAlign;
			destination.Padding = source.Padding;
			destination.TextPadding = source.TextPadding;
		}

		public override bool CanContribute(IComponent destinationComponent, Control sourceControl)
		{
			return (destinationComponent is PrototypeBoxShape) && (sourceControl is BoxShapeControl);
		}

		public override void Contribute(IComponent destinationComponent, Control sourceControl)
		{
			var destination = (PrototypeBoxShape) destinationComponent;
			var source = (BoxShapeControl) sourceControl;
			destination.BackColor = source.BackColor;
			destination.ForeColor = source.ForeColor;
			destination.TextColor = source.TextColor;
			// When the control has no font, the model keeps the font it had instead of receiving
			// null.
			if (source.Font != null)
			{
				destination.Font = (Font) source.Font.Clone();
			}
			destination.TextAlign = source.TextAlign;
			destination.Padding = source.Padding;
			destination.TextPadding = source.TextPadding;
		}
	}
}
