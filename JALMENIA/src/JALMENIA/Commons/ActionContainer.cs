using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Core;
using Castle.MicroKernel;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Finds the container's IAction components by type or by name.
    /// </summary>
    public class ActionContainer
    {
        private readonly IKernel _kernel;
        private Dictionary<Type, IAction> _actionsByType;
        private Dictionary<string, IAction> _actionsByName;

        public ActionContainer(IKernel kernel)
        {
            if (kernel == null)
            {
                throw new ArgumentNullException("kernel");
            }

            _kernel = kernel;
        }

        /// <summary>
        /// The action of exactly this type, or null if there is none.
        /// </summary>
        public IAction this[Type actionType]
        {
            get
            {
                EnsureActionsLoaded();
                IAction action;
                _actionsByType.TryGetValue(actionType, out action);
                return action;
            }
        }

        /// <summary>
        /// The action whose Name is this, or null if there is none.
        /// </summary>
        public IAction this[string name]
        {
            get
            {
                EnsureActionsLoaded();
                IAction action;
                _actionsByName.TryGetValue(name, out action);
                return action;
            }
        }

        /// <summary>
        /// Invokes the action of this type with no arguments; does nothing if there is none.
        /// </summary>
        public void InvokeAction(Type actionType)
        {
            IAction action = this[actionType];
            if (action != null)
            {
                action.Invoke(null);
            }
        }

        /// <summary>
        /// Actions are resolved on first use, not in the constructor, because they may be
        /// registered after this container is created. An action whose services are not there
        /// yet (the window services MainForm registers) is resolved on a later use.
        /// </summary>
        private void EnsureActionsLoaded()
        {
            if (_actionsByType == null)
            {
                _actionsByType = new Dictionary<Type, IAction>();
                _actionsByName = new Dictionary<string, IAction>();
            }

            // GetAssignableHandlers also finds actions registered only under their own type,
            // which ResolveAll<IAction> would miss.
            foreach (IHandler handler in _kernel.GetAssignableHandlers(typeof(IAction)))
            {
                ComponentModel model = handler.ComponentModel;
                if (_actionsByType.ContainsKey(model.Implementation) || handler.CurrentState != HandlerState.Valid)
                {
                    continue;
                }
                var action = (IAction)_kernel.Resolve(model.Name, model.Services.First());
                _actionsByType[action.GetType()] = action;
                _actionsByName[action.Name] = action;
            }
        }
    }
}
