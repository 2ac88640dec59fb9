using System.ComponentModel;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
	/// <summary>
	/// A contributor for one design component type and one model type. Activation matches the
	/// exact types, because model and component types derive from one another (a check box model
	/// is a button model).
	/// </summary>
	public abstract class AbstractContributor<TComponent, TControl> : IDualContributor
		where TComponent : IComponent
		where TControl : Control, new()
	{
		public virtual bool CanActivate(IComponent component)
		{
			return component != null && component.GetType() == typeof(TComponent);
		}

		public virtual Control Activate(IComponent component)
		{
			return new TControl();
		}

		public abstract bool CanContribute(Control destinationControl, IComponent sourceComponent);
		public abstract void Contribute(Control destinationControl, IComponent sourceComponent);

		public virtual bool CanActivate(Control control)
		{
			return control != null && control.GetType() == typeof(TControl);
		}

		public virtual IComponent Activate(ActivatorDelegate activator, Control control)
		{
			return activator(typeof(TComponent), control);
		}

		public abstract bool CanContribute(IComponent destinationComponent, Control sourceControl);
		public abstract void Contribute(IComponent destinationComponent, Control sourceControl);

		/// <summary>
		/// Whether the control and the component are of this contributor's two types.
		/// </summary>
		protected bool Matches(Control control, IComponent component)
		{
			return control is TControl && component is TComponent;
		}
	}
}
