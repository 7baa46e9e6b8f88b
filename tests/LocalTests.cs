/*
 * Tests of the client's local side. The JSON store is written, reloaded and emptied in a temporary
 * folder. Carfile archives are built from files and extracted into a sim folder, and the zip
 * extraction refuses entries outside their target. The tests also cover member-id parsing, the two
 * visitors that compare carfiles with the server and with the disk, and the sort order of the
 * Update list. Each test gets a new class instance and with it its own temporary folder, league
 * and cup, whose relative path is "paint".
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using obdeza.cu;
using obdeza.cu.DataProvider;
using obdeza.cu.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The client's local part: carfiles.json, the carfile archives and the visitors that build
    /// the Update list. Tests of one class run one after another, which the store's singleton needs.
    /// </summary>
    public class LocalTests
    {
        readonly Factory _factory = iRacingFactory.Exemplar();
        /// <summary>
        /// A new Guid folder per instance keeps the files of one test away from the others.
        /// </summary>
        readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        readonly League _league = new League("Liga", "L");
        readonly Cup _cup;

        public LocalTests()
        {
            // The cup's relative path "paint" is the subfolder in which extraction and the
            // missing-file check look.
            _cup = _factory.CreateCup(_league, "paint", "Cup", true);
            _league.Add(_cup);
        }

        /// <summary>
        /// Builds a carfile in the shared cup with a chosen id, member, upload time and file list;
        /// the other arguments stay fixed.
        /// </summary>
        Carfile Carfile(Guid id, string member, DateTime uploaded, params string[] files)
        {
            return _factory.CreateCarfile(id, _cup, member, "Max", "Muster", files, uploaded, true);
        }

        /// <summary>
        /// Creates any subfolders in the name first, so "paint/car_1.tga" works, and returns the
        /// full path.
        /// </summary>
        string Write(string name, string text)
        {
            string file = Path.Combine(_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        [Fact]
        public void LocalStore_AddsFindsUpdatesAndRemoves()
        {
            string json = Path.Combine(_dir, "carfiles.json");
            // Reload with a version prepares the store for a file that does not exist yet;
            // Exemplar then hands out the store for that path.
            JsonClientDataProvider.Reload(_factory, json, false, new Version(3, 0, 0));
            ClientDataProvider store = JsonClientDataProvider.Exemplar(_factory, json, false);
            Carfile cf = Carfile(Guid.NewGuid(), "4711", new DateTime(2026, 1, 2, 3, 4, 5), "car_4711.tga");

            store.AddLeague(_league);
            store.AddCup(_cup);
            store.AddCarfile(cf);
            Assert.True(store.LeagueExists(_league) && store.CupExists(_cup) && store.CarfileExists(cf));

            _cup.Name = "Umbenannt";
            // The rename is saved and then read back through a fresh Reload, so the asserts see
            // what is on disk, not the objects in memory.
            store.UpdateCup(_cup);
            JsonClientDataProvider.Reload(_factory, json, false);
            store = JsonClientDataProvider.Exemplar(_factory, json, false);
            League league = Assert.Single(store.GetLeagues());
            // After the reload, the league's first child is the cup.
            Cup cup = (Cup)league[0];
            Assert.Equal(new object[] { _league.Id, "Umbenannt", "paint" }, new object[] { league.Id, cup.Name, cup.RelativePath });
            // GetCarfiles fills the cup and returns how many entries it read, here 1.
            Assert.Equal(1, store.GetCarfiles(cup));
            Carfile read = (Carfile)cup[0];
            Assert.Equal(new object[] { cf.ID, "4711", cf.Uploaded }, new object[] { read.ID, read.MemberID, read.Uploaded });
            Assert.Equal(cf.Files, read.Files);

            // Removal runs from the inside out: carfile, then cup, then league.
            store.RemoveCarfile(read);
            Assert.False(store.CarfileExists(read));
            store.RemoveCup(cup);
            Assert.False(store.CupExists(cup));
            store.RemoveLeague(league);
            Assert.False(store.LeagueExists(league));
        }

        [Fact]
        public void LocalStore_WritesVersionForNewFile_AndReadsOldThreePartVersion()
        {
            string json = Path.Combine(_dir, "new.json");
            JsonClientDataProvider.Reload(_factory, json, false, new Version(3, 1, 2));
            // Version(3,1,2) has no revision part (-1), and Version.Equals compares all four
            // parts, so this assert proves the store keeps 3.1.2 as 3.1.2.0.
            Assert.Equal(new Version(3, 1, 2, 0), JsonClientDataProvider.Exemplar(_factory, json, false).GetFileVersion());
            Assert.Contains("3.1.2.0", File.ReadAllText(json));
            string unversioned = Path.Combine(_dir, "unversioned.json");
            JsonClientDataProvider.Reload(_factory, unversioned, false);
            // A new file reloaded without a version reports 0.0.0.0.
            Assert.Equal(new Version(0, 0, 0, 0), JsonClientDataProvider.Exemplar(_factory, unversioned, false).GetFileVersion());

            // A file written with a three-part version string is read as 2.2.2.0.
            string old = Write("old.json", "{\"Version\":\"2.2.2\",\"Leagues\":[]}");
            JsonClientDataProvider.Reload(_factory, old, false);
            Assert.Equal(new Version(2, 2, 2, 0), JsonClientDataProvider.Exemplar(_factory, old, false).GetFileVersion());
        }

        [Fact]
        public void CreateCarfileFromFile_ThenExtractToSim_RoundTrips()
        {
            string[] files = { Write("in/car_4711.tga", "car"), Write("in/car_spec_4711.mip", "spec") };
            // The member id 4711 comes from the file names, and a new carfile starts unpublished.
            Carfile cf = _factory.CreateCarfileFromFile(files, "Max", "Muster", _cup);
            Assert.Equal(new object[] { "4711", "Max", "Muster", false }, new object[] { cf.MemberID, cf.Firstname, cf.Lastname, cf.Published });
            // The archive must not be left behind in the working folder.
            Assert.False(File.Exists("4711.zip"));

            string sim = Path.Combine(_dir, "sim");
            // Extraction goes to the cup's folder under the sim path, sim/paint, and only the two
            // archived files arrive there.
            Assert.True(cf.ExtractToSim(sim, true));
            Assert.Equal("car", File.ReadAllText(Path.Combine(sim, "paint", "car_4711.tga")));
            Assert.Equal("spec", File.ReadAllText(Path.Combine(sim, "paint", "car_spec_4711.mip")));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(sim, "paint")).Length);
        }

        [Fact]
        public void CreateCarfileFromFile_RefusesNoFilesAndMissingFile_ExtractRefusesNoData()
        {
            // An empty selection fails before any archive is built.
            Assert.Equal("Es wurden keine Dateien ausgewählt!", Assert.Throws<Exception>(() => _factory.CreateCarfileFromFile(new string[0], "a", "b", _cup)).Message);
            // A file that does not exist fails while the archive is built, with a message that
            // starts "ZipCreate():".
            Assert.StartsWith("ZipCreate():", Assert.Throws<Exception>(() => _factory.CreateCarfileFromFile(new[] { Path.Combine(_dir, "car_1.tga") }, "a", "b", _cup)).Message);
            // A carfile made without data cannot be extracted.
            Assert.Throws<Exception>(() => Carfile(Guid.NewGuid(), "1", DateTime.Now).ExtractToSim(_dir, true));
        }

        [Fact]
        public void Zip_RefusesEntryOutsideTargetFolder()
        {
            string zip = Path.Combine(_dir, "evil.zip");
            using (ZipOutputStream zs = new ZipOutputStream(File.Create(zip)))
            {
                // The entry name climbs one folder above the target.
                zs.PutNextEntry(new ZipEntry("../evil.txt"));
                zs.Write(new byte[] { 1 }, 0, 1);
            }
            string target = Directory.CreateDirectory(Path.Combine(_dir, "target")).FullName;

            // The whole extraction is refused with a message containing "außerhalb", and no file
            // appears in the parent folder.
            Exception e = Assert.Throws<Exception>(() => Zip.ExtractZipFile(zip, target));
            Assert.Contains("außerhalb", e.Message);
            Assert.False(File.Exists(Path.Combine(_dir, "evil.txt")));
        }

        [Fact]
        public void ParseMemberID_TakesNumberAfterLastUnderscore()
        {
            // The number after the last underscore, with the extension dropped, gives 12345.
            Assert.Equal(12345, Utils.ParseMemberID(@"car_num_12345.tga"));
            // With no digits after the last underscore the result is 0.
            Assert.Equal(0, Utils.ParseMemberID("car_num.tga"));
        }

        [Fact]
        public void GetSimPathFromSystem_WithoutRegistryValue_IsIRacing()
        {
            Assert.Equal("iRacing", iRacingSim.GetSimPathFromSystem());
        }

        [Fact]
        public void CollectNeededCarfiles_MarksOnlySameIdAsNewAsPresent()
        {
            DateTime t = new DateTime(2026, 5, 1);
            Guid same = Guid.NewGuid(), older = Guid.NewGuid(), newer = Guid.NewGuid();
            // The same three ids exist locally at t, a day older and a day newer than the server's
            // t; a fourth server id has no local copy.
            List<Carfile> local = new List<Carfile> { Carfile(same, "1", t), Carfile(older, "2", t.AddDays(-1)), Carfile(newer, "3", t.AddDays(1)) };
            Cup server = _factory.CreateCup(_league, "paint", "Server", true);
            foreach (Guid id in new[] { same, older, newer, Guid.NewGuid() }) server.Add(Carfile(id, "x", t));

            List<Carfile> result = new List<Carfile>();
            // The visitor walks the server cup and adds each carfile to result, flagged by
            // comparison with the local list.
            server.GetNodeVisitor(new CollectNeededCarfilesVisitor(ref result, ref local));

            Assert.Equal(4, result.Count);
            // Order follows the server cup: same time → true, local older → false, local newer →
            // true, unknown id → false.
            Assert.Equal(new[] { true, false, true, false }, result.ConvertAll(c => c.ExistsLocaly));
        }

        [Fact]
        public void CollectMissingCarfiles_FindsFilesGoneFromDisk_InBothFormats()
        {
            // On disk are paint/car_1.tga and a file named just "2".
            Write("paint/car_1.tga", "");
            Write("paint/2", "");
            Carfile present = Carfile(Guid.NewGuid(), "1", DateTime.Now, "car_1.tga");
            // This carfile also lists car_num_1.tga, which is not on disk, so it counts as missing
            // although car_1.tga exists.
            Carfile gone = Carfile(Guid.NewGuid(), "1", DateTime.Now, "car_1.tga", "car_num_1.tga");
            // Carfiles with no file list are checked against a file named by their member id in
            // the cup folder: "2" exists, "3" does not.
            Carfile oldPresent = Carfile(Guid.NewGuid(), "2", DateTime.Now);
            Carfile oldGone = Carfile(Guid.NewGuid(), "3", DateTime.Now);
            foreach (Carfile cf in new[] { present, gone, oldPresent, oldGone }) _cup.Add(cf);

            CollectMissingCarfilesVisitor v = new CollectMissingCarfilesVisitor(_dir);
            // The visit starts at the league and reaches the carfiles through the cup, with _dir
            // as the root of "paint".
            _league.GetNodeVisitor(v);

            Assert.Equal(new[] { gone, oldGone }, v.MissingCarfiles);
        }

        [Fact]
        public void CarfileComparer_PutsMissingFirst_ThenByNameIgnoringCase()
        {
            DateTime t = new DateTime(2026, 5, 1);
            Carfile a = _factory.CreateCarfile(Guid.NewGuid(), _cup, "1", "x", "alpha", new string[0], t, true);
            Carfile b = _factory.CreateCarfile(Guid.NewGuid(), _cup, "2", "x", "Beta", new string[0], t, true);
            Carfile c = _factory.CreateCarfile(Guid.NewGuid(), _cup, "3", "x", "Aaron", new string[0], t, true);
            // Only c is marked as present; a and b remain missing.
            c.ExistsLocaly = true;
            List<Carfile> list = new List<Carfile> { c, b, a };

            list.Sort(new CarfileComparer());

            // Missing ones come first; among them "alpha" precedes "Beta" only when case is
            // ignored, since in ordinal order 'B' sorts before 'a'. "Aaron" would lead by name but
            // comes last because it is present.
            Assert.Equal(new[] { a, b, c }, list);
        }
    }
}
