using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using MySql.Data.MySqlClient;
using Npgsql;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    /// <summary>
    /// Providers reported to cause Oracle Keywords issues
    /// OraOLEDB.Oracle (DEPRECIATED), MSDAORA (DEPRECIATED), {Microsoft ODBC for Oracle} (DEPRECIATED)
    /// </summary>
    public static class OleDbHelper
    {
        /// <summary>
        /// MySQL is recognised only through this one ODBC provider value, matched as an upper-cased
        /// substring.
        /// </summary>
        private static readonly string[] _mysqlProviders = new[]
        {
            "=MSDASQL.1"
        };

        /// <summary>
        /// The leading '=' ties a name to a key's value. The ODBC driver is matched by its braced
        /// name instead.
        /// </summary>
        private static readonly string[] _oracleProviders = new[]
        {
            "=ORAOLEDB.ORACLE",
            "=MSDAORA",
            "{MICROSOFT ODBC FOR ORACLE}"
        };

        /// <summary>
        /// A path to an existing file becomes a Jet connection with user admin and an empty
        /// password. Any other text is treated as an EA connection string.
        /// </summary>
        public static OleDbConnection CreateConnection(ICredentialsCache cache, string connectionString)
        {
            if (File.Exists(connectionString)) // Connection string is file name.
            {
                // If we just have a file name inject provider information.
                connectionString = string.Format(
                    "Provider=Microsoft.Jet.OLEDB.4.0;" +
                    "Data Source={0};" +
                    "User Id=admin;" +
                    "Password=;",
                    connectionString);
            }
            else // Otherwise we assume it is a connection string.
            {
                // This must run before cleaning, because RequiresPassword reads the DBType part
                // that cleaning strips. The password lands inside the Connect part, so it survives
                // cleaning.
                if (RequiresPassword(connectionString))
                {
                    string password = cache.GetPassword(connectionString);
                    connectionString = OleDbHelper.InjectPassword(connectionString, password);
                }

                connectionString = OleDbHelper.CleanConnectionString(connectionString);
            }

            try
            {
                // The constructor only parses the string and opens nothing, so a wrong password
                // shows up later on Open.
                return new OleDbConnection(connectionString);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Failed to create OleDbConnection for connection string \"{0}\"", connectionString), ex);
            }
        }

        /// <summary>
        /// Inject the password into the given connectionString by changing it such that
        /// it looks like it was originally created from Enterprise Architect.
        /// </summary>
        /// <param name="connectionString">The connection string into which we should inject the password.</param>
        /// <param name="password">Th password to inject into the connection string.</param>
        /// <returns>The connection string containing the password.</returns>
        public static string InjectPassword(string connectionString, string password)
        {
            // The match is exact and case-sensitive, and a string without that text comes back
            // unchanged. Example: 'A=1;Persist Security Info=False' with 'pw' gives
            // 'A=1;Password=pw;Persist Security Info=True'.
            return connectionString.Replace("Persist Security Info=False", string.Format("Password={0};Persist Security Info=True", password));
        }

        /// <summary>
        /// OLE DB binds parameters by position, so calls must follow the order of the '?' markers
        /// in the command text.
        /// </summary>
        public static void AddParameter(OleDbCommand command, string parameterName, OleDbType dbType, int size, object value)
        {
            OleDbParameter parameter = new OleDbParameter(parameterName, dbType, size);
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        public static void AddParameter(OleDbCommand command, string parameterName, int value)
        {
            AddParameter(command, parameterName, OleDbType.Integer, 4, value);
        }

        public static void AddParameter(OleDbCommand command, string parameterName, byte[] value)
        {
            // The size is the array length plus one, and a null array throws here.
            AddParameter(command, parameterName, OleDbType.VarBinary, value.Length + 1, value);
        }

        public static void AddParameter(OleDbCommand command, string parameterName, string value)
        {
            // The size is the length plus one, so 'abc' gets 4. A null string throws here.
            AddParameter(command, parameterName, OleDbType.VarChar, value.Length + 1, value);
        }

        public static void AddParameter(OleDbCommand command, string parameterName, Guid value)
        {
            AddParameter(command, parameterName, OleDbType.Guid, 16, value);
        }

        /// <summary>
        /// Checks to see if the given connection string requires a password
        ///   to connect to the Enterprise Architect database.
        /// </summary>
        /// <param name="connectionString">The connection string which EA supplied
        ///   to us when loading the model.</param>
        /// <returns>True iff the connection string points to a database which requires
        ///   a password, otherwise False.</returns>
        public static bool RequiresPassword(string connectionString)
        {
            // ODBC sources keep credentials in the DSN, so a password is needed only when the
            // stored DSN has none.
            if (OleDbHelper.IsOdbcConnection(connectionString))
            {
                string ds = ExtractDataSource(connectionString);
                OdbcConnectionDetails details = OdbcConnectionStore.GetDsnDetails(ds);
                return String.IsNullOrEmpty(details.Password);
            }
            else
            {
                // All three checks are case-sensitive substring tests.
                return connectionString.Contains("Persist Security Info=False")
                       && !connectionString.Contains("Integrated Security")
                       && !connectionString.Contains("Trusted_Connection=Yes");
            }
        }

        /// <summary>
        /// Determines whether the given connection string originated from an ODBC connection.
        /// </summary>
        /// <param name="connectionString">The connection string to test.</param>
        /// <returns>True if the connection string originated from an ODBC connection, otherwise False.</returns>
        public static bool IsOdbcConnection(string connectionString)
        {
            // This reads the DBType part. A string without it counts as SqlServerAndAccess, so it
            // is never ODBC.
            DbType dbType = OleDbHelper.GetDbTypeFromEaConnectionString(connectionString);
            return dbType == DbType.MySql || dbType == DbType.Postgresql;
        }
        
        public static string RemoveProvider(string connectionString)
        {
            // Drops every segment whose key starts with 'provider=' in any case, so
            // 'Provider=X;Data Source=y' gives 'Data Source=y'. A segment with leading spaces is
            // kept.
            string[] values = connectionString.Split(';');
            var sb = new System.Text.StringBuilder(connectionString.Length);

            foreach (string val in values)
            {
                if (!val.StartsWith("provider=", true, CultureInfo.InvariantCulture))
                {
                    // A separator goes only between kept segments, so a leading empty segment
                    // vanishes while a trailing ';' survives.
                    if (sb.Length > 0)
                        sb.Append(";");
                    sb.Append(val);
                }
            }

            return sb.ToString();
        }

        public static string ExtractUserName(string connectionString)
        {
            var list = connectionString.Split(';');
            foreach (string keyAndValue in list)
            {
                if (keyAndValue.Contains("="))
                {
                    // This is a prefix match: the first segment starting with 'User ID' or 'UID'
                    // wins. Its value is everything after its first '='.
                    if (keyAndValue.StartsWith("User ID", StringComparison.InvariantCultureIgnoreCase)
                        || keyAndValue.StartsWith("UID", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return SplitOnceRight(keyAndValue, "=").Trim();
                    }
                }
            }
            // Returns null when no user key is present.
            return null;
        }

        public static string ExtractDataSource(string connectionString)
        {
            var list = connectionString.Split(';');
            foreach (string keyAndValue in list)
            {
                if (keyAndValue.Contains("="))
                {
                    if (keyAndValue.StartsWith("Data Source", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return SplitOnceRight(keyAndValue, "=").Trim();
                    }
                }
            }
            return null;
        }

        public static bool IsValidPassword(string connectionString, string password)
        {
            // DBMS repositories name an ODBC data source; they are checked through the native
            // connection the ORM opens, since OLE DB is not available everywhere.
            if (IsOdbcConnection(connectionString))
            {
                return IsValidOdbcPassword(connectionString, password);
            }

            try
            {
                // Cleaning throws ArgumentNullException on empty input. That is an
                // ArgumentException, so empty input yields false.
                connectionString = CleanConnectionString(InjectPassword(connectionString, password));
                using (OleDbConnection connection = new OleDbConnection(connectionString))
                {
                    connection.Open();
                    // Beyond opening, this reads one row of t_object, so a database without that
                    // table also yields false. Other exception types reach the caller.
                    using (OleDbCommand cmd = new OleDbCommand("SELECT TOP 1 Object_ID FROM t_object", connection))
                    {
                        using (OleDbDataReader reader = cmd.ExecuteReader())
                        {
                            reader.Read();
                            reader.Close();
                        }
                    }
                }
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (OleDbException)
            {
                return false;
            }
        }

        private static bool IsValidOdbcPassword(string connectionString, string password)
        {
            OdbcConnectionDetails details = OdbcConnectionStore.GetDsnDetails(ExtractDataSource(connectionString));
            details.Password = password;
            try
            {
                using (DbConnection connection = GetDbTypeFromEaConnectionString(connectionString) == DbType.MySql
                    ? (DbConnection)new MySqlConnection(MySqlUtility.BuildMySqlConnectionStringFromConnectionDetails(details))
                    : new NpgsqlConnection(PostgreSqlUtility.BuildPostgreSqlConnectionStringFromConnectionDetails(details)))
                {
                    connection.Open();
                    using (DbCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = "SELECT Object_ID FROM t_object LIMIT 1";
                        cmd.ExecuteScalar();
                    }
                }
                return true;
            }
            catch (DbException)
            {
                return false;
            }
        }

        /// <summary>
        /// Converts the given Enterprise Architect connection string into
        ///   the appropriate Ole connection string.
        /// </summary>
        /// <param name="source">The Ea connection string.</param>
        /// <returns>The given connection string stripped of all unnecessary
        ///   information sent by Enterprise Architect (Connection display name, and Connector DbType).</returns>
        public static string CleanConnectionString(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                throw new ArgumentNullException("source");
            }

            // Example: 'Model --- DBType=1;Connect=Provider=SQLOLEDB;Data Source=s' gives
            // 'Provider=SQLOLEDB;Data Source=s'. Input with neither marker returns unchanged.
            int indexDbType = source.IndexOf("DBType=", StringComparison.InvariantCultureIgnoreCase);
            int indexConnect = source.IndexOf("Connect=", StringComparison.InvariantCultureIgnoreCase);
            if (indexDbType >= 0 && indexConnect >= 0)
            {
                // {0} --- DbType={1};Connect={2}
                source = SplitOnceRight(source, "Connect=");
            }
            else if (source.IndexOf("Connect=Provider", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                // Connect=
                source = SplitOnceRight(source, "Connect=");
            }
            return source;
        }

        public static string CreateEaConnectionString(string name, string connectionString)
        {
            // The reverse of cleaning: 'Model' with 'Provider=MSDAORA;X=1' gives 'Model ---
            // DBType=3;Connect=Provider=MSDAORA;X=1'.
            return string.Format("{0} --- DBType={1};Connect={2}", name, (int)OleDbHelper.GetDbTypeFromOleConnectionString(connectionString), connectionString);
        }

        public static string GetConnectionName(string source)
        {
            // The name is the text before the first '---', trimmed, or null when there is none.
            string name = SplitOnceLeft(source, "---");
            return name == null ? null : name.Trim();
        }

        private static string SplitOnceLeft(string source, string split)
        {
            if (source.Contains(split))
            {
                return source.Substring(0, source.IndexOf(split));
            }
            return null;
        }

        private static string SplitOnceRight(string source, string split)
        {
            // Returns everything after the first case-insensitive match, or null when the
            // separator is absent.
            int indexOfSplit = source.IndexOf(split, StringComparison.InvariantCultureIgnoreCase);
            if (indexOfSplit >= 0)
            {
                return source.Substring(indexOfSplit + split.Length);
            }
            return null;
        }

        public static bool IsEaConnectionString(string source)
        {
            // Cleaning returns unmarked input unchanged, so in practice a non-blank name before
            // '---' decides.
            if (String.IsNullOrEmpty(source)
                || String.IsNullOrEmpty(GetConnectionName(source))
                || String.IsNullOrEmpty(CleanConnectionString(source)))
                return false;
            return true;
        }

        /// <summary>
        /// Returns the database's DbType based on the supplied OLE connection string.
        /// </summary>
        /// <param name="connectionString">The connection string to parse.</param>
        /// <returns>The DbType indicated by the connection string.</returns>
        public static DbType GetDbTypeFromOleConnectionString(string connectionString)
        {
            // Oracle is checked before MySQL. Anything unmatched, PostgreSQL included, falls back
            // to SqlServerAndAccess.
            connectionString = connectionString.ToUpper();

            foreach (string oracleProvider in _oracleProviders)
            {
                if (connectionString.Contains(oracleProvider.ToUpper()))
                    return DbType.Oracle;
            }

            foreach (var mysqlProvider in _mysqlProviders)
            {
                if (connectionString.Contains(mysqlProvider.ToUpper()))
                    return DbType.MySql;
            }

            return DbType.SqlServerAndAccess;
        }

        /// <summary>
        /// Returns the database's DbType based on the supplied Enterprise Architect connection string.
        /// </summary>
        /// <param name="connectionString">The connection string to parse.</param>
        /// <returns>The DbType indicated by the connection string.</returns>
        public static DbType GetDbTypeFromEaConnectionString(string connectionString)
        {
            connectionString = connectionString.ToUpper();
            string dbTypeIndicator = "DBTYPE=";
            int indexOfDBTYPE = connectionString.IndexOf(dbTypeIndicator);
            
            /* Connection strings which were not sent with the Ea connection information indicator
             * are assumed to be Access style connections. These arise when the string is manually
             * set when using an API connection. */
            if (indexOfDBTYPE < 0)
            {
                return DbType.SqlServerAndAccess;
            }
            
            indexOfDBTYPE += dbTypeIndicator.Length;
            // The number must be followed by ';', so 'M --- DBType=3;Connect=X' gives Oracle. Any
            // integer is cast, even one with no named member, and non-digits throw
            // FormatException.
            int indexOfSemi = connectionString.IndexOf(";", indexOfDBTYPE);
            string integerAsString = connectionString.Substring(indexOfDBTYPE, indexOfSemi - indexOfDBTYPE);

            return (DbType)Convert.ToInt32(integerAsString);
        }
    }
}
