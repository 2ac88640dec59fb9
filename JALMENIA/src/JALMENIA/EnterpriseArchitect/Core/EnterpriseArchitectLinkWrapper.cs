/*
 * Presents an IAddinApplication as an IEnterpriseArchitectLink by forwarding connection state,
 * project open and close, connect and disconnect, events and disposal straight to it. On top of
 * that it adds a Jet 4 check read from the registry and OLE DB connections built from the
 * repository connection string and a credentials cache. It also caches the password when a project
 * is opened with a user name, and provides factories for query and non-query commands. Disposing
 * the wrapper disposes the wrapped application, so the wrapper owns it.
 */
using System;
using System.Data.OleDb;
using Castle.Core.Logging;
using AlviTec.EnterpriseArchitect.API.Utility;
using EA;
using JALMENIA.Commons;

namespace JALMENIA.EnterpriseArchitect.Core
{
    /// <summary>
    /// This class wraps the IAddInApplication which abstracts current management of the EA
    /// instance and provides an object oriented method for actioning any events that we need.
    /// </summary>
    public class EnterpriseArchitectLinkWrapper : IEnterpriseArchitectLink, IDisposable
    {
        /// <summary>
        /// Defaults to a logger that discards output, so the debug check below works without a
        /// configured logger.
        /// </summary>
        private ILogger _logger = NullLogger.Instance;

        private readonly IAddinApplication _application;
        private readonly ICredentialsCache _credentialsCache;

        public EnterpriseArchitectLinkWrapper(IAddinApplication application, ICredentialsCache credentialsCache)
        {
            if (application == null) throw new ArgumentNullException("application");
            if (credentialsCache == null) throw new ArgumentNullException("credentialsCache");

            _application = application;
            _credentialsCache = credentialsCache;
        }
        
        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }
 
        #region IEnterpriseArchitectLink Members

        public bool IsJet4Enabled
        {
            // Read from the registry on every access. JetVersionUtility throws when the per-user
            // options key is missing.
            get { return global::ScreenArchitect.EnterpriseArchitect.JetVersionUtility.IsJet4EnabledInEnterpriseArchitect; }
        }

        public bool IsFileRepository
        {
            get { return _application.IsFileRepository; }
        }

        public OleDbConnection CreateOleDbConnection()
        {
            // Throws ApplicationException before touching the repository when the application
            // reports no connection.
            if (!IsConnected)
                throw new ApplicationException("Not currently connected");
            string cs = Repository.ConnectionString;
            if (Logger.IsDebugEnabled)
                Logger.Debug("CreateOleDbConnection(): creating connection");

            // The repository's connection string and the credentials cache are passed together to
            // the helper that builds the connection.
            return OleDbHelper.CreateConnection(_credentialsCache, cs);
        }

        public Repository Repository
        {
            get { return _application.Repository; }
        }

        public bool IsConnected
        {
            get { return _application.IsConnected; }
        }

        public bool IsProjectOpen
        {
            get { return _application.IsProjectOpen; }
        }

        public void OpenProject(string fileName)
        {
            _application.OpenProject(fileName);
        }

        public void OpenProject(string fileName, string userName, string password)
        {
            // The password is cached under the project file name only when a user name is given.
            // With an empty user name nothing is cached, but both values still go to the
            // application.
            if (!String.IsNullOrEmpty(userName))
            {
                _credentialsCache.SetPassword(fileName, password);
            }
            _application.OpenProject(fileName, userName, password);
        }

        public void CloseProject()
        {
            _application.CloseProject();
        }

        public bool CanOpenProject
        {
            get { return _application.CanOpenProject; }
        }

        public bool CanCloseProject
        {
            get { return _application.CanCloseProject; }
        }

        public bool CanConnect
        {
            get { return _application.CanConnect; }
        }

        public void Connect()
        {
            _application.Connect();
        }

        public bool CanDisconnect
        {
            get { return _application.CanDisconnect; }
        }

        public void Disconnect()
        {
            _application.Disconnect();
        }

        public event EventHandler Connected
        {
            // Handlers are attached directly to the application's own event, so they are raised
            // with whatever sender the application passes, without going through this wrapper.
            add { _application.Connected += value; }
            remove { _application.Connected -= value; }
        }

        public event EventHandler Disconnected
        {
            add { _application.Disconnected += value; }
            remove { _application.Disconnected -= value; }
        }

        public event EventHandler ProjectOpened
        {
            add { _application.ProjectOpened += value; }
            remove { _application.ProjectOpened -= value; }
        }

        public event CancelEventHandler ProjectClosing
        {
            add { _application.ProjectClosing += value; }
            remove { _application.ProjectClosing -= value; }
        }

        public event EventHandler ProjectClosed
        {
            add { _application.ProjectClosed += value; }
            remove { _application.ProjectClosed -= value; }
        }

        public QueryCommand ExecuteQuery(string commandText)
        {
            // Returns a new QueryCommand bound to this link and the text. Nothing in this method
            // runs it.
            return new QueryCommand(this, commandText);
        }

        public NonQueryCommand ExecuteNonQuery(string commandText)
        {
            return new NonQueryCommand(this, commandText);
        }
        #endregion

        #region IDisposable members

        public bool IsDisposed
        {
            get { return _application.IsDisposed; }
        }

        public void Dispose()
        {
            _application.Dispose();
        }

        #endregion
    }
}
