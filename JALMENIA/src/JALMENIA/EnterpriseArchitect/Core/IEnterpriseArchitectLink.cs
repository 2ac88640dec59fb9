using System;
using System.Data.OleDb;
using EA;
using JALMENIA.Commons;

namespace JALMENIA.EnterpriseArchitect.Core
{
	/// <summary>
	/// Exposes the functionality we require from EA but hides away who actually supports the functionality.
	/// </summary>
	public interface IEnterpriseArchitectLink : IDisposable
	{
		/// <summary>
		/// Repository and connection state of the link to the modelling tool.
		/// </summary>
		Repository Repository { get; }
		bool IsConnected { get; }
		bool IsProjectOpen { get; }

		/// <summary>
		/// Tell callers whether the matching open, close, connect or disconnect call is allowed in
		/// the current state.
		/// </summary>
		bool CanOpenProject { get; }
		bool CanCloseProject { get; }
		bool CanConnect { get; }
		bool CanDisconnect { get; }

		bool IsDisposed { get; }

		/// <summary>
		/// Queried the same way as the EA documentation here... http://www.sparxsystems.com.au/resources_techtips_queryddbexecution.htm
		/// </summary>
		/// <returns>True if the current EA repository supports Jet4</returns>
		bool IsJet4Enabled { get; }

		bool IsFileRepository { get; }

		/// <summary>
		/// Opens a direct database connection to the repository, for use alongside the query
		/// commands.
		/// </summary>
		OleDbConnection CreateOleDbConnection();

		event EventHandler Connected;
		event EventHandler Disconnected;

		event EventHandler ProjectOpened;
		/// <summary>
		/// Cancelable event, so a handler can stop the project from closing.
		/// </summary>
		event CancelEventHandler ProjectClosing;
		event EventHandler ProjectClosed;		

		void OpenProject(string fileName);
		void OpenProject(string fileName, string userName, string password);
		void CloseProject();

		void Connect();
		void Disconnect();

		/// <summary>
		/// Runs raw command text against the repository.
		/// </summary>
		QueryCommand ExecuteQuery(string commandText);
		NonQueryCommand ExecuteNonQuery(string commandText);
	}
}
