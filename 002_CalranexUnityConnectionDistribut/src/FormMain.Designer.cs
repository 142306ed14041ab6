namespace Calranex.UnityConnection.DistributionListSyncCsv {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class FormMain : Form {
        private System.ComponentModel.IContainer components;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusConnectionServerName;
        private ToolStripStatusLabel toolStripStatusConnectionVersion;
        internal Button buttonExit;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem openCurrentLogFileToolStripMenuItem;
        private ToolStripMenuItem openLogFileFolderToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem debugModeToolStripMenuItem;
        private ToolStripMenuItem checkForUpdatedVersionToolStripMenuItem;
        internal Button buttonImport;
        private OpenFileDialog openFileDialog1;
        private ProgressBar progressBar1;
        private Label labelProgress;
        private ToolStripStatusLabel toolStripStatusLabelTransportMode;
        private TabControl tabControl1;
        private TabPage tabImportData;
        private Button buttonBrowseForListDetailsCsv;
        private TextBox textListDetailsCsvPath;
        private Label labelImportListDetailsPath;
        private Label labelOperationToPerform;
        private RadioButton radioReportOnly;
        private RadioButton radioAddAndDelete;
        private RadioButton radioAddOnly;
        private Label labelImportMembersDetailsPath;
        private Button buttonBrowseForMemberDetailsCsv;
        private TextBox textCsvPath;
        private TabPage tabExportData;
        private Label labelExportDescription;
        private Button buttonBrowseForExportListDetailsPath;
        private TextBox textExportListDetailsPath;
        private Label labelExportListDetailsPath;
        private Label labelExportMemberDetailsPath;
        private Button buttonBrowseForExportMemberDetailsPath;
        private TextBox textExportMembersDetailsPath;
        internal Button buttonExportData;
        private SaveFileDialog saveFileDialog1;

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusConnectionServerName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusConnectionVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelTransportMode = new System.Windows.Forms.ToolStripStatusLabel();
            this.buttonExit = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openCurrentLogFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openLogFileFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatedVersionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonImport = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelProgress = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabImportData = new System.Windows.Forms.TabPage();
            this.buttonBrowseForListDetailsCsv = new System.Windows.Forms.Button();
            this.textListDetailsCsvPath = new System.Windows.Forms.TextBox();
            this.labelImportListDetailsPath = new System.Windows.Forms.Label();
            this.labelOperationToPerform = new System.Windows.Forms.Label();
            this.radioReportOnly = new System.Windows.Forms.RadioButton();
            this.radioAddAndDelete = new System.Windows.Forms.RadioButton();
            this.radioAddOnly = new System.Windows.Forms.RadioButton();
            this.labelImportMembersDetailsPath = new System.Windows.Forms.Label();
            this.buttonBrowseForMemberDetailsCsv = new System.Windows.Forms.Button();
            this.textCsvPath = new System.Windows.Forms.TextBox();
            this.tabExportData = new System.Windows.Forms.TabPage();
            this.labelExportDescription = new System.Windows.Forms.Label();
            this.buttonBrowseForExportListDetailsPath = new System.Windows.Forms.Button();
            this.textExportListDetailsPath = new System.Windows.Forms.TextBox();
            this.labelExportListDetailsPath = new System.Windows.Forms.Label();
            this.labelExportMemberDetailsPath = new System.Windows.Forms.Label();
            this.buttonBrowseForExportMemberDetailsPath = new System.Windows.Forms.Button();
            this.textExportMembersDetailsPath = new System.Windows.Forms.TextBox();
            this.buttonExportData = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.labelProgressDetail = new System.Windows.Forms.Label();
            this.checkIncludeOnlyLocalLists = new System.Windows.Forms.CheckBox();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabImportData.SuspendLayout();
            this.tabExportData.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusConnectionServerName,
            this.toolStripStatusConnectionVersion,
            this.toolStripStatusLabelTransportMode});
            this.statusStrip1.Location = new System.Drawing.Point(0, 360);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(677, 22);
            this.statusStrip1.TabIndex = 0;
            // 
            // toolStripStatusConnectionServerName
            // 
            this.toolStripStatusConnectionServerName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripStatusConnectionServerName.Name = "toolStripStatusConnectionServerName";
            this.toolStripStatusConnectionServerName.Size = new System.Drawing.Size(225, 17);
            this.toolStripStatusConnectionServerName.Text = "toolStripStatusConnectionServerName";
            // 
            // toolStripStatusConnectionVersion
            // 
            this.toolStripStatusConnectionVersion.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripStatusConnectionVersion.ForeColor = System.Drawing.Color.Blue;
            this.toolStripStatusConnectionVersion.Name = "toolStripStatusConnectionVersion";
            this.toolStripStatusConnectionVersion.Size = new System.Drawing.Size(196, 17);
            this.toolStripStatusConnectionVersion.Text = "toolStripStatusConnectionVersion";
            // 
            // toolStripStatusLabelTransportMode
            // 
            this.toolStripStatusLabelTransportMode.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.toolStripStatusLabelTransportMode.ForeColor = System.Drawing.Color.Maroon;
            this.toolStripStatusLabelTransportMode.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.toolStripStatusLabelTransportMode.Name = "toolStripStatusLabelTransportMode";
            this.toolStripStatusLabelTransportMode.Size = new System.Drawing.Size(93, 17);
            this.toolStripStatusLabelTransportMode.Text = "TransportMode";
            // 
            // buttonExit
            // 
            this.buttonExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExit.Image = global::Calranex.UnityConnection.DistributionListSyncCsv.Properties.Resources.x_24;
            this.buttonExit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonExit.Location = new System.Drawing.Point(565, 326);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(100, 31);
            this.buttonExit.TabIndex = 8;
            this.buttonExit.Text = "E&xit   ";
            this.buttonExit.Click += new System.EventHandler(this.ButtonExit_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(677, 24);
            this.menuStrip1.TabIndex = 9;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openCurrentLogFileToolStripMenuItem,
            this.openLogFileFolderToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openCurrentLogFileToolStripMenuItem
            // 
            this.openCurrentLogFileToolStripMenuItem.Name = "openCurrentLogFileToolStripMenuItem";
            this.openCurrentLogFileToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.openCurrentLogFileToolStripMenuItem.Text = "Open Current Log File";
            this.openCurrentLogFileToolStripMenuItem.Click += new System.EventHandler(this.OpenCurrentLogFileToolStripMenuItem_Click);
            // 
            // openLogFileFolderToolStripMenuItem
            // 
            this.openLogFileFolderToolStripMenuItem.Name = "openLogFileFolderToolStripMenuItem";
            this.openLogFileFolderToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.openLogFileFolderToolStripMenuItem.Text = "Open Log File Folder";
            this.openLogFileFolderToolStripMenuItem.Click += new System.EventHandler(this.OpenLogFileFolderToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(187, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.debugModeToolStripMenuItem});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // debugModeToolStripMenuItem
            // 
            this.debugModeToolStripMenuItem.CheckOnClick = true;
            this.debugModeToolStripMenuItem.Name = "debugModeToolStripMenuItem";
            this.debugModeToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.debugModeToolStripMenuItem.Text = "Debug Mode";
            this.debugModeToolStripMenuItem.Click += new System.EventHandler(this.DebugModeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.toolStripMenuItem1,
            this.aboutToolStripMenuItem,
            this.checkForUpdatedVersionToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(215, 22);
            this.helpToolStripMenuItem1.Text = "Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.HelpToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(212, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.AboutToolStripMenuItem_Click);
            // 
            // checkForUpdatedVersionToolStripMenuItem
            // 
            this.checkForUpdatedVersionToolStripMenuItem.Name = "checkForUpdatedVersionToolStripMenuItem";
            this.checkForUpdatedVersionToolStripMenuItem.Size = new System.Drawing.Size(215, 22);
            this.checkForUpdatedVersionToolStripMenuItem.Text = "Check for Updated Version";
            // 
            // buttonImport
            // 
            this.buttonImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonImport.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonImport.Image = global::Calranex.UnityConnection.DistributionListSyncCsv.Properties.Resources.ok_24;
            this.buttonImport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonImport.Location = new System.Drawing.Point(6, 178);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(100, 31);
            this.buttonImport.TabIndex = 13;
            this.buttonImport.Text = "Import  ";
            this.buttonImport.Click += new System.EventHandler(this.ButtonImport_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(13, 296);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(653, 23);
            this.progressBar1.TabIndex = 14;
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(13, 271);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(123, 13);
            this.labelProgress.TabIndex = 15;
            this.labelProgress.Text = "List processing progress:";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabImportData);
            this.tabControl1.Controls.Add(this.tabExportData);
            this.tabControl1.Location = new System.Drawing.Point(12, 27);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(654, 241);
            this.tabControl1.TabIndex = 29;
            // 
            // tabImportData
            // 
            this.tabImportData.Controls.Add(this.buttonBrowseForListDetailsCsv);
            this.tabImportData.Controls.Add(this.textListDetailsCsvPath);
            this.tabImportData.Controls.Add(this.labelImportListDetailsPath);
            this.tabImportData.Controls.Add(this.buttonImport);
            this.tabImportData.Controls.Add(this.labelOperationToPerform);
            this.tabImportData.Controls.Add(this.radioReportOnly);
            this.tabImportData.Controls.Add(this.radioAddAndDelete);
            this.tabImportData.Controls.Add(this.radioAddOnly);
            this.tabImportData.Controls.Add(this.labelImportMembersDetailsPath);
            this.tabImportData.Controls.Add(this.buttonBrowseForMemberDetailsCsv);
            this.tabImportData.Controls.Add(this.textCsvPath);
            this.tabImportData.Location = new System.Drawing.Point(4, 22);
            this.tabImportData.Name = "tabImportData";
            this.tabImportData.Padding = new System.Windows.Forms.Padding(3);
            this.tabImportData.Size = new System.Drawing.Size(646, 215);
            this.tabImportData.TabIndex = 0;
            this.tabImportData.Text = "Import Data";
            this.tabImportData.UseVisualStyleBackColor = true;
            // 
            // buttonBrowseForListDetailsCsv
            // 
            this.buttonBrowseForListDetailsCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseForListDetailsCsv.Location = new System.Drawing.Point(565, 14);
            this.buttonBrowseForListDetailsCsv.Name = "buttonBrowseForListDetailsCsv";
            this.buttonBrowseForListDetailsCsv.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseForListDetailsCsv.TabIndex = 38;
            this.buttonBrowseForListDetailsCsv.Text = "browse...";
            this.buttonBrowseForListDetailsCsv.UseVisualStyleBackColor = true;
            this.buttonBrowseForListDetailsCsv.Click += new System.EventHandler(this.ButtonBrowseForListDetailsCsv_Click);
            // 
            // textListDetailsCsvPath
            // 
            this.textListDetailsCsvPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textListDetailsCsvPath.Location = new System.Drawing.Point(126, 16);
            this.textListDetailsCsvPath.Name = "textListDetailsCsvPath";
            this.textListDetailsCsvPath.ReadOnly = true;
            this.textListDetailsCsvPath.Size = new System.Drawing.Size(433, 20);
            this.textListDetailsCsvPath.TabIndex = 37;
            // 
            // labelImportListDetailsPath
            // 
            this.labelImportListDetailsPath.AutoSize = true;
            this.labelImportListDetailsPath.Location = new System.Drawing.Point(16, 19);
            this.labelImportListDetailsPath.Name = "labelImportListDetailsPath";
            this.labelImportListDetailsPath.Size = new System.Drawing.Size(104, 13);
            this.labelImportListDetailsPath.TabIndex = 36;
            this.labelImportListDetailsPath.Text = "List Details CSV File:";
            // 
            // labelOperationToPerform
            // 
            this.labelOperationToPerform.AutoSize = true;
            this.labelOperationToPerform.Location = new System.Drawing.Point(13, 86);
            this.labelOperationToPerform.Name = "labelOperationToPerform";
            this.labelOperationToPerform.Size = new System.Drawing.Size(107, 13);
            this.labelOperationToPerform.TabIndex = 35;
            this.labelOperationToPerform.Text = "Operation to Perform:";
            // 
            // radioReportOnly
            // 
            this.radioReportOnly.AutoSize = true;
            this.radioReportOnly.Checked = true;
            this.radioReportOnly.Location = new System.Drawing.Point(126, 149);
            this.radioReportOnly.Name = "radioReportOnly";
            this.radioReportOnly.Size = new System.Drawing.Size(342, 17);
            this.radioReportOnly.TabIndex = 34;
            this.radioReportOnly.TabStop = true;
            this.radioReportOnly.Text = "Only report what actions would be taken, but do not make changes";
            this.radioReportOnly.UseVisualStyleBackColor = true;
            // 
            // radioAddAndDelete
            // 
            this.radioAddAndDelete.AutoSize = true;
            this.radioAddAndDelete.Location = new System.Drawing.Point(126, 126);
            this.radioAddAndDelete.Name = "radioAddAndDelete";
            this.radioAddAndDelete.Size = new System.Drawing.Size(354, 17);
            this.radioAddAndDelete.TabIndex = 33;
            this.radioAddAndDelete.Text = "Add missing members and delete members not found in CSV (full sync)";
            this.radioAddAndDelete.UseVisualStyleBackColor = true;
            // 
            // radioAddOnly
            // 
            this.radioAddOnly.AutoSize = true;
            this.radioAddOnly.Location = new System.Drawing.Point(126, 103);
            this.radioAddOnly.Name = "radioAddOnly";
            this.radioAddOnly.Size = new System.Drawing.Size(333, 17);
            this.radioAddOnly.TabIndex = 32;
            this.radioAddOnly.Text = "Only add members found in CSV to distribution list that are missing";
            this.radioAddOnly.UseVisualStyleBackColor = true;
            // 
            // labelImportMembersDetailsPath
            // 
            this.labelImportMembersDetailsPath.AutoSize = true;
            this.labelImportMembersDetailsPath.Location = new System.Drawing.Point(24, 50);
            this.labelImportMembersDetailsPath.Name = "labelImportMembersDetailsPath";
            this.labelImportMembersDetailsPath.Size = new System.Drawing.Size(96, 13);
            this.labelImportMembersDetailsPath.TabIndex = 31;
            this.labelImportMembersDetailsPath.Text = "Members CSV File:";
            // 
            // buttonBrowseForMemberDetailsCsv
            // 
            this.buttonBrowseForMemberDetailsCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseForMemberDetailsCsv.Location = new System.Drawing.Point(565, 45);
            this.buttonBrowseForMemberDetailsCsv.Name = "buttonBrowseForMemberDetailsCsv";
            this.buttonBrowseForMemberDetailsCsv.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseForMemberDetailsCsv.TabIndex = 30;
            this.buttonBrowseForMemberDetailsCsv.Text = "browse...";
            this.buttonBrowseForMemberDetailsCsv.UseVisualStyleBackColor = true;
            this.buttonBrowseForMemberDetailsCsv.Click += new System.EventHandler(this.ButtonBrowseForMemberDetailsCsv_Click_1);
            // 
            // textCsvPath
            // 
            this.textCsvPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textCsvPath.Location = new System.Drawing.Point(126, 47);
            this.textCsvPath.Name = "textCsvPath";
            this.textCsvPath.ReadOnly = true;
            this.textCsvPath.Size = new System.Drawing.Size(433, 20);
            this.textCsvPath.TabIndex = 29;
            // 
            // tabExportData
            // 
            this.tabExportData.Controls.Add(this.checkIncludeOnlyLocalLists);
            this.tabExportData.Controls.Add(this.labelExportDescription);
            this.tabExportData.Controls.Add(this.buttonBrowseForExportListDetailsPath);
            this.tabExportData.Controls.Add(this.textExportListDetailsPath);
            this.tabExportData.Controls.Add(this.labelExportListDetailsPath);
            this.tabExportData.Controls.Add(this.labelExportMemberDetailsPath);
            this.tabExportData.Controls.Add(this.buttonBrowseForExportMemberDetailsPath);
            this.tabExportData.Controls.Add(this.textExportMembersDetailsPath);
            this.tabExportData.Controls.Add(this.buttonExportData);
            this.tabExportData.Location = new System.Drawing.Point(4, 22);
            this.tabExportData.Name = "tabExportData";
            this.tabExportData.Padding = new System.Windows.Forms.Padding(3);
            this.tabExportData.Size = new System.Drawing.Size(646, 215);
            this.tabExportData.TabIndex = 1;
            this.tabExportData.Text = "Export Data";
            this.tabExportData.UseVisualStyleBackColor = true;
            // 
            // labelExportDescription
            // 
            this.labelExportDescription.AutoSize = true;
            this.labelExportDescription.Location = new System.Drawing.Point(8, 15);
            this.labelExportDescription.Name = "labelExportDescription";
            this.labelExportDescription.Size = new System.Drawing.Size(313, 13);
            this.labelExportDescription.TabIndex = 45;
            this.labelExportDescription.Text = "All distribution list data will be exported to the selected output files";
            // 
            // buttonBrowseForExportListDetailsPath
            // 
            this.buttonBrowseForExportListDetailsPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseForExportListDetailsPath.Location = new System.Drawing.Point(557, 55);
            this.buttonBrowseForExportListDetailsPath.Name = "buttonBrowseForExportListDetailsPath";
            this.buttonBrowseForExportListDetailsPath.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseForExportListDetailsPath.TabIndex = 44;
            this.buttonBrowseForExportListDetailsPath.Text = "browse...";
            this.buttonBrowseForExportListDetailsPath.UseVisualStyleBackColor = true;
            this.buttonBrowseForExportListDetailsPath.Click += new System.EventHandler(this.ButtonBrowseForExportListDetailsPath_Click);
            // 
            // textExportListDetailsPath
            // 
            this.textExportListDetailsPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textExportListDetailsPath.Location = new System.Drawing.Point(118, 57);
            this.textExportListDetailsPath.Name = "textExportListDetailsPath";
            this.textExportListDetailsPath.ReadOnly = true;
            this.textExportListDetailsPath.Size = new System.Drawing.Size(433, 20);
            this.textExportListDetailsPath.TabIndex = 43;
            // 
            // labelExportListDetailsPath
            // 
            this.labelExportListDetailsPath.AutoSize = true;
            this.labelExportListDetailsPath.Location = new System.Drawing.Point(8, 60);
            this.labelExportListDetailsPath.Name = "labelExportListDetailsPath";
            this.labelExportListDetailsPath.Size = new System.Drawing.Size(104, 13);
            this.labelExportListDetailsPath.TabIndex = 42;
            this.labelExportListDetailsPath.Text = "List Details CSV File:";
            // 
            // labelExportMemberDetailsPath
            // 
            this.labelExportMemberDetailsPath.AutoSize = true;
            this.labelExportMemberDetailsPath.Location = new System.Drawing.Point(16, 91);
            this.labelExportMemberDetailsPath.Name = "labelExportMemberDetailsPath";
            this.labelExportMemberDetailsPath.Size = new System.Drawing.Size(96, 13);
            this.labelExportMemberDetailsPath.TabIndex = 41;
            this.labelExportMemberDetailsPath.Text = "Members CSV File:";
            // 
            // buttonBrowseForExportMemberDetailsPath
            // 
            this.buttonBrowseForExportMemberDetailsPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBrowseForExportMemberDetailsPath.Location = new System.Drawing.Point(557, 86);
            this.buttonBrowseForExportMemberDetailsPath.Name = "buttonBrowseForExportMemberDetailsPath";
            this.buttonBrowseForExportMemberDetailsPath.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowseForExportMemberDetailsPath.TabIndex = 40;
            this.buttonBrowseForExportMemberDetailsPath.Text = "browse...";
            this.buttonBrowseForExportMemberDetailsPath.UseVisualStyleBackColor = true;
            this.buttonBrowseForExportMemberDetailsPath.Click += new System.EventHandler(this.ButtonBrowseForExportMemberDetailsPath_Click);
            // 
            // textExportMembersDetailsPath
            // 
            this.textExportMembersDetailsPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textExportMembersDetailsPath.Location = new System.Drawing.Point(118, 88);
            this.textExportMembersDetailsPath.Name = "textExportMembersDetailsPath";
            this.textExportMembersDetailsPath.ReadOnly = true;
            this.textExportMembersDetailsPath.Size = new System.Drawing.Size(433, 20);
            this.textExportMembersDetailsPath.TabIndex = 39;
            // 
            // buttonExportData
            // 
            this.buttonExportData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExportData.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonExportData.Image = global::Calranex.UnityConnection.DistributionListSyncCsv.Properties.Resources.ok_24;
            this.buttonExportData.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonExportData.Location = new System.Drawing.Point(6, 178);
            this.buttonExportData.Name = "buttonExportData";
            this.buttonExportData.Size = new System.Drawing.Size(100, 31);
            this.buttonExportData.TabIndex = 14;
            this.buttonExportData.Text = "Export   ";
            this.buttonExportData.Click += new System.EventHandler(this.ButtonExportData_Click);
            // 
            // labelProgressDetail
            // 
            this.labelProgressDetail.AutoSize = true;
            this.labelProgressDetail.ForeColor = System.Drawing.Color.MediumBlue;
            this.labelProgressDetail.Location = new System.Drawing.Point(142, 271);
            this.labelProgressDetail.Name = "labelProgressDetail";
            this.labelProgressDetail.Size = new System.Drawing.Size(0, 13);
            this.labelProgressDetail.TabIndex = 30;
            // 
            // checkIncludeOnlyLocalLists
            // 
            this.checkIncludeOnlyLocalLists.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkIncludeOnlyLocalLists.AutoSize = true;
            this.checkIncludeOnlyLocalLists.Checked = true;
            this.checkIncludeOnlyLocalLists.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkIncludeOnlyLocalLists.Location = new System.Drawing.Point(118, 125);
            this.checkIncludeOnlyLocalLists.Name = "checkIncludeOnlyLocalLists";
            this.checkIncludeOnlyLocalLists.Size = new System.Drawing.Size(181, 17);
            this.checkIncludeOnlyLocalLists.TabIndex = 49;
            this.checkIncludeOnlyLocalLists.Text = "Include only local distribution lists";
            this.checkIncludeOnlyLocalLists.UseVisualStyleBackColor = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 382);
            this.Controls.Add(this.labelProgressDetail);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(693, 420);
            this.Name = "FormMain";
            this.Text = "Distribution List Syncher";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabImportData.ResumeLayout(false);
            this.tabImportData.PerformLayout();
            this.tabExportData.ResumeLayout(false);
            this.tabExportData.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private Label labelProgressDetail;
        private CheckBox checkIncludeOnlyLocalLists;
    }
}
