/*
 * Builds a Windsor container, stores it in IoC, and resolves from it the IAddin to decorate.
 * Failures during construction are logged instead of thrown, which leaves the inner add-in unset.
 */
using System;
using System.Runtime.InteropServices;
using Castle.Core.Logging;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Configuration;
using Castle.Windsor.Configuration.Interpreters;
using JALMENIA.Commons;

namespace JALMENIA.EnterpriseArchitect.Core
{
	/// <summary>
	/// An implementation of the <see cref="IAddin"/> interface which allows
	/// for another add-in to be hosted in a decorator class.
	/// </summary>
	[ComVisible(true)]
	public abstract class AbstractHostingAddinDecorator : AbstractAddinDecorator
	{
		private readonly JALMENIA.Commons.Func<IWindsorContainer, AbstractHostingAddinDecorator> _containerConstructor;

		protected AbstractHostingAddinDecorator() : this(null)
		{
		}

		protected AbstractHostingAddinDecorator(JALMENIA.Commons.Func<IWindsorContainer, AbstractHostingAddinDecorator> containerConstructor)
		{
			try
			{
				if (containerConstructor == null)
				{
					// By default the container is built from XML configuration.
					_containerConstructor = decorator => new WindsorContainer(new XmlInterpreter());
				}
				else
				{
					_containerConstructor = containerConstructor;
				}
				Initialize();
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		protected void Initialize()
		{
			try
			{
				InitializeContainer();
				SetAddin(IoC.Resolve<IAddin>());
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		protected void InitializeContainer()
		{
			// Only the first instance builds a container; later instances reuse the existing one
			// and never call their own constructor delegate.
			if (!IoC.IsInitialized)
			{
				IWindsorContainer container = _containerConstructor(this);

				// Registers the container as itself unless configuration already does, so
				// components can depend on IWindsorContainer.
				if (!container.Kernel.HasComponent(typeof(IWindsorContainer)))
				{
					container.Register(Component.For<IWindsorContainer>().Instance(container).Named("container.current"));
				}

				IoC.Initialize(container);
			}
		}
	}
}
