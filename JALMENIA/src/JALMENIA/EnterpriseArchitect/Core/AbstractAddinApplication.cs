using System;
using System.Data.OleDb;
using Castle.Core.Logging;
using AlviTec.EnterpriseArchitect.API.Utility;
using JALMENIA.Commons;
using ScreenArchitect.EnterpriseArchitect;
using EA;

namespace JALMENIA.EnterpriseArchitect.Core
{
	/// <summary>
	/// Represents allow to link to Enterprise Architect data and provides some common services
	/// </summary>
	public abstract class AbstractAddinApplication : IAddinApplication
	{
		private readonly ICredentialsCache _credentialsCache;
		private Menu _diagramMenu;
		private bool _disposed;
		private bool _isProjectOpened;
		private Menu _mainMenu;
		private Repository _repository;
		private Menu _treeViewMenu;

		public abstract bool IsFileRepository { get; }

		/// <summary>
		/// Starts as the null logger so logging calls work before a container assigns a real one.
		/// </summary>
		private ILogger _logger = NullLogger.Instance;

		protected AbstractAddinApplication(ICredentialsCache credentialsCache)
		{
			if (credentialsCache == null)
			{
				throw new ArgumentNullException("credentialsCache");
			}
			_credentialsCache = credentialsCache;
		}

		#region IAddinApplication Members

		public ILogger Logger
		{
			get { return _logger; }
			set { _logger = value; }
		}

		#endregion

		#region IEnterpriseArchitectLink Members

		/// <summary>
		/// Occurs when this link has been connected to a repository
		/// </summary>
		/// <remarks>
		/// This event occurs after <see cref="Connect(EA.Repository)"/> has been 
		/// called and a successful connection has been established.
		/// </remarks>
		/// <seealso cref="Connect(EA.Repository)"/>
		/// <seealso cref="Disconnected"/>
		public event EventHandler Connected;

		/// <summary>
		/// Occurs when this link has been disconnected from a repository.
		/// </summary>
		/// <remarks>
		/// This event occurs after <see cref="Disconnect"/> has been 
		/// called and a disconnection has been performed successfully.
		/// </remarks>
		/// <seealso cref="Connected"/>
		/// <seealso cref="Disconnect"/>
		public event EventHandler Disconnected;

		/// <summary>
		/// Occurs after a successful connection to an Enterprise Architect project has been established.
		/// </summary>
		/// <seealso cref="OpenProject(string)"/>
		/// <seealso cref="ProjectClosing"/>
		public event EventHandler ProjectOpened;

		/// <summary>
		/// Occurs when this link is closing down an active Enterprise Architect project.
		/// </summary>
		/// <seealso cref="CloseProject()"/>
		/// <seealso cref="ProjectOpened"/>
		public event CancelEventHandler ProjectClosing;

		/// <summary>
		/// Occurs after an Enterprise Architect project has been closed.
		/// </summary>
		/// <seealso cref="CloseProject()"/>
		/// <seealso cref="ProjectOpened"/>
		public event EventHandler ProjectClosed;

		/// <summary>
		/// Occurs after a <see cref="ProjectBrowser"/> element has been clicked.
		/// </summary>
		public event EventHandler<ElementClickedEventArgs> ElementClicked;

		/// <summary>
		/// Gets the underlying <see cref="Repository"/> instance, which this instance uses to interact with Enterprise Architect.
		/// </summary>
		/// <value>The repository instance that interacts with Enterprise Architect.</value>
		public Repository Repository
		{
			get { return _repository; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is connected to an Enterprise Architect project.
		/// </summary>
		/// <value><c>true</c> the is instance is connected; otherwise, <c>false</c>.</value>
		public bool IsConnected
		{
			// Connection state is derived only from the held repository; there is no separate flag
			// to keep in step.
			get { return _repository != null; }
		}

		/// <summary>
		/// Gets or sets the tree view menu which initializes the project browser view menu.
		/// </summary>
		/// <value>The tree view menu for this Add-In.</value>
		public Menu TreeViewMenu
		{
			// Each menu is created lazily, so the getter never returns null unless null was
			// assigned through the setter.
			get
			{
				if (_treeViewMenu == null)
				{
					_treeViewMenu = new Menu();
				}
				return _treeViewMenu;
			}

			set { _treeViewMenu = value; }
		}

		/// <summary>
		/// Gets or sets the diagram menu which initializes the Diagram Editor context menu.
		/// </summary>
		/// <value>The diagram menu for this Add-In.</value>
		public Menu DiagramMenu
		{
			get
			{
				if (_diagramMenu == null)
				{
					_diagramMenu = new Menu();
				}
				return _diagramMenu;
			}
			set { _diagramMenu = value; }
		}

		/// <summary>
		/// Gets or sets the main menu which initializes the Enterprise Architect Add-Ins menu.
		/// </summary>
		/// <value>The main menu for this Add-In.</value>
		public Menu MainMenu
		{
			get
			{
				if (_mainMenu == null)
				{
					_mainMenu = new Menu();
				}
				return _mainMenu;
			}
			set { _mainMenu = value; }
		}

		/// <summary>
		/// Gets a value indicating whether an EA project is open.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if a project is open; otherwise, <c>false</c>.
		/// </value>
		public bool IsProjectOpen
		{
			get { return _isProjectOpened; }
		}

		/// <summary>
		/// Opens an Enterprise Architect project.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <exception cref="System.NotImplementedException">Doesn't support opening EA projects directly</exception>
		public void OpenProject(string fileName)
		{
			throw new NotImplementedException("AbstractAddinApplication does not support opening EA projects directly");
		}

		/// <summary>
		/// Opens the project.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="userName">Name of the user.</param>
		/// <param name="password">The password.</param>
		/// <exception cref="System.NotImplementedException">Doesn't support opening EA projects directly</exception>
		public void OpenProject(string fileName, string userName, string password)
		{
			throw new NotImplementedException("AbstractAddinApplication does not support opening EA projects directly");
		}

		/// <summary>
		/// Closes the Enterprise Architect project.
		/// </summary>
		/// <exception cref="System.NotImplementedException">Doesn't support closing EA projects directly</exception>
		public void CloseProject()
		{
			throw new NotImplementedException("AbstractAddinApplication does not support closing EA projects directly");
		}

		/// <summary>
		/// Gets whether JET 4.0 is being used to access data.
		/// </summary>
		public bool IsJet4Enabled
		{
			get { return JetVersionUtility.IsJet4EnabledInEnterpriseArchitect; }
		}

		/// <summary>
		/// Creates a connection to the Enterprise Architect database.
		/// </summary>
		/// <remarks>
		/// The connection which is returned is closed, the caller may open the connection
		/// if they still require it.
		/// </remarks>
		/// <returns></returns>
		public OleDbConnection CreateOleDbConnection()
		{
			// Reading the connection string through Repository throws if no repository is
			// connected yet.
			string connectionString = Repository.ConnectionString;

			if (Logger.IsDebugEnabled)
			{
				Logger.Debug("CreateOleDbConnection(): creating connection from the repository connection string");
			}

			// The connection comes back closed; opening it and disposing it are the caller's job.
			return OleDbHelper.CreateConnection(
				_credentialsCache,
				connectionString);
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="OpenProject(string)"/> or <see cref="OpenProject(string, string, string)"/>
		/// methods can be called.
		/// </summary>
		/// <value><c>true</c> if methods to open an Enterprise Architect project are available; otherwise, <c>false</c>.</value>
		public bool CanOpenProject
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="CloseProject"/> method can be called.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the <see cref="CloseProject"/> method can be called; otherwise, <c>false</c>.
		/// </value>
		public bool CanCloseProject
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="Connect"/> method can be called.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the <see cref="Connect"/> method can be called; otherwise, <c>false</c>.
		/// </value>
		public bool CanConnect
		{
			get { return false; }
		}

		/// <summary>
		/// Connects to the Enterprise Architect project.
		/// </summary>
		/// <exception cref="NotImplementedException">Can not connect, this is performed implicitly by Enterprise Architect</exception>
		public void Connect()
		{
			throw new NotImplementedException("Can not connect, this is performed implicitly by Enterprise Architect");
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="Disconnect"/> method can be called.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the <see cref="Disconnect"/> method can be called; otherwise, <c>false</c>.
		/// </value>
		public bool CanDisconnect
		{
			get { return false; }
		}

		/// <summary>
		/// Executes a SQL query which returns a result set.
		/// </summary>
		/// <param name="commandText">The command text.</param>
		/// <returns>The cursor for the query.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="commandText"/> was <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="commandText"/> was <c>null</c> or an empty string.</exception>
		public QueryCommand ExecuteQuery(string commandText)
		{
			// Nothing runs here; the command object is returned and executed by the caller.
			return new QueryCommand(this, commandText);
		}

		/// <summary>
		/// Executes a SQL statement which does not return any data.
		/// </summary>
		/// <param name="commandText">The command text.</param>
		/// <returns>The command.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="commandText"/> was <c>null</c>.</exception>
		/// <exception cref="ArgumentException"><paramref name="commandText"/> was <c>null</c> or an empty string.</exception>
		public NonQueryCommand ExecuteNonQuery(string commandText)
		{
			return new NonQueryCommand(this, commandText);
		}

		void IEnterpriseArchitectLink.Disconnect()
		{
			throw new NotImplementedException("Can not disconnect, this is performed implicity by Enterprise Architect");
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
		public bool IsDisposed
		{
			get { return _disposed; }
		}

		public void Dispose()
		{
		}

		#endregion

		public void Connect(Repository repository)
		{
			// A second connect while a repository is held is ignored, and so is a null repository,
			// so Connected fires at most once per connection.
			if (repository != null && _repository == null)
			{
				_repository = repository;
				OnConnected();
			}
		}

		internal bool OnElementClicked(string guid, bool isDoubleClick)
		{
			// With no subscribers the element is never fetched, and false means dialogs are not
			// suppressed.
			if (ElementClicked == null)
			{
				return false;
			}
			// The element may be null for an unknown guid; subscribers receive it as is.
			Element element = Repository.GetElementByGuid(guid);
			try
			{
				var e = new ElementClickedEventArgs(Repository, element, isDoubleClick);
				ElementClicked(this, e);
				// A subscriber can set SurpressDialogs to stop the host from showing its own
				// dialog for the click.
				return e.SurpressDialogs;
			}
			finally
			{
				if (element != null)
				{
					// The COM element is released even when a handler throws, so no reference to
					// the host's object is leaked.
					EaMarshaller.ReleaseObject(element);
				}
			}
		}

		internal void Disconnect()
		{
			// The repository is cleared before Disconnected fires, so handlers already see
			// IsConnected as false.
			_repository = null;
			OnDisconnected();
			// After a disconnect the instance counts as disposed and Connect will not take a new
			// repository unless one was cleared first.
			_disposed = true;
		}

		internal void Open()
		{
			// The flag is set before ProjectOpened fires so handlers see the project as open.
			_isProjectOpened = true;
			OnOpened();
		}

		internal void Close()
		{
			// Closing handlers run while IsProjectOpen is still true; the flag drops only before
			// ProjectClosed.
			OnProjectClosing();
			_isProjectOpened = false;
			OnProjectClosed();
		}


		/// <summary>
		/// Handles events for when the repository has been connected to an EA instance.
		/// </summary>
		private void OnConnected()
		{
			if (Connected != null)
			{
				Connected(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Handles events for when the repository has been disconnected from the EA instance.
		/// </summary>
		private void OnDisconnected()
		{
			if (Disconnected != null)
			{
				Disconnected(this, EventArgs.Empty);
			}
		}

		private void OnOpened()
		{
			if (ProjectOpened != null)
			{
				ProjectOpened(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Handles event for when the Enterprise Architect project is closing.
		/// </summary>
		private void OnProjectClosing()
		{
			if (ProjectClosing != null)
			{
				// The event args cannot be cancelled, so handlers are told of the close but cannot
				// stop it.
				ProjectClosing(this, new CantCancelEventArgs());
			}
		}

		/// <summary>
		/// Handles event for when the Enterprise Architect project is closed.
		/// </summary>
		private void OnProjectClosed()
		{
			if (ProjectClosed != null)
			{
				ProjectClosed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Lets a subclass raise the closing and closed events without the host asking for it.
		/// </summary>
		protected void ForceClose()
		{
			Close();
		}
	}
}
