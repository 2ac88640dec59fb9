/*
 * Reads a technology XML resource into memory, takes its name and version from the id and version
 * attributes of a Documentation element, and installs, removes or upgrades that technology in the
 * repository reached through the link. The factory turns resource strings into resources through
 * the container's resource subsystem and gives each installer its own logger. The installer parses
 * in its constructor, so any instance that exists has both its name and its version set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Castle.Core.Logging;
using Castle.Core.Resource;
using EA;
using ScreenArchitect.Properties;

namespace JALMENIA.EnterpriseArchitect.Core
{
	public class TechnologyInstallerFactory
	{
		private readonly IEnterpriseArchitectLink _link;
		private readonly ILoggerFactory _loggerFactory;
		private readonly Castle.MicroKernel.SubSystems.Resource.IResourceSubSystem _resourceSubSystem;

		public TechnologyInstallerFactory(Castle.MicroKernel.IKernel kernel, ILoggerFactory loggerFactory, IEnterpriseArchitectLink link)
		{
			if (kernel == null) throw new ArgumentNullException("kernel");
			if (loggerFactory == null) throw new ArgumentNullException("loggerFactory");
			if (link == null) throw new ArgumentNullException("link");

			_loggerFactory = loggerFactory;
			_resourceSubSystem = (Castle.MicroKernel.SubSystems.Resource.IResourceSubSystem)kernel.GetSubSystem(
				Castle.MicroKernel.SubSystemConstants.ResourceKey);
			_link = link;
		}

		public TechnologyInstaller CreateInstaller(string technologyResource)
		{
			// The installer reads and parses the resource while it is built, so an unreadable or
			// malformed resource fails during this call.
			IResource xmlResource = _resourceSubSystem.CreateResource(technologyResource);
			return new TechnologyInstaller(_link, xmlResource)
				{
					Logger = _loggerFactory.Create(typeof(TechnologyInstaller))
				};
		}
	}

	public class TechnologyInstaller
	{
		private const string DocumentationTag = "Documentation";
		private const string IdentifierAttribute = "id";
		private const string VersionAttribute = "version";

		private readonly IEnterpriseArchitectLink _link;
		private readonly string _resourceName;
		private readonly string _xml;
		private ILogger _logger = NullLogger.Instance;
		private string _name;
		private string _version;

		public TechnologyInstaller(IEnterpriseArchitectLink link, IResource resource)
		{
			if (link == null) throw new ArgumentNullException("link");
			if (resource == null) throw new ArgumentNullException("resource");

			_link = link;

			// Preserve the original resource name for better error messages later. This information will be lost in the
			// resource object once the contents are read in.
			_resourceName = resource.ToString();
			// The whole XML is kept as a string because ParseXml reads it now and Install later
			// hands the same text to ImportTechnology.
			_xml = resource.GetStreamReader().ReadToEnd();

			ParseXml();
		}

		public string Version
		{
			get { return _version; }
		}

		public string InstalledVersion
		{
			get
			{
				EA.Repository repo = _link.Repository;
				// The repository is queried on every read, so this reflects the last Install or
				// Uninstall rather than the parsed Version.
				return repo.GetTechnologyVersion(Name);
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public bool IsInstalled
		{
			get
			{
				EA.Repository repo = _link.Repository;
				return repo.IsTechnologyLoaded(Name);
			}
		}

		public bool RequiresUpgrade
		{
			get
			{
				EA.Repository repo = _link.Repository;
				// This is plain string inequality, so any difference counts, not only an older
				// installed version: installed "1.1" against file "1.0" still returns true.
				return (repo.GetTechnologyVersion(Name)) != this.Version;
			}
		}

		public ILogger Logger
		{
			get { return _logger; }
			set { _logger = value; }
		}

		/// <exception cref="InstallerException">Installation of the technology into the project failed.</exception>
		public void Upgrade()
		{
			if (_logger.IsDebugEnabled)
				_logger.DebugFormat(Resources.UpgradingTechnologyFromVersionToVersion, Name, InstalledVersion, Version);
			// Removal comes first. If it throws, Install is not tried, and if Install then fails,
			// the technology stays removed.
			Uninstall();
			Install();
			if (_logger.IsDebugEnabled)
				_logger.DebugFormat(Resources.UpgradeTechnologyToVersionComplete, Name, Version);
		}

		/// <exception cref="InstallerException">Installation of the technology into the project failed.</exception>
		public void Install()
		{
			if (_logger.IsDebugEnabled)
				_logger.DebugFormat(Resources.InstallingTechnology, Name);

			EA.Repository repo = _link.Repository;
			bool importedTechnology;
			importedTechnology = repo.ImportTechnology(_xml);
			if (!importedTechnology)
			{
				throw new InstallerException(Resources.FailedToInstallTechnology);
			}

			if (_logger.IsDebugEnabled)
				_logger.DebugFormat(Resources.InstallationOfTechnologyComplete, Name);
		}

		/// <exception cref="InstallerException">Uninstallation of the technology from the project failed.</exception>
		public void Uninstall()
		{
			if (_logger.IsDebugEnabled)
				_logger.DebugFormat(Resources.UninstallingTechnology, Name);

			EA.Repository repo = _link.Repository;
			bool deletedTechnology;
			// Deletion goes by the id parsed from the XML, and a false result becomes an
			// InstallerException.
			deletedTechnology = repo.DeleteTechnology(Name);
			if (!deletedTechnology)
			{
				throw new InstallerException(Resources.FailedToUninstallTechnologyFromProject);
			}

			if (_logger.IsDebugEnabled)
				_logger.DebugFormat(Resources.UninstallationOfTechnologyComplete, Name);
		}

		private void ParseXml()
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(_xml)))
			{
				// Read moves to the first node, ReadToDescendant finds a following Documentation
				// element, and MoveToAttribute leaves the reader on its version attribute. If any
				// step returns false, the version is treated as missing.
				if (reader.Read() && reader.ReadToDescendant(DocumentationTag) && reader.MoveToAttribute(VersionAttribute))
				{
					_version = reader.Value;
				}
				else
				{
					throw new InstallerException(
						String.Format(CultureInfo.CurrentUICulture, Resources.FailedToReadTechnologyVersion, _resourceName));
				}

				// The reader still sits on an attribute of the Documentation element, so id is
				// looked up on that same element: for <Documentation id="Demo" version="1.2">,
				// Name becomes Demo and Version becomes 1.2.
				if (reader.MoveToAttribute(IdentifierAttribute))
				{
					_name = reader.Value;
				}
				else
				{
					throw new InstallerException(
						String.Format(CultureInfo.CurrentUICulture, Resources.FailedToReadTechnologyName, _resourceName));
				}
			}
		}
	}
}
