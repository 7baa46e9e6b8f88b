/*
 * Thin wrapper over MySqlConnectionStringBuilder that exposes only the server, database, user and
 * password. Its ToString gives the combined connection string that DBConnection takes in its
 * constructor.
 */
using MySql.Data.MySqlClient;

namespace obdeza.cu.DataProvider
{
    public class DBConnectionStringBuilder
    {
        MySqlConnectionStringBuilder csb;

        public string Server
        {
            get { return csb.Server; }
            set { csb.Server = value; }
        }

        public string Database
        {
            get { return csb.Database; }
            set { csb.Database = value; }
        }

        public string UserID
        {
            get { return csb.UserID; }
            set { csb.UserID = value; }
        }

        public string Password
        {
            get { return csb.Password; }
            set { csb.Password = value; }
        }

        public DBConnectionStringBuilder()
        {
            csb = new MySqlConnectionStringBuilder();
        }

        /// <summary>
        /// Returns the connection string built from whatever properties have been set above.
        /// </summary>
        public override string ToString()
        {
            return csb.ToString();
        }
    }
}
