/*
 * Settings dialog of the client: it shows the simulator path and the league logins from a
 * JsonSettings object, lets the user change them, and can import a server.cuk file. On OK it
 * serialises the whole object to the JSON file named by the caller. The path box is filled from
 * the settings or, if they have none, from the system lookup. Login additions and removals go into
 * the settings list and the list box together, so both hold the same objects in the same order.
 * Before OK, only the server.cuk copy touches the disk.
 */
using obdeza.cu.DataProvider;
using obdeza.cu.Model;
using System;
using System.IO;
using System.Windows.Forms;

namespace obdeza.cu.client
{
    public class FormConfig : Form
    {
        private string _settingsJson;
        private JsonSettings _settings;

        private Label label1;
        private TextBox tbIRacingPath;
        private Button btSelectPath;
        private GroupBox groupBoxLogins;
        private ListBox lbLogins;
        private Label label2;
        private TextBox tbUser;
        private Label label3;
        private TextBox tbPassword;
        private Button btAddLogin;
        private Button btRemoveLogin;
        private Button btImportServerCuk;
        private Button btOK;
        private Button btCancel;
        private FolderBrowserDialog folderBrowserDialogIRacing;
        private OpenFileDialog openFileDialogServerCuk;

        /// <summary>
        /// The dialog edits the caller's settings in place; OK writes them to settingsJson, which
        /// FormMain reads back.
        /// </summary>
        public FormConfig(string settingsJson, JsonSettings settings)
        {
            InitializeComponent();
            _settingsJson = settingsJson;
            _settings = settings;

            // Without a saved path the simulator's folder found on the system is proposed.
            tbIRacingPath.Text = string.IsNullOrEmpty(settings.IRacingPath) ? iRacingSim.GetSimPathFromSystem() : settings.IRacingPath;
            // The list box holds the very Login objects of the settings, so removing the selected
            // item by reference takes it out of both.
            lbLogins.Items.AddRange(settings.Logins.ToArray());
        }

        private void btSelectPath_Click(object sender, EventArgs e)
        {
            folderBrowserDialogIRacing.SelectedPath = tbIRacingPath.Text;
            if (folderBrowserDialogIRacing.ShowDialog() == DialogResult.OK)
            {
                tbIRacingPath.Text = folderBrowserDialogIRacing.SelectedPath;
            }
        }

        private void btAddLogin_Click(object sender, EventArgs e)
        {
            // Empty fields are taken as they are and nothing checks for duplicates, so the same
            // pair can be added twice.
            Login login = new Login() { User = tbUser.Text, Password = tbPassword.Text };
            _settings.Logins.Add(login);
            lbLogins.Items.Add(login);
            tbUser.Text = string.Empty;
            tbPassword.Text = string.Empty;
        }

        private void btRemoveLogin_Click(object sender, EventArgs e)
        {
            Login login = lbLogins.SelectedItem as Login;
            // With nothing selected, the cast gives null and the click does nothing.
            if (login != null)
            {
                _settings.Logins.Remove(login);
                lbLogins.Items.Remove(login);
            }
        }

        /// <summary>
        /// Copies the chosen file to server.cuk beside the program, where FormMain looks for it.
        /// </summary>
        private void btImportServerCuk_Click(object sender, EventArgs e)
        {
            if (openFileDialogServerCuk.ShowDialog() == DialogResult.OK)
            {
                // The last argument lets the copy overwrite an existing server.cuk.
                File.Copy(openFileDialogServerCuk.FileName, Path.Combine(Application.StartupPath, "server.cuk"), true);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            _settings.IRacingPath = tbIRacingPath.Text;
            // The path is stored first so that the file gets the box's current text; setting
            // DialogResult afterwards closes the modal dialog.
            File.WriteAllText(_settingsJson, System.Text.Json.JsonSerializer.Serialize(_settings));
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.tbIRacingPath = new System.Windows.Forms.TextBox();
            this.btSelectPath = new System.Windows.Forms.Button();
            this.groupBoxLogins = new System.Windows.Forms.GroupBox();
            this.lbLogins = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btAddLogin = new System.Windows.Forms.Button();
            this.btRemoveLogin = new System.Windows.Forms.Button();
            this.btImportServerCuk = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialogIRacing = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialogServerCuk = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxLogins.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "iRacing-Pfad:";
            // 
            // tbIRacingPath
            // 
            this.tbIRacingPath.Location = new System.Drawing.Point(12, 31);
            this.tbIRacingPath.Name = "tbIRacingPath";
            this.tbIRacingPath.Size = new System.Drawing.Size(340, 20);
            this.tbIRacingPath.TabIndex = 1;
            // 
            // btSelectPath
            // 
            this.btSelectPath.Location = new System.Drawing.Point(358, 29);
            this.btSelectPath.Name = "btSelectPath";
            this.btSelectPath.Size = new System.Drawing.Size(34, 23);
            this.btSelectPath.TabIndex = 2;
            this.btSelectPath.Text = "...";
            this.btSelectPath.UseVisualStyleBackColor = true;
            this.btSelectPath.Click += new System.EventHandler(this.btSelectPath_Click);
            // 
            // groupBoxLogins
            // 
            this.groupBoxLogins.Controls.Add(this.lbLogins);
            this.groupBoxLogins.Controls.Add(this.label2);
            this.groupBoxLogins.Controls.Add(this.tbUser);
            this.groupBoxLogins.Controls.Add(this.label3);
            this.groupBoxLogins.Controls.Add(this.tbPassword);
            this.groupBoxLogins.Controls.Add(this.btAddLogin);
            this.groupBoxLogins.Controls.Add(this.btRemoveLogin);
            this.groupBoxLogins.Location = new System.Drawing.Point(12, 62);
            this.groupBoxLogins.Name = "groupBoxLogins";
            this.groupBoxLogins.Size = new System.Drawing.Size(380, 194);
            this.groupBoxLogins.TabIndex = 3;
            this.groupBoxLogins.TabStop = false;
            this.groupBoxLogins.Text = "Liga-Logins:";
            // 
            // lbLogins
            // 
            this.lbLogins.FormattingEnabled = true;
            this.lbLogins.IntegralHeight = false;
            this.lbLogins.Location = new System.Drawing.Point(9, 19);
            this.lbLogins.Name = "lbLogins";
            this.lbLogins.Size = new System.Drawing.Size(362, 95);
            this.lbLogins.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 122);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Benutzer:";
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(9, 138);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(140, 20);
            this.tbUser.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(155, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Passwort:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(158, 138);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(140, 20);
            this.tbPassword.TabIndex = 4;
            // 
            // btAddLogin
            // 
            this.btAddLogin.Location = new System.Drawing.Point(9, 164);
            this.btAddLogin.Name = "btAddLogin";
            this.btAddLogin.Size = new System.Drawing.Size(90, 23);
            this.btAddLogin.TabIndex = 5;
            this.btAddLogin.Text = "Hinzufügen";
            this.btAddLogin.UseVisualStyleBackColor = true;
            this.btAddLogin.Click += new System.EventHandler(this.btAddLogin_Click);
            // 
            // btRemoveLogin
            // 
            this.btRemoveLogin.Location = new System.Drawing.Point(105, 164);
            this.btRemoveLogin.Name = "btRemoveLogin";
            this.btRemoveLogin.Size = new System.Drawing.Size(90, 23);
            this.btRemoveLogin.TabIndex = 6;
            this.btRemoveLogin.Text = "Entfernen";
            this.btRemoveLogin.UseVisualStyleBackColor = true;
            this.btRemoveLogin.Click += new System.EventHandler(this.btRemoveLogin_Click);
            // 
            // btImportServerCuk
            // 
            this.btImportServerCuk.Location = new System.Drawing.Point(12, 266);
            this.btImportServerCuk.Name = "btImportServerCuk";
            this.btImportServerCuk.Size = new System.Drawing.Size(150, 23);
            this.btImportServerCuk.TabIndex = 4;
            this.btImportServerCuk.Text = "server.cuk importieren";
            this.btImportServerCuk.UseVisualStyleBackColor = true;
            this.btImportServerCuk.Click += new System.EventHandler(this.btImportServerCuk_Click);
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(236, 266);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 5;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(317, 266);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "Abbrechen";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // folderBrowserDialogIRacing
            // 
            this.folderBrowserDialogIRacing.Description = "iRacing-Ordner auswählen";
            // 
            // openFileDialogServerCuk
            // 
            this.openFileDialogServerCuk.Filter = "Server-Datei (*.cuk)|*.cuk";
            this.openFileDialogServerCuk.Title = "server.cuk importieren";
            // 
            // FormConfig
            // 
            this.AcceptButton = this.btOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(404, 301);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbIRacingPath);
            this.Controls.Add(this.btSelectPath);
            this.Controls.Add(this.groupBoxLogins);
            this.Controls.Add(this.btImportServerCuk);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfig";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Konfiguration";
            this.groupBoxLogins.ResumeLayout(false);
            this.groupBoxLogins.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
