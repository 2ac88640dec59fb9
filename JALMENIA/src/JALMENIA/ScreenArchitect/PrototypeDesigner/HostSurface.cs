using System;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms.Design;
using JALMENIA.Commons;
using JALMENIA.Commons.ExceptionHandling;
using JALMENIA.Commons.Clipboard;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Services;
using JALMENIA.ScreenArchitect.PrototypeModel;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner
{
    /// <summary>
    /// Host surface for a Screen.
    /// </summary>
    public class HostSurface : DesignSurface
    {
        private readonly ModelControlConverter _controlConverter;
        private readonly HostSurfaceManager _manager;
        private ScreenLoader _loader;
        private UndoEngineService _undoEngine;

        /// <summary>
        /// Initializes a new <see cref="HostSurface"/>.
        /// </summary>
        public HostSurface(IServiceProvider parentProvider, HostSurfaceManager manager,
                           ModelControlConverter controlConverter) : base(parentProvider)
        {
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            if (controlConverter == null)
            {
                throw new ArgumentNullException("controlConverter");
            }

            _manager = manager;
            _controlConverter = controlConverter;

            // The menu command service is registered in the constructor, before any screen is
            // loaded.
            ConfigureMenuCommandService();
            ConfigureDesigner();
        }

        /// <summary>
        /// Gets a value if changes need to be saved.
        /// </summary>
        public bool RequiresSave
        {
            // Reading this before Load has been called fails, because no loader exists yet.
            get { return _loader.RequiresSave; }
        }

        /// <summary>
        /// Gets thehost surface manager that this surface belongs to.
        /// </summary>
        public HostSurfaceManager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// Raised when the loaded screen is saved or unsaved.
        /// </summary>
        public event EventHandler RequiresSaveChanged;

        /// <summary>
        /// Actives this design surface, it will be visible.
        /// </summary>
        /// <remarks>
        /// This method should only be called by the host surface manager.
        /// </remarks>
        public void Activate()
        {
            _manager.ActiveDesignSurface = this;
        }

        /// <summary>
        /// Deactivates this design surface, it will be hidden.
        /// </summary>
        /// <remarks>
        /// This method should only be called by the host surface manager.
        /// </remarks>
        public void Deactivate()
        {
            _manager.ActiveDesignSurface = null;
        }

        /// <summary>
        /// Loads the surface with the specified screen.
        /// </summary>
        public void Load(Screen screen)
        {
            // Every call creates a new loader, and the handler attached to the previous loader is
            // not removed.
            _loader = new ScreenLoader(screen, _controlConverter, IoC.Resolve<IResizeService>());
            _loader.RequiresSaveChanged += Loader_RequiresSaveChanged;

            BeginLoad(_loader);
            _loader.CompleteLoad();
            // Services are added after BeginLoad, so they are not in place while the loader is
            // running.
            Initialize();
        }

        /// <summary>
        /// Raises the requires save changed event.
        /// </summary>
        protected virtual void OnRequiresSaveChanged()
        {
            EventHandler handler = RequiresSaveChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Converts the screen into the prototype model.
        /// </summary>
        public LoadedScreen ToScreen()
        {
            Screen screen = _loader.ToScreen();
            return new LoadedScreen(screen, _loader.ControlMappings);
        }

        /// <summary>
        /// Indicates if the loader is for the specified screen id.
        /// </summary>
        public bool IsLoaderForScreen(Guid id)
        {
            // Returns false before Load, unlike the other members that use the loader.
            return _loader != null && _loader.IsLoaderForScreen(id);
        }

        /// <summary>
        /// Marks the loaded screen saved, so any changes are no longer identified as changed.
        /// </summary>
        public void SetSaved()
        {
            _loader.SetSaved();
        }

        /// <summary>
        /// Adds and override services.
        /// </summary>
        public void Initialize()
        {
            // Initialize runs on every Load, and ServiceContainer.AddService throws when a service
            // type is already present, so a second Load on the same surface fails here.
            ServiceContainer.AddService(typeof (INameCreationService), new NameCreationService());
            ServiceContainer.AddService(typeof (IDesignerSerializationService),
                                        new DesignerSerializationService(this));
            ServiceContainer.AddService(typeof (ComponentSerializationService),
                                        new CodeDomComponentSerializationService(this));

            IResizeService service = IoC.Resolve<IResizeService>();
            // The resize service is resolved from the container, not created per surface, and
            // attaches itself to this surface's designer services.
            service.AttachToDesignerServices(ServiceContainer);

            // Mono's UndoEngine breaks editing itself (a delete throws inside it), so there the
            // designer runs without undo.
            if (!EnvironmentDetails.IsMono)
            {
                _undoEngine = new UndoEngineService(this);
                ServiceContainer.AddService(typeof (IUndoHandler), _undoEngine);
            }
        }

        private void Loader_RequiresSaveChanged(object sender, EventArgs e)
        {
            OnRequiresSaveChanged();
        }

        private void ConfigureMenuCommandService()
        {
            IClipboardMonitorService clip = IoC.Resolve<IClipboardMonitorService>();
            ActionContainer actions = IoC.Resolve<ActionContainer>();

            ServiceContainer.AddService(typeof (IMenuCommandService), new DefaultMenuCommandService(ServiceContainer, clip, actions));
        }

        private void ConfigureDesigner()
        {
            // These options turn off the grid in favour of snap lines and show smart tags
            // automatically for the selected object. Mono implements neither
            // WindowsFormsDesignerOptionService.CompatibilityOptions nor DesignerOptions, so the
            // options are published by a service of their own.
            var optionService = new OptionService();

            ServiceContainer.AddService(typeof (DesignerOptionService), optionService);
            ServiceContainer.AddService(typeof (IDesignerOptionService), optionService);
        }

        private class OptionService : DesignerOptionService
        {
            protected override void PopulateOptionCollection(DesignerOptionCollection options)
            {
                if (options.Parent == null)
                {
                    CreateOptionCollection(CreateOptionCollection(options, "WindowsFormsDesigner", null), "General", new Options());
                }
            }
        }

        private class Options
        {
            public bool ShowGrid { get { return false; } }
            public bool DrawGrid { get { return false; } }
            public bool SnapToGrid { get { return false; } }
            public Size GridSize { get { return new Size(8, 8); } }
            public bool UseSnapLines { get { return true; } }
            public bool UseSmartTags { get { return true; } }
            public bool ObjectBoundSmartTagAutoShow { get { return true; } }
        }
    }
}
