using System;
using System.Data.Odbc;
using System.Globalization;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public static class ConnectionStringUtility
    {
        /// <summary>
        /// Given a connection string removes any mention of the providers component e.g:
        /// given string Provider="PROV=ABC";DATA=456
        /// would return string 
        /// DATA=456
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        public static string RemoveProvider(string connectionString)
        {
            // Splits on every ';'. For example, "Provider=X;Data Source=a.eap" gives "Data
            // Source=a.eap". The "provider=" prefix is matched without regard to case, and it must
            // have no space before the '='.
            string[] parts = connectionString.Split(';');
            var sb = new System.Text.StringBuilder(connectionString.Length);
            foreach(var part in parts)
            {
                if (!part.StartsWith("provider=",true,CultureInfo.InvariantCulture))
                {
                    // Separators are re-added only between kept parts, so removing a leading
                    // provider part leaves no leading ';'.
                    if (sb.Length > 0)
                    {
                        sb.Append(";");
                    }
                    sb.Append(part);
                }
            }
            return sb.ToString();
        }
    }
}
