using System;
using System.Data.OleDb;
using System.IO;
using Castle.Core.Logging;
using AlviTec.EnterpriseArchitect.API.Utility;
using EA;
using JALMENIA.Commons;
using ScreenArchitect;
using ScreenArchitect.EnterpriseArchitect;
using CancelEventArgs = JALMENIA.Commons.CancelEventArgs;
using CancelEventHandler = JALMENIA.Commons.CancelEventHandler;

namespace JALMENIA.EnterpriseArchitect.Core
{
	/// <summary>
	/// Implementation of <see cref="IEnterpriseArchitectLink"/>, based on 
	/// <see cref="EA.Repository"/>.
	/// </summary>
	public class StandAloneEnterpriseArchitectLink
		: IEnterpriseArchitectLink
	{
		/// <summary>
		/// Lock for the <see cref="_disposed"/> field.
		/// </summary>
		private readonly object _disposalLock = new object();

		/// <summary>
		/// Cache of credentials used when creating OLE DB connections to the project.
		/// </summary>
		private readonly ICredentialsCache _credentialsCache;

		/// <summary>
		/// Indicates whether this object has been disposed.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Indicates wther a project is currently open in this link.
		/// </summary>
		private bool _isProjectOpen;

		/// <summary>
		/// Stores the last connection string used to open a project.
		/// </summary>
		private string _lastConnectionString;

		/// <summary>
		/// Logger, use the <see cref="Logger"/> property to access.
		/// </summary>
		private ILogger _logger;

		/// <summary>
		/// Reference to the current Enterprise Architect <see cref="EA.Repository">repository</see>.
		/// </summary>
		private EA.Repository _repository;

		/// <summary>
		/// Determines if the current file repository is a <see cref="System.IO.File"/>, or a dbms repository
		/// </summary>
		private bool _isFileRepository;

		#region Logger
		/// <summary>
		/// Never returns null. A null assignment falls back to NullLogger on the next read, so
		/// callers can log without checking.
		/// </summary>
		public ILogger Logger
		{
			get
			{
				// ReSharper disable ConditionIsAlwaysTrueOrFalse
				if (_logger == null)
					// ReSharper restore ConditionIsAlwaysTrueOrFalse
				{
					_logger = NullLogger.Instance;
				}
				return _logger;
			}

			set
			{
				_logger = value;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// The credentials cache is required. OpenProject stores passwords in it, and
		/// CreateOleDbConnection reads them back.
		/// </summary>
		public StandAloneEnterpriseArchitectLink(ICredentialsCache credentialsCache)
		{
			if (credentialsCache == null) throw new ArgumentNullException("credentialsCache");
			_credentialsCache = credentialsCache;
		}
		#endregion

		#region Connected
		public event EventHandler Connected;
		#endregion
		#region Disconnected
		public event EventHandler Disconnected;
		#endregion
		#region ProjectOpened
		/// <summary>
		/// Raised after a project has been opened.
		/// </summary>
		public event EventHandler ProjectOpened;
		#endregion
		#region ProjectClosing
		/// <summary>
		/// Raised before a project is closed.
		/// </summary>
		public event CancelEventHandler ProjectClosing;
		#endregion
		#region ProjectClosed
		/// <summary>
		/// Raised after a project has been closed. An open project may be closed
		/// when a new one is opened without an explicit close call.
		/// </summary>
		public event EventHandler ProjectClosed;
		#endregion

		#region Connect()
		/// <summary>
		/// Creates the automation repository. It throws if one already exists, so check CanConnect
		/// first. Connected is raised only when a new repository is created.
		/// </summary>
		public void Connect()
		{
			if (Logger.IsDebugEnabled) Logger.Debug("Connect()");
			// ReSharper disable ConditionIsAlwaysTrueOrFalse
			if (_repository == null)
				// ReSharper restore ConditionIsAlwaysTrueOrFalse
			{
				_repository = new EA.Repository();

				if (Connected != null) Connected(this, EventArgs.Empty);
			}
			else
			{
				throw new InvalidOperationException("Can not connect, already connected");
			}
		}
		#endregion
		#region Disconnect()
		/// <summary>
		/// Throws if not connected. The repository is told to exit before the reference is dropped,
		/// and Disconnected is raised only after IsConnected has become false.
		/// </summary>
		public void Disconnect()
		{
			if (Logger.IsDebugEnabled) Logger.Debug("Disconnect()");
			if (_repository != null)
			{
				_repository.Exit();
				_repository = null;
				_isProjectOpen = false;
				if (Disconnected != null) Disconnected(this, EventArgs.Empty);
				// ReSharper disable RedundantCast
				System.GC.Collect();
				System.GC.WaitForPendingFinalizers();
				// ReSharper restore RedundantCast
			}
			else
			{
				throw new InvalidOperationException("Can not disconnect, must connect first");
			}
		}
		#endregion
		#region Repository
		public EA.Repository Repository
		{
			get { return _repository; }
		}
		#endregion
		#region IsConnected
		public bool IsConnected
		{
			// ReSharper disable ConditionIsAlwaysTrueOrFalse
			get { return _repository != null; }
			// ReSharper restore ConditionIsAlwaysTrueOrFalse
		}
		#endregion

		#region IsProjectOpen
		public bool IsProjectOpen
		{
			get { return _isProjectOpen; }
		}
		#endregion
		#region OpenProject(string fileName)
		/// <summary>
		/// Opens without credentials. It follows the same rules as the three-argument overload.
		/// </summary>
		public void OpenProject(string fileName)
		{
			if (Logger.IsDebugEnabled) Logger.DebugFormat("OpenProject(fileName: \"{0}\")", fileName);
			OpenProject(fileName, null, null);
		}
		#endregion
		#region CloseProject()
		/// <summary>
		/// Throws when no project is open. A ProjectClosing handler can set Cancel; the project
		/// then stays open and ProjectClosed is not raised.
		/// </summary>
		public void CloseProject()
		{
			if (Logger.IsDebugEnabled) Logger.Debug("CloseProject()");
			if (_isProjectOpen)
			{
				var args = new CancelEventArgs(false);
				if (ProjectClosing != null) ProjectClosing(this, args);
				if (!args.Cancel)
				{
					_repository.CloseFile();
					_isProjectOpen = false;
					// Collected for the same reason as in Disconnect: wrappers tied to the closed
					// file are finalized before listeners hear of the close.
					System.GC.Collect();
					System.GC.WaitForPendingFinalizers();
					if (ProjectClosed != null) ProjectClosed(this, EventArgs.Empty);
				}
			}
			else
			{
				throw new InvalidOperationException(
					"Can not close project, no project is currently open!");
			}
		}
		#endregion

		#region CanOpenProject
		public bool CanOpenProject
		{
			get { return _isProjectOpen == false; }
		}
		#endregion
		#region CanCloseProject
		public bool CanCloseProject
		{
			get { return _isProjectOpen; }
		}
		#endregion
		#region CanConnect
		public bool CanConnect
		{
			get { return _repository == null; }
		}
		#endregion
		#region CanDisconnect
		public bool CanDisconnect
		{
			get { return _repository != null; }
		}
		#endregion

		#region ExecuteQuery(...)
		/// <summary>
		/// Executes a database query against the current project, in order to 
		/// retrieve data.
		/// </summary>
		/// <param name="commandText">Command to execute - must be SELECT statement.</param>
		/// <returns>The <see cref="QueryCommand"/> object to use to retrieve the object.</returns>
		public QueryCommand ExecuteQuery(string commandText)
		{
			return new QueryCommand(this, commandText);
		}
		#endregion
		#region ExecuteNonQuery()
		/// <summary>
		/// Executes a database query against the current project, but does not retrieve
		/// results or return any objects.
		/// </summary>
		/// <param name="commandText">Command to execute - must be INSERT or UPDATE statement.</param>
		/// <returns>The <see cref="NonQueryCommand"/> object to use to execute the command.</returns>
		public NonQueryCommand ExecuteNonQuery(string commandText)
		{
			return new NonQueryCommand(this, commandText);
		}
		#endregion

		#region Dispose()
		/// <summary>
		/// Repeated or concurrent calls do the work at most once. The project is closed before
		/// disconnecting because CloseProject calls CloseFile on the repository, and Disconnect
		/// clears that reference.
		/// </summary>
		public void Dispose()
		{
			// We only need one thread to actually do the disposal, but we need the rest
			// to wait, in case they want to use us after we return.
			//
			lock (_disposalLock)
			{
				if (!_disposed)
				{
					if (CanCloseProject) CloseProject();
					if (CanDisconnect) Disconnect();
				}

				_disposed = true;
			}
		}
		#region IsDisposed
		public bool IsDisposed
		{
			get
			{
				bool disposed;

				// Must syncrhonize just to get the value from memory, otherwise can
				// get a caching issue.
				//
				lock (_disposalLock)
				{
					disposed = _disposed;
				}
				return disposed;
			}
		}
		#endregion
		#endregion

		#region IsJet4Enabled
		/// <summary>
		/// Determines if the provider is set to enabled
		/// </summary>
		public bool IsJet4Enabled
		{
			get
			{
				return JetVersionUtility.IsJet4EnabledInEnterpriseArchitect;
			}
		}
		#endregion

		/// <summary>
		/// Determines if the current file repository is a <see cref="System.IO.File"/>, or a dbms repository
		/// </summary>
		public bool IsFileRepository
		{
			get
			{
				// Only meaningful while a project is open. It throws otherwise, because the value
				// is set on each OpenProject.
				if (_isProjectOpen)
				{
					return _isFileRepository;
				}
				throw new InvalidOperationException(
					"You must open a project before using the IsFileRepository property");
			}
		}

		#region CreateOleDbConnection()
		/// <summary>
		/// Requires a connection, else it throws ApplicationException. The connection is built from
		/// the name last passed to a successful OpenProject, plus any password cached under that
		/// name.
		/// </summary>
		public OleDbConnection CreateOleDbConnection()
		{
			if (Logger.IsDebugEnabled)
				Logger.DebugFormat(
					"CreateOleDbConnection(): ConnectionString = \"{0}\", Repository.ConnectionString = \"{1}\"",
					this._lastConnectionString,
					Repository != null ? Repository.ConnectionString : null
				);
			if (!IsConnected)
			{
				throw new ApplicationException(
					"Can not create an OleDbConnection, not currently connected");
			}
			else
			{
				return OleDbHelper.CreateConnection(_credentialsCache, this._lastConnectionString);
			}
		}
		#endregion

		#region OpenProject(string fileName, string username, string password)
		/// <summary>
		/// Requires Connect first, since the repository is used directly. It throws if a project is
		/// already open. An empty username opens without credentials and ignores password.
		/// </summary>
		public void OpenProject(string fileName, string username, string password)
		{
			if (Logger.IsDebugEnabled)
			{
				Logger.DebugFormat("OpenProject(fileName: \"{0}\", username: \"{1}\", password: \"****\")", 
					fileName, username);
			}

			// Empty names are rejected with the same exception as null.
			if (string.IsNullOrEmpty(fileName))
				throw new ArgumentNullException("fileName");
			if (this._isProjectOpen)
			{
				throw new InvalidOperationException(
					"Can not open a new project without first closing the current one.");
			}
			//	To determine if the project file, or the project database
			_isFileRepository = File.Exists(fileName);

			bool opened;
			if (string.IsNullOrEmpty(username))
			{
				opened = _repository.OpenFile(fileName);
			}
			else
			{
				// Store credentials for later use
				_credentialsCache.SetPassword(fileName, password);

				opened = _repository.OpenFile2(fileName, username, password);
			}

			// did open succeed?
			if (opened)
			{
				// State changes only on success. On failure the link stays closed, and the
				// exception carries the repository's last error text.
				_isProjectOpen = true;
				_lastConnectionString = fileName;
				if (ProjectOpened != null) ProjectOpened(this, EventArgs.Empty);
			}
			else
			{
				throw new EnterpriseArchitectException(
					string.Format("Failed to open project \"{0}\"", fileName), _repository.GetLastError());
			}
		}
		#endregion
	}
}
