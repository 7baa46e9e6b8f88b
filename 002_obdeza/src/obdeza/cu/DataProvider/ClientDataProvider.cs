/*
 * Abstract contract for a client-side store of leagues, cups and carfiles: existence checks, add,
 * remove and update operations, a carfile count per cup, and a stored file version. Subclasses
 * supply the storage and receive a Factory through the constructor.
 */
using System.Collections.Generic;
using obdeza.cu.Model;

namespace obdeza.cu.DataProvider
{
    public abstract class ClientDataProvider
    {
        /// <summary>
        /// Assigned by the constructor for subclasses to use; the base class itself never reads it.
        /// </summary>
        protected Factory _factory;

        public abstract System.Version GetFileVersion();
        public abstract List<League> GetLeagues();
        public abstract int GetCarfiles(Cup cup);
        public abstract bool LeagueExists(League league);
        public abstract bool CupExists(Cup cup);
        public abstract bool CarfileExists(Carfile carfile);
        public abstract void AddLeague(League league);
        public abstract void AddCup(Cup cup);
        public abstract void AddCarfile(Carfile carfile);
        public abstract void RemoveLeague(League league);
        public abstract void RemoveCup(Cup cup);
        public abstract void RemoveCarfile(Carfile carfile);
        public abstract void UpdateCup(Cup cup);
        public abstract void UpdateFileVersion(System.Version newVersion);

        protected ClientDataProvider(Factory factory)
        {
            _factory = factory;
        }
    }
}
