/*
 * Builds the cup model objects: Factory declares how cups and car files are created, and
 * iRacingFactory, reached through Exemplar, returns iRacingCup and Carfile instances.
 * CreateCarfileFromFile is the only step with side effects. It zips the chosen files into a
 * temporary archive in the current directory, loads that archive's bytes into the new Carfile and
 * then deletes the archive.
 */
using System;
using System.IO;
using obdeza.cu.Model;

namespace obdeza.cu {
    public abstract class Factory {
        public abstract Cup CreateCup(Guid id, League league, string relPath, string name, bool enabled);
        public abstract Cup CreateCup(League league, string relPath, string name, bool enabled);
        public abstract Carfile CreateCarfile(Guid id, Cup cup, string member_ID, string firstname, string lastname, string[] files, DateTime uploaded, bool published);
        public abstract Carfile CreateCarfileFromFile(string[] files, string firstname, string lastname, Cup cup);
    }

    public class iRacingFactory : Factory {
        private static iRacingFactory _exemplar = null;
        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// The protected constructor stops other classes from building their own.
        /// </summary>
        public static iRacingFactory Exemplar() {
            if(_exemplar == null ) {
                _exemplar = new iRacingFactory();
            }
            return _exemplar;
        }
        protected iRacingFactory() {
        }

        public override Cup CreateCup(Guid id, League league, string relPath, string name, bool enabled) {
            return new iRacingCup(id, league, relPath, name, enabled);
        }
        public override Cup CreateCup(League league, string relPath, string name, bool enabled) {
            return new iRacingCup(league, relPath, name, enabled);
        }
        public override Carfile CreateCarfile(Guid id, Cup cup, string member_ID, string firstname, string lastname, string[] files, DateTime uploaded, bool published) {
            return new Carfile(id, member_ID, cup, firstname, lastname, files, uploaded, published);
        }
        public override Carfile CreateCarfileFromFile(string[] files, string firstname, string lastname, Cup cup) {
            Carfile cf = null;
            if (files.Length > 0) {
                // The member number comes from the first file's name only, but all files go into
                // the archive.
                string s = Path.GetFileNameWithoutExtension(files[0]);
                //Trennung in member_ID und Name
                string[] parts = s.Split('_');
                int mitgliedsnummer;
                // The text after the last underscore is the member number, so "car_setup_4711.sto"
                // gives 4711. If that text is not a number, TryParse leaves 0 and the archive
                // becomes "0.zip".
                int.TryParse(parts[parts.Length - 1], out mitgliedsnummer);
                string destfn = mitgliedsnummer.ToString() + ".zip";
                Zip.CreateZipFile(files, destfn);
                cf = new Carfile(mitgliedsnummer.ToString(), cup, firstname, lastname, files);
                // Data holds the whole zip archive, read back before the temporary file is
                // deleted.
                cf.Data = File.ReadAllBytes(destfn);
                File.Delete(destfn);
                // An empty archive is reported only after the temporary file has already been
                // removed.
                if (cf.Data.Length == 0) {
                    throw new Exception(s + ": Datei kann nicht gelesen werden!");
                }
            } else {
                throw new Exception("Es wurden keine Dateien ausgewählt!");
            }
            return cf;
        }
    }
}
