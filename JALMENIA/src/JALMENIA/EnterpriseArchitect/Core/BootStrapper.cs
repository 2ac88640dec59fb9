/*
 * Builds and owns the Castle Windsor container for the add-in, whether it runs inside the host or
 * stand-alone. The constructor runs three steps in a fixed order: it prepares WinForms and hooks
 * assembly resolution, then builds and configures the container from an XML file in the add-in
 * folder, and finally hands the finished container to IoC. The environment chooses both the
 * default configuration file and which IEnterpriseArchitectLink implementation is registered. On
 * disposal the registered link is disposed first and then the container.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Castle.Core;
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.Configuration.Interpreters;
using JALMENIA.Commons;
using ScreenArchitect.EventPublisher;
using ScreenArchitect.Logging;
using EAAPI = AlviTec.EnterpriseArchitect.API;

namespace JALMENIA.EnterpriseArchitect.Core
{
    public class BootStrapper : IBootStrapper, IDisposable
    {
        /// <summary>
        /// Component names under which the container registers itself, this bootstrapper and the
        /// link, so other components can resolve them by name.
        /// </summary>
        public const string BootStrapperKey = "bootStrapper";
        public const string CurrentContainerKey = "container.current";
        public const string DefaultIntegratedConfigFile = "addin_container.config";
        public const string DefaultStandAloneConfigFile = "standalone_container.config";
        public const string EnterpriseArchitectLinkKey = "enterpriseArchitect.link";
        private readonly AddinEnvironment _addinEnvironment;
        private readonly string _configFile;
        private readonly string _currentPath;
        private readonly bool _uiConnected;
        private IWindsorContainer _container;

        public BootStrapper(AddinEnvironment environment)
            : this(environment, true)
        {
        }

        /// <summary>
        /// The add-in folder defaults to the directory of the assembly that declares IBootStrapper,
        /// and the configuration file is picked from the environment.
        /// </summary>
        public BootStrapper(AddinEnvironment environment, bool uiConnected)
            : this(environment, Path.GetDirectoryName(typeof (IBootStrapper).Assembly.Location),
                   ConfigFileForEnvironment(environment), uiConnected)
        {
        }

        public BootStrapper(AddinEnvironment environment, string currentPath, string configFile, bool uiConnected)
        {
            Validation.NotNullOrEmpty(currentPath, "currentPath");
            Validation.NotNullOrEmpty(configFile, "configFile");

            _addinEnvironment = environment;
            _currentPath = currentPath;
            _configFile = configFile;
            _uiConnected = uiConnected;
            // The resolve handler must be hooked before the container is built, so assemblies in
            // the add-in folder can be found while it loads. IoC is initialised last because it
            // needs _container, which is only set at the end of InitializeContainer.
            InitializeEnvironment();
            InitializeContainer();
            InitializeIoC();
        }

        public IWindsorContainer Container
        {
            get { return _container; }
        }

        public string CurrentPath
        {
            get { return _currentPath; }
        }

        public AddinEnvironment AddinEnvironment
        {
            get { return _addinEnvironment; }
        }

        /// <summary>
        /// If the container is a CatchContainer that already reports itself disposed, nothing is
        /// done, so a second Dispose call has no effect.
        /// </summary>
        public void Dispose()
        {
            var cc = _container as CatchContainer;
            if (cc == null || !cc.IsDisposed)
            {
                DisposeLink(cc);
                _container.Dispose();
            }
        }

        /// <summary>
        /// Only Integrated maps to the add-in configuration file; every other value, including
        /// StandAlone, gets the stand-alone file.
        /// </summary>
        private static string ConfigFileForEnvironment(AddinEnvironment environment)
        {
            switch (environment)
            {
                case AddinEnvironment.Integrated:
                    return DefaultIntegratedConfigFile;
                default:
                    return DefaultStandAloneConfigFile;
            }
        }

        private void InitializeEnvironment()
        {
            if (_uiConnected)
            {
                // WinForms requires this call before the application creates its first window,
                // otherwise it throws InvalidOperationException. Visual styles are turned on only
                // when running stand-alone.
                Application.SetCompatibleTextRenderingDefault(false);
                if (_addinEnvironment == AddinEnvironment.StandAlone)
                    Application.EnableVisualStyles();
            }
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        private void InitializeContainer()
        {
            var configPath = Path.Combine(_currentPath, _configFile);
            var container = new CatchContainer();
            // Facilities and logging are installed before the XML configuration is read, so the
            // components it declares are created with them in place.
            container.AddFacility<StartableFacility>();
            container.AddFacility<EventPublisherFacility>();
            InstallLoggingAndExceptionHandlers(container);
            container.InitalizeFromConfigurationSource(new XmlInterpreter(configPath));
            // The container and this bootstrapper are registered as instances, so components can
            // have either injected.
            container.Register(Component.For<IWindsorContainer>().Instance(container).Named(CurrentContainerKey),
                               Component.For<IBootStrapper>().Instance(this).Named(BootStrapperKey));
            //Register a few bookmarks for easy injection
            if (_addinEnvironment == AddinEnvironment.StandAlone)
            {
                // Any environment other than StandAlone gets the wrapper link.
                container.Register(Component.For<IEnterpriseArchitectLink>()
                                       .ImplementedBy<StandAloneEnterpriseArchitectLink>().Named(EnterpriseArchitectLinkKey));
            }
            else
            {
                container.Register(Component.For<IEnterpriseArchitectLink>()
                                       .ImplementedBy<EnterpriseArchitectLinkWrapper>().Named(EnterpriseArchitectLinkKey));
            }
            // The field is assigned only after every step succeeds, so if configuration throws,
            // _container is left null.
            _container = container;
        }

        private void InstallLoggingAndExceptionHandlers(CatchContainer container)
        {
            var loggingConfigurator = new LoggingAndExceptionHandlingConfigurator();
            loggingConfigurator.Install(container.Kernel);
        }

        private void InitializeIoC()
        {
            IoC.Initialize(_container);
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var name = new AssemblyName(args.Name);
            var assemblyPath = Path.Combine(_currentPath, String.Format("{0}.dll", name.Name));
            if (!File.Exists(assemblyPath))
                return null;
            try
            {
                return Assembly.LoadFile(assemblyPath);
            }
            catch (Exception ex)
            {
                // The load error is wrapped so that the message names the file that could not be
                // loaded.
                throw new ApplicationException(String.Format("Failed to load assembly: {0}", assemblyPath), ex);
            }
        }

        private void DisposeLink(IWindsorContainer container)
        {
            // The link is resolved from the container and disposed before the container itself is
            // disposed.
            var eaLink = container.Resolve<IEnterpriseArchitectLink>();
            if (eaLink != null)
            {
                eaLink.Dispose();
            }
        }
    }
}
