/*
 * Loads league, cup and carfile data from a local JSON store and from league servers, shows it as
 * a tree and a colour-coded list, and downloads carfiles that are not yet present locally into the
 * iRacing folder. The constructor fixes file paths and creates the data providers. The Shown
 * handler reads settings and then starts the load worker, whose completed handler builds the tree.
 * Selecting a tree node fills _serverCarfiles through visitors, and the Update button passes the
 * entries not yet present locally to the download worker. When the download worker finishes, it
 * rereads local data and rebuilds the tree, so both workers and the UI thread share the league and
 * carfile lists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using obdeza.cu.DataProvider;
using obdeza.cu.Model;
using System.Text.Json;
using System.Text;

namespace obdeza.cu.client
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// All three paths point to files next to the executable; settingsJson is both read by
        /// LoadConfig and handed to FormConfig to write.
        /// </summary>
        string serverCuk        = String.Empty;
        string settingsJson     = String.Empty;
        string localCarfilesJson= String.Empty;

        /// <summary>
        /// Assigned in LoadConfig, which first runs from FormMain_Shown; LoadData and the download
        /// code read Logins and IRacingPath from it.
        /// </summary>
        JsonSettings settings;

        iRacingFactory _iRacingFactory                  = iRacingFactory.Exemplar();
        MySQLServerConfigDataProvider _serverConfigDataProvider;
        JsonClientDataProvider _clientDataProvider;
        /// <summary>
        /// Leagues from the server whose MinVersion this build meets; the tree and the upload
        /// dialog work only on this list.
        /// </summary>
        List<League> _serverLeagues                     = new List<League>();
        List<League> _clientLeagues                     = new List<League>();
        /// <summary>
        /// Every carfile in the local store, collected across all leagues and cups; compared
        /// against server carfiles when deciding what is needed.
        /// </summary>
        List<Carfile> _clientCarfiles                   = new List<Carfile>();
        /// <summary>
        /// Carfiles of the current tree selection; it backs the list box and is the pool the Update
        /// button downloads from.
        /// </summary>
        List<Carfile> _serverCarfiles                   = new List<Carfile>();

        System.Version _cuVersion;
        bool _versionChecked = false;
        bool afterUpgrade;

        public FormMain()
        {
            InitializeComponent();

            // After the dialog closes and settings are reread, all data is reloaded so new or
            // changed logins take effect at once.
            this.tsbtConfig.Click += (b, c) => { this.ShowConfigDialog(); this.LoadData(); };

            serverCuk = Path.Combine(Application.StartupPath, "server.cuk");
            settingsJson = Path.Combine(Application.StartupPath, "settings.json");
            localCarfilesJson = Path.Combine(Application.StartupPath, "carfiles.json");

            _cuVersion = new System.Version(Application.ProductVersion);
            this.Text += " " + $"{_cuVersion.Major}.{_cuVersion.Minor}.{_cuVersion.Build}";
     
            string cuPath = Application.StartupPath;
            if (!Directory.Exists(cuPath))
            {
                Directory.CreateDirectory(cuPath);
            }
            
            this._clientDataProvider = JsonClientDataProvider.Exemplar(this._iRacingFactory, this.localCarfilesJson, false, new System.Version(Application.ProductVersion));
            // The server provider is created only if server.cuk exists at startup; if it is
            // imported later the field stays null, and LoadData then asks for a restart.
            if(File.Exists(this.serverCuk))
            {
                this._serverConfigDataProvider = MySQLServerConfigDataProvider.Exemplar(new ServerCredential(this.serverCuk));
            }            
        }

        #region Events

        /// <summary>
        /// Settings must be loaded before LoadData, which reads settings.Logins.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            this.LoadConfig(this.afterUpgrade);
            this.LoadData();
        }

        /// <summary>
        /// A missing settings.json yields default settings; an empty iRacing path opens the config
        /// dialog.
        /// </summary>
        private void LoadConfig(bool afterUpgrade)
        {
            if (File.Exists(this.settingsJson))
            { this.settings = System.Text.Json.JsonSerializer.Deserialize<JsonSettings>(File.ReadAllText(this.settingsJson)); }
            else
            { this.settings = new JsonSettings(); }

            if (string.IsNullOrEmpty(this.settings.IRacingPath))
            {
                this.ShowConfigDialog();
            }
        }

        /// <summary>
        /// LoadConfig runs after the dialog so values saved by FormConfig are reread; while the
        /// path stays empty, LoadConfig and ShowConfigDialog call each other and the dialog
        /// reopens.
        /// </summary>
        private void ShowConfigDialog()
        {
            using (FormConfig fc = new FormConfig(this.settingsJson, this.settings))
            { fc.ShowDialog(); }
            this.LoadConfig(this.afterUpgrade);
        }

        /// <summary>
        /// The load worker starts only when there is at least one login, server.cuk exists and the
        /// server provider was created at startup; in every other case only a message is shown.
        /// </summary>
        private void LoadData()
        {
            // Irgendwelche Logins vorhanden?
            if (this.settings.Logins.Count > 0)
            {
                if (File.Exists(this.serverCuk))
                {
                    if (this._serverConfigDataProvider == null)
                    {
                        MessageBox.Show("Der CarUpdater muss neu gestartet werden, damit ein Verbindung zum Server hergestellt werden kann!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    { 
                        // Toolbar actions and the tree stay disabled while the load worker runs
                        // and are re-enabled in its completed handler.
                        this.tsbtRefresh.Enabled    =
                        this.tsbtConfig.Enabled     = 
                        this.tsbtUpload.Enabled     =
                        this.tvCups.Enabled         = false;
                        
                        this.tslInfo.Text           = "Daten werden vom Server geholt...";
                        this.btDownload.Enabled     = false;

                        // The load worker reports no progress, so the bar animates; its completed
                        // handler switches back to Blocks for the download percentages.
                        this.tsProgressBar.Style    = ProgressBarStyle.Marquee;
                        this.tsProgressBar.Value    = 100;
                        this.tsProgressBar.Visible  = true;

                        // The worker throws if it is already busy; the controls disabled above
                        // block a second start from this form.
                        this.backgroundWorkerLoadData.RunWorkerAsync();
                    }
                }
                else
                { 
                    MessageBox.Show("Die server.cuk ist nicht vorhanden. Bitte importiere sie im Konfigurationsmenü." + "\t" + "\n" + "Es kann keine Verbindung zum Server aufgebaut werden!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                }
            }
            else
            {
                MessageBox.Show("Es wurden noch keine Liga-Logins erfasst." + "\t" + "\n" + "Bitte erstelle ein Login im Konfigurationsmenü.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region Core-Methods

        /// <summary>
        /// Reads the local store, asks a visitor per client league which stored carfiles are
        /// missing under the iRacing path, drops those from the store and from their cup, then
        /// reads the store again. Any exception is shown in a message box, and the cursor is reset
        /// either way.
        /// </summary>
        private void GetClientData()
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                this.GetDataFromLocalFile();

                List<Carfile> missingCarfiles = new List<Carfile>();
                foreach (League league in this._clientLeagues)
                {
                    CollectMissingCarfilesVisitor cmcv = new CollectMissingCarfilesVisitor(this.settings.IRacingPath);
                    league.GetNodeVisitor(cmcv);
                    missingCarfiles.AddRange(cmcv.MissingCarfiles);
                }

                if (missingCarfiles.Count > 0)
                {
                    foreach (Carfile cf in missingCarfiles)
                    {
                        this._clientDataProvider.RemoveCarfile(cf);
                        cf.Cup.Remove(cf);
                    }
                }

                // The second read rebuilds _clientLeagues and _clientCarfiles without the entries
                // just removed.
                this.GetDataFromLocalFile();
            }
            catch (Exception e)
            {
                string innerException = e.InnerException != null ? ("\t" + "\n" + e.InnerException.Message) : String.Empty;
                MessageBox.Show(e.Message + innerException, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The list passed in is cleared, then filled with one league per login the server
        /// resolves. A null result is skipped. A league whose MinVersion is above this build, e.g.
        /// 1.3 against 1.2.x, is skipped with a notice. Accepted leagues are added to the local
        /// store if they are not already there. Because the try wraps the whole loop, one exception
        /// ends the remaining logins.
        /// </summary>
        private void GetLeaguesFromServer(List<Login> logins, ref List<League> leagues)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                leagues.Clear();
                foreach (Login login in logins)
                {
                    League l = this._serverConfigDataProvider.GetLeague(login.User, login.Password);
                    
                    if (l != null)
                    { 
                        if (l.MinVersion <= this._cuVersion)
                        {
                            leagues.Add(l);

                            if (!this._clientDataProvider.LeagueExists(l))
                            { 
                                this._clientDataProvider.AddLeague(l); 
                            }
                        }
                        else
                        {
                            MessageBox.Show($"{l.Name} erfordert mindestens den CarUpdater {l.MinVersion}" + "\t" + "\n" + "Bitte lade die aktuelle Version herunter!", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                string innerException = e.InnerException != null ? ("\t" + "\n" + e.InnerException.Message) : String.Empty;
                MessageBox.Show(e.Message + innerException, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Uses the league's own server provider to load its cups, mirrors each cup into the local
        /// store (add if new, update otherwise), then loads that cup's carfile entries without
        /// data. The data itself is fetched later per file in the download worker. An exception
        /// stops at the failing cup.
        /// </summary>
        private void GetLeagueDataFromServer(League league)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                league.ServerDataProvider.GetCups(league, true);
                foreach (Cup cup in league)
                {
                    if (!this._clientDataProvider.CupExists(cup))
                    { this._clientDataProvider.AddCup(cup); }
                    else
                    { this._clientDataProvider.UpdateCup(cup); }

                    league.ServerDataProvider.GetCarfilesWithoutData(cup, true);
                }
            }
            catch (Exception e)
            {
                string innerException = e.InnerException != null ? ("\t" + "\n" + e.InnerException.Message) : String.Empty;
                MessageBox.Show(e.Message + innerException, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Replaces _clientLeagues with a fresh list, loads carfiles into each cup, then gathers
        /// them through a visitor that writes into _clientCarfiles.
        /// </summary>
        private void GetDataFromLocalFile()
        {
            try
            {
                this._clientLeagues = this._clientDataProvider.GetLeagues();
                foreach(League league in this._clientLeagues)
                {
                    foreach (Cup cup in league)
                    {
                        this._clientDataProvider.GetCarfiles(cup);
                    }
                }

                // get all client carfiles independet from leagues and cups.
                CollectCarfilesVisitor ccv = new CollectCarfilesVisitor(ref this._clientCarfiles);
                foreach (League league in this._clientLeagues)
                {
                    league.GetNodeVisitor(ccv);
                }
            }
            catch (Exception e)
            {
                string innerException = e.InnerException != null ? ("\t" + "\n" + e.InnerException.Message) : String.Empty;
                MessageBox.Show(e.Message + innerException, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The root is "Alle Ligen", with leagues and cups below it keyed by their Id strings;
        /// tvCups_AfterSelect parses these keys as Guids and matches the root by its text.
        /// </summary>
        private void FillTreeView()
        {
            this.tvCups.BeginUpdate();
            this.tvCups.Nodes.Clear();
            TreeNode all = this.tvCups.Nodes.Add("Alle Ligen");

            foreach(League league in this._serverLeagues)
            {
                TreeNode node = all.Nodes.Add(league.Id.ToString(), league.ToString());
                foreach (Cup cup in league)
                {
                    node.Nodes.Add(cup.Id.ToString(), cup.ToString());
                }
            }
            // Setting the selection raises AfterSelect, so the list is refilled for all leagues
            // every time the tree is rebuilt.
            this.tvCups.SelectedNode = all;
            this.tvCups.ExpandAll();
            this.tvCups.EndUpdate();
        }

        private void FillCarfileListBox(List<Carfile> carfiles)
        {
            // Sorts the passed list in place, so _serverCarfiles itself is reordered.
            carfiles.Sort(new CarfileComparer());

            this.lbCarfiles.BeginUpdate(); 
            lbCarfiles.Items.Clear();
            this.lbCarfiles.Items.AddRange(carfiles.ToArray());
            this.lbCarfiles.EndUpdate();
        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Only carfiles of the current tree selection are candidates, so selecting a single cup
        /// downloads just that cup's missing files.
        /// </summary>
        private void btDownload_Click(object sender, EventArgs e)
        {
            if (this.settings.IRacingPath == String.Empty)
            { MessageBox.Show("Es fehlt der iRacing-Pfad in der Konfiguration!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error); return; }

            List<Carfile> missingCarfiles = new List<Carfile>();
            foreach (Carfile serverCarfile in this._serverCarfiles)
            {
                if (!serverCarfile.ExistsLocaly)
                {
                    missingCarfiles.Add(serverCarfile);
                }
            }

            if (missingCarfiles.Count > 0)
            {
                this.tslInfo.Text           = "Carfiles werden heruntergeladen...";
                // Refresh and the config dialog would start the load worker on the same data.
                this.tsbtRefresh.Enabled    =
                this.tsbtConfig.Enabled     =
                this.tsbtUpload.Enabled     =
                this.btDownload.Enabled     = false;
                this.tsProgressBar.Visible  = true;

                 try 
                {
                    // The worker gets its own list, so tree selections during the download, which
                    // rewrite _serverCarfiles, do not change what is downloaded.
                    this.backgroundWorkerDownload.RunWorkerAsync(missingCarfiles);
                }
                catch (Exception ex)
                {
                    string innerException = ex.InnerException != null ? ("\t" + "\n" + ex.InnerException.Message) : String.Empty;
                    MessageBox.Show(ex.Message + innerException, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Die lokalen Carfiles sind vollständig und aktuell.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void tsbtInfo_Click(object sender, EventArgs e)
        {
            using (FormInfo fc = new FormInfo(Application.ProductVersion))
            { fc.ShowDialog(); }
        }

        private void tsbtUpload_Click(object sender, EventArgs e)
        {
            // The upload dialog receives the server league list by reference.
            using (FormUpload_iRacing fc = new FormUpload_iRacing(ref _serverLeagues))
            { fc.ShowDialog(); }
        }

        /// <summary>
        /// The root node collects needed carfiles over all server leagues. Any other node's Name
        /// holds a Guid; a visitor searches every server league for the object with that id, and
        /// only that object's subtree is collected. If nothing matches, the list keeps its previous
        /// contents.
        /// </summary>
        private void tvCups_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Text == "Alle Ligen")
            {
                this._serverCarfiles.Clear();

                CollectNeededCarfilesVisitor ncfV = new CollectNeededCarfilesVisitor(ref this._serverCarfiles, ref this._clientCarfiles);
                foreach (League league in this._serverLeagues)
                {
                    league.GetNodeVisitor(ncfV);
                }

                this.FillCarfileListBox(this._serverCarfiles);
            }
            else
            {
                Guid guid = new Guid(e.Node.Name);
                GetObjectByIdVisitor gobiV = new GetObjectByIdVisitor(guid);

                foreach (League league in this._serverLeagues)
                {
                    league.GetNodeVisitor(gobiV);
                }

                if (gobiV.Result != null)
                {
                    this._serverCarfiles.Clear();

                    CollectNeededCarfilesVisitor ncfV = new CollectNeededCarfilesVisitor(ref this._serverCarfiles, ref this._clientCarfiles);
                    gobiV.Result.GetNodeVisitor(ncfV);

                    this.FillCarfileListBox(this._serverCarfiles);
                }
            }
        }

        private void tsbtRefresh_Click(object sender, EventArgs e)
        {
            this.LoadData();
        }

        /// <summary>
        /// The list is owner-drawn, so each row is painted here: green when the carfile exists
        /// locally, red otherwise. Index is -1 when there are no items.
        /// </summary>
        private void lbCarfiles_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();

            if (e.Index < 0)
            { return; }

            System.Drawing.Brush brush = ((Carfile)this.lbCarfiles.Items[e.Index]).ExistsLocaly ? System.Drawing.Brushes.Green : System.Drawing.Brushes.Red;

            e.Graphics.DrawString(this.lbCarfiles.Items[e.Index].ToString(), this.Font, brush, e.Bounds.Left, e.Bounds.Top);
            e.DrawFocusRectangle();
        }

        #endregion

        #region BackgroundWorker
        /// <summary>
        /// Runs off the UI thread. For each carfile it makes sure the cup folder exists under the
        /// iRacing path, fetches the data, extracts it into the sim, and replaces the store entry
        /// by removing and re-adding it. Errors are collected per file so one failure does not stop
        /// the rest, and cancellation is checked before each file.
        /// </summary>
        private void backgroundWorkerDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            string simPath          = String.Empty;
            string path             = String.Empty;
            
            List<Carfile> missingCarfiles = e.Argument as List<Carfile>;
            List<string> errors = new List<string>();
            
            // Progress is reported after each file as i/count*100, so 4 files give 0, 25, 50 and
            // 75; the completed handler then sets 100.
            for(int i=0; i < missingCarfiles.Count; i++)
            {
                if ((sender as BackgroundWorker).CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                Carfile cf = missingCarfiles[i];
                try
                {
                    simPath = this.settings.IRacingPath;
                    path = Path.Combine(simPath, cf.Cup.RelativePath);

                    // ensure path
                    if (!Directory.Exists(path))
                    { Directory.CreateDirectory(path); }

                    cf.Cup.League.ServerDataProvider.GetCarfileData(ref cf);
                    cf.ExtractToSim(simPath, true);

                    this._clientDataProvider.RemoveCarfile(cf);
                    this._clientDataProvider.AddCarfile(cf);
                }
                catch (Exception ex)
                {
                    errors.Add(cf.MemberID + ": " + ex.Message);
                }

                (sender as BackgroundWorker).ReportProgress((int)(((float)i/ missingCarfiles.Count) *100.0));
            }

            // All failures are shown in one box, one line per file as "MemberID: message".
            if (errors.Count > 0)
            {
                StringBuilder sbErrors = new StringBuilder();
                foreach (string error in errors)
                {
                    sbErrors.AppendLine(error);
                }

                MessageBox.Show("Es sind Fehler beim Download der Carfiles aufgetreten:" + "\t" + "\n" + sbErrors.ToString(), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Raised on the UI thread, so the bar can be set directly.
        /// </summary>
        private void backgroundWorkerDownload_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {            
            this.tsProgressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Rereads the local store so _clientCarfiles includes the new downloads, then rebuilds the
        /// tree, whose root selection refills and recolours the list. Finally it re-enables the
        /// controls that btDownload_Click disabled.
        /// </summary>
        private void backgroundWorkerDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.tsProgressBar.Value = 100;

            this.GetClientData();
            this.FillTreeView();
            this.tsbtRefresh.Enabled =
            this.tsbtConfig.Enabled =
            this.tsbtUpload.Enabled =
            this.btDownload.Enabled = true;
            this.tsProgressBar.Visible = false;
            this.tsProgressBar.Value = 0;
            this.tslInfo.Text = "Bereit";
        }

        /// <summary>
        /// Local data is read first so _clientCarfiles is current. Server leagues are fetched next
        /// into _serverLeagues, and only then are cups and carfiles loaded for each of those
        /// leagues.
        /// </summary>
        private void backgroundWorkerLoadData_DoWork(object sender, DoWorkEventArgs e)
        {
            this.GetClientData();
            this.GetLeaguesFromServer(this.settings.Logins, ref this._serverLeagues);
            foreach (League league in this._serverLeagues)
            {
                this.GetLeagueDataFromServer(league);
            }
        }

        /// <summary>
        /// Restores the bar to Blocks for later downloads, builds the tree from the freshly loaded
        /// server leagues, and re-enables the controls LoadData disabled.
        /// </summary>
        private void backgroundWorkerLoadData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.tsProgressBar.Value = 100;
            this.btDownload.Enabled = true;
            this.tsProgressBar.Visible = false;
            this.tsProgressBar.Style = ProgressBarStyle.Blocks;
            this.tsProgressBar.Value = 0;
            this.tslInfo.Text = "Bereit";

            this.FillTreeView();

            this.tsbtRefresh.Enabled =
            this.tsbtConfig.Enabled = 
            this.tsbtUpload.Enabled =
            this.tvCups.Enabled = true;
        }
        #endregion
    }
}
