/*
 * Windsor starts this component, and the component then adds itself to the plugin manager, and
 * removes itself again when stopped. CanInstall checks the container for every service that
 * Install later resolves. Install then feeds the standard controls into those shared services:
 * control models, converters in both directions between elements and controls, model-to-control
 * contributors, toolbox entries and HTML renderers. Install should run only after CanInstall has
 * returned true, because resolving a service that is not registered throws in Windsor. The only
 * state is the plugin manager given at construction and a logger that falls back to a null logger.
 */
using System;
using Castle.Core;
using Castle.Core.Logging;
using Castle.Windsor;
using AlviTec.EnterpriseArchitect.API.Repositories;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Converter;
using JALMENIA.ScreenArchitect.PrototypeDesigner.Toolbox;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.Rendering;
using JALMENIA.ScreenArchitect.PrototypeGenerator.Html.TemplateEngine;
using JALMENIA.ScreenArchitect.PrototypeModel;
using JALMENIA.ScreenArchitect.StandardControls.ControlBuilder;
using JALMENIA.ScreenArchitect.StandardControls.Design;
using JALMENIA.ScreenArchitect.StandardControls.Design.Converter;
using JALMENIA.ScreenArchitect.StandardControls.Design.Grid;
using JALMENIA.ScreenArchitect.StandardControls.Generator.Html.Rendering;
using JALMENIA.ScreenArchitect.StandardControls.Models;
using JALMENIA.ScreenArchitect.StandardControls.Models.Grid;
using ScreenArchitect.Controls.Standard.ControlBuilder;
using ScreenArchitect.Controls.Standard.Design;
using ScreenArchitect.Controls.Standard.Design.Converter;
using ScreenArchitect.Controls.Standard.Design.Tree;
using ScreenArchitect.Controls.Standard.Generator.Html.Rendering;
using ScreenArchitect.Controls.Standard.Models;
using ScreenArchitect.Core.Store.ControlBuilder;
using ScreenArchitect.Store.ControlBuilder;

namespace JALMENIA.ScreenArchitect.StandardControls
{
	/// <summary>
	/// Registers the standard controls with the toolbox, converters and HTML generator once the
	/// services they need are in the container.
	/// </summary>
	public class StandardControlsPlugin : IPlugin, IStartable
	{
		/// <summary>
		/// The plugin manager is required because Start and Stop both call it. A null argument
		/// fails here, at construction, instead of later in Start.
		/// </summary>
		public StandardControlsPlugin(PluginManager pluginManager)
		{
			if (pluginManager == null)
				throw new ArgumentNullException("pluginManager");

			_pluginManager = pluginManager;
		}


		/// <summary>
		/// A public settable property like this one is how Castle components usually receive an
		/// optional logger. When nothing sets it, the getter still supplies a usable logger.
		/// </summary>
		public ILogger Logger
		{
			get
			{
				// Falls back to a null logger so callers never need a null check when no logger
				// has been injected.
				if (_logger == null)
					_logger = NullLogger.Instance;
				
				return _logger;
			}
			// Assigning null is allowed. The next read of the property replaces it with
			// NullLogger.Instance.
			set { _logger = value; }
		}
		

		#region IPlugin Members

		public string         Name        { get { return "Standard Controls"; } }
		public string         Version     { get { return GetType().Assembly.GetName().Version.ToString(); } }
		public string         Description { get { return "The standard UI controls bundled with screen architect"; } }

		/// <summary>
		/// Returns false until every service used by Install is registered, so installation can be
		/// retried later.
		/// </summary>
		public bool CanInstall(IWindsorContainer container)
		{
			// This list must cover every Resolve call reached from Install. If a new Resolve is
			// added without its type here, Install can throw instead of waiting.
			// ModelControlConverter and FileNameGenerator are checked as concrete types, and
			// HasComponent accepts them like the interfaces.
			var dependencies = new[]
				{
					typeof(IControlRegister),
					typeof(IElementToControlConverter),
					typeof(IControlToElementConverter),
					typeof(ModelControlConverter),
					typeof(IHtmlRenderer),
					typeof(IToolboxRegister),
					typeof(FileNameGenerator),
					typeof(IElementRepository),
				};

			// Stops at the first missing service and logs only that one.
			foreach (var type in dependencies)
				if (!container.Kernel.HasComponent(type))
				{
					// The message is at debug level only. With the default null logger, nothing is
					// written.
					Logger.DebugFormat("Can not install Standard Controls plugin yet, awaiting for service: {0}", type.Name);
					return false;
				}

			// A true result means only that the services exist. It does not mean that Install has
			// run.
			return true;
		}

		/// <summary>
		/// Each step resolves services that CanInstall has already checked for.
		/// </summary>
		public void Install(IWindsorContainer container)
		{
			// The steps run in this order with no rollback. If one of them throws, the
			// registrations made by earlier steps stay in the shared services and the later steps
			// never run.
			RegisterModels(container);
			RegisterControlToElementContributors(container);
			RegisterElementToControlContributors(container);
			RegisterModelToControlContributors(container);
			RegisterControlsInToolbox(container);
			RegisterHtmlRenderers(container);
		}

		/// <summary>
		/// Nothing is removed on uninstall. The registrations stay in the shared services for the
		/// life of the container.
		/// </summary>
		public void Uninstall(IWindsorContainer container)
		{}

		#endregion


		#region IStartable Members

		/// <summary>
		/// Registration with the plugin manager happens on start rather than in the constructor, so
		/// it follows the component lifecycle.
		/// </summary>
		public void Start()
		{
			// This passes this same instance, so the plugin manager holds the object whose
			// CanInstall and Install it will see.
			_pluginManager.RegisterPlugin(this);
		}

		public void Stop()
		{
			// Stop undoes only the plugin manager registration. Everything that Install added to
			// the shared services stays in place.
			_pluginManager.UnregisterPlugin(this);
		}

		#endregion


		private void RegisterModelToControlContributors(IWindsorContainer container)
		{
			// All twenty contributors are handed over in a single AddContributors call on the
			// converter resolved by its concrete type.
			var converter = container.Resolve<ModelControlConverter>();
			converter.AddContributors(new ButtonContributor(),
			                          new LabelContributor(),
			                          new TextBoxContributor(),
			                          new CheckBoxContributor(),
			                          new RadioButtonContributor(),
			                          new ComboBoxContributor(),
			                          new ListBoxContributor(),
			                          new LinkLabelContributor(),
			                          new ImageContributor(),
			                          new NavigatorContributor(),
			                          new PanelContributor(),
			                          new GridContributor(),
			                          new TableContributor(),
			                          new GroupBoxContributor(),
			                          new TabSetContributor(),
			                          new TabPageContributor(),
			                          new TreeContributor(),
			                          new NoteContributor(),
			                          new TransparentLinkContributor(),
			                          new PreviewExcludableContributor());
		}

		/// <summary>
		/// Only these model types are registered here. Button, label, panel, tab set and tab page
		/// models are not in this list although they have contributors.
		/// </summary>
		private void RegisterModels(IWindsorContainer container)
		{
			// These are model types, not the designer controls that go into the toolbox. Each type
			// is registered once, through one call each.
			var controlRegister = container.Resolve<IControlRegister>();
			controlRegister.RegisterControl(typeof(TextBoxControl));
			controlRegister.RegisterControl(typeof(CheckBoxControl));
			controlRegister.RegisterControl(typeof(RadioButtonControl));
			controlRegister.RegisterControl(typeof(ComboBoxControl));
			controlRegister.RegisterControl(typeof(ListBoxControl));
			controlRegister.RegisterControl(typeof(LinkLabelControl));
			controlRegister.RegisterControl(typeof(ImageControl));
			controlRegister.RegisterControl(typeof(GridControl));
			controlRegister.RegisterControl(typeof(TableControl));
			controlRegister.RegisterControl(typeof(GroupBoxControl));
			controlRegister.RegisterControl(typeof(TreeControl));
			controlRegister.RegisterControl(typeof(NoteControl));
			controlRegister.RegisterControl(typeof(TransparentLinkControl));
		}

		private void RegisterElementToControlContributors(IWindsorContainer container)
		{
			// Every contributor below gets a new instance. Only the table, grid and tree
			// contributors receive the repository, and they share the single resolved instance.
			var converter = container.Resolve<IElementToControlConverter>();
			// IElementRepository is resolved here and is in the CanInstall dependency list.
			var repository = container.Resolve<IElementRepository>();

			converter.RegisterContributor(new ElementToTabControlContributor());
			converter.RegisterContributor(new ElementToTabPageContributor());
			converter.RegisterContributor(new ElementToTableContributor(repository));
			converter.RegisterContributor(new ElementToGridContributor(repository));
			converter.RegisterContributor(new ElementToTreeContributor(repository));
			converter.RegisterContributor(new ElementToGroupBoxContributor());
			converter.RegisterContributor(new ElementToPanelContributor());
			converter.RegisterContributor(new ElementToButtonContributor());
			converter.RegisterContributor(new ElementToLabelContributor());
			converter.RegisterContributor(new ElementToTextBoxContributor());
			converter.RegisterContributor(new ElementToCheckBoxContributor());
			converter.RegisterContributor(new ElementToRadioButtonContributor());
			converter.RegisterContributor(new ElementToComboBoxContributor());
			converter.RegisterContributor(new ElementToListBoxContributor());
			converter.RegisterContributor(new ElementToLinkLabelContributor());
			converter.RegisterContributor(new ElementToImageContributor());
			converter.RegisterContributor(new ElementToNoteContributor());
			converter.RegisterContributor(new ElementToPreviewExcludableContributor());
			converter.RegisterContributor(new ElementToAbstractListContributor());
			converter.RegisterContributor(new ElementToTransparentLinkContributor());
		}

		private void RegisterControlToElementContributors(IWindsorContainer container)
		{
			// This list mirrors the element-to-control registrations entry for entry and in the
			// same order. The same three contributors (table, grid and tree) take the repository.
			// The first entry pairs TabSet here with TabControl there.
			var converter = container.Resolve<IControlToElementConverter>();
			var repository = container.Resolve<IElementRepository>();

			converter.RegisterContributor(new TabSetToElementContributor());
			converter.RegisterContributor(new TabPageToElementContributor());
			converter.RegisterContributor(new TableToElementContributor(repository));
			converter.RegisterContributor(new GridToElementContributor(repository));
			converter.RegisterContributor(new TreeToElementContributor(repository));
			converter.RegisterContributor(new GroupBoxToElementContributor());
			converter.RegisterContributor(new PanelToElementContributor());
			converter.RegisterContributor(new ButtonToElementContributor());
			converter.RegisterContributor(new LabelToElementContributor());
			converter.RegisterContributor(new TextBoxToElementContributor());
			converter.RegisterContributor(new CheckBoxToElementContributor());
			converter.RegisterContributor(new RadioButtonToElementContributor());
			converter.RegisterContributor(new ComboBoxToElementContributor());
			converter.RegisterContributor(new ListBoxToElementContributor());
			converter.RegisterContributor(new LinkLabelToElementContributor());
			converter.RegisterContributor(new ImageToElementContributor());
			converter.RegisterContributor(new NoteToElementContributor());
			converter.RegisterContributor(new PreviewExcludableToElementContributor());
			converter.RegisterContributor(new AbstractListToElementContributor());
			converter.RegisterContributor(new TransparentLinkToElementContributor());
		}

		private void RegisterHtmlRenderers(IWindsorContainer container)
		{
			// The result is discarded. Only the act of resolving the file name generator is wanted
			// before the renderers are registered.
			container.Resolve<FileNameGenerator>();
			// All renderers below go into this one renderer service, resolved after the file name
			// generator.
			var htmlRenderer = container.Resolve<IHtmlRenderer>();

			// The first three use RegisterRenderers and the rest use RegisterRenderer.
			htmlRenderer.RegisterRenderers(new TableControlRenderer());
			htmlRenderer.RegisterRenderers(new GridControlRenderer());
			htmlRenderer.RegisterRenderers(new GroupBoxControlRenderer());
			// From this line on, each renderer is added on its own with RegisterRenderer.
			// TabControlRenderer stands for both the tab set and the tab page, as there is no
			// separate tab page renderer.
			htmlRenderer.RegisterRenderer(new PanelControlRenderer());
			htmlRenderer.RegisterRenderer(new ButtonControlRenderer());
			htmlRenderer.RegisterRenderer(new LabelControlRenderer());
			htmlRenderer.RegisterRenderer(new TextBoxControlRenderer());
			htmlRenderer.RegisterRenderer(new CheckBoxControlRenderer());
			htmlRenderer.RegisterRenderer(new RadioButtonControlRenderer());
			htmlRenderer.RegisterRenderer(new ComboBoxControlRenderer());
			htmlRenderer.RegisterRenderer(new ListBoxControlRenderer());
			htmlRenderer.RegisterRenderer(new LinkLabelControlRenderer());
			htmlRenderer.RegisterRenderer(new ImageControlRenderer());
			htmlRenderer.RegisterRenderer(new TabControlRenderer());
			htmlRenderer.RegisterRenderer(new TreeControlRenderer());
			htmlRenderer.RegisterRenderer(new NoteControlRenderer());
			htmlRenderer.RegisterRenderer(new TransparentLinkControlRenderer());
		}

		private void RegisterControlsInToolbox(IWindsorContainer container)
		{
			// The toolbox gets the seventeen Prototype designer control types, one AddToolboxItem
			// call each. This list includes panel, button, label and tab set, which RegisterModels
			// leaves out.
			var toolbox = container.Resolve<IToolboxRegister>();
			toolbox.AddToolboxItem(typeof(PrototypePanel));
			toolbox.AddToolboxItem(typeof(PrototypeButton));
			toolbox.AddToolboxItem(typeof(PrototypeLabel));
			toolbox.AddToolboxItem(typeof(PrototypeTextBox));
			toolbox.AddToolboxItem(typeof(PrototypeCheckBox));
			toolbox.AddToolboxItem(typeof(PrototypeRadioButton));
			toolbox.AddToolboxItem(typeof(PrototypeComboBox));
			toolbox.AddToolboxItem(typeof(PrototypeListBox));
			toolbox.AddToolboxItem(typeof(PrototypeLinkLabel));
			toolbox.AddToolboxItem(typeof(PrototypeImage));
			toolbox.AddToolboxItem(typeof(PrototypeTable));
			toolbox.AddToolboxItem(typeof(PrototypeGrid));
			toolbox.AddToolboxItem(typeof(PrototypeGroupBox));
			toolbox.AddToolboxItem(typeof(PrototypeTabSet));
			toolbox.AddToolboxItem(typeof(PrototypeTree));
			toolbox.AddToolboxItem(typeof(PrototypeNote));
			toolbox.AddToolboxItem(typeof(PrototypeTransparentLink));
		}


		/// <summary>
		/// This field is set once in the constructor and is never null after it. Start and Stop use
		/// it.
		/// </summary>
		private readonly PluginManager _pluginManager;

		/// <summary>
		/// This field stays null until the Logger setter runs or the getter first fills it with
		/// NullLogger.Instance.
		/// </summary>
		private ILogger _logger;
	}
}
