using Microsoft.Win32;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public class OdbcConnectionStore
    {
        /// <summary>
        /// Looks up the given data source name and returns the relevant information required to construct a connection string
        /// </summary>
        /// <param name="dsnName">the name of the data source to look up,returns the user's store, or the systems store if no local store.</param>
        /// <returns>null if the DSN could not be found</returns>
        public static OdbcConnectionDetails GetDsnDetails(string dsnName)
        {          
            string path = @"SOFTWARE\ODBC\ODBC.INI\" + dsnName;
            // The current user's DSN key wins. The machine-wide key is used only when no user key
            // exists, not value by value.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(path,RegistryKeyPermissionCheck.ReadSubTree) ?? Registry.LocalMachine.OpenSubKey(path,RegistryKeyPermissionCheck.ReadSubTree);
            if (key != null)
            {
                // An alternate value name is tried only when the first is absent. Each cast
                // expects a string value, so any other registry type throws InvalidCastException.
                return new OdbcConnectionDetails
                        {
                            DatabaseName = (string) key.GetValue("DATABASE"),
                            Driver = (string) key.GetValue("Driver"),
                            Port = (string) key.GetValue("PORT"),
                            Password = (string) key.GetValue("PWD") ?? (string)key.GetValue("Password"),
                            Server = (string) key.GetValue("SERVER") ?? (string) key.GetValue("Servername"),
                            UserName = (string) key.GetValue("UID") ?? (string) key.GetValue("Username")
                        };
            }
            // The DSN exists in neither hive.
            return null;
        }
    }
}
