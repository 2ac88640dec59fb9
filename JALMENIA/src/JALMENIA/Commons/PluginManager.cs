using System;
using System.Collections.Generic;
using Castle.Windsor;

namespace JALMENIA.Commons
{
    /// <summary>
    /// Installs registered plugins into the container once each one's CanInstall is true.
    /// </summary>
    public class PluginManager
    {
        private readonly IWindsorContainer _container;
        private readonly List<IPlugin> _pendingPlugins = new List<IPlugin>();
        private readonly List<IPlugin> _installedPlugins = new List<IPlugin>();

        public PluginManager(IWindsorContainer container)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }

            _container = container;
            _container.Kernel.RegistrationCompleted += Kernel_RegistrationCompleted;
        }

        /// <summary>
        /// Installs the plugin now if it can be, otherwise retries each time a registration
        /// (a Register call or a configuration install) has completed.
        /// </summary>
        public void RegisterPlugin(IPlugin plugin)
        {
            _pendingPlugins.Add(plugin);
            InstallPendingPlugins();
        }

        /// <summary>
        /// Uninstalls the plugin if it was installed; a pending plugin is just forgotten.
        /// </summary>
        public void UnregisterPlugin(IPlugin plugin)
        {
            _pendingPlugins.Remove(plugin);
            if (_installedPlugins.Remove(plugin))
            {
                plugin.Uninstall(_container);
            }
        }

        private void Kernel_RegistrationCompleted(object sender, EventArgs e)
        {
            InstallPendingPlugins();
        }

        /// <summary>
        /// Works on a copy, and takes a plugin off the pending list before installing it, because
        /// installing can register components and so call back into this method.
        /// </summary>
        private void InstallPendingPlugins()
        {
            foreach (IPlugin plugin in _pendingPlugins.ToArray())
            {
                if (_pendingPlugins.Contains(plugin) && plugin.CanInstall(_container))
                {
                    _pendingPlugins.Remove(plugin);
                    plugin.Install(_container);
                    _installedPlugins.Add(plugin);
                }
            }
        }
    }
}
