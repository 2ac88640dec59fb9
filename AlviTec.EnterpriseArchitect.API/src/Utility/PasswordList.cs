/*
 * In-memory map from user name to password.
 */
using System.Collections.Generic;

namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public class PasswordList
    {
        private readonly Dictionary<string, string> _usersAndPasswords = new Dictionary<string, string>();

        public void SetPassword(string username, string password)
        {
            // Indexer assignment adds or overwrites, so setting the same user twice keeps the last
            // password.
            _usersAndPasswords[username] = password;
        }

        public string GetPassword(string username)
        {
            // The dictionary indexer throws KeyNotFoundException for an unknown user, so call
            // HasPassword first.
            return _usersAndPasswords[username];
        }

        public bool HasPassword(string username)
        {
            return _usersAndPasswords.ContainsKey(username);
        }
    }
}
