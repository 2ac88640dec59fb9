/*
 * Loads a Screen model onto a design surface as designer components, watches the surface for
 * edits, and converts the components back into a Screen model when flushed. The base designer
 * loader calls PerformLoad, which builds the components through ActivateComponent and then
 * subscribes to component change events; CompleteLoad is called after that and forces the first
 * flush. Later edits set the shared _isDirty and _isUnsaved flags, and RequiresSaveChanged is
 * raised only when the unsaved flag changes. ToScreen flushes the surface back into _screen and
 * _controlMappings, and SetSaved clears both flags. The static Screen.Added and Screen.Removed
 * events are subscribed in the constructor and unsubscribed in Dispose.
 */
namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using Commons;
	using Converter;
	using Services;
	using PrototypeModel;
	using Control = System.Windows.Forms.Control;

	public class ScreenLoader : BasicDesignerLoader, IDisposable
	{
		#region Fields

		private readonly ModelControlConverter _converter;
		private readonly IResizeService _resizeService;
		/// <summary>
		/// Null until the first flush, then replaced on each flush with the mappings collected by
		/// that conversion's context.
		/// </summary>
		private Dictionary<PrototypeModel.Control, IComponent> _controlMappings;
		private IDesignerLoaderHost _host;
		private bool _isUnsaved;
		/// <summary>
		/// Starts true so that the first flush converts the surface even when nothing has been
		/// edited yet.
		/// </summary>
		private bool _isDirty = true;
		private Screen _screen;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Subscribes to static Screen events, which keep a reference to this loader until Dispose
		/// removes the handlers.
		/// </summary>
		public ScreenLoader(Screen screen, ModelControlConverter converter, IResizeService resizeService)
		{
			if (screen == null)
			{
				throw new ArgumentNullException("screen");
			}

			if (converter == null)
			{
				throw new ArgumentNullException("converter");
			}

			if (resizeService == null)
			{
				throw new ArgumentNullException("resizeService");
			}

			_screen = screen;
			_converter = converter;
			_resizeService = resizeService;

			InitializeHandlers();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Reads _host, which PerformLoad sets, so this is usable only after loading; it is null if
		/// the root component is not a PrototypeScreen.
		/// </summary>
		public Controls.PrototypeScreen DesignScreen
		{
			get { return _host.RootComponent as Controls.PrototypeScreen; }
		}

		/// <summary>
		/// A screen is considered "unsaved" when it hasn't been added to the local project (the user hasn't yet asked to save it).
		/// </summary>
		public bool RequiresSave
		{
			get { return _isUnsaved; }
		}

		public Dictionary<PrototypeModel.Control, IComponent> ControlMappings
		{
			get { return _controlMappings; }
		}

		#endregion Properties

		#region Member Methods

		public override void Dispose()
		{
			RemoveHandlers();
			base.Dispose();
		}

		public bool IsLoaderForScreen(Guid id)
		{
			if (_screen != null)
			{
				if (_screen.Id == id)
				{
					return true;
				}

				// A screen matches on its Id, or on its InternalKey when that key holds a Guid.
				if (_screen.InternalKey is Guid && ((Guid)_screen.InternalKey == id))
				{
					return true;
				}
			}

			return false;
		}

		public event EventHandler RequiresSaveChanged;

		#endregion Member Methods

		#region Methods

		public Screen ToScreen()
		{
			// Setting Modified makes the base Flush reach PerformFlush, which still returns early
			// and leaves _screen as it was when the loader is not dirty.
			Modified = true;
			Flush();
			return _screen;
		}

		public void SetSaved()
		{
			// Clears both flags, so a later ToScreen returns the current _screen without
			// converting again.
			SetDirtyAndUnsaved(false, false);
		}

		protected override void PerformLoad(IDesignerSerializationManager designerSerializationManager)
		{
			// Both stay at their initial values, so EndLoad always reports success; errors from
			// Load reach the caller as exceptions.
			ArrayList errors = new ArrayList();
			bool succeeded = true;

			_host = LoaderHost;

			if (_host == null)
			{
				throw new ArgumentNullException("The ScreenLoader has a null LoaderHost.");
			}

			if (_screen == null)
			{
				throw new ApplicationException("A screen must be assigned before PerformLoad can be invoked");
			}

			string rootComponentName = Load(_screen);

			// The handlers are attached only after Load, so creating the initial components does
			// not mark the screen unsaved.
			IComponentChangeService componentChanged = _host.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if (componentChanged != null)
			{
				componentChanged.ComponentChanged += ChangeService_OnComponentChanged;
				componentChanged.ComponentAdded += ChangeService_ComponentAddedOrRemoved;
				componentChanged.ComponentRemoved += ChangeService_ComponentAddedOrRemoved;
			}

			_host.EndLoad(rootComponentName, succeeded, errors);
		}

		/// <summary>
		/// Called once the load has ended: Mono cannot flush while the load is running.
		/// </summary>
		public void CompleteLoad()
		{
			// The flush runs while the loader is dirty. A model without an InternalKey is not yet
			// in the project, so RequiresSave becomes true and RequiresSaveChanged fires.
			SetDirtyAndUnsaved(true, (ToScreen().InternalKey == null));
		}

		protected override void PerformFlush(IDesignerSerializationManager serializationManager)
		{
			if (!_isDirty)
			{
				return;
			}

			PerformFlushWorker();
		}

		public IComponent ConvertToDesigner(PrototypeModel.Control control)
		{
			ModelControlConverter.Context context = new ModelControlConverter.Context();

			// A fresh context is used on each call, and components are created through
			// ActivateComponent so they are sited in the host container and attached to the resize
			// service.
			return _converter.ConvertToDesigner(context, ActivateComponent, control);
		}

		public PrototypeModel.Control ConvertToModel(IComponent component)
		{
			ModelControlConverter.Context context = new ModelControlConverter.Context();

			return _converter.ConvertToModel(context, component);
		}
		#endregion Methods

		#region Helper Methods

		private void SetDirtyAndUnsaved(bool dirty, bool unsaved)
		{
			// Only a change in the unsaved state raises the event. For example, calling (true,
			// true) twice raises it at most once, and a change to dirty alone never raises it.
			bool previousRequiresSave = RequiresSave;
			_isDirty = dirty;
			_isUnsaved = unsaved;

			if (previousRequiresSave != RequiresSave)
			{
				OnRequiresSaveChanged();
			}
		}

		/// <summary>
		/// Uses the _screen to create a designable model of the screen.
		/// </summary>
		/// <returns>The root component's name</returns>
		private string Load(Screen screen)
		{
			try
			{
				// The converter's result for a Screen is cast to a Control, which the root
				// component must be.
				Control control = (Control)ConvertToDesigner(screen);

				// The component was added when it was created. Adding it again does nothing on
				// .NET, but Mono gives it a second, non-root designer.
				if (control.Site == null)
				{
					_host.Container.Add((IComponent)control, control.Name);
				}
				
				return control.Name;
			}
			catch (Exception)
			{
				throw;
			}
		}

		private void ChangeService_OnComponentChanged(object sender, ComponentChangedEventArgs ce)
		{
			// A property set to its existing value does not mark the screen unsaved; a change
			// reported without old and new values always does.
			if ((ce.OldValue == null && ce.NewValue == null) || !Equals(ce.OldValue, ce.NewValue))
			{
				SetDirtyAndUnsaved(true, true);
			}
		}

		private void ChangeService_ComponentAddedOrRemoved(object sender, ComponentEventArgs e)
		{
			SetDirtyAndUnsaved(true, true);
		}

		protected virtual void OnRequiresSaveChanged()
		{
			if (RequiresSaveChanged != null)
			{
				RequiresSaveChanged(this, EventArgs.Empty);
			}
		}

		private void PerformFlushWorker()
		{
			ModelControlConverter.Context context = new ModelControlConverter.Context();

			_screen = (Screen)_converter.ConvertToModel(context, DesignScreen);
			// The mappings describe the components from this conversion, replacing those from any
			// earlier flush.
			_controlMappings = context.ControlMappings;
		}

		private void InitializeHandlers()
		{
			Screen.Added += Screen_Added;
			Screen.Removed += Screen_Removed;
		}

		private void RemoveHandlers()
		{
			Screen.Added -= Screen_Added;
			Screen.Removed -= Screen_Removed;
		}

		private void Screen_Removed(object sender, EventArgs<Screen> e)
		{
			PrototypeDesigner.Controls.PrototypeScreen designScreen =  DesignScreen;

			// When the displayed screen is removed, the model stored in its State loses its
			// InternalKey.
			if ((designScreen != null) && (designScreen.ArtifactId == e.Item.Id))
			{
				Screen model = ((Screen)designScreen.State["Screen"]);

				model.InternalKey = null;
			}
		}

		private void Screen_Added(object sender, EventArgs<Screen> e)
		{
			PrototypeDesigner.Controls.PrototypeScreen designScreen = DesignScreen;

			if ((designScreen != null) && (designScreen.ArtifactId == e.Item.Id))
			{
				// The added screen replaces the model stored under "Screen" when its Id matches
				// the displayed screen.
				designScreen.State["Screen"] = e.Item;
			}
		}

		/// <summary>
		/// Callback created by the converter to create items
		/// </summary>
		/// <param name="type">Type for the IComponent</param>
		/// <param name="sourceControl">The control that is being transferred.</param>
		/// <returns>An IComponent</returns>
		private IComponent ActivateComponent(Type type, PrototypeModel.Control sourceControl)
		{
			// On a name clash, a new name is written back into the model control so that the model
			// and the created component share it; without a name service, the clashing name is
			// passed on as it is.
			if (ComponentExists(sourceControl.Name))
			{
				INameCreationService nameService = (INameCreationService)GetService(typeof(INameCreationService));
				if (nameService != null)
				{
					// Assignment to Screens name (Name of screen is the control name of the design surface. )
					sourceControl.Name = nameService.CreateName(_host.Container, type);
				}
			}

			IComponent component = _host.CreateComponent(type, sourceControl.Name);
			_resizeService.AttachToResizeService(component);

			return component;
		}

		private bool ComponentExists(string name)
		{
			foreach (IComponent component in _host.Container.Components)
			{
				// Only Control components are compared, and case is ignored, so "Button1" clashes
				// with "button1".
				Control control = component as Control;
				if ((control != null) && control.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		#endregion Helper Methods
	}
}
