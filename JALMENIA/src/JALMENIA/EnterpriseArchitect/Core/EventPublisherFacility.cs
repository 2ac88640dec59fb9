/*
 * Hooks into the kernel so that listener components reach the event publisher. After each
 * completed registration, every valid listener handler is resolved once, and each listener
 * instance the kernel creates is handed to the publisher. The list of handled handlers is the only
 * shared state.
 */
using System.Collections.Generic;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Facilities;
using ScreenArchitect.EventPublisher;

namespace JALMENIA.EnterpriseArchitect.Core
{
    /// <summary>
    /// Adds every listener the container creates to the event publisher. Listeners are resolved
    /// by nobody, so each one is created as soon as its dependencies can be met.
    /// </summary>
    public class EventPublisherFacility : AbstractFacility
    {
        /// <summary>
        /// Handlers already resolved here, so CreateListeners resolves each one at most once.
        /// </summary>
        private readonly List<IHandler> _createdListeners = new List<IHandler>();

        protected override void Init()
        {
            Kernel.ComponentCreated += Kernel_ComponentCreated;
            Kernel.RegistrationCompleted += (sender, e) => CreateListeners();
        }

        private void Kernel_ComponentCreated(ComponentModel model, object instance)
        {
            var listener = instance as IListener;
            // A listener created while no publisher is registered is not added.
            if (listener != null && Kernel.HasComponent(typeof (IEventPublisher)))
            {
                Kernel.Resolve<IEventPublisher>().AddListener(listener);
            }
        }

        private void CreateListeners()
        {
            if (!Kernel.HasComponent(typeof (IEventPublisher)))
            {
                return;
            }
            foreach (IHandler handler in Kernel.GetAssignableHandlers(typeof (IListener)))
            {
                // Handlers still waiting for dependencies are tried again after the next
                // registration.
                if (handler.CurrentState == HandlerState.Valid && !_createdListeners.Contains(handler))
                {
                    _createdListeners.Add(handler);
                    // Resolving raises ComponentCreated, which adds the new instance to the
                    // publisher.
                    handler.Resolve(CreationContext.CreateEmpty());
                }
            }
        }
    }
}
