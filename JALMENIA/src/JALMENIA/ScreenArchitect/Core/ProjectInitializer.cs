/*
 * Drives one technology installer, built from the resource name, through its lifecycle. Initialize
 * installs it when absent or upgrades an outdated install, Uninstall acts only when installed, and
 * the properties report its current state.
 */
using JALMENIA.EnterpriseArchitect.Core;

namespace JALMENIA.ScreenArchitect.Core
{
    public class ProjectInitializer : IProjectInitializer
    {
        private readonly TechnologyInstaller _mdgInstaller;

        public ProjectInitializer(TechnologyInstallerFactory installerFactory, string technologyResource)
        {
            _mdgInstaller = installerFactory.CreateInstaller(technologyResource);
        }

        public void Initialize()
        {
            // Install and upgrade are exclusive; a fresh install gets no upgrade check in the same
            // call.
            if(!_mdgInstaller.IsInstalled)
            {
                _mdgInstaller.Install();
            }
            else
            {
                if(_mdgInstaller.RequiresUpgrade)
                {
                    _mdgInstaller.Upgrade();
                }
            }
        }

        public void Uninstall()
        {
            if(_mdgInstaller.IsInstalled)
            {
                _mdgInstaller.Uninstall();
            }
        }

        public bool IsInitialized
        {
            // An installed but outdated technology reports false until Initialize upgrades it.
            get { return _mdgInstaller.IsInstalled && !_mdgInstaller.RequiresUpgrade; }
        }

        public string TechnologyVersion
        {
            get { return _mdgInstaller.InstalledVersion; }
        }
    }
}
