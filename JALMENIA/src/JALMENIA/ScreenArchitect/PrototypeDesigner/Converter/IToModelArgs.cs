/*
 * Event-argument types pairing the model Control with the designer IComponent being built. The
 * child variant adds the parent pair. All fields are fixed at construction and exposed read-only.
 */
using System;
using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
	public class BuildingEventArgs : EventArgs
	{
		private readonly IComponent _component;
		private readonly Control _control;

		public BuildingEventArgs(Control control, IComponent component)
		{
			_control = control;
			_component = component;
		}

		public Control Control { get { return _control; } }

		public IComponent Component { get { return _component; } }
	}

	/// <summary>
	/// Like BuildingEventArgs, but also carries the parent control and component that the child is
	/// built under.
	/// </summary>
	public class BuildingChildEventArgs : EventArgs
	{
		private readonly IComponent _component;
		private readonly Control _control;
		private readonly IComponent _parentComponent;
		private readonly Control _parentControl;

		public BuildingChildEventArgs(Control control, IComponent component, Control parentControl, IComponent parentComponent)
		{
			_control = control;
			_component = component;
			_parentControl = parentControl;
			_parentComponent = parentComponent;
		}

		public Control Control { get { return _control; } }

		public IComponent Component { get { return _component; } }

		public Control ParentControl { get { return _parentControl; } }

		public IComponent ParentComponent { get { return _parentComponent; } }
	}
}
