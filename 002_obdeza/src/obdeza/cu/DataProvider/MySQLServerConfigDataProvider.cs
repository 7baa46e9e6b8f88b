/*
 * Stores and looks up league rows in a MySQL table named League through one DBConnection built
 * from a ServerCredential. Passwords are encrypted with ServerCredential.EncryptText before they
 * are written or compared, so a login matches only when the stored bytes equal the freshly
 * encrypted input. A successful lookup builds a League that carries the given user and plain
 * password, its minimum version, and a MySQLServerDataProvider made from the stored credential
 * bytes. Instances come from Exemplar, which keeps the first instance it creates and returns it on
 * every later call.
 */
using MySql.Data.MySqlClient;
using obdeza.cu.Model;

namespace obdeza.cu.DataProvider
{
    public class MySQLServerConfigDataProvider : ServerConfigDataProvider
    {
        private DBConnectionStringBuilder _configCsb;
        private DBConnection _configConn;

        /// <summary>
        /// Holds the shared instance and stays null until the first Exemplar call.
        /// </summary>
        private static MySQLServerConfigDataProvider _exemplar;
        /// <summary>
        /// The credential is used only on the first call. Later calls return the existing instance
        /// and ignore c.
        /// </summary>
        public static MySQLServerConfigDataProvider Exemplar(ServerCredential c)
        {
            if (_exemplar == null)
            {
                _exemplar = new MySQLServerConfigDataProvider(c);
            }

            return _exemplar;
        }

        /// <summary>
        /// Protected, so instances come from Exemplar or a subclass. Copies the four credential
        /// fields into a connection string and creates the connection without opening it.
        /// </summary>
        protected MySQLServerConfigDataProvider(ServerCredential c)
        {
            _configCsb = new DBConnectionStringBuilder();
            _configCsb.Server = c.Server;
            _configCsb.Database = c.Db;
            _configCsb.UserID = c.User;
            _configCsb.Password = c.Password;
            _configConn = new DBConnection(_configCsb.ToString());
        }

        public override void SetPassword(League league, string newpw)
        {
            SetPassword(league, newpw, false);
        }

        public override void SetAdminPassword(League league, string newpw)
        {
            SetPassword(league, newpw, true);
        }

        /// <summary>
        /// Shared body of the two public setters. adminPw selects the AdminPassword column,
        /// otherwise the Password column, and the value written is newpw encrypted and stored as
        /// binary.
        /// </summary>
        private void SetPassword(League league, string newpw, bool adminPw)
        {
            var column = "Password";
            
            if (adminPw) column = "AdminPassword";

            // The league id is written as the Guid's string form, which matches how AddLeague
            // stores League_ID.
            MySqlCommand cmd = new MySqlCommand(string.Format("update League set {0} = ?newPassword where League_ID = '{1}'", column, league.Id));
            MySqlParameter newPassword = new MySqlParameter("?newPassword", MySqlDbType.VarBinary);
            byte[] encrypted = null;
            ServerCredential.EncryptText(newpw, out encrypted);
            newPassword.Value = encrypted;
            cmd.Parameters.Add(newPassword);
            _configConn.ExecuteNonQuery(cmd, "Passwort konnte nicht geändert werden!");
        }

        /// <summary>
        /// Inserts a new league row. The id is stored as the Guid's string form, the password is
        /// encrypted, and the credential is the byte array from c.GetCryptoByteArray, which
        /// GetLeague later turns back into a ServerCredential. AdminPassword and MinVersion are not
        /// set by this insert.
        /// </summary>
        public override void AddLeague(League league, string user, string pw, ServerCredential c)
        {
            MySqlCommand cmd = new MySqlCommand(@"insert into League (`League_ID`, `Name`, `NameShort`,`User`, `Password`, `Credential`) 
                values (?leagueId, ?name, ?nameShort, ?user, ?password, ?credential)");
            cmd.Parameters.AddWithValue("?leagueId", league.Id.ToString());
            cmd.Parameters.AddWithValue("?name", league.Name);
            cmd.Parameters.AddWithValue("?nameShort", league.NameShort);
            cmd.Parameters.AddWithValue("?user", user);

            MySqlParameter password = new MySqlParameter("?password", MySqlDbType.VarBinary);
            MySqlParameter credential = new MySqlParameter("?credential", MySqlDbType.VarBinary);
            
            byte[] encrypted = null;
            ServerCredential.EncryptText(pw, out encrypted);

            password.Value = encrypted;
            credential.Value = c.GetCryptoByteArray();

            cmd.Parameters.Add(password);
            cmd.Parameters.Add(credential);

            _configConn.ExecuteNonQuery(cmd, "Neue Liga konnte nicht hinzugefügt werden!");
        }

        /// <summary>
        /// Replaces user, password and credential of the row with this league's id and leaves the
        /// name fields as they are. An unknown id changes no row. This method is not part of the
        /// abstract base, so callers need the concrete type.
        /// </summary>
        public void UpdateLeague(League league, string user, string pw, ServerCredential c)
        {
            MySqlCommand cmd = new MySqlCommand($"update League set User = ?user, Password = ?password, Credential = ?credential where League_ID = '{league.Id}'");
            cmd.Parameters.AddWithValue("?user", user);

            MySqlParameter password = new MySqlParameter("?password", MySqlDbType.VarBinary);
            MySqlParameter credential = new MySqlParameter("?credential", MySqlDbType.VarBinary);

            byte[] encrypted = null;
            ServerCredential.EncryptText(pw, out encrypted);

            password.Value = encrypted;
            credential.Value = c.GetCryptoByteArray();

            cmd.Parameters.Add(password);
            cmd.Parameters.Add(credential);

            _configConn.ExecuteNonQuery(cmd, "Update Fehler!");
        }

        /// <summary>
        /// Reader step shared by both GetLeague overloads. An empty result means no row matched, so
        /// the reader is closed, which also closes the connection, and ServerLoginInvalidException
        /// is thrown. Only the first matching row is read.
        /// </summary>
        private League GetLeague(MySqlCommand cmd, string user, string pw)
        {
            MySqlDataReader r = _configConn.ExecuteReader(cmd, "Liga konnte nicht ermittelt werden!");

            if (!r.HasRows)
            {
                r.Close();
                throw (new ServerLoginInvalidException("User oder Passwort ist falsch!"));
            }

            r.Read();
            League l = new League(new System.Guid(r.GetString("League_ID")), r.GetString("Name"), r.GetString("NameShort"))
            { User = user, Password = pw };

            // Index 3 is Credential in the SELECT lists of both overloads, so reordering those
            // columns breaks this cast.
            byte[] credential = (byte[])r.GetValue(3);

            l.ServerDataProvider = new MySQLServerDataProvider(new ServerCredential(credential));
            // MinVersion must hold a parsable version string such as "1.2.3". A null column or a
            // malformed value throws at this point.
            l.MinVersion = new System.Version(r.GetString("MinVersion"));
            // Closing the reader also closes the connection, because the reader was opened with
            // CommandBehavior.CloseConnection.
            r.Close();

            return l;
        }

        
        public override League GetLeague(string user, string pw)
        {
            MySqlCommand cmd = new MySqlCommand("SELECT League_ID, Name, NameShort, Credential, MinVersion FROM League WHERE User = ?user AND Password = ?password");
            cmd.Parameters.AddWithValue("?user", user);
            MySqlParameter password = new MySqlParameter("?password", MySqlDbType.VarBinary);
            byte[] encrypted = null;
            ServerCredential.EncryptText(pw, out encrypted);
            password.Value = encrypted;
            cmd.Parameters.Add(password);

            // Marks the lookup that follows as non-admin. The flag is protected, so only
            // subclasses read it.
            IsAdmin = false;
            return GetLeague(cmd, user, pw);
        }

        /// <summary>
        /// Same lookup with an extra AdminPassword match, so it returns a row only when the user,
        /// password and admin password all match.
        /// </summary>
        public override League GetLeague(string user, string pw, string adminPW)
        {
            MySqlCommand cmd = new MySqlCommand("SELECT League_ID, Name, NameShort, Credential, MinVersion FROM League WHERE User = ?user AND Password = ?password AND AdminPassword = ?adminpw");
            cmd.Parameters.AddWithValue("?user", user);
            MySqlParameter password = new MySqlParameter("?password", MySqlDbType.VarBinary);
            MySqlParameter aPassword = new MySqlParameter("?adminpw", MySqlDbType.VarBinary);
            byte[] encrypted = null;
            ServerCredential.EncryptText(pw, out encrypted);
            password.Value = encrypted;
            cmd.Parameters.Add(password);
            ServerCredential.EncryptText(adminPW, out encrypted);
            aPassword.Value = encrypted;
            cmd.Parameters.Add(aPassword);

            IsAdmin = true;
            return GetLeague(cmd, user, pw);
        }

        /// <summary>
        /// Reads the LatestVersion entry from the Setting table. If no row exists, ExecuteScalar
        /// gives null and the method returns null.
        /// </summary>
        public override string GetLatestVersion()
        {
            MySqlCommand cmd = new MySqlCommand("SELECT `Value` FROM `Setting` WHERE `Key` = 'LatestVersion'");
            return (string)_configConn.ExecuteScalar(cmd, "Aktuellste CU-Version kann nicht ermittelt werden!");
        }
    }
}
