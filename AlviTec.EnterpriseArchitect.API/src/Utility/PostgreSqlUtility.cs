/*
 * Formats ODBC connection details into an Npgsql connection string; OleDbHelper uses it when
 * testing a PostgreSQL password.
 */
namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public class PostgreSqlUtility
    {
        public static string BuildPostgreSqlConnectionStringFromConnectionDetails(OdbcConnectionDetails details)
        {
            // Values go in as they are, so a null field gives an empty value, such as Port= with
            // nothing after it.
            return string.Format(@"Server={0};Port={1};Database={2};User Id={3};Password={4};",
                                 details.Server,
                                 details.Port,
                                 details.DatabaseName,
                                 details.UserName,
                                 details.Password);
        }
    }
}
