/*
 * Lets a user pick a cup from a league tree, choose up to five paint files whose names end in a
 * customer number, enter a first and last name, and upload them together as one carfile. The tree
 * is built from the league list passed in. Selecting a node resolves its Id back to a Cup through
 * a visitor run over every league, and that cup gates both file selection and upload. The upload
 * runs on a BackgroundWorker: DoWork gathers the chosen paths, builds the carfile and sends it
 * through the cup's league data provider, and RunWorkerCompleted resets the form and reports the
 * outcome.
 */
using obdeza.cu.Model;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace obdeza.cu.client
{
    public class FormUpload_iRacing : Form
    {
        /// <summary>
        /// Refers to the caller's list object itself; both the tree and the Id lookup in
        /// AfterSelect read from it.
        /// </summary>
        private List<League> _leagues;
        /// <summary>
        /// Null until a cup node is selected, and reset to null whenever any other node, such as a
        /// league, is selected; SelectFile, buttonUpload_Click and DoWork all depend on it.
        /// </summary>
        private Cup _selectedCup;

        private System.ComponentModel.IContainer components;
        private OpenFileDialog openFileDialogUploadCar;
        private Panel panel1;
        private GroupBox groupBoxLeagueCup;
        internal TreeView tvLeagueCup;
        private GroupBox groupBoxCarfileUpload;
        private Label label3;
        private Label label2;
        private TextBox tbLastname;
        private TextBox tbFirstname;
        private Label label1;
        private Button btUpload;
        private Button btOpenCar;
        private TextBox tbCar;
        private Label labelSelectedCup;
        private Label label4;
        private ProgressBar progressBar1;
        private BackgroundWorker backgroundWorkerUpload;
        private Label label8;
        private Button btOpenHelmet;
        private TextBox tbHelmet;
        private Label label7;
        private Button btOpenSuit;
        private TextBox tbSuit;
        private Label label6;
        private Button btOpenSpecMap;
        private TextBox tbSpecMap;
        private Label label5;
        private Button btOpenNumber;
        private TextBox tbNumber;
        private OpenFileDialog openFileDialogUploadNumber;
        private OpenFileDialog openFileDialogUploadSpecMap;
        private OpenFileDialog openFileDialogUploadSuit;
        private OpenFileDialog openFileDialogUploadHelmet;

        /// <summary>
        /// The tree is filled only here, so later changes to the list do not appear unless
        /// UpdateTreeView runs again.
        /// </summary>
        public FormUpload_iRacing(ref List<League> leagues)
        {
            InitializeComponent();
            _leagues = leagues;
            UpdateTreeView();
        }

        private void UpdateTreeView()
        {
            // BeginUpdate and EndUpdate keep the tree from repainting after each added node.
            tvLeagueCup.BeginUpdate();

            tvLeagueCup.Nodes.Clear();
            foreach (League league in _leagues)
            {
                // The key passed to Add becomes the node's Name, which AfterSelect parses back
                // with new Guid, so each Id's string form must parse as a Guid.
                TreeNode leagueNode = tvLeagueCup.Nodes.Add(league.Id.ToString(), league.ToString());
                foreach (Cup cup in league)
                {
                    leagueNode.Nodes.Add(cup.Id.ToString(), cup.ToString());
                }
            }

            tvLeagueCup.ExpandAll();
            tvLeagueCup.EndUpdate();
        }

        private void buttonCarFileSelect_Click(object sender, EventArgs e)
        {
            SelectFile(openFileDialogUploadCar, tbCar);
        }

        private void buttonNumberFileSelect_Click(object sender, EventArgs e)
        {
            SelectFile(openFileDialogUploadNumber, tbNumber);
        }

        private void buttonSpecMapFileSelect_Click(object sender, EventArgs e)
        {
            SelectFile(openFileDialogUploadSpecMap, tbSpecMap);
        }

        private void buttonSuitFileSelect_Click(object sender, EventArgs e)
        {
            SelectFile(openFileDialogUploadSuit, tbSuit);
        }

        private void buttonHelmetFileSelect_Click(object sender, EventArgs e)
        {
            SelectFile(openFileDialogUploadHelmet, tbHelmet);
        }

        /// <summary>
        /// Rejects the pick unless a cup is selected and the last underscore-separated part of the
        /// file name is a customer number written without leading zeros; only then is the full path
        /// copied into the text box.
        /// </summary>
        private void SelectFile(OpenFileDialog dialog, TextBox tbFilename)
        {
            if (_selectedCup == null)
            {
                MessageBox.Show("Bitte wähle erst einen Cup aus!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                int customerId;
                // For C:\paint\car_12345.tga the name without extension is car_12345, the split
                // gives car and 12345, and the last element is the one parsed.
                string[] split = Path.GetFileNameWithoutExtension(dialog.FileName).Split('_');
                // A failed parse leaves customerId at 0, so a non-numeric tail such as car_abc, or
                // a literal 0, is refused by the next check.
                int.TryParse(split[split.Length - 1], out customerId);

                if (customerId == 0)
                {
                    MessageBox.Show("Der Dateiname muss die iRacing-Customer-ID enthalten!\t\nVor dem Upload muss die Datei umbenannt werden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Refuses tails that parse but do not round-trip: car_012345 parses to 12345,
                // whose ToString is 12345 rather than 012345, so that file is rejected.
                if (customerId != 0 && customerId.ToString() != split[split.Length - 1])
                {
                    MessageBox.Show("Die iRacing-Customer-ID im Dateinamen darf keine führenden Nullen enthalten!\t\nVor dem Upload muss die Datei umbenannt werden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                tbFilename.Text = dialog.FileName;
            }
        }

        private void buttonUpload_Click(object sender, EventArgs e)
        {
            // The concatenated paths are empty only when none was chosen, so a single file of any
            // kind is enough to start an upload.
            string files = tbCar.Text + tbHelmet.Text + tbNumber.Text + tbSpecMap.Text + tbSuit.Text;
            if (_selectedCup != null && files != string.Empty && tbFirstname.Text != string.Empty && tbLastname.Text != string.Empty)
            {
                progressBar1.Visible = true;
                // Disabling the button stops a second click from calling RunWorkerAsync while the
                // worker is still busy, which would throw.
                btUpload.Enabled = false;
                backgroundWorkerUpload.RunWorkerAsync();
            }
            else
            {
                MessageBox.Show("Es müssen alle Felder ausgefüllt und ein Cup ausgewählt werden!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void treeViewLeagueCup_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Clearing first means that a league node, or an Id that resolves to nothing, leaves
            // no cup selected.
            labelSelectedCup.Text = string.Empty;
            _selectedCup = null;

            // new Guid throws if the node's Name is not a Guid string.
            GetObjectByIdVisitor visitor = new GetObjectByIdVisitor(new Guid(e.Node.Name));
            foreach (League league in _leagues)
            {
                // The same visitor is passed to every league, and its Result is read only after
                // all of them have been visited.
                league.GetNodeVisitor(visitor);
            }

            if (visitor.Result != null && visitor.Result is Cup)
            {
                Cup cup = visitor.Result as Cup;
                labelSelectedCup.Text = cup.League.NameShort + " - " + cup.Name;
                _selectedCup = cup;
            }
        }

        /// <summary>
        /// Runs on a worker thread. Setting e.Cancel makes RunWorkerCompleted see Cancelled, so
        /// after either caught server error the only message shown is the one raised here.
        /// </summary>
        private void backgroundWorkerUpload_DoWork(object sender, DoWorkEventArgs e)
        {
            iRacingFactory factory = iRacingFactory.Exemplar();
            // filenames holds the full paths, entryNames the bare names that the archive and the
            // server keep. Both are filled in the same order: car, number, spec map, suit, helmet.
            // The entry at a given index in one list belongs to the same file in the other.
            List<string> filenames = new List<string>();
            List<string> entryNames = new List<string>();

            if (!string.IsNullOrWhiteSpace(tbCar.Text))
            {
                filenames.Add(tbCar.Text);
                entryNames.Add(Path.GetFileName(tbCar.Text));
            }
            if (!string.IsNullOrWhiteSpace(tbNumber.Text))
            {
                filenames.Add(tbNumber.Text);
                entryNames.Add(Path.GetFileName(tbNumber.Text));
            }
            if (!string.IsNullOrWhiteSpace(tbSpecMap.Text))
            {
                filenames.Add(tbSpecMap.Text);
                entryNames.Add(Path.GetFileName(tbSpecMap.Text));
            }
            if (!string.IsNullOrWhiteSpace(tbSuit.Text))
            {
                filenames.Add(tbSuit.Text);
                entryNames.Add(Path.GetFileName(tbSuit.Text));
            }
            if (!string.IsNullOrWhiteSpace(tbHelmet.Text))
            {
                filenames.Add(tbHelmet.Text);
                entryNames.Add(Path.GetFileName(tbHelmet.Text));
            }

            // This call is outside the try. An exception from it, or any exception other than the
            // two caught below, reaches RunWorkerCompleted as e.Error, which shows it.
            Carfile uploadCarfile = factory.CreateCarfileFromFile(filenames.ToArray(), tbFirstname.Text, tbLastname.Text, _selectedCup);

            try
            {
                // The entry names go along with the carfile built from the full paths and keep the
                // same order.
                _selectedCup.League.ServerDataProvider.AddCarfile(uploadCarfile, entryNames);
            }
            catch (obdeza.cu.DataProvider.ServerOpenConnectionException ex)
            {
                e.Cancel = true;
                MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (obdeza.cu.DataProvider.ServerCommandException ex)
            {
                e.Cancel = true;
                MessageBox.Show("Es ist ein Fehler beim Hochladen des Carfiles aufgetreten:\t\n" + ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void backgroundWorkerUpload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The car path and both names are cleared after every run, whether it succeeded, was
            // cancelled or failed.
            tbCar.Text = string.Empty;
            tbFirstname.Text = string.Empty;
            tbLastname.Text = string.Empty;

            // After a failure or a cancellation the other four paths stay filled in.
            if (e.Error == null && !e.Cancelled)
            {
                // The text boxes belong to the UI thread, so the other paths are cleared here
                // rather than in DoWork.
                tbNumber.Text = string.Empty;
                tbSpecMap.Text = string.Empty;
                tbSuit.Text = string.Empty;
                tbHelmet.Text = string.Empty;
                MessageBox.Show("Das Carfile wurde erfolgreich hochgeladen", "Erfolg", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (e.Error != null)
            {
                MessageBox.Show("Es ist ein Fehler beim Hochladen des Carfiles aufgetreten:\t\n" + e.Error.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The progress bar and the button are restored in every outcome, which allows the next
            // upload.
            progressBar1.Visible = false;
            btUpload.Enabled = true;
        }

        /// <summary>
        /// Disposes the designer's component container, if there is one, and then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialogUploadCar = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBoxLeagueCup = new System.Windows.Forms.GroupBox();
            this.tvLeagueCup = new System.Windows.Forms.TreeView();
            this.groupBoxCarfileUpload = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.btOpenHelmet = new System.Windows.Forms.Button();
            this.tbHelmet = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btOpenSuit = new System.Windows.Forms.Button();
            this.tbSuit = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btOpenSpecMap = new System.Windows.Forms.Button();
            this.tbSpecMap = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btOpenNumber = new System.Windows.Forms.Button();
            this.tbNumber = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelSelectedCup = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbLastname = new System.Windows.Forms.TextBox();
            this.tbFirstname = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btUpload = new System.Windows.Forms.Button();
            this.btOpenCar = new System.Windows.Forms.Button();
            this.tbCar = new System.Windows.Forms.TextBox();
            this.backgroundWorkerUpload = new System.ComponentModel.BackgroundWorker();
            this.openFileDialogUploadNumber = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogUploadSpecMap = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogUploadSuit = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogUploadHelmet = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxLeagueCup.SuspendLayout();
            this.groupBoxCarfileUpload.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialogUploadCar
            // 
            this.openFileDialogUploadCar.DefaultExt = "tga";
            this.openFileDialogUploadCar.Filter = "Car (car_*.tga)|car_*.tga";
            this.openFileDialogUploadCar.Title = "Car Upload";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(265, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(10, 400);
            this.panel1.TabIndex = 20;
            // 
            // groupBoxLeagueCup
            // 
            this.groupBoxLeagueCup.Controls.Add(this.tvLeagueCup);
            this.groupBoxLeagueCup.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBoxLeagueCup.Location = new System.Drawing.Point(5, 5);
            this.groupBoxLeagueCup.Name = "groupBoxLeagueCup";
            this.groupBoxLeagueCup.Padding = new System.Windows.Forms.Padding(5);
            this.groupBoxLeagueCup.Size = new System.Drawing.Size(260, 400);
            this.groupBoxLeagueCup.TabIndex = 19;
            this.groupBoxLeagueCup.TabStop = false;
            this.groupBoxLeagueCup.Text = "Ligen/Cups:";
            // 
            // tvLeagueCup
            // 
            this.tvLeagueCup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvLeagueCup.HideSelection = false;
            this.tvLeagueCup.Location = new System.Drawing.Point(5, 18);
            this.tvLeagueCup.Name = "tvLeagueCup";
            this.tvLeagueCup.Size = new System.Drawing.Size(250, 377);
            this.tvLeagueCup.TabIndex = 1;
            this.tvLeagueCup.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLeagueCup_AfterSelect);
            // 
            // groupBoxCarfileUpload
            // 
            this.groupBoxCarfileUpload.Controls.Add(this.label8);
            this.groupBoxCarfileUpload.Controls.Add(this.btOpenHelmet);
            this.groupBoxCarfileUpload.Controls.Add(this.tbHelmet);
            this.groupBoxCarfileUpload.Controls.Add(this.label7);
            this.groupBoxCarfileUpload.Controls.Add(this.btOpenSuit);
            this.groupBoxCarfileUpload.Controls.Add(this.tbSuit);
            this.groupBoxCarfileUpload.Controls.Add(this.label6);
            this.groupBoxCarfileUpload.Controls.Add(this.btOpenSpecMap);
            this.groupBoxCarfileUpload.Controls.Add(this.tbSpecMap);
            this.groupBoxCarfileUpload.Controls.Add(this.label5);
            this.groupBoxCarfileUpload.Controls.Add(this.btOpenNumber);
            this.groupBoxCarfileUpload.Controls.Add(this.tbNumber);
            this.groupBoxCarfileUpload.Controls.Add(this.progressBar1);
            this.groupBoxCarfileUpload.Controls.Add(this.labelSelectedCup);
            this.groupBoxCarfileUpload.Controls.Add(this.label4);
            this.groupBoxCarfileUpload.Controls.Add(this.label3);
            this.groupBoxCarfileUpload.Controls.Add(this.label2);
            this.groupBoxCarfileUpload.Controls.Add(this.tbLastname);
            this.groupBoxCarfileUpload.Controls.Add(this.tbFirstname);
            this.groupBoxCarfileUpload.Controls.Add(this.label1);
            this.groupBoxCarfileUpload.Controls.Add(this.btUpload);
            this.groupBoxCarfileUpload.Controls.Add(this.btOpenCar);
            this.groupBoxCarfileUpload.Controls.Add(this.tbCar);
            this.groupBoxCarfileUpload.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxCarfileUpload.Location = new System.Drawing.Point(275, 5);
            this.groupBoxCarfileUpload.Name = "groupBoxCarfileUpload";
            this.groupBoxCarfileUpload.Size = new System.Drawing.Size(242, 400);
            this.groupBoxCarfileUpload.TabIndex = 21;
            this.groupBoxCarfileUpload.TabStop = false;
            this.groupBoxCarfileUpload.Text = "Upload:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 274);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 13);
            this.label8.TabIndex = 22;
            this.label8.Text = "Helmet:";
            // 
            // btOpenHelmet
            // 
            this.btOpenHelmet.Location = new System.Drawing.Point(196, 288);
            this.btOpenHelmet.Name = "btOpenHelmet";
            this.btOpenHelmet.Size = new System.Drawing.Size(34, 23);
            this.btOpenHelmet.TabIndex = 11;
            this.btOpenHelmet.Text = "...";
            this.btOpenHelmet.UseVisualStyleBackColor = true;
            this.btOpenHelmet.Click += new System.EventHandler(this.buttonHelmetFileSelect_Click);
            // 
            // tbHelmet
            // 
            this.tbHelmet.BackColor = System.Drawing.SystemColors.Window;
            this.tbHelmet.Location = new System.Drawing.Point(9, 290);
            this.tbHelmet.Name = "tbHelmet";
            this.tbHelmet.ReadOnly = true;
            this.tbHelmet.Size = new System.Drawing.Size(181, 20);
            this.tbHelmet.TabIndex = 10;
            this.tbHelmet.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 235);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(28, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Suit:";
            // 
            // btOpenSuit
            // 
            this.btOpenSuit.Location = new System.Drawing.Point(196, 249);
            this.btOpenSuit.Name = "btOpenSuit";
            this.btOpenSuit.Size = new System.Drawing.Size(34, 23);
            this.btOpenSuit.TabIndex = 9;
            this.btOpenSuit.Text = "...";
            this.btOpenSuit.UseVisualStyleBackColor = true;
            this.btOpenSuit.Click += new System.EventHandler(this.buttonSuitFileSelect_Click);
            // 
            // tbSuit
            // 
            this.tbSuit.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuit.Location = new System.Drawing.Point(9, 251);
            this.tbSuit.Name = "tbSuit";
            this.tbSuit.ReadOnly = true;
            this.tbSuit.Size = new System.Drawing.Size(181, 20);
            this.tbSuit.TabIndex = 8;
            this.tbSuit.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 196);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(56, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "SpecMap:";
            // 
            // btOpenSpecMap
            // 
            this.btOpenSpecMap.Location = new System.Drawing.Point(196, 210);
            this.btOpenSpecMap.Name = "btOpenSpecMap";
            this.btOpenSpecMap.Size = new System.Drawing.Size(34, 23);
            this.btOpenSpecMap.TabIndex = 7;
            this.btOpenSpecMap.Text = "...";
            this.btOpenSpecMap.UseVisualStyleBackColor = true;
            this.btOpenSpecMap.Click += new System.EventHandler(this.buttonSpecMapFileSelect_Click);
            // 
            // tbSpecMap
            // 
            this.tbSpecMap.BackColor = System.Drawing.SystemColors.Window;
            this.tbSpecMap.Location = new System.Drawing.Point(9, 212);
            this.tbSpecMap.Name = "tbSpecMap";
            this.tbSpecMap.ReadOnly = true;
            this.tbSpecMap.Size = new System.Drawing.Size(181, 20);
            this.tbSpecMap.TabIndex = 6;
            this.tbSpecMap.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 157);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Number:";
            // 
            // btOpenNumber
            // 
            this.btOpenNumber.Location = new System.Drawing.Point(196, 171);
            this.btOpenNumber.Name = "btOpenNumber";
            this.btOpenNumber.Size = new System.Drawing.Size(34, 23);
            this.btOpenNumber.TabIndex = 5;
            this.btOpenNumber.Text = "...";
            this.btOpenNumber.UseVisualStyleBackColor = true;
            this.btOpenNumber.Click += new System.EventHandler(this.buttonNumberFileSelect_Click);
            // 
            // tbNumber
            // 
            this.tbNumber.BackColor = System.Drawing.SystemColors.Window;
            this.tbNumber.Location = new System.Drawing.Point(9, 173);
            this.tbNumber.Name = "tbNumber";
            this.tbNumber.ReadOnly = true;
            this.tbNumber.Size = new System.Drawing.Size(181, 20);
            this.tbNumber.TabIndex = 4;
            this.tbNumber.TabStop = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 363);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(221, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 10;
            this.progressBar1.UseWaitCursor = true;
            this.progressBar1.Visible = false;
            // 
            // labelSelectedCup
            // 
            this.labelSelectedCup.AutoSize = true;
            this.labelSelectedCup.Location = new System.Drawing.Point(19, 36);
            this.labelSelectedCup.Name = "labelSelectedCup";
            this.labelSelectedCup.Size = new System.Drawing.Size(36, 13);
            this.labelSelectedCup.TabIndex = 9;
            this.labelSelectedCup.Text = "keiner";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Ausgewählter Cup:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(121, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Nachname:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Vorname:";
            // 
            // tbLastname
            // 
            this.tbLastname.Location = new System.Drawing.Point(122, 81);
            this.tbLastname.Name = "tbLastname";
            this.tbLastname.Size = new System.Drawing.Size(108, 20);
            this.tbLastname.TabIndex = 1;
            // 
            // tbFirstname
            // 
            this.tbFirstname.Location = new System.Drawing.Point(9, 81);
            this.tbFirstname.Name = "tbFirstname";
            this.tbFirstname.Size = new System.Drawing.Size(108, 20);
            this.tbFirstname.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Car:";
            // 
            // btUpload
            // 
            this.btUpload.Location = new System.Drawing.Point(84, 326);
            this.btUpload.Name = "btUpload";
            this.btUpload.Size = new System.Drawing.Size(75, 23);
            this.btUpload.TabIndex = 12;
            this.btUpload.Text = "Upload";
            this.btUpload.UseVisualStyleBackColor = true;
            this.btUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // btOpenCar
            // 
            this.btOpenCar.Location = new System.Drawing.Point(196, 132);
            this.btOpenCar.Name = "btOpenCar";
            this.btOpenCar.Size = new System.Drawing.Size(34, 23);
            this.btOpenCar.TabIndex = 3;
            this.btOpenCar.Text = "...";
            this.btOpenCar.UseVisualStyleBackColor = true;
            this.btOpenCar.Click += new System.EventHandler(this.buttonCarFileSelect_Click);
            // 
            // tbCar
            // 
            this.tbCar.BackColor = System.Drawing.SystemColors.Window;
            this.tbCar.Location = new System.Drawing.Point(9, 134);
            this.tbCar.Name = "tbCar";
            this.tbCar.ReadOnly = true;
            this.tbCar.Size = new System.Drawing.Size(181, 20);
            this.tbCar.TabIndex = 2;
            this.tbCar.TabStop = false;
            // 
            // backgroundWorkerUpload
            // 
            this.backgroundWorkerUpload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerUpload_DoWork);
            this.backgroundWorkerUpload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerUpload_RunWorkerCompleted);
            // 
            // openFileDialogUploadNumber
            // 
            this.openFileDialogUploadNumber.DefaultExt = "tga";
            this.openFileDialogUploadNumber.Filter = "Number (car_num_*.tga)|car_num_*.tga";
            this.openFileDialogUploadNumber.Title = "Number Upload";
            // 
            // openFileDialogUploadSpecMap
            // 
            this.openFileDialogUploadSpecMap.DefaultExt = "mip";
            this.openFileDialogUploadSpecMap.Filter = "SpecMap (car_spec_*.mip)|car_spec_*.mip";
            this.openFileDialogUploadSpecMap.Title = "SpecMap Upload";
            // 
            // openFileDialogUploadSuit
            // 
            this.openFileDialogUploadSuit.DefaultExt = "tga";
            this.openFileDialogUploadSuit.Filter = "Suit (suit_*.tga)|suit_*.tga";
            this.openFileDialogUploadSuit.Title = "Suit Upload";
            // 
            // openFileDialogUploadHelmet
            // 
            this.openFileDialogUploadHelmet.DefaultExt = "tga";
            this.openFileDialogUploadHelmet.Filter = "Helmet (helmet_*.tga)|helmet_*.tga";
            this.openFileDialogUploadHelmet.Title = "Helmet Upload";
            // 
            // FormUpload_iRacing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 410);
            this.Controls.Add(this.groupBoxCarfileUpload);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBoxLeagueCup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUpload_iRacing";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Carfile Upload";
            this.groupBoxLeagueCup.ResumeLayout(false);
            this.groupBoxCarfileUpload.ResumeLayout(false);
            this.groupBoxCarfileUpload.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
