using System.Collections.Generic;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    /// <summary>
    /// Passwords are keyed first by the exact connection string, then by the user name taken from
    /// it. Strings differing only in case get separate entries.
    /// </summary>
    public class CredentialsCache : ICredentialsCache
    {
        private readonly Dictionary<string, PasswordList> _credentials = new Dictionary<string, PasswordList>();
        /// <summary>
        /// Does the cache have any username/password combination for the given connection string.
        /// </summary>
        /// <param name="connectionString">the connection string contains the username/dns name, but no password.</param>
        /// <returns></returns>
        public bool HasPassword(string connectionString)
        {
            string username = OleDbHelper.ExtractUserName(connectionString);
            // Returns false, rather than throwing, for a connection string that has never been
            // cached.
            return _credentials.ContainsKey(connectionString) && _credentials[connectionString].HasPassword(username);
        }
        /// <summary>
        /// Retrieves a password for the username in the given connection string.
        /// </summary>
        /// <param name="connectionString">the connection string contains the username/dns name, but no password.</param>
        /// <returns></returns>
        public string GetPassword(string connectionString)
        {
            string username = OleDbHelper.ExtractUserName(connectionString);
            // Throws KeyNotFoundException for a connection string that was never set. Call
            // HasPassword first.
            return _credentials[connectionString].GetPassword(username);
        }
        /// <summary>
        /// Sets the password on the username in connection string.
        /// </summary>
        /// <param name="connectionString">contains the username and dsn</param>
        /// <param name="password"></param>
        public void SetPassword(string connectionString, string password)
        {
            string username = OleDbHelper.ExtractUserName(connectionString);
            PasswordList list;
            // The list is created on first use, and later calls for the same string reuse it.
            if ( ! _credentials.TryGetValue(connectionString, out list))
            {
                list = new PasswordList();
                _credentials.Add(connectionString, list);
            }
            list.SetPassword(username, password);
        }
    }
}
