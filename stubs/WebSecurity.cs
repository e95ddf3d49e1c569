// Stand-in for WebMatrix.WebData (Microsoft.AspNet.WebPages.WebData), which no registry here serves:
// accounts kept through ADO.NET in the user table and webpages_Membership, passwords hashed with
// System.Web.Helpers.Crypto, the login cookie set through FormsAuthentication.
using System.Configuration;
using System.Data.Common;
using System.Web.Helpers;
using System.Web.Security;

namespace WebMatrix.WebData
{
    public static class WebSecurity
    {
        private static ConnectionStringSettings connection;
        // The user table, its id column and its name column, as {0}, {1} and {2} in the SQL below.
        private static object[] names;

        public static void InitializeDatabaseConnection(string connectionStringName, string userTableName, string userIdColumn, string userNameColumn, bool autoCreateTables)
        {
            connection = ConfigurationManager.ConnectionStrings[connectionStringName];
            names = new object[] { userTableName, userIdColumn, userNameColumn };
            if (autoCreateTables)
            {
                Execute("CREATE TABLE IF NOT EXISTS {0} ({1} INTEGER PRIMARY KEY, {2} TEXT NOT NULL UNIQUE)");
            }
            // Only webpages_Membership is made here, whereas WebSecurity also creates its role and
            // OAuth tables.
            Execute("CREATE TABLE IF NOT EXISTS webpages_Membership (UserId INTEGER PRIMARY KEY, Password TEXT NOT NULL)");
        }

        /// <summary>
        /// Throws when the name is taken.
        /// </summary>
        public static void CreateUserAndAccount(string userName, string password)
        {
            // Returns nothing and takes no property values or confirmation flag, unlike
            // WebSecurity's, which can return a confirmation token.
            Execute("INSERT INTO {0} ({2}) VALUES (@p0)", userName);
            Execute("INSERT INTO webpages_Membership (UserId, Password) SELECT {1}, @p1 FROM {0} WHERE {2} = @p0", userName, Crypto.HashPassword(password));
        }

        public static bool Login(string userName, string password)
        {
            var hash = Execute("SELECT m.Password FROM {0} u JOIN webpages_Membership m ON m.UserId = u.{1} WHERE u.{2} = @p0", userName) as string;
            if (hash == null || !Crypto.VerifyHashedPassword(hash, password))
            {
                return false;
            }
            // Always a session cookie; WebSecurity.Login takes a persistCookie argument for a
            // lasting one.
            FormsAuthentication.SetAuthCookie(userName, false);
            return true;
        }

        public static void Logout()
        {
            FormsAuthentication.SignOut();
        }

        private static object Execute(string sql, params object[] values)
        {
            var factory = DbProviderFactories.GetFactory(connection.ProviderName);
            using (var db = factory.CreateConnection())
            {
                db.ConnectionString = connection.ConnectionString;
                db.Open();
                var command = db.CreateCommand();
                command.CommandText = string.Format(sql, names);
                for (int i = 0; i < values.Length; i++)
                {
                    var p = command.CreateParameter();
                    p.ParameterName = "@p" + i;
                    p.Value = values[i];
                    command.Parameters.Add(p);
                }
                return command.ExecuteScalar();
            }
        }
    }
}
