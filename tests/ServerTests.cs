/*
 * Integration tests that drive the config and league data providers, and the iRacing upload form,
 * against a live MariaDB. Each test instance gets a fresh login name and temp directory, so the
 * league that AddLeague creates is reachable only through that instance's login. The helpers write
 * two paint files for member 4711, upload them as a carfile, and re-find cups and carfiles by ID
 * once the provider has reloaded its lists. Find walks only what a league or cup currently holds,
 * so the tests call GetCups or GetCarfilesWithoutData before each lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using obdeza.cu;
using obdeza.cu.client;
using obdeza.cu.DataProvider;
using obdeza.cu.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs against the MariaDB that run.sh starts on 127.0.0.1 with the schema loaded into
    /// cu_test_config and cu_test_league.
    /// </summary>
    [Collection("Windows")]
    public class ServerTests
    {
        /// <summary>
        /// Both credentials use the same host and account but different databases. The league
        /// credential is stored with the league row, so that league's ServerDataProvider talks to
        /// cu_test_league.
        /// </summary>
        static readonly ServerCredential Config = new ServerCredential("127.0.0.1", "cu_test_config", "cu_test", "cu_test");
        static readonly ServerCredential LeagueDb = new ServerCredential("127.0.0.1", "cu_test_league", "cu_test", "cu_test");
        readonly MySQLServerConfigDataProvider _config = MySQLServerConfigDataProvider.Exemplar(Config);
        /// <summary>
        /// The Guid suffix keeps logins unique across tests and runs, so GetLeague(_user, ...) can
        /// match only the league this instance added.
        /// </summary>
        readonly string _user = "user-" + Guid.NewGuid();
        /// <summary>
        /// The directory is created when the instance is constructed, and it holds the paint files
        /// and the extracted sim tree.
        /// </summary>
        readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        /// <summary>
        /// Opens its own connection outside the providers, to read or change rows directly.
        /// ExecuteScalar returns the first column of the first row, and null for statements such as
        /// UPDATE.
        /// </summary>
        static object Scalar(string db, string sql)
        {
            using (MySqlConnection c = new MySqlConnection($"Server=127.0.0.1;Database={db};User ID=cu_test;Password=cu_test"))
            {
                c.Open();
                return new MySqlCommand(sql, c).ExecuteScalar();
            }
        }

        /// <summary>
        /// The league gets member login _user with password "pw" and the LeagueDb credential. Later
        /// tests compare added.Id with the Id of the league that GetLeague reads back.
        /// </summary>
        League AddLeague()
        {
            League league = new League("Testliga", "TL");
            _config.AddLeague(league, _user, "pw", LeagueDb);
            return league;
        }

        /// <summary>
        /// Writes a car and a number paint file of member 4711; returns their paths.
        /// </summary>
        string[] WritePaintFiles()
        {
            // The names follow car_<id>.tga and car_num_<id>.tga. The contents "car" and "num" let
            // the extraction test tell the two files apart.
            string car = Path.Combine(_dir, "car_4711.tga"), num = Path.Combine(_dir, "car_num_4711.tga");
            File.WriteAllText(car, "car");
            File.WriteAllText(num, "num");
            return new[] { car, num };
        }

        Carfile Upload(Cup cup)
        {
            // The later asserts expect member ID "4711", taken from these file names. The list
            // passed to AddCarfile holds the bare names that come back as Files.
            Carfile cf = iRacingFactory.Exemplar().CreateCarfileFromFile(WritePaintFiles(), "Max", "Muster", cup);
            cup.League.ServerDataProvider.AddCarfile(cf, new List<string> { "car_4711.tga", "car_num_4711.tga" });
            return cf;
        }

        static Carfile Find(Cup cup, Carfile cf)
        {
            // Linear search by ID. It returns null when the carfile is absent, which tests use to
            // prove removal.
            foreach (Carfile c in cup) if (c.ID == cf.ID) return c;
            return null;
        }

        static Cup Find(League league, Cup cup)
        {
            // Returns null when the cup is absent, which shows that it was removed or filtered
            // out.
            foreach (Cup c in league) if (c.Id == cup.Id) return c;
            return null;
        }

        [Fact]
        public void ServerCredential_RoundTripsThroughFileAndBytes()
        {
            // GetTempFileName creates an empty file, and SaveToFile then writes the credential
            // into it.
            string file = Path.GetTempFileName();
            Config.SaveToFile(file);
            ServerCredential fromFile = new ServerCredential(file);
            // Checks the byte-array form, which is the form held in the League.Credential column.
            ServerCredential fromBytes = new ServerCredential(LeagueDb.GetCryptoByteArray());

            Assert.Equal(new[] { "127.0.0.1", "cu_test_config", "cu_test", "cu_test" }, new[] { fromFile.Server, fromFile.Db, fromFile.User, fromFile.Password });
            Assert.Equal("cu_test_league", fromBytes.Db);
            // The saved bytes must differ from the plain UTF-8 line of semicolon-joined fields, so
            // the file is not stored as readable text.
            Assert.NotEqual(File.ReadAllBytes(file), System.Text.Encoding.UTF8.GetBytes("127.0.0.1;cu_test_config;cu_test;cu_test\n"));
        }

        [Fact]
        public void MemberLogin_RightPasswordGivesLeague_WrongThrows()
        {
            League added = AddLeague();

            League l = _config.GetLeague(_user, "pw");
            Assert.Equal(added.Id, l.Id);
            // ToString formats a league as "Name (Short)".
            Assert.Equal("Testliga (TL)", l.ToString());
            // A league added without a MinVersion reads back as 0.0.0.
            Assert.Equal(new Version(0, 0, 0), l.MinVersion);
            Assert.Throws<ServerLoginInvalidException>(() => _config.GetLeague(_user, "falsch"));
        }

        [Fact]
        public void AdminLogin_NeedsAdminPassword()
        {
            League added = AddLeague();
            _config.SetAdminPassword(added, "admin");

            // The three-argument GetLeague also checks the admin password. The member password
            // given in that slot is rejected.
            Assert.Equal(added.Id, _config.GetLeague(_user, "pw", "admin").Id);
            Assert.Throws<ServerLoginInvalidException>(() => _config.GetLeague(_user, "pw", "pw"));
        }

        [Fact]
        public void SetPassword_NewPasswordLogsIn_OldNoLonger()
        {
            League added = AddLeague();
            _config.SetPassword(added, "neu");

            Assert.Equal(added.Id, _config.GetLeague(_user, "neu").Id);
            Assert.Throws<ServerLoginInvalidException>(() => _config.GetLeague(_user, "pw"));
        }

        [Fact]
        public void UpdateLeague_ReplacesLoginAndCredential()
        {
            League added = AddLeague();
            string user = _user + "-neu";
            // Moves the league to a new login and switches its stored credential to the config
            // database.
            _config.UpdateLeague(added, user, "pw2", Config);

            Assert.Throws<ServerLoginInvalidException>(() => _config.GetLeague(_user, "pw"));
            Assert.Equal(added.Id, _config.GetLeague(user, "pw2").Id);
            // Decodes the raw Credential bytes to show that the stored Db changed from
            // cu_test_league to cu_test_config.
            Assert.Equal("cu_test_config", new ServerCredential((byte[])Scalar("cu_test_config", $"SELECT Credential FROM League WHERE League_ID = '{added.Id}'")).Db);
        }

        [Fact]
        public void GetLatestVersion_ReadsSetting()
        {
            // Relies on the latest-version setting in the loaded schema being 3.0.0.
            Assert.Equal("3.0.0", _config.GetLatestVersion());
        }

        [Fact]
        public void Cups_AddListUpdateRemove()
        {
            AddLeague();
            League league = _config.GetLeague(_user, "pw");
            ServerDataProvider server = league.ServerDataProvider;
            Cup cup = iRacingFactory.Exemplar().CreateCup(league, "paint/cup", "Cup " + _user, true);
            server.AddCup(cup);

            // GetCups refills the league with its cups, which Find then searches.
            server.GetCups(league);
            Cup listed = Find(league, cup);
            Assert.Equal(new object[] { "Cup " + _user, "paint/cup", true }, new object[] { listed.Name, listed.RelativePath, listed.Enabled });

            cup.Name = "Umbenannt";
            cup.Enabled = false;
            server.UpdateCup(cup);
            server.GetCups(league);
            // A disabled cup is shown with an "INAKTIV: " prefix.
            Assert.Equal("INAKTIV: Umbenannt", Find(league, cup).ToString());
            // With the second argument true, disabled cups are left out, so the cup just disabled
            // is absent.
            server.GetCups(league, true);
            Assert.Null(Find(league, cup));

            server.RemoveCup(cup);
            server.GetCups(league);
            Assert.Null(Find(league, cup));
        }

        [Fact]
        public void Carfiles_AddListPublishDownloadRenameRemove()
        {
            AddLeague();
            League league = _config.GetLeague(_user, "pw");
            ServerDataProvider server = league.ServerDataProvider;
            Cup cup = iRacingFactory.Exemplar().CreateCup(league, "paint", "Cup", true);
            server.AddCup(cup);
            Carfile cf = Upload(cup);

            // Uploads arrive unpublished: only the full list holds them, with their file names.
            Assert.Equal(0, server.GetCarfilesWithoutData(cup, true));
            // The return value is the count loaded into the cup, and true limits it to published
            // carfiles. Data stays null because this list carries no file data.
            Assert.Equal(1, server.GetCarfilesWithoutData(cup, false));
            Carfile listed = Find(cup, cf);
            Assert.Equal(new object[] { "4711", "Max", "Muster", false, null }, new object[] { listed.MemberID, listed.Firstname, listed.Lastname, listed.Published, listed.Data });
            Assert.Equal(new[] { "car_4711.tga", "car_num_4711.tga" }, listed.Files);

            server.PublishCarfile(cf);
            Assert.Equal(1, server.GetCarfilesWithoutData(cup, true));
            server.UnpublishCarfile(cf);
            Assert.Equal(0, server.GetCarfilesWithoutData(cup, true));

            // Fills Data from the server and raises the Downloaded counter, which reads 1 after
            // this first download.
            server.GetCarfileData(ref listed);
            Assert.Equal(cf.Data, listed.Data);
            Assert.Equal(1, Convert.ToInt32(Scalar("cu_test_league", $"SELECT Downloaded FROM cu_Carfile WHERE Carfile_ID = '{cf.ID}'")));

            cf.Firstname = "Erika";
            server.UpdateCarfileDrivername(cf);
            server.GetCarfilesWithoutData(cup, false);
            // ToString begins with "Last, First (ID)" and has more text after " - ", so only the
            // first part is compared.
            Assert.Equal("Muster, Erika (4711)", Find(cup, cf).ToString().Split(new[] { " - " }, StringSplitOptions.None)[0]);

            server.RemoveCarfile(cf);
            Assert.Equal(0, server.GetCarfilesWithoutData(cup, false));
            // Removing a carfile also removes its rows in cu_File.
            Assert.Equal(0L, Convert.ToInt64(Scalar("cu_test_league", $"SELECT COUNT(*) FROM cu_File WHERE Carfile_ID = '{cf.ID}'")));
        }

        [Fact]
        public void ClientLoadPath_ListsPublishedCarfileAndExtractsIt()
        {
            AddLeague();
            League admin = _config.GetLeague(_user, "pw");
            // A per-user relative path gives the extraction a directory of its own under the sim
            // root.
            Cup newCup = iRacingFactory.Exemplar().CreateCup(admin, "paint/" + _user, "Cup", true);
            admin.ServerDataProvider.AddCup(newCup);
            admin.ServerDataProvider.PublishCarfile(Upload(newCup));

            // As FormMain loads a league and downloads a missing carfile.
            League league = _config.GetLeague(_user, "pw");
            // Loads only enabled cups, as the client does.
            league.ServerDataProvider.GetCups(league, true);
            Cup cup = Find(league, newCup);
            Assert.Equal(1, league.ServerDataProvider.GetCarfilesWithoutData(cup, true));
            // After GetCarfilesWithoutData, the cup holds exactly the one published carfile at
            // index 0.
            Carfile cf = (Carfile)cup[0];
            cf.Cup.League.ServerDataProvider.GetCarfileData(ref cf);
            string sim = Path.Combine(_dir, "sim");
            // ExtractToSim writes the files under the sim root plus the cup's RelativePath.
            Assert.True(cf.ExtractToSim(sim, true));

            Assert.Equal("num", File.ReadAllText(Path.Combine(sim, "paint", _user, "car_num_4711.tga")));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(sim, "paint", _user)).Length);
        }

        /// <summary>
        /// Clicks Upload and runs the message loop until the upload is done; returns the title of
        /// the message box that it showed, or null.
        /// </summary>
        static string ClickUpload(FormUpload_iRacing fu)
        {
            string shown = null;
            using (Timer t = new Timer { Interval = 50 })
            {
                // The WinForms timer ticks on the UI thread during DoEvents or inside a modal
                // loop. It records the title of any modal form other than fu and closes it, so the
                // message box cannot block the test.
                t.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f != fu && f.Modal) { shown = f.Text; f.Close(); break; }
                    }
                };
                t.Start();
                FormTests.Find<Button>(fu, "btUpload").PerformClick();
                // The upload disables btUpload until it finishes. The loop pumps messages for at
                // most 1000 rounds of about 10 ms before giving up.
                for (int i = 0; i < 1000 && !FormTests.Find<Button>(fu, "btUpload").Enabled; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
            }
            return shown;
        }

        [Fact]
        public void UploadForm_StoresCarfileWithFileNames_ClearsPaths_AndShowsAnyError()
        {
            AddLeague();
            League league = _config.GetLeague(_user, "pw");
            Cup cup = iRacingFactory.Exemplar().CreateCup(league, "paint", "Cup", true);
            league.ServerDataProvider.AddCup(cup);
            league.ServerDataProvider.GetCups(league);
            List<League> leagues = new List<League> { league };
            string[] files = WritePaintFiles();

            // As under a debugger on Windows: a control touched from the worker thread throws.
            Control.CheckForIllegalCrossThreadCalls = true;
            using (FormUpload_iRacing fu = new FormUpload_iRacing(ref leagues))
            {
                fu.Show();
                TreeView tree = FormTests.Find<TreeView>(fu, "tvLeagueCup");
                // Nodes[0] is the only league. Its child nodes are keyed by the cup Id as a
                // string.
                tree.SelectedNode = tree.Nodes[0].Nodes[cup.Id.ToString()];
                foreach (string[] field in new[] { new[] { "tbCar", files[0] }, new[] { "tbNumber", files[1] }, new[] { "tbFirstname", "Max" }, new[] { "tbLastname", "Muster" } })
                {
                    FormTests.Find<TextBox>(fu, field[0]).Text = field[1];
                }
                Assert.Equal("Erfolg", ClickUpload(fu));
                // A successful upload clears the paint path fields.
                Assert.Equal(string.Empty, FormTests.Find<TextBox>(fu, "tbNumber").Text);

                // Reloads from the server and checks that the stored carfile kept the bare file
                // names.
                Assert.Equal(1, league.ServerDataProvider.GetCarfilesWithoutData(cup, false));
                Assert.Equal(new[] { "car_4711.tga", "car_num_4711.tga" }, ((Carfile)cup[0]).Files);

                // A file gone before the upload is reported, not passed over in silence.
                foreach (string[] field in new[] { new[] { "tbCar", Path.Combine(_dir, "car_1.tga") }, new[] { "tbFirstname", "Max" }, new[] { "tbLastname", "Muster" } })
                {
                    FormTests.Find<TextBox>(fu, field[0]).Text = field[1];
                }
                // "Fehler" is the title of the error box that reports the missing file.
                Assert.Equal("Fehler", ClickUpload(fu));
            }
            // The flag is global to the process, so it is set back for other tests.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        [Fact]
        public void League_WithMinVersionAboveClient_IsReadWithThatVersion()
        {
            League added = AddLeague();
            // Scalar is used here only for the side effect of the UPDATE, and its return value is
            // ignored.
            Scalar("cu_test_config", $"UPDATE League SET MinVersion = '99.0.0' WHERE League_ID = '{added.Id}'");
            // The client version is taken from the assembly that contains FormInfo.
            Version client = typeof(obdeza.cu.client.FormInfo).Assembly.GetName().Version;

            Assert.True(_config.GetLeague(_user, "pw").MinVersion > client);
        }
    }
}
