/*
 * Checks how OleDbHelper reads connection strings in the "name --- DBType=n;Connect=..." form,
 * plain model file paths and the test stores, and checks passwords against both stores.
 */
using AlviTec.EnterpriseArchitect.API;
using AlviTec.EnterpriseArchitect.API.Utility;
using Xunit;

namespace ScreenArchitect.Tests.Orm
{
    public class OleDbHelperTests
    {
        [Fact]
        public void Host_connection_strings_are_parsed()
        {
            // The name comes before " --- ", then DBType, and the OLE DB string follows Connect=.
            const string sqlServer = "Screens --- DBType=1;Connect=Provider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Data Source=srv";

            Assert.Equal(DbType.Postgresql, OleDbHelper.GetDbTypeFromEaConnectionString(Store.Postgres));
            Assert.Equal(DbType.MySql, OleDbHelper.GetDbTypeFromEaConnectionString(Store.MySql));
            // A plain file path that is not in that form maps to SqlServerAndAccess.
            Assert.Equal(DbType.SqlServerAndAccess, OleDbHelper.GetDbTypeFromEaConnectionString(@"C:\models\m.eap"));
            Assert.Equal("Provider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Data Source=srv", OleDbHelper.CleanConnectionString(sqlServer));
            Assert.Equal("Screens", OleDbHelper.GetConnectionName(sqlServer));
            Assert.True(OleDbHelper.IsEaConnectionString(sqlServer));
            Assert.False(OleDbHelper.IsEaConnectionString(@"C:\models\m.eap"));
            Assert.Equal("screenarchitect_pg", OleDbHelper.ExtractDataSource(Store.Postgres));
            Assert.Equal("sa", OleDbHelper.ExtractUserName(sqlServer));
            Assert.Equal("Persist Security Info=False;Data Source=srv", ConnectionStringUtility.RemoveProvider("Provider=SQLOLEDB.1;Persist Security Info=False;Data Source=srv"));
            // Injecting a password also switches Persist Security Info to True.
            Assert.Contains("Password=pw;Persist Security Info=True", OleDbHelper.InjectPassword(sqlServer, "pw"));
            Assert.True(OleDbHelper.RequiresPassword(sqlServer));
            // Integrated Security means no password is needed.
            Assert.False(OleDbHelper.RequiresPassword(sqlServer + ";Integrated Security=SSPI"));
            Assert.False(OleDbHelper.RequiresPassword(Store.Postgres));
            // The DBType number is chosen from the provider; here MSDAORA yields 3.
            Assert.Equal("M --- DBType=3;Connect=Provider=MSDAORA;X=1", OleDbHelper.CreateEaConnectionString("M", "Provider=MSDAORA;X=1"));
        }

        [Theory]
        [MemberData(nameof(Store.Both), MemberType = typeof(Store))]
        public void Password_is_checked_against_the_data_source(string repository)
        {
            // Both test stores accept the same password.
            Assert.True(OleDbHelper.IsValidPassword(repository, "screenarchitect"));
            Assert.False(OleDbHelper.IsValidPassword(repository, "wrong"));
        }
    }
}
