// Stand-in for the host program's automation API (namespace EA), backed by the repository database, not the host itself.
// Packages, elements and diagrams are read from and written to the same PostgreSQL or MySQL/MariaDB
// repository database that the ORM uses. Every call opens its own short-lived connection, so the
// object may be used from several threads.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using AlviTec.EnterpriseArchitect.API.Utility;
using MySql.Data.MySqlClient;
using Npgsql;
using DbType = AlviTec.EnterpriseArchitect.API.DbType;

namespace EA
{
    public class Repository : IDualRepository
    {
        private const string DataTypeNamespace = "urn:schemas-microsoft-com:datatypes";

        private readonly Dictionary<string, string> _technologies = new Dictionary<string, string>();
        private Func<DbConnection> _createConnection;
        private string _connectionString = "";
        private string _lastError = "";
        private string _lastCustomCommand;
        private object _treeSelection;

        public string ConnectionString
        {
            get { return _connectionString; }
        }

        /// <summary>
        /// The last CustomCommand call as "class.method(parameters)", or null when none was made.
        /// </summary>
        public string LastCustomCommand
        {
            get { return _lastCustomCommand; }
        }

        /// <summary>
        /// The root packages (parent_id 0).
        /// </summary>
        public Collection Models
        {
            get
            {
                return new Collection(
                    () => Package.Load(this, 0),
                    (name, type) => new Package(this, name, 0),
                    item => Package.Delete(this, ((Package)item).PackageID));
            }
        }

        /// <summary>
        /// Takes a .eap file path (which cannot be opened here) or a host DBMS connection string
        /// "name --- DBType=4;Connect=...;Data Source=dsn" (DBType 0 MySQL/MariaDB, 4 PostgreSQL).
        /// </summary>
        public bool OpenFile(string filePath)
        {
            return Open(filePath, null, null);
        }

        /// <summary>
        /// As OpenFile, with the given user and password in place of the data source's.
        /// </summary>
        public bool OpenFile2(string filePath, string userName, string password)
        {
            return Open(filePath, userName, password);
        }

        public void CloseFile()
        {
            _createConnection = null;
            _connectionString = "";
            _treeSelection = null;
        }

        public void Exit()
        {
            CloseFile();
        }

        public string GetLastError()
        {
            return _lastError;
        }

        public Package GetPackageByGuid(string guid)
        {
            List<object> packages = Package.Load(this, "ea_guid = @p0", NormalizeGuid(guid));
            return packages.Count == 0 ? null : (Package)packages[0];
        }

        /// <exception cref="COMException">No package has that ID.</exception>
        public Package GetPackageByID(int packageId)
        {
            List<object> packages = Package.Load(this, "package_id = @p0", packageId);
            if (packages.Count == 0)
            {
                throw new COMException(string.Format(CultureInfo.InvariantCulture, "No package with ID {0}", packageId));
            }
            return (Package)packages[0];
        }

        public Element GetElementByGuid(string guid)
        {
            List<object[]> rows = Rows("SELECT object_id, name, stereotype FROM t_object WHERE ea_guid = @p0", NormalizeGuid(guid));
            return rows.Count == 0 ? null : new Element(Int(rows[0][0]), Text(rows[0][1]), Text(rows[0][2]));
        }

        /// <summary>
        /// Sets what the project tree has selected: a Package, an Element, or null for nothing.
        /// </summary>
        public void SetTreeSelection(object item)
        {
            if (item != null && !(item is Package) && !(item is Element))
            {
                throw new ArgumentException("The tree selection must be a Package or an Element.", "item");
            }
            _treeSelection = item;
        }

        public ObjectType GetTreeSelectedItem(out object item)
        {
            item = _treeSelection;
            return TypeOf(item);
        }

        public ObjectType GetTreeSelectedItemType()
        {
            return TypeOf(_treeSelection);
        }

        public Package GetTreeSelectedPackage()
        {
            return _treeSelection as Package;
        }

        public Project GetProjectInterface()
        {
            return new Project(this);
        }

        /// <summary>
        /// Runs a query and returns its rows as EADATA/Dataset_0/Data/Row/field XML. Null values
        /// are left out; integer fields carry dt:dt="System.Int32", binary ones dt:dt="bin.base64".
        /// </summary>
        public string SQLQuery(string sql)
        {
            var xml = new StringBuilder();
            try
            {
                using (DbConnection connection = Connect())
                using (DbCommand command = Command(connection, sql, new object[0]))
                using (DbDataReader reader = command.ExecuteReader())
                using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("EADATA");
                    writer.WriteAttributeString("xmlns", "dt", null, DataTypeNamespace);
                    writer.WriteStartElement("Dataset_0");
                    writer.WriteStartElement("Data");
                    while (reader.Read())
                    {
                        writer.WriteStartElement("Row");
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object value = reader.GetValue(i);
                            if (value is DBNull)
                            {
                                continue;
                            }
                            writer.WriteStartElement(XmlConvert.EncodeLocalName(reader.GetName(i)));
                            if (value is byte[] bytes)
                            {
                                writer.WriteAttributeString("dt", "dt", DataTypeNamespace, "bin.base64");
                                writer.WriteString(Convert.ToBase64String(bytes));
                            }
                            else
                            {
                                if (value is int || value is short || value is long number && number >= int.MinValue && number <= int.MaxValue)
                                {
                                    writer.WriteAttributeString("dt", "dt", DataTypeNamespace, "System.Int32");
                                }
                                writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
                            }
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndDocument();
                }
            }
            catch (DbException ex)
            {
                _lastError = ex.Message;
                throw new COMException(ex.Message, ex);
            }
            return xml.ToString();
        }

        /// <exception cref="COMException">The database rejected the statement.</exception>
        public void Execute(string sql)
        {
            try
            {
                Run(sql);
            }
            catch (DbException ex)
            {
                _lastError = ex.Message;
                throw new COMException(ex.Message, ex);
            }
        }

        /// <summary>
        /// The host would open one of its own dialogs here; the stand-in records the call and
        /// writes it to standard error.
        /// </summary>
        public string CustomCommand(string className, string methodName, string parameters)
        {
            string call = string.Format(CultureInfo.InvariantCulture, "{0}.{1}({2})", className, methodName, parameters);
            _lastCustomCommand = call;
            Console.Error.WriteLine("EA stand-in: CustomCommand " + call);
            return "";
        }

        /// <summary>
        /// This stub does nothing, whereas the host program reloads its open diagrams.
        /// </summary>
        public void RefreshOpenDiagrams(bool fullReload)
        {
        }

        /// <summary>
        /// This stub does nothing, whereas the host program reloads the changed element in its
        /// views.
        /// </summary>
        public void AdviseElementChange(int elementId)
        {
        }

        /// <summary>
        /// Records the id and version of the first Documentation element. Technologies are kept in
        /// memory only, for the life of this object.
        /// </summary>
        public bool ImportTechnology(string technology)
        {
            try
            {
                var document = new XmlDocument { XmlResolver = null };
                document.LoadXml(technology);
                var documentation = document.GetElementsByTagName("Documentation")[0] as XmlElement;
                if (documentation == null || documentation.GetAttribute("id").Length == 0)
                {
                    _lastError = "The technology has no Documentation element with an id.";
                    return false;
                }
                lock (_technologies)
                {
                    _technologies[documentation.GetAttribute("id")] = documentation.GetAttribute("version");
                }
                return true;
            }
            catch (XmlException ex)
            {
                _lastError = ex.Message;
                return false;
            }
        }

        public bool IsTechnologyLoaded(string technologyId)
        {
            lock (_technologies)
            {
                return _technologies.ContainsKey(technologyId);
            }
        }

        public string GetTechnologyVersion(string technologyId)
        {
            lock (_technologies)
            {
                return _technologies.TryGetValue(technologyId, out string version) ? version : "";
            }
        }

        public bool DeleteTechnology(string technologyId)
        {
            lock (_technologies)
            {
                return _technologies.Remove(technologyId);
            }
        }

        internal static string NewGuid()
        {
            return "{" + Guid.NewGuid().ToString().ToUpper() + "}";
        }

        internal static int Int(object value)
        {
            return value == null ? 0 : Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        internal static string Text(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal void SetLastError(string message)
        {
            _lastError = message;
        }

        /// <summary>
        /// Runs a query whose values are given as @p0, @p1, ...; DBNull comes back as null.
        /// </summary>
        internal List<object[]> Rows(string sql, params object[] values)
        {
            var rows = new List<object[]>();
            using (DbConnection connection = Connect())
            using (DbCommand command = Command(connection, sql, values))
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    for (int i = 0; i < row.Length; i++)
                    {
                        if (row[i] is DBNull)
                        {
                            row[i] = null;
                        }
                    }
                    rows.Add(row);
                }
            }
            return rows;
        }

        internal void Run(string sql, params object[] values)
        {
            using (DbConnection connection = Connect())
            using (DbCommand command = Command(connection, sql, values))
            {
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs an INSERT and returns the generated value of its key column.
        /// </summary>
        internal int Insert(string sql, string keyColumn, params object[] values)
        {
            using (DbConnection connection = Connect())
            {
                if (connection is NpgsqlConnection)
                {
                    using (DbCommand command = Command(connection, sql + " RETURNING " + keyColumn, values))
                    {
                        return Int(command.ExecuteScalar());
                    }
                }
                using (DbCommand command = Command(connection, sql, values))
                {
                    command.ExecuteNonQuery();
                }
                using (DbCommand command = Command(connection, "SELECT LAST_INSERT_ID()", new object[0]))
                {
                    return Int(command.ExecuteScalar());
                }
            }
        }

        private bool Open(string file, string userName, string password)
        {
            CloseFile();
            // The host program opens .eap files. This stub returns false for any string without
            // "DBType=" and puts the reason in GetLastError.
            if (string.IsNullOrEmpty(file) || file.IndexOf("DBType=", StringComparison.OrdinalIgnoreCase) < 0)
            {
                _lastError = string.Format(CultureInfo.InvariantCulture,
                    "Cannot open \"{0}\": .eap files are Microsoft Jet (Access) databases, and neither the Jet engine nor OLE DB is available under Mono. Open a PostgreSQL or MySQL/MariaDB repository instead.",
                    file);
                return false;
            }

            try
            {
                DbType dbType = OleDbHelper.GetDbTypeFromEaConnectionString(file);
                if (dbType != DbType.MySql && dbType != DbType.Postgresql)
                {
                    _lastError = string.Format(CultureInfo.InvariantCulture, "DBType={0} is not supported: only 0 (MySQL/MariaDB) and 4 (PostgreSQL).", (int)dbType);
                    return false;
                }
                string dataSource = OleDbHelper.ExtractDataSource(file);
                OdbcConnectionDetails details = string.IsNullOrEmpty(dataSource) ? null : OdbcConnectionStore.GetDsnDetails(dataSource);
                if (details == null)
                {
                    _lastError = string.Format(CultureInfo.InvariantCulture, "ODBC data source \"{0}\" was not found.", dataSource);
                    return false;
                }
                if (userName != null)
                {
                    details.UserName = userName;
                    details.Password = password;
                }
                foreach (string part in file.Split(';'))
                {
                    if (part.StartsWith("Password=", StringComparison.OrdinalIgnoreCase))
                    {
                        details.Password = part.Substring("Password=".Length);
                    }
                }

                Func<DbConnection> createConnection;
                if (dbType == DbType.MySql)
                {
                    string connectionString = MySqlUtility.BuildMySqlConnectionStringFromConnectionDetails(details);
                    createConnection = () => new MySqlConnection(connectionString);
                }
                else
                {
                    string connectionString = PostgreSqlUtility.BuildPostgreSqlConnectionStringFromConnectionDetails(details);
                    createConnection = () => new NpgsqlConnection(connectionString);
                }

                using (DbConnection connection = createConnection())
                {
                    connection.Open();
                    using (DbCommand command = connection.CreateCommand())
                    {
                        command.CommandText = "SELECT COUNT(*) FROM t_package";
                        command.ExecuteScalar();
                    }
                }
                _createConnection = createConnection;
                _connectionString = file;
                return true;
            }
            catch (Exception ex)
            {
                // Anything from parsing the string to reaching the server ends here.
                _lastError = string.Format(CultureInfo.InvariantCulture, "Cannot open \"{0}\": {1}", file, ex.Message);
                return false;
            }
        }

        private DbConnection Connect()
        {
            Func<DbConnection> createConnection = _createConnection;
            if (createConnection == null)
            {
                throw new InvalidOperationException("No repository is open.");
            }
            DbConnection connection = createConnection();
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        private static DbCommand Command(DbConnection connection, string sql, object[] values)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        private static string NormalizeGuid(string guid)
        {
            return guid == null ? null : guid.ToUpperInvariant();
        }

        private static ObjectType TypeOf(object item)
        {
            return item is Package ? ObjectType.otPackage : item is Element ? ObjectType.otElement : ObjectType.otNone;
        }
    }
}
