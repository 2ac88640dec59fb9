using System;
using System.Collections.Generic;
using System.ComponentModel;
using Castle.Core.Logging;
using JALMENIA.Commons;
using JALMENIA.ScreenArchitect.PrototypeModel;
using Control = JALMENIA.ScreenArchitect.PrototypeModel.Control;
using ContainerControl = JALMENIA.ScreenArchitect.PrototypeModel.ContainerControl;

namespace JALMENIA.ScreenArchitect.PrototypeDesigner.Converter
{
    /// <summary>
    /// Converts <see cref="PrototypeModel.Screen"/>s to <see cref="PrototypeDesigner.Controls.PrototypeScreen"/> and vice-versa.
    /// </summary>
    /// <remarks>
    /// This class is not thread-safe.
    /// </remarks>
    public class ModelControlConverter
    {
        /// <summary>
        /// Contributors run in registration order, so the default contributors added by the
        /// parameterless constructor act before any added later.
        /// </summary>
        private readonly List<IDesignToModelContributor> _designToModelContributors = new List<IDesignToModelContributor>();
        private readonly List<IModelToDesignContributor> _modelToDesignContributors = new List<IModelToDesignContributor>();
        private ILogger _logger;

        /// <summary>
        /// Initializes a new <see cref="ModelControlConverter"/> with the default contributors.
        /// </summary>
        public ModelControlConverter() : this(new CommonContributor(), new ScreenContributor())
        {
        }

        /// <summary>
        /// Initializes a new <see cref="ModelControlConverter"/> with the specified contributors.
        /// </summary>
        /// <remarks>
        /// Any contributor that is also an implementation of <see cref="IInstallableConverter"/> will have the chance
        /// to install any needed event handlers.
        /// </remarks>
        public ModelControlConverter(params object[] contributors)
        {
            AddContributors(contributors);
        }

        /// <summary>
        /// Gets the current logger.
        /// </summary>
        public ILogger Logger
        {
            // The logger is resolved lazily from the container on first use, so a logger assigned
            // through the setter before that point means the container is never consulted.
            get { return _logger ?? (_logger = IoC.Resolve<ILoggerFactory>().Create(GetType())); }
            set { _logger = value; }
        }

        /// <summary>
        /// Raised prior to building the destination control's child controls from the source component.
        /// </summary>
        /// <remarks>
        /// Use this event to clean up any original child models if needed.
        /// </remarks>
        public event EventHandler<BuildingEventArgs> BuildingChildModels;

        /// <summary>
        /// Raised after building the destination control's child controls from the source component.
        /// </summary>
        public event EventHandler<BuildingEventArgs> BuiltChildModels;

        /// <summary>
        /// Raised prior to building the destination component's children from the source control.
        /// </summary>
        /// <remarks>
        /// Use this event to clean up any original child components if needed.
        /// </remarks>
        public event EventHandler<BuildingEventArgs> BuildingChildComponents;

        /// <summary>
        /// Raised after building the destination component's children from the source control.
        /// </summary>
        public event EventHandler<BuildingEventArgs> BuiltChildComponents;

        /// <summary>
        /// Raised once after a child model is created and built from a component.
        /// </summary>
        public event EventHandler<BuildingChildEventArgs> BuiltChildModel;

        /// <summary>
        /// Raised once after a child component is created and built from a model.
        /// </summary>
        public event EventHandler<BuildingChildEventArgs> BuiltChildComponent;

        /// <summary>
        /// Adds contributors to the converter.
        /// </summary>
        /// <remarks>
        /// Any contributor that is also an implementation of <see cref="IInstallableConverter"/> will have the chance
        /// to install any needed event handlers.
        /// </remarks>
        public void AddContributors(params object[] contributors)
        {
            if (contributors != null)
            {
                foreach (object contributor in contributors)
                {
                    // A contributor may implement either direction, both, or neither; one that
                    // implements neither and is not installable is silently ignored.
                    RegisterContributor(contributor);
                }
            }
        }

        /// <summary>
        /// Registers the contributor.
        /// </summary>
        /// <remarks>
        /// Any contributor that is also an implementation of <see cref="IInstallableConverter"/> will have the chance
        /// to install any needed event handlers.
        /// </remarks>
        public void RegisterContributor(object contributor)
        {
            // One object can be registered in both lists, so a contributor implementing both
            // interfaces takes part in both directions of conversion.
            var designToModelContributor = contributor as IDesignToModelContributor;
            var modelToDesignContributor = contributor as IModelToDesignContributor;

            if (designToModelContributor != null)
            {
                _designToModelContributors.Add(designToModelContributor);
            }

            if (modelToDesignContributor != null)
            {
                _modelToDesignContributors.Add(modelToDesignContributor);
            }

            var installableConverter = contributor as IInstallableConverter;
            if (installableConverter != null)
            {
                // Install runs during registration, and so during the constructor for contributors
                // passed to it; handlers attached here see every conversion this converter
                // performs afterwards.
                installableConverter.Install(this);
            }
        }

        /// <summary>
        /// Converts to a model.
        /// </summary>
        public Control ConvertToModel(Context context, IComponent sourceComponent)
        {
            Control newControl = CreateControl(sourceComponent);
            // The mapping is registered before the control is built or its children are converted,
            // so a parent's mapping always precedes its children's. Converting the same component
            // twice in one context throws, because the dictionary rejects duplicate keys.
            context.RegisterMapping(newControl, sourceComponent);

            // Every contributor whose CanContribute accepts the pair is applied, not just the
            // first, so later contributors can overwrite values set by earlier ones.
            BuildControl(newControl, sourceComponent);

            var newContainer = newControl as ContainerControl;
            var sourceContainer = sourceComponent as System.Windows.Forms.Control;

            // Children are converted only when the model is a container and the source is a
            // Windows Forms control; otherwise any children of the source are dropped.
            if (newContainer != null && sourceContainer != null)
            {
                BuildChildControls(context, newContainer, sourceContainer);
            }

            return newControl;
        }

        /// <summary>
        /// Called prior to building child models.
        /// </summary>
        protected virtual void OnBuildingChildModels(Control control, IComponent component)
        {
            EventHandler<BuildingEventArgs> handler = BuildingChildModels;
            if (handler != null)
            {
                handler(this, new BuildingEventArgs(control, component));
            }
        }

        /// <summary>
        /// Converts to a designer component.
        /// </summary>
        public IComponent ConvertToDesigner(Context context, Control sourceControl)
        {
            return ConvertToDesigner(context, DefaultActivator, sourceControl);
        }

        /// <summary>
        /// Converts to a designer component.
        /// </summary>
        public IComponent ConvertToDesigner(Context context, ActivatorDelegate activator, Control sourceControl)
        {
            IComponent newComponent = CreateComponent(activator, sourceControl);
            // Only the root control is mapped in this direction; BuildChildComponents does not
            // receive the context, so child models get no entries in the mapping.
            context.RegisterMapping(sourceControl, newComponent);

            BuildComponent(newComponent, sourceControl);

            var newControl = newComponent as System.Windows.Forms.Control;
            var sourceContainer = sourceControl as ContainerControl;

            if (newControl != null && sourceContainer != null)
            {
                // Child conversion uses the same activator as the root, so a custom activator
                // applies to the whole tree.
                BuildChildComponents(activator, newControl, sourceContainer);
            }

            return newComponent;
        }

        private void BuildChildControls(Context context, ContainerControl destinationContainer, System.Windows.Forms.Control sourceControl)
        {
            OnBuildingChildModels(destinationContainer, sourceControl);

            // Z-order is the index in the source Controls collection, so the first child gets 0,
            // the next 1, and so on; converting back sorts on this value to restore the order.
            int zOrder = 0;
            foreach (IComponent childComponent in sourceControl.Controls)
            {
                // Recursion through ConvertToModel registers each child's mapping and converts its
                // own children before ZOrder is set and it is added to the parent.
                Control childModel = ConvertToModel(context, childComponent);
                childModel.ZOrder = zOrder++;
                destinationContainer.Controls.Add(childModel);
                // At this point the child model is fully built and already added to its parent
                // model.
                OnBuiltChildModel(childModel, childComponent, destinationContainer, sourceControl);
            }

            OnBuiltChildModels(destinationContainer, sourceControl);
        }

        private void OnBuiltChildModel(Control model, IComponent component, ContainerControl parentModel,
                                       System.Windows.Forms.Control parentComponent)
        {
            EventHandler<BuildingChildEventArgs> handler = BuiltChildModel;
            if (handler != null)
            {
                handler(this, new BuildingChildEventArgs(model, component, parentModel, parentComponent));
            }
        }

        private void OnBuiltChildModels(ContainerControl container, System.Windows.Forms.Control control)
        {
            EventHandler<BuildingEventArgs> handler = BuiltChildModels;
            if (handler != null)
            {
                handler(this, new BuildingEventArgs(container, control));
            }
        }

        private void BuildControl(Control destinationControl, IComponent sourceComponent)
        {
            foreach (IDesignToModelContributor contributor in _designToModelContributors)
            {
                if (contributor.CanContribute(destinationControl, sourceComponent))
                {
                    contributor.Contribute(destinationControl, sourceComponent);
                }
            }
        }

        private Control CreateControl(IComponent source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Activation uses the first contributor that accepts the source, so registration order
            // decides which model type is created when several could apply.
            foreach (IDesignToModelContributor contributor in _designToModelContributors)
            {
                if (contributor.CanActivate(source))
                {
                    return contributor.Activate(source);
                }
            }

            // No registered contributor accepts the source, so the component cannot be mapped to a
            // model type.
            throw new ConverterException("No contributor found to activate control from component of type \"{0}\"",
                                         source.GetType());
        }

        private void BuildComponent(IComponent destinationComponent, Control sourceControl)
        {
            foreach (IModelToDesignContributor contributor in _modelToDesignContributors)
            {
                if (contributor.CanContribute(destinationComponent, sourceControl))
                {
                    contributor.Contribute(destinationComponent, sourceControl);
                }
            }
        }

        private void BuildChildComponents(ActivatorDelegate activator, System.Windows.Forms.Control destinationControl,
                                          ContainerControl sourceContainer)
        {
            OnBuildingChildComponents(sourceContainer, destinationControl);

            // Children are created in ascending ZOrder so that adding them in turn rebuilds the
            // stacking order recorded by BuildChildControls.
            foreach (Control childModel in sourceContainer.Controls.SortByZOrder())
            {
                IComponent childComponent = CreateComponent(activator, childModel);
                BuildComponent(childComponent, childModel);

                var childControl = childComponent as System.Windows.Forms.Control;
                var childContainer = childModel as ContainerControl;
                if (childContainer != null)
                {
                    // Grandchildren are built and added before this child is attached to its
                    // parent, so the whole subtree is complete when it is added.
                    BuildChildComponents(activator, childControl, childContainer);
                }

                // A model that converts to a component which is not a Windows Forms control cannot
                // be parented, so the conversion stops with an exception.
                if (childControl != null)
                {
                    destinationControl.Controls.Add(childControl);
                }
                else
                {
                    throw new ConverterException(
                        "At current the converter does not support IComponent instances which are not derived from System.Windows.Forms.Control, the component \"{0}\" can not be processed", childComponent.GetType());
                }

                OnBuiltChildComponent(childModel, childComponent, sourceContainer, destinationControl);
            }

            OnBuiltChildComponents(sourceContainer, destinationControl);
        }

        private void OnBuiltChildComponents(ContainerControl model, System.Windows.Forms.Control component)
        {
            EventHandler<BuildingEventArgs> handler = BuiltChildComponents;
            if (handler != null)
            {
                handler(this, new BuildingEventArgs(model, component));
            }
        }

        private void OnBuiltChildComponent(Control model, IComponent component, ContainerControl parentModel,
                                           System.Windows.Forms.Control parentComponent)
        {
            EventHandler<BuildingChildEventArgs> handler = BuiltChildComponent;
            if (handler != null)
            {
                handler(this, new BuildingChildEventArgs(model, component, parentModel, parentComponent));
            }
        }

        private void OnBuildingChildComponents(ContainerControl model, System.Windows.Forms.Control component)
        {
            EventHandler<BuildingEventArgs> handler = BuildingChildComponents;
            if (handler != null)
            {
                handler(this, new BuildingEventArgs(model, component));
            }
        }

        private IComponent CreateComponent(ActivatorDelegate activator, Control source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // As in CreateControl, the first contributor that accepts the model is the only one
            // that activates it.
            foreach (IModelToDesignContributor contributor in _modelToDesignContributors)
            {
                if (contributor.CanActivate(source))
                {
                    return contributor.Activate(activator, source);
                }
            }

            throw new ConverterException(
                "No contributor found to activate component from control of of type \"{0}\"",
                source.GetType());
        }

        private IComponent DefaultActivator(Type type, Control control)
        {
            // Only types with a public parameterless constructor can be created; the control
            // argument is ignored.
            return (IComponent) type.GetConstructor(Type.EmptyTypes).Invoke(null);
        }

        /// <summary>
        /// Captures state for a conversion.
        /// </summary>
        public class Context
        {
            private readonly Dictionary<Control, IComponent> _controlMappings = new Dictionary<Control, IComponent>();

            /// <summary>
            /// Gets a mapping of destination control to controls.
            /// </summary>
            public Dictionary<Control, IComponent> ControlMappings
            {
                get { return _controlMappings; }
            }

            /// <summary>
            /// Registers a mapping of the destination control to the originating control.
            /// </summary>
            public void RegisterMapping(Control fromControl, IComponent toComponent)
            {
                // Add throws when a control is registered twice, so a context should be used for a
                // single conversion.
                _controlMappings.Add(fromControl, toComponent);
            }
        }
    }
}
