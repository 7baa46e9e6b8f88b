namespace obdeza.cu.client
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.panelHeader = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtConfig = new System.Windows.Forms.ToolStripButton();
            this.tsbtUpload = new System.Windows.Forms.ToolStripButton();
            this.tsbtRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsbtInfo = new System.Windows.Forms.ToolStripButton();
            this.panelFooter = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tslInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.btDownload = new System.Windows.Forms.Button();
            this.panelBody = new System.Windows.Forms.Panel();
            this.lbCarfiles = new System.Windows.Forms.ListBox();
            this.tvCups = new System.Windows.Forms.TreeView();
            this.backgroundWorkerDownload = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerLoadData = new System.ComponentModel.BackgroundWorker();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.panelHeader.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelFooter.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.toolStrip1);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(0, 0);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.panelHeader.Size = new System.Drawing.Size(534, 43);
            this.panelHeader.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtConfig,
            this.tsbtUpload,
            this.tsbtRefresh,
            this.tsbtInfo});
            this.toolStrip1.Location = new System.Drawing.Point(5, 5);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(524, 38);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbtConfig
            // 
            this.tsbtConfig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtConfig.Image = global::obdeza.cu.client.Properties.Resources.cu_config;
            this.tsbtConfig.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtConfig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtConfig.Name = "tsbtConfig";
            this.tsbtConfig.Size = new System.Drawing.Size(36, 35);
            this.tsbtConfig.Text = "Konfiguration";
            // 
            // tsbtUpload
            // 
            this.tsbtUpload.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtUpload.Image = global::obdeza.cu.client.Properties.Resources.cu_upload;
            this.tsbtUpload.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtUpload.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtUpload.Name = "tsbtUpload";
            this.tsbtUpload.Size = new System.Drawing.Size(36, 35);
            this.tsbtUpload.Text = "Carfile-Upload";
            this.tsbtUpload.Click += new System.EventHandler(this.tsbtUpload_Click);
            // 
            // tsbtRefresh
            // 
            this.tsbtRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtRefresh.Image = global::obdeza.cu.client.Properties.Resources.cu_refresh;
            this.tsbtRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtRefresh.Name = "tsbtRefresh";
            this.tsbtRefresh.Size = new System.Drawing.Size(36, 35);
            this.tsbtRefresh.Text = "Refresh";
            this.tsbtRefresh.Click += new System.EventHandler(this.tsbtRefresh_Click);
            // 
            // tsbtInfo
            // 
            this.tsbtInfo.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbtInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtInfo.Image = global::obdeza.cu.client.Properties.Resources.cu_info;
            this.tsbtInfo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbtInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtInfo.Name = "tsbtInfo";
            this.tsbtInfo.Size = new System.Drawing.Size(36, 35);
            this.tsbtInfo.Text = "Infos";
            this.tsbtInfo.Click += new System.EventHandler(this.tsbtInfo_Click);
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.statusStrip1);
            this.panelFooter.Controls.Add(this.btDownload);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 307);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(534, 55);
            this.panelFooter.TabIndex = 1;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslInfo,
            this.tsProgressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 33);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(534, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tslInfo
            // 
            this.tslInfo.Name = "tslInfo";
            this.tslInfo.Size = new System.Drawing.Size(37, 17);
            this.tslInfo.Text = "Bereit";
            // 
            // tsProgressBar
            // 
            this.tsProgressBar.Name = "tsProgressBar";
            this.tsProgressBar.Size = new System.Drawing.Size(200, 16);
            this.tsProgressBar.Step = 5;
            this.tsProgressBar.Visible = false;
            // 
            // btDownload
            // 
            this.btDownload.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btDownload.Location = new System.Drawing.Point(230, 5);
            this.btDownload.Name = "btDownload";
            this.btDownload.Size = new System.Drawing.Size(75, 23);
            this.btDownload.TabIndex = 0;
            this.btDownload.Text = "Update";
            this.btDownload.UseVisualStyleBackColor = true;
            this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.lbCarfiles);
            this.panelBody.Controls.Add(this.tvCups);
            this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBody.Location = new System.Drawing.Point(0, 43);
            this.panelBody.Name = "panelBody";
            this.panelBody.Padding = new System.Windows.Forms.Padding(5, 0, 5, 5);
            this.panelBody.Size = new System.Drawing.Size(534, 264);
            this.panelBody.TabIndex = 2;
            // 
            // lbCarfiles
            // 
            this.lbCarfiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCarfiles.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbCarfiles.FormattingEnabled = true;
            this.lbCarfiles.IntegralHeight = false;
            this.lbCarfiles.Location = new System.Drawing.Point(255, 0);
            this.lbCarfiles.Name = "lbCarfiles";
            this.lbCarfiles.Size = new System.Drawing.Size(274, 259);
            this.lbCarfiles.TabIndex = 1;
            this.lbCarfiles.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbCarfiles_DrawItem);
            // 
            // tvCups
            // 
            this.tvCups.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvCups.HideSelection = false;
            this.tvCups.Location = new System.Drawing.Point(5, 0);
            this.tvCups.Name = "tvCups";
            this.tvCups.ShowPlusMinus = false;
            this.tvCups.ShowRootLines = false;
            this.tvCups.Size = new System.Drawing.Size(250, 259);
            this.tvCups.TabIndex = 0;
            this.tvCups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCups_AfterSelect);
            // 
            // backgroundWorkerDownload
            // 
            this.backgroundWorkerDownload.WorkerReportsProgress = true;
            this.backgroundWorkerDownload.WorkerSupportsCancellation = true;
            this.backgroundWorkerDownload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerDownload_DoWork);
            this.backgroundWorkerDownload.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerDownload_ProgressChanged);
            this.backgroundWorkerDownload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerDownload_RunWorkerCompleted);
            // 
            // backgroundWorkerLoadData
            // 
            this.backgroundWorkerLoadData.WorkerReportsProgress = true;
            this.backgroundWorkerLoadData.WorkerSupportsCancellation = true;
            this.backgroundWorkerLoadData.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerLoadData_DoWork);
            this.backgroundWorkerLoadData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerLoadData_RunWorkerCompleted);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(23, 23);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 15);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 362);
            this.Controls.Add(this.panelBody);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.panelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(550, 400);
            this.Name = "FormMain";
            this.Text = "CarUpdater";
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.panelHeader.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Panel panelFooter;
        private System.Windows.Forms.Panel panelBody;
        private System.Windows.Forms.TreeView tvCups;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbtConfig;
        private System.Windows.Forms.ToolStripButton tsbtUpload;
        private System.Windows.Forms.ToolStripButton tsbtInfo;
        private System.Windows.Forms.Button btDownload;
        private System.Windows.Forms.ListBox lbCarfiles;
        private System.Windows.Forms.ToolStripButton tsbtRefresh;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDownload;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tslInfo;
        private System.Windows.Forms.ToolStripProgressBar tsProgressBar;
        private System.ComponentModel.BackgroundWorker backgroundWorkerLoadData;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
    }
}
