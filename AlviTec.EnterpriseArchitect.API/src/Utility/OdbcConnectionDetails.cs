using System;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    /// <summary>
    /// A simple class to model the connection details of an ODBC data source
    /// </summary>
    public class OdbcConnectionDetails
    {
        /// <summary>
        /// The username to connect with.
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Usually an IP address, but can also be a DNS name (e.g. "localhost")
        /// </summary>
        public string Server { get; set; }
        /// <summary>
        /// The password of the user
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// The port number
        /// </summary>
        public string Port { get; set; }
        /// <summary>
        /// Usually the ODBC database driver, e.g. "myodbc5.dll" (for MySql)
        /// </summary>
        public string Driver { get; set; }
        /// <summary>
        /// The name of the database contained on the server.
        /// </summary>
        public string DatabaseName { get; set; }
        /// <summary>
        /// Does the Driver contain either the pattern 'myodbc' or 'mysql'.
        /// </summary>
        /// <returns></returns>
        public bool IsMySql
        {
            get
            {
                // A null Driver matches neither database type.
                if (Driver == null)
                {
                    return false;
                }
                // Uses a substring test that ignores case, so "myodbc5.dll" qualifies. IsMySql and
                // IsPostgreSql are tested independently.
                return Driver.IndexOf("myodbc", StringComparison.InvariantCultureIgnoreCase) >= 0
                       || Driver.IndexOf("mysql", StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }
        /// <summary>
        /// Does the Driver contain either the pattern 'psql' or 'postgre'.
        /// </summary>
        /// <returns></returns>
        public bool IsPostgreSql
        {
            get
            {
                // A null Driver is not PostgreSQL.
                if (Driver == null)
                {
                    return false;
                }
                // For example, a driver name containing "PostgreSQL" matches "postgre".
                return Driver.IndexOf("psql", StringComparison.InvariantCultureIgnoreCase) >= 0
                       || Driver.IndexOf("postgre", StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }    
    }
}
