namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public class MySqlUtility
    {
        /// <summary>
        /// Takes an OdbcConnectionDetails (Server,Port,DatabaseName,UserName,Password) and constructs a mysql connection string from them.
        /// </summary>
        /// <param name="details"></param>
        /// <returns></returns>
        public static string BuildMySqlConnectionStringFromConnectionDetails(OdbcConnectionDetails details)
        {
            // Null properties become empty values. For example, a null Port gives "Port=;". The
            // string always ends with ';'.
            return string.Format("Server={0};Port={1};Database={2};Uid={3};Pwd={4};", details.Server, details.Port,
                                 details.DatabaseName, details.UserName, details.Password);
        }
    }
}
