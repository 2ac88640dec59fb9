/*
 * Converts lines in both directions between the prototype model and design controls, creating the
 * target object as well as filling it. From a model, Activate builds a LineShapeControl with the
 * model's orientation. From a control, Activate asks the given activator for the horizontal or
 * vertical model type. Contribute then copies only the foreground colour and the line width, so
 * orientation is decided only when the object is created.
 */
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using ScreenArchitect.Controls.Shape.Design;

namespace JALMENIA.ScreenArchitect.ShapeControls.Design.Converter
{
	/// <summary>
	/// The horizontal and the vertical line share one model; its Orientation picks the design
	/// type. Colour and line width are copied both ways.
	/// </summary>
	public class LineShapeContributor : IDualContributor
	{
		public bool CanActivate(IComponent component)
		{
			return component is PrototypeLineShape;
		}

		public Control Activate(IComponent component)
		{
			return new LineShapeControl { Orientation = ((PrototypeLineShape) component).Orientation };
		}

		public bool CanContribute(Control destinationControl, IComponent sourceComponent)
		{
			return (destinationControl is LineShapeControl) && (sourceComponent is PrototypeLineShape);
		}

		public void Contribute(Control destinationControl, IComponent sourceComponent)
		{
			var destination = (LineShapeControl) destinationControl;
			var source = (PrototypeLineShape) sourceComponent;
			destination.ForeColor = source.ForeColor;
			destination.LineWidth = source.LineWidth;
		}

		public bool CanActivate(Control control)
		{
			return control is LineShapeControl;
		}

		public IComponent Activate(ActivatorDelegate activator, Control control)
		{
			// Only Horizontal maps to PrototypeHorizontalLineShape, and every other orientation
			// value maps to PrototypeVerticalLineShape. The control is passed on to the activator
			// together with the chosen type.
			return activator(((LineShapeControl) control).Orientation == LineOrientation.Horizontal
			                 	? typeof (PrototypeHorizontalLineShape)
			                 	: typeof (PrototypeVerticalLineShape), control);
		}

		public bool CanContribute(IComponent destinationComponent, Control sourceControl)
		{
			return (destinationComponent is PrototypeLineShape) && (sourceControl is LineShapeControl);
		}

		public void Contribute(IComponent destinationComponent, Control sourceControl)
		{
			var destination = (PrototypeLineShape) destinationComponent;
			var source = (LineShapeControl) sourceControl;
			destination.ForeColor = source.ForeColor;
			destination.LineWidth = source.LineWidth;
		}
	}
}
