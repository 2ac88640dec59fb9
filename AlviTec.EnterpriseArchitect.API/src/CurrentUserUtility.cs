using System;

namespace AlviTec.EnterpriseArchitect.API
{
    public static class CurrentUserUtility
    {
        /// <summary>
        /// The user as DOMAIN\name where a domain is known, else the plain user name.
        /// </summary>
        public static string GetCurrentUsersName()
        {
            return string.IsNullOrEmpty(Environment.UserDomainName)
                ? Environment.UserName
                : Environment.UserDomainName + "\\" + Environment.UserName;
        }
    }
}
