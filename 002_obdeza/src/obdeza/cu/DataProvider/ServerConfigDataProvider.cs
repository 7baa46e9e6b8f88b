/*
 * Abstract contract for the server-side league store: adding leagues, setting user and admin
 * passwords, looking up a league with or without an admin password, and reading the latest version
 * string.
 */
using obdeza.cu.Model;

namespace obdeza.cu.DataProvider
{
    public abstract class ServerConfigDataProvider
    {
        /// <summary>
        /// Starts false; subclasses set it during their lookups.
        /// </summary>
        protected bool IsAdmin { get; set; }

        public abstract void AddLeague(League league, string user, string pw, ServerCredential c);
        public abstract void SetPassword(League league, string newpw);
        public abstract void SetAdminPassword(League league, string newpw);
        public abstract League GetLeague(string user, string pw);
        public abstract League GetLeague(string user, string pw, string adminPW);
        public abstract string GetLatestVersion();

        protected ServerConfigDataProvider()
        {
            IsAdmin = false;
        }
    }
}
