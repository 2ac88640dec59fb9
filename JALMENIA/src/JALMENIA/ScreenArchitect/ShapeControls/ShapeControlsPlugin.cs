/*
 * Adds the box, placeholder and line shape controls to the host through a Windsor container. Start
 * and Stop add this plugin to, and remove it from, the PluginManager given to the constructor.
 * CanInstall reports true only once all seven required services are registered. Install then
 * resolves each of those services and registers this plugin's models, converters for both
 * directions, model-to-control contributors, toolbox items and HTML renderers. Because Windsor's
 * Resolve throws for a missing component, Install depends on those services being present.
 * Uninstall removes nothing.
 */
using System;
using Castle.Core;
using Castle.Core.Logging;
using Castle.Windsor;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder;
using JALMENIA.ScreenArchitect.ShapeControls.Design.Converter;
using JALMENIA.ScreenArchitect.ShapeControls.Models;
using ScreenArchitect.Controls.Shape.Design;
using ScreenArchitect.Store.ControlBuilder;
using JALMENIA.ScreenArchitect.ShapeControls.Generator.Html.Rendering;
using IControlToElementConverter = ScreenArchitect.Core.Store.ControlBuilder.IControlToElementConverter;
using PrototypeBoxShape = ScreenArchitect.Controls.Shape.Design.PrototypeBoxShape;
using PrototypeHorizontalLineShape = ScreenArchitect.Controls.Shape.Design.PrototypeHorizontalLineShape;
using PrototypePlaceholderShape = ScreenArchitect.Controls.Shape.Design.PrototypePlaceholderShape;
using PrototypeVerticalLineShape = ScreenArchitect.Controls.Shape.Design.PrototypeVerticalLineShape;
using BoxShapeToElementContributor = JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder.BoxShapeToElementContributor;
using ElementToBoxShapeContributor = JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder.ElementToBoxShapeContributor;
using ElementToLineShapeContributor = JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder.ElementToLineShapeContributor;
using ElementToPlaceholderShapeContributor = JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder.ElementToPlaceholderShapeContributor;
using LineShapeToElementContributor = JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder.LineShapeToElementContributor;
using PlaceholderShapeToElementContributor = JALMENIA.ScreenArchitect.ShapeControls.ControlBuilder.PlaceholderShapeToElementContributor;

namespace JALMENIA.ScreenArchitect.ShapeControls
{
	public class ShapeControlsPlugin : IPlugin, IStartable
    {
        /// <summary>
        /// Receives this plugin in Start and drops it in Stop.
        /// </summary>
        private readonly PluginManager _pluginManager;
        private ILogger _logger;

        public ShapeControlsPlugin(PluginManager pluginManager)
        {
            if (pluginManager == null) throw new ArgumentNullException("pluginManager");
            _pluginManager = pluginManager;
        }

        /// <summary>
        /// Falls back to the shared NullLogger when none has been set, so logging calls never need
        /// a null check.
        /// </summary>
        public ILogger Logger
        {
            get
            {
                if (_logger == null) _logger = NullLogger.Instance;
                return _logger;
            }
            set { _logger = value; }
        }

        public string Name
        {
            get { return "Shape Controls"; }
        }

        public string Version
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }

        public string Description
        {
            get { return "A set of shape controls bundled with screen architect"; }
        }

        public bool CanInstall(IWindsorContainer container)
        {
            // These are exactly the seven types that Install resolves. Because the check stops at
            // the first gap, the order of the list decides only which missing service gets logged.
            Type[] types = new Type[]
            {
                typeof (IControlRegister),
                typeof (IElementToControlConverter),
                typeof (IControlToElementConverter),
                typeof (ModelControlConverter),
                typeof (IHtmlRenderer),
                typeof (IToolboxRegister),
                typeof (FileNameGenerator),
            };

            foreach (var type in types)
            {
                // Returns false on the first missing service and logs its type name at debug
                // level. A later call can succeed once that service has been registered.
                if (!container.Kernel.HasComponent(type))
                {
                    Logger.DebugFormat("Can not install Standard Controls plugin yet, awaiting for service: {0}", type.Name);
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Each step resolves its own service from the container. If a Resolve fails, the remaining
		/// steps are skipped, while registrations made by the earlier steps stay in place.
		/// </summary>
		public void Install(IWindsorContainer container)
		{
		    RegisterModels(container);
            RegisterControlToElementContributors( container );
            RegisterElementToControlContributors( container );
            RegisterModelToControlContributors( container );
            RegisterControlsInToolbox( container );
            RegisterHtmlRenderers( container );
		}

	    /// <summary>
	    /// Leaves every registration made by Install in place.
	    /// </summary>
	    public void Uninstall(IWindsorContainer container)
	    {
        }

        public void Start()
        {
            _pluginManager.RegisterPlugin(this);
        }

        public void Stop()
        {
            _pluginManager.UnregisterPlugin(this);
        }

        private void RegisterModelToControlContributors(IWindsorContainer container)
        {
            // Adds one contributor per shape model to the model-to-control converter in a single
            // call.
            var converter = container.Resolve<ModelControlConverter>();
            converter.AddContributors(
                new BoxShapeContributor(),
                new PlaceholderShapeContributor(),
                new LineShapeContributor()
                );
        }

        private void RegisterModels(IWindsorContainer container)
        {
            var register = container.Resolve<IControlRegister>();
            register.RegisterControl(typeof(BoxShapeControl));
            register.RegisterControl(typeof(PlaceholderShapeControl));
            register.RegisterControl(typeof(LineShapeControl));
        }

        private void RegisterElementToControlContributors(IWindsorContainer container)
        {
            var converter = container.Resolve<IElementToControlConverter>();

            // These contributors let the converter rebuild each shape model from a stored element;
            // the control-to-element set below handles the reverse direction for the same three
            // shapes.
            converter.RegisterContributor(new ElementToBoxShapeContributor());
            converter.RegisterContributor(new ElementToPlaceholderShapeContributor());
            converter.RegisterContributor(new ElementToLineShapeContributor());
        }

        private void RegisterControlToElementContributors(IWindsorContainer container)
        {
            var converter = container.Resolve<IControlToElementConverter>();

            converter.RegisterContributor(new BoxShapeToElementContributor());
            converter.RegisterContributor(new PlaceholderShapeToElementContributor());
            converter.RegisterContributor(new LineShapeToElementContributor());
        }

        private void RegisterHtmlRenderers(IWindsorContainer container)
        {
        	container.Resolve<FileNameGenerator>();

            var renderer = container.Resolve<IHtmlRenderer>();

            // Through RendererBase, each renderer selects its targets by exact runtime type, so an
            // instance of a subclass of a shape model would not be matched by these renderers.
            renderer.RegisterRenderer(new BoxShapeControlRenderer());
            renderer.RegisterRenderer(new PlaceholderShapeControlRenderer());
            renderer.RegisterRenderer(new LineShapeControlRenderer());
        }

        private void RegisterControlsInToolbox(IWindsorContainer container)
        {
            var toolbox = container.Resolve<IToolboxRegister>();

            // There are four toolbox items for three registered models: both line items sit beside
            // the single LineShapeControl model, whose Orientation decides horizontal or vertical
            // when it is rendered.
            toolbox.AddToolboxItem(typeof (PrototypeBoxShape));
            toolbox.AddToolboxItem(typeof (PrototypePlaceholderShape));
            toolbox.AddToolboxItem(typeof (PrototypeHorizontalLineShape));
            toolbox.AddToolboxItem(typeof (PrototypeVerticalLineShape));
        }
	}
}
