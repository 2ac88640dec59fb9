/*
 * Passwords keyed by connection string; OleDbHelper.CreateConnection fetches one when a connection
 * needs it.
 */
namespace AlviTec.EnterpriseArchitect.API.Utility
{
    public interface ICredentialsCache
    {
        bool HasPassword(string connectionString);
        string GetPassword(string connectionString);
        void SetPassword(string connectionString, string password);
    }
}
