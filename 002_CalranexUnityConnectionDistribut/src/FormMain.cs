namespace Calranex.UnityConnection.DistributionListSyncCsv {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using System.Diagnostics;
    using System.Windows.Forms;
    using Calranex.Utility;
    using System.Threading.Tasks;

    public partial class FormMain : Form {
        private ICxnDistributionListFunctions _cxnDistributionListFunctions;
        private FrmSplashScreen _frmSplash;
        private bool _cancel = false;
        private CsvMemberProcessingFunctions _csvMemberFunctions;
        private CsvListProcessingFunctions _csvListFunctions;

        private static FormMain _defaultInstance = null;

        #region Properties

        /// <summary>
        /// A lazily created shared instance. It is cleared when that form closes, so the next
        /// access builds a fresh form.
        /// </summary>
        public static FormMain Default {
            get {
                if (_defaultInstance == null) {
                    _defaultInstance = new FormMain();
                    _defaultInstance.FormClosed += DefaultInstanceFormClosed;
                }
                return _defaultInstance;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Each argument is lowercased and appended with a trailing space, so ("/A", "B") adds "/a
        /// b " to CliArguments. Because everything is lowercase, the "/silent=[" and "/odbc" checks
        /// in FormMain_Load match whatever case was typed, and CSV paths reach GetCliChunk
        /// lowercased.
        /// </summary>
        public FormMain(params string[] pCli) {
            InitializeComponent();
            if ((pCli == null) || (!pCli.Any())) return;
            foreach (string s in pCli) {
                GlobalItems.CliArguments += s.ToLower() + " ";
            }

        }

        #endregion

        #region Methods

        private static void DefaultInstanceFormClosed(object sender, FormClosedEventArgs e) {
            _defaultInstance = null;
        }

        /// <summary>
        /// Runs only for silent runs. Mode and both CSV paths are required, and a missing one ends
        /// the run through FinalExit(false).
        /// </summary>
        private void ConfigureForAutomaticRun() {
            Logger.Log("Parsing command line parameters for automatic run:", true);
            // parse the command line for the data we need

            // parse out the command line
            string strMode;
            if (!GlobalItems.GetCliChunk(GlobalItems.CliArguments, "mode", out strMode)) {
                Logger.Log("(error) unable to find Mode flag on CLI, cannot proceed without this information.", true);
                GlobalItems.FinalExit(false);
            }
            // "full" and "addonly" are the only mode values that allow changes. Any other value
            // falls back to report-only.
            switch (strMode.Trim().ToLower()) {
                case "full":
                    radioAddAndDelete.Checked = true;
                    Logger.Log("    Mode is full synch", true);
                    break;
                case "addonly":
                    radioAddOnly.Checked = true;
                    Logger.Log("    Mode is add only", true);
                    break;
                default:
                    radioReportOnly.Checked = true;
                    Logger.Log("    Mode is report only", true);
                    break;
            }
            string strListDetailsCsvFile;
            if (!GlobalItems.GetCliChunk(GlobalItems.CliArguments, "ListDetailsCsvFile", out strListDetailsCsvFile)) {
                Logger.Log("(error) could not find ListDetailsCsvFile in command line call - exiting", true);
                GlobalItems.FinalExit(false);
            }
            Logger.Log("CLI path for ListDetailsCsvFile=" + strListDetailsCsvFile, true);
            try {
                _csvListFunctions = new CsvListProcessingFunctions(strListDetailsCsvFile);
            } catch (Exception e) {
                Logger.Log("(error) could not parse out the list details file passed in on the CLI, exiting:" + e, true);
                GlobalItems.FinalExit(false);
            }
            // The text boxes are filled so that ButtonImport_Click's empty and file-exists checks
            // pass when it is called directly below.
            textListDetailsCsvPath.Text = strListDetailsCsvFile;

            string strMemberDetailsCsvFile;
            if (!GlobalItems.GetCliChunk(GlobalItems.CliArguments, "MemberDetailsCsvFile", out strMemberDetailsCsvFile)) {
                Logger.Log("(error) could not find MemberDetailsCsvFile in command line call - exiting", true);
                GlobalItems.FinalExit(false);
            }
            Logger.Log("CLI path for MemberDetailsCsvFile=" + strMemberDetailsCsvFile, true);
            try {
                _csvMemberFunctions = new CsvMemberProcessingFunctions(strMemberDetailsCsvFile);
            } catch (Exception e) {
                Logger.Log("(error) could not parse out the member details file passed in on the CLI, exiting:" + e, true);
                GlobalItems.FinalExit(false);
            }
            textCsvPath.Text = strMemberDetailsCsvFile;

            // Starts the import with no user action. That handler ends a silent run through
            // FinalExit(false).
            ButtonImport_Click(this, new EventArgs());
        }

        private void FormMain_Load(object sender, EventArgs e) {
            // load up the command line
            if (!string.IsNullOrEmpty(GlobalItems.CliArguments)) {
                // The silent flag must be set before logging starts and before the login dialog.
                // It also decides, below, between an automatic run and loading saved settings.
                if (GlobalItems.CliArguments.Contains(@"/silent=[")) {
                    // suppress popup notifications
                    Logger.SuppressPopups = true;
                }
            }
            Logger.StartLogging("diag", toolStripStatusConnectionServerName.Text);
            Logger.Log("*****************************************");
            Logger.Log("Connection Distribution List Builder for CSV:" + Application.ProductVersion);

            // REST is the default transport. ODBC is used only when "/odbc" appears on the command
            // line.
            if ((string.IsNullOrEmpty(GlobalItems.CliArguments)) || (!GlobalItems.CliArguments.Contains("/odbc"))) {
                // REST mode
                using (var oNewFormLogin = new FormLoginRest()) {
                    if (oNewFormLogin.ShowDialog(this) == DialogResult.Cancel) {
                        Application.Exit();
                        return;
                    }
                    Logger.Log("Running in REST tranport mode");
                    toolStripStatusConnectionVersion.Text = GlobalItems.CurrentConnectionServerRest.Version.ToString();
                    toolStripStatusConnectionServerName.Text = GlobalItems.CurrentConnectionServerRest.ServerName;
                    toolStripStatusLabelTransportMode.Text = "REST Mode";
                    _cxnDistributionListFunctions = new CxnDistributionListFunctionsRest(GlobalItems.CurrentConnectionServerRest);
                }
            } else {
                // ODBC mode
                using (var oNewFormLogin = new FormLoginOdbc()) {
                    if (oNewFormLogin.ShowDialog(this) == DialogResult.Cancel) {
                        Application.Exit();
                        return;
                    }
                    Logger.Log("Running in ODBC tranport mode");
                    toolStripStatusConnectionVersion.Text = GlobalItems.CurrentConnectionServerOdbc.UnityVersionString;
                    toolStripStatusConnectionServerName.Text = GlobalItems.CurrentConnectionServerOdbc.DatabaseServerName;
                    toolStripStatusLabelTransportMode.Text = "ODBC Mode";
                    _cxnDistributionListFunctions = new CxnDistributionListFunctionsOdbc(GlobalItems.CurrentConnectionServerOdbc);
                }
            }
            Logger.Log("Connection server=" + toolStripStatusConnectionServerName.Text);
            Logger.Log("Connection version=" + toolStripStatusConnectionVersion.Text);
            Logger.Log("*****************************************");
            Logger.Log("");
            Logger.Log("Search for '(error)' or '(warning)' to look for problems", flush: true);
            Logger.Log("");
            
            // if we are running silently then parse the command line and immediately start processing
            if (Logger.SuppressPopups) {
                ConfigureForAutomaticRun();
            } else {
                LoadSettings();
            }
        }

        /// <summary>
        /// The mode is stored as 2 for full sync, 1 for add-only and 0 for report-only.
        /// LoadSettings must decode the same values.
        /// </summary>
        private void SaveSettings() {
            // store the settings from the last run for easy use next time
            Properties.Settings.Default.LastMemberCsv = textCsvPath.Text;
            Properties.Settings.Default.LastListCsv = textListDetailsCsvPath.Text;
            if (radioAddAndDelete.Checked) {
                Properties.Settings.Default.LastMode = 2;
            } else if (radioAddOnly.Checked) {
                Properties.Settings.Default.LastMode = 1;
            } else {
                Properties.Settings.Default.LastMode = 0;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// A saved path is restored only if its CSV still parses, so the text box and the parser
        /// object always match. An unknown stored mode falls back to report-only.
        /// </summary>
        private void LoadSettings() {
            // remember the settings from the last run for easy use next time
            if (Properties.Settings.Default.LastMemberCsv.Length > 0) {
                try {
                    _csvMemberFunctions = new CsvMemberProcessingFunctions(Properties.Settings.Default.LastMemberCsv);
                    textCsvPath.Text = Properties.Settings.Default.LastMemberCsv;
                } catch (Exception e) {
                    Logger.Log("Last member details CSV file used not valid any longer, using blank:" + e, true);
                }
            }
            if (Properties.Settings.Default.LastListCsv.Length > 0) {
                try {
                    _csvListFunctions = new CsvListProcessingFunctions(Properties.Settings.Default.LastListCsv);
                    textListDetailsCsvPath.Text = Properties.Settings.Default.LastListCsv;
                } catch (Exception e) {
                    Logger.Log("Last list details CSV file no longer valid, using blank:" + e, true);
                }
            }
            switch (Properties.Settings.Default.LastMode) {
                case 2:
                    radioAddAndDelete.Checked = true;
                    break;
                case 1:
                    radioAddOnly.Checked = true;
                    break;
                default:
                    radioReportOnly.Checked = true;
                    break;
            }
        }

        private void ButtonExit_Click(object sender, EventArgs e) {
            GlobalItems.FinalExit(true);
        }

        /// <summary>
        /// FinalExit(true) returns false when the user backs out, and the close is then cancelled.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e) {
            // take over clicking on the 'X' 
            if (!GlobalItems.FinalExit(true)) {
                // we did not actually exit (user canceled) - pass through message that form is closing
                e.Cancel = true;
            }
        }

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e) {
            // show the help about box
            using (var oNewForm = new FormAbout()) {
                oNewForm.ShowDialog(this);
            }
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e) {
            // canceled - exit the application
            GlobalItems.FinalExit(true);
        }

        /// <summary>
        /// The log is flushed first so the file opened shows every buffered entry.
        /// </summary>
        private void OpenCurrentLogFileToolStripMenuItem_Click(object sender, EventArgs e) {
            // flush out the log file any any buffers before allowing the user to open it
            Logger.FlushLogging();
            // open the current log file
            Process.Start(Logger.CurrentLogFileName);
        }

        private void DebugModeToolStripMenuItem_Click(object sender, EventArgs e) {
            // send the checkmark setting to the logger
            Logger.DebugMode = debugModeToolStripMenuItem.Checked;
        }

        private void OpenLogFileFolderToolStripMenuItem_Click(object sender, EventArgs e) {
            // open the windows log file directory
            Process.Start("explorer.exe", Directory.GetParent(Logger.CurrentLogFileName).ToString());
        }

        private void HelpToolStripMenuItem1_Click(object sender, EventArgs e) {
            GlobalItems.OpenHelpFile();
        }

        /// <summary>
        /// The path text box changes only after the parser is built successfully. A rejected file
        /// keeps both the previous path and the previous parser.
        /// </summary>
        private void ButtonBrowseForMemberDetailsCsv_Click_1(object sender, EventArgs e) {
            openFileDialog1.FileName = "*.csv";
            openFileDialog1.Title = "Select CSV File to Process";
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.Multiselect = false;
            if (openFileDialog1.ShowDialog(this) == DialogResult.Cancel) {
                return;
            }
            // user selected a file - create an object for further processing - we need to validate the CSV file
            try {
                _csvMemberFunctions = new CsvMemberProcessingFunctions(openFileDialog1.FileName);
            } catch (Exception ex) {
                MessageBox.Show("Invalid csv file selected for list membership details - see the help for details:" + ex);
                return;
            }
            textCsvPath.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// Same rule as the member file: a file that fails to parse leaves the previous path and
        /// parser in place.
        /// </summary>
        private void ButtonBrowseForListDetailsCsv_Click(object sender, EventArgs e) {
            openFileDialog1.FileName = "*.csv";
            openFileDialog1.Title = "Select CSV File to Process";
            openFileDialog1.CheckFileExists = true;
            openFileDialog1.Multiselect = false;
            if (openFileDialog1.ShowDialog(this) == DialogResult.Cancel) {
                return;
            }
            // user selected a file - create an object for further processing - we need to validate the CSV file
            try {
                _csvListFunctions = new CsvListProcessingFunctions(openFileDialog1.FileName);
            } catch (Exception ex) {
                MessageBox.Show("Invalid file selected for list details - see the help for details:" + ex);
                return;
            }
            textListDetailsCsvPath.Text = openFileDialog1.FileName;
        }

        /// <summary>
        /// Suggests a name built from the server name and a timestamp. The "hh" in the format is
        /// the 12-hour clock with no AM/PM marker.
        /// </summary>
        private void ButtonBrowseForExportListDetailsPath_Click(object sender, EventArgs e) {
            // save the export file
            string strExportFileName = "ListDetailsExport_" + toolStripStatusConnectionServerName.Text + "_" + string.Format("{0:yyMMdd_hh_mm_ss}", DateTime.Now) + ".csv";
            // get the base directory
            var exportDir = AppDomain.CurrentDomain.BaseDirectory + "Exports";
            if (!Directory.Exists(exportDir)) {
                // make the export directory if it's not already there
                try {
                    Directory.CreateDirectory(exportDir);
                } catch (Exception ex) {
                    if (Debugger.IsAttached) {
                        Debugger.Break();
                    }
                    Logger.Log("Failed to creat Exports directory in ButtonBrowseForExportListDetailsPath_Click:" + ex.Message, true, true, false, false, true);
                    return;
                }
            }
            // Only the chosen path is kept here. The file itself is created when the export runs.
            saveFileDialog1.FileName = exportDir + @"\" + strExportFileName;
            saveFileDialog1.InitialDirectory = exportDir;
            saveFileDialog1.DefaultExt = ".csv";
            saveFileDialog1.CreatePrompt = false;
            saveFileDialog1.CheckFileExists = false;
            saveFileDialog1.Title = "Select List Details Output File";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                textExportListDetailsPath.Text = saveFileDialog1.FileName;
            }
        }

        private void ButtonBrowseForExportMemberDetailsPath_Click(object sender, EventArgs e) {
            // save the export file
            string strExportFileName = "ListMembersExport_" + toolStripStatusConnectionServerName.Text + "_" + string.Format("{0:yyMMdd_hh_mm_ss}", DateTime.Now) + ".csv";
            // get the base directory
            var exportDir = AppDomain.CurrentDomain.BaseDirectory + "Exports";
            if (!Directory.Exists(exportDir)) {
                // make the export directory if it's not already there
                try {
                    Directory.CreateDirectory(exportDir);
                } catch (Exception ex) {
                    if (Debugger.IsAttached) {
                        Debugger.Break();
                    }
                    Logger.Log("Failed to creat Exports directory in ButtonBrowseForExportMemberDetailsPath_Click:" + ex.Message, true, true, false, false, true);
                    return;
                }
            }
            saveFileDialog1.FileName = exportDir + @"\" + strExportFileName;
            saveFileDialog1.InitialDirectory = exportDir;
            saveFileDialog1.DefaultExt = ".csv";
            saveFileDialog1.CreatePrompt = false;
            saveFileDialog1.CheckFileExists = false;
            saveFileDialog1.Title = "Select List Members Output File";
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                textExportMembersDetailsPath.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// Locks out every action that starts a job or changes an input while the worker runs.
        /// </summary>
        private void DisableControls() {
            buttonImport.Enabled = false;
            buttonBrowseForMemberDetailsCsv.Enabled = false;
            buttonBrowseForListDetailsCsv.Enabled = false;
            buttonExportData.Enabled = false;
            buttonBrowseForExportListDetailsPath.Enabled = false;
            buttonBrowseForExportMemberDetailsPath.Enabled = false;
            buttonExit.Enabled = false;
        }

        /// <summary>
        /// Can be called from any thread. From a non-UI thread it re-invokes itself on the splash's
        /// own thread, and it checks again for disposal there because the window may close in
        /// between.
        /// </summary>
        private void CloseSplash() {
            if (_frmSplash == null) return;  // not using a splash screen
            if ((_frmSplash.Disposing) || (_frmSplash.IsDisposed)) return;  // window is already closed
            // close the splash window from another thread if necessary
            try {
                if (_frmSplash.InvokeRequired) {
                    _frmSplash.Invoke(new MethodInvoker(delegate {
                        if ((!_frmSplash.Disposing) && (!_frmSplash.IsDisposed)) {
                            CloseSplash();
                        }
                    }));
                    return;
                }
            } catch {
                // most likely the window is closing
                return;
            }
            // close the splash window
            _frmSplash.DialogResult = DialogResult.OK; // sets hidden button to close the window from same thread as the window is running on
            _frmSplash.Close();
        }

        /// <summary>
        /// Order matters: the inputs are validated, then settings are saved, then the controls are
        /// disabled, and only then does the worker start. Clearing _cancel first ensures a cancel
        /// from an earlier run does not stop this one.
        /// </summary>
        private void ButtonImport_Click(object sender, EventArgs e) {
            _cancel = false;
            // validate the file exists
            if (string.IsNullOrEmpty(textCsvPath.Text)) {
                MessageBox.Show("You must first select a CSV file for membership details to process");
                return;
            }
            if (string.IsNullOrEmpty(textListDetailsCsvPath.Text)) {
                MessageBox.Show("You must first select a CSV file for list details to process");
                return;
            }
            // verify the CSV file exists
            if (!File.Exists(textCsvPath.Text)) {
                MessageBox.Show("Membership details file not found:" + textCsvPath.Text);
                return;
            }
            if (!File.Exists(textListDetailsCsvPath.Text)) {
                MessageBox.Show("List details file not found:" + textListDetailsCsvPath.Text);
                return;
            }
            // now we know we are good to go
            // save off the settings for the next run
            SaveSettings();
            // disable user operations since we are processing
            DisableControls();
            // open a processing dialog
            using (_frmSplash = new FrmSplashScreen()) {
                // The field is reused so that CloseSplash, called from the worker thread, reaches
                // the dialog currently on screen.
                _frmSplash.SplashLabelText = "Processing...";
                _frmSplash.CancelButtonVisible = true;
                // start working the job on a background thread to keep the UI responsive
                var worker = Task.Factory.StartNew(() => {
                    try {
                        // process the file
                        ProcessCsvFile(_csvMemberFunctions, _csvListFunctions);
                    } catch (Exception ex) {
                        Logger.Log("(error) processing the CSV files failed:" + ex, true);
                    } finally {
                        // Runs on the worker thread, also after a failure. Closing the splash lets
                        // ShowDialog below return with OK.
                        CloseSplash();
                    }
                });
                // pop up the splash window and wait for the user to cancel
                if (_frmSplash.ShowDialog(this) == DialogResult.Cancel) {
                    // notify the running process that we want to stop processing
                    _cancel = true;
                    // open a 'canceling' label
                    using (_frmSplash = new FrmSplashScreen()) {
                        _frmSplash.SplashLabelText = "Canceling...";
                        _frmSplash.CancelButtonVisible = false;
                        _frmSplash.Show(this);
                        // the worker stops before logging stops and the counts are reported
                        while (!worker.Wait(50)) {
                            Application.DoEvents();
                        }
                    }
                }
            }
            progressBar1.Value = 0;
            // Only Exit is re-enabled here. The import, export and browse buttons stay disabled
            // after a run.
            buttonExit.Enabled = true;
            // stop logging and open the logging file
            Logger.StopLogging();
            string strComplete = "Processing complete.";
            if (_cancel) {
                strComplete = "Process canceled.";
            }
            // see if we should automatically open the completion dialog
            if (Logger.SuppressPopups) {
                Logger.Log(strComplete + "  Errors=" + Logger.ErrorCount + ", warnings=" + Logger.WarningCount, true);
                // activate the final exit
                GlobalItems.FinalExit(false);
                return;
            }
            if (MessageBox.Show(strComplete + "  Errors=" + Logger.ErrorCount + ", warnings=" + Logger.WarningCount + ". Open log file now?", "Processing Complete", MessageBoxButtons.YesNo) == DialogResult.No) {
                return;
            }
            // Logging has stopped by this point, so the file that was just written is opened by
            // its most-recent name.
            Process.Start("notepad.exe", Logger.MostRecentLogFileName);
        }

        private void UpdateProgress(string pStatusDescription, int pBarMax = 0) {
            // This is called from the background task, so the update is marshalled to the UI
            // thread and re-entered there with the same arguments.
            if (progressBar1.InvokeRequired) {
                progressBar1.Invoke(new MethodInvoker(() => UpdateProgress(pStatusDescription, pBarMax)));
                return;
            }
            // A maximum of 0 keeps the current Maximum, and an empty description keeps the current
            // label text. Every call still advances the bar by one step.
            if (pBarMax > 0) {
                progressBar1.Maximum = pBarMax;
            }
            if (!string.IsNullOrEmpty(pStatusDescription)) {
                labelProgressDetail.Text = pStatusDescription;
            }
            // Value is only raised while below Maximum, so extra calls leave the bar full and
            // never push Value out of range.
            if (progressBar1.Value < progressBar1.Maximum) {
                progressBar1.Value += 1;
            }
        }

        private void ProcessCsvFile(CsvMemberProcessingFunctions pMembersCsv, CsvListProcessingFunctions pListCsv) {
            Logger.LogMethodEntry("ProcessCsvFile", this);
            // Both CSV parsers must exist. They are set only when a file parses successfully, in
            // the browse handlers, LoadSettings or ConfigureForAutomaticRun.
            if ((pMembersCsv == null) | (pListCsv == null)) {
                Logger.Log("(error) invalid member or list structure passed to ProcessCsvFile", true);
                return;
            }
            // process the lists file into our format
            Dictionary<string, ListData> dictListData;
            if (!pListCsv.GetAllListDetailsFromFile(out dictListData)) {
                Logger.Log("(error) Failed to fetch list details from CSV.", true, true, false, false, true);
                return;
            }
            // process the memebers file into our format
            Dictionary<string, List<string>> dictMemberData;
            // If reading the member file fails but a dictionary still comes back, processing
            // continues with whatever was read. It stops only when there is no dictionary at all.
            if (!pMembersCsv.GetAllListDetailsFromFile(out dictMemberData)) {
                Logger.Log("(error) failed to fetch list membership details from CSV", true, true, false, false, true);
                if (dictMemberData == null) return;
            }
            Logger.Log("** Staring process of CSV file ** ", true);
            // update the GUI
            UpdateProgress("Adding new lists if necessary", dictMemberData.Count * 2);
            // first - add any lists that do not exist
            Logger.Log("** Actions Needed for List Creation **", true);
            // First of two passes over the member CSV. Every list is created before any membership
            // is touched, so a list named as a member of another list can be found as a member in
            // the second pass. Each list advances the bar one step here and one step in the second
            // pass.
            foreach (var listEntry in dictMemberData) {
                if (_cancel) break;
                // add the list entry if it does not exist
                AddListIfNecessary(pListAlias: listEntry.Key, pListDetails: dictListData);
                // update the GUI progress bar
                UpdateProgress("");
            }
            Logger.Log("*** Updating List Membership Details *** ", true);
            // parse the members file and update the lists as necessary
            foreach (var listEntry in dictMemberData) {
                if (_cancel) break;
                UpdateProgress("Updating list membership details");
                Logger.Log("** Processing list:" + listEntry.Key, true);
                ProcessList(pListAlias: listEntry.Key, pRemoteMemberAliases: listEntry.Value);
            }
            if (_cancel) {
                // A cancelled run ends here. Any list whose loop was cut short may be partly
                // updated.
                UpdateProgress("Canceled");
                Logger.Log("Canceled operation terminated", true);
                return;
            }
            UpdateProgress("Finished");
            Logger.Log("Execution complete.", true);
        }

        /// <summary>
        /// Creates a list that the member CSV names but Connection lacks. The list's display name
        /// and extension must come from the list-details CSV. Lists that already exist are never
        /// changed here.
        /// </summary>
        private void AddListIfNecessary(string pListAlias, Dictionary<string, ListData> pListDetails) {
            // ensure the list exists
            Logger.LogMethodEntry("AddListIfNecessary", this);
            bool boolIsOnLocalServer;
            string strCxnListId = _cxnDistributionListFunctions.FindDistributionListByAlias(pListAlias, out boolIsOnLocalServer);
            if (string.IsNullOrEmpty(strCxnListId)) {
                // add the list to the directory - if the list is missing always add it
                ListData oDetails;
                // A list that is missing from the details file is logged as an error and skipped.
                // This happens before the report-only check, so the gap shows up in report mode
                // too.
                if (!pListDetails.TryGetValue(pListAlias, out oDetails)) {
                    Logger.Log("(error) could not find list by alias in the list details CSV file: " + pListAlias, true);
                    return;
                }
                // Report-only mode logs the list it would create and stops before any change.
                if (radioReportOnly.Checked) {
                    Logger.Log("    Need to Add new list=" + pListAlias, true);
                    return;
                }
                // add the new list
                if (!_cxnDistributionListFunctions.AddNewDistributionList(oDetails.DisplayName, pListAlias, oDetails.Extension, out strCxnListId)) {
                    Logger.Log("(error) failed adding new list to Connection directory", true);
                }
            }
        }

        private void ProcessList(string pListAlias, IEnumerable<string> pRemoteMemberAliases) {

            // lookup the distribution list by alias - it should exist since we made sure earlier
            Logger.LogMethodEntry("ProcessList", this);
            // find our list data by looking up its alias (nickname)
            bool bolListIsOnLocalServer;
            // Lists created in the first pass are found here. In report-only mode a missing list
            // was never created, so it ends at the warning below.
            string strLocalListId = _cxnDistributionListFunctions.FindDistributionListByAlias(pListAlias, out bolListIsOnLocalServer);
            if (string.IsNullOrEmpty(strLocalListId)) {
                Logger.Log("(warning) List not found in directory by alias=" + pListAlias, true);
                return;
            }
            // A list homed on another server in the network is reported and left alone, even in
            // full-sync mode.
            if (!bolListIsOnLocalServer) {
                Logger.Log("List is homed on another server in the network, skipping management of this list", true);
                return;
            }
            // read in all the members of the list on the local (Connection) server
            List<ListMemberDetails> oLocalListMembers;
            if (!_cxnDistributionListFunctions.GetListOfMembersInDistributionList(strLocalListId, out oLocalListMembers)) {
                return;
            }
            // log the membership found
            Logger.Log("    Members found in Connection list:" + oLocalListMembers.Count, true);
            Logger.Log("    Finding ObjectIds for members from CSV - members to search for=" + pRemoteMemberAliases.Count(), true);
            // find the remote member IDs
            var oRemoteMembers = new List<ListMemberDetails>();
            // Each alias is tried as a user, then as a distribution list, then as a contact, and
            // the first match wins. An alias shared by a user and a list always resolves to the
            // user.
            foreach (var strAlias in pRemoteMemberAliases) {
                // create a temp member - it may not be set at the end of the operation (if member is not found)
                var oTempMemberDetails = new ListMemberDetails {
                    MemberType = ListMemberType.Unknown
                };
                // Cancelling here returns before UpdateListMembershipDetails, so this list is left
                // unchanged.
                if (_cancel) return;
                // find the user by alias - knowing that the CSV file could have any kind of item in it and we just look up the aggregate list of all the things
                string strObjectId = _cxnDistributionListFunctions.FindUserByAlias(strAlias);
                if (!string.IsNullOrEmpty(strObjectId)) {
                    oTempMemberDetails.MemberType = ListMemberType.User;
                    oTempMemberDetails.ObjectId = strObjectId;
                    oTempMemberDetails.Alias = strAlias;
                } else {
                    // query for list
                    bool listIsOnLocalServer;
                    strObjectId = _cxnDistributionListFunctions.FindDistributionListByAlias(strAlias, out listIsOnLocalServer);
                    if (!string.IsNullOrEmpty(strObjectId)) {
                        oTempMemberDetails.MemberType = ListMemberType.DistributionList;
                        oTempMemberDetails.ObjectId = strObjectId;
                        oTempMemberDetails.Alias = strAlias;
                    } else {
                        // query for contact
                        strObjectId = _cxnDistributionListFunctions.FindContactByAlias(strAlias);
                        if (!string.IsNullOrEmpty(strObjectId)) {
                            oTempMemberDetails.MemberType = ListMemberType.Contact;
                            oTempMemberDetails.ObjectId = strObjectId;
                            oTempMemberDetails.Alias = strAlias;
                        }
                    }
                }
                // Aliases that resolve to nothing are only logged. They never enter
                // oRemoteMembers, so nothing downstream sees an Unknown member from the CSV side.
                if (oTempMemberDetails.MemberType == ListMemberType.Unknown) {
                    // could not be found locally - this could be a bad thing or it could 
                    // just indicate the remote list has an item in it that is not homed here
                    Logger.Log("    Member not found by alias=" + strAlias, true);
                } else {
                    Logger.Log("    " + oTempMemberDetails, true);
                    oRemoteMembers.Add(oTempMemberDetails);
                }
            }
            Logger.Log("    Connetion members found for list in CSV file:" + oRemoteMembers.Count, true);
            // final - update the list
            UpdateListMembershipDetails(strLocalListId, oLocalListMembers, oRemoteMembers);
        }

        private void UpdateListMembershipDetails(string pCxnListObjectId, List<ListMemberDetails> pCxnListMemberIds, List<ListMemberDetails> pRemoteListMemberIds) {
            // determine the changes needed - add members to Connection if they are missing and remove members from Connection if the do not remain in the remote list
            Logger.LogMethodEntry("UpdateListMembershipDetails", this);
            // find users to be added
            List<ListMemberDetails> lstMembersToBeAdded = pRemoteListMemberIds.Where(oUser => pCxnListMemberIds.Contains(oUser) == false).ToList();
            // find users to be removed
            List<ListMemberDetails> lstMembersToBeRemoved = pCxnListMemberIds.Where(oUser => pRemoteListMemberIds.Contains(oUser) == false).ToList();
            // perform our list processing operation
            if (radioReportOnly.Checked) {
                DumpActionSummary(pCxnListObjectId, lstMembersToBeAdded, lstMembersToBeRemoved);
                return;
            }
            // In add-only mode the removal list is computed but not acted on.
            if (radioAddOnly.Checked) {
                // do not remove any members from the list - only add ones that are needed
                AddMembersToConnectionList(pCxnListObjectId, lstMembersToBeAdded);
                return;
            }
            // A full sync adds the missing members before it removes the surplus ones.
            AddMembersToConnectionList(pCxnListObjectId, lstMembersToBeAdded);
            RemoveMembersFromConnectionList(pCxnListObjectId, lstMembersToBeRemoved);
        }

        private void DumpActionSummary(string pListObjectId, IEnumerable<ListMemberDetails> pMembersToBeAdded, IEnumerable<ListMemberDetails> pMembersToBeRemoved) {
            // dump out a trace of the intended actions for easy review.
            Logger.Log("** Actions Needed for List:" + pListObjectId + " **", true);
            Logger.Log("    Users to be added to list:", true);
            foreach (var oUser in pMembersToBeAdded) {
                Logger.Log("        " + oUser, true);
            }
            Logger.Log("    Users to be removed from list:", true);
            foreach (var oUser in pMembersToBeRemoved) {
                Logger.Log("        " + oUser, true);
            }
        }

        /// <summary>
        /// Dispatches on member type because users, lists and contacts each have their own add
        /// call. An empty or null list does nothing.
        /// </summary>
        private void AddMembersToConnectionList(string pListObjectId, List<ListMemberDetails> pListOfMembers) {
            // add users to Connection
            Logger.LogMethodEntry("AddMembersToConnectionList", this);
            if ((pListOfMembers == null) || (pListOfMembers.Count == 0)) {
                // no members to add to the list
                return;
            }
            Logger.Log($"Adding {pListOfMembers.Count} members to list:{pListObjectId}", true);
            foreach (var member in pListOfMembers) {
                // A cancel takes effect between members, so this list may end up partly updated.
                if (_cancel) return;
                Logger.Log("    Adding member: " + member, true);
                if (member.MemberType == ListMemberType.User) {
                    _cxnDistributionListFunctions.AddUserToDistributionList(member.ObjectId, pListObjectId);
                } else if (member.MemberType == ListMemberType.DistributionList) {
                    _cxnDistributionListFunctions.AddListToDistributionList(member.ObjectId, pListObjectId);
                } else if (member.MemberType == ListMemberType.Contact) {
                    _cxnDistributionListFunctions.AddContactToDistributionList(member.ObjectId, pListObjectId);
                } else {
                    Logger.Log("(error) unknown member type encountered in AddMembersToConnectionList:" + member, true);
                }
            }
        }

        /// <summary>
        /// The removal set comes from the members read back from Connection, so its types are
        /// whatever that read reported.
        /// </summary>
        private void RemoveMembersFromConnectionList(string pListObjectId, List<ListMemberDetails> pListOfMembers) {
            // remove members from Connection
            Logger.LogMethodEntry("RemoveMembersFromConnectionList", this);
            if ((pListOfMembers == null) || (pListOfMembers.Count == 0)) {
                // no members to remove from the list
                return;
            }
            Logger.Log($"Removing {pListOfMembers.Count} members from list:{pListObjectId}", true);
            foreach (var member in pListOfMembers) {
                if (_cancel) return;
                Logger.Log("    Removing member:" + member, true);
                if (member.MemberType == ListMemberType.User) {
                    _cxnDistributionListFunctions.RemoveUserFromDistributionList(member.ObjectId, pListObjectId);
                } else if (member.MemberType == ListMemberType.DistributionList) {
                    _cxnDistributionListFunctions.RemoveSubListFromDistributionList(member.ObjectId, pListObjectId);
                } else if (member.MemberType == ListMemberType.Contact) {
                    _cxnDistributionListFunctions.RemoveContactFromDistributionList(member.ObjectId, pListObjectId);
                } else {
                    Logger.Log("(error) unknown member type encountered in RemoveMembersFromConnectionlist:" + member, true);
                }
            }
        }

        /// <summary>
        /// Both output paths are required. The browse dialogs are the only way to fill these
        /// read-only boxes.
        /// </summary>
        private void ButtonExportData_Click(object sender, EventArgs e) {
            _cancel = false;
            if ((textExportListDetailsPath.Text.Length == 0) | (textExportMembersDetailsPath.Text.Length == 0)) {
                MessageBox.Show("You need to select a target file path for list details and membership data before continuing");
                return;
            }
            if (checkIncludeOnlyLocalLists.Checked) {
                Logger.Log("Exporting localy hosted public list data",true);
            } else {
                Logger.Log("Exporting all public list data",true);
            }
            // get the output files
            string strPathToDetailsOutput = textExportListDetailsPath.Text;
            string strPathToMemberDetailOutput = textExportMembersDetailsPath.Text;
            // open a processing dialog
            using (_frmSplash = new FrmSplashScreen()) {
                _frmSplash.SplashLabelText = "Processing...";
                _frmSplash.CancelButtonVisible = true;
                // start working the job on a background thread to keep the UI responsive
                var worker = Task.Factory.StartNew(() => {
                    try {
                        // process the file
                        ExportData(strPathToDetailsOutput,strPathToMemberDetailOutput);
                    } catch (Exception ex) {
                        Logger.Log("(error) exporting the list data failed:" + ex, true);
                    } finally {
                        CloseSplash();
                    }
                });
                // pop up the splash window and wait for the user to cancel
                if (_frmSplash.ShowDialog(this) == DialogResult.Cancel) {
                    // notify the running process that we want to stop processing
                    _cancel = true;
                    // The worker stops before the splash is disposed and the result is reported.
                    while (!worker.Wait(50)) {
                        Application.DoEvents();
                    }
                }
            }
            if (_cancel) {
                UpdateProgress("Canceled");
                Logger.Log("Canceled operation terminated",true);
            } else {
                UpdateProgress("Finished");
                Logger.Log("Execution complete.",true);
            }
            // finish processing
            progressBar1.Value = 0;
            buttonExit.Enabled = true;
            // stop logging and open the logging file
            Logger.StopLogging();
            if (MessageBox.Show("Export complete.   Errors=" + Logger.ErrorCount + ", warnings=" + Logger.WarningCount + ". Open log file now?", "Processing Complete", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                Process.Start("notepad.exe", Logger.MostRecentLogFileName);
            }
            if (MessageBox.Show("View export folder now?", "Processing Complete", MessageBoxButtons.YesNo) == DialogResult.Yes) {
                // Opens the folder of the list-details file only. The members file may be in
                // another folder.
                Process.Start("explorer.exe", Directory.GetParent(textExportListDetailsPath.Text).ToString());
            }
            // clear the output paths
            textExportListDetailsPath.Text = "";
            textExportMembersDetailsPath.Text = "";
        }

        /// <summary>
        /// The bar maximum is the list count plus 2: one step per list in the member pass, plus
        /// steps for the details file and the pass change. The clamp in UpdateProgress absorbs the
        /// extra calls.
        /// </summary>
        private void ExportData(string pListDetailsOutputPath, string pListMembersOutputPath) {
            Logger.LogMethodEntry("ExportData", this);
            Logger.Log("Starting export of all data",true);
            UpdateProgress("Fetching list details from database...");
            // get all the list details - public lists only
            List<ListData> lstListDetails;
            // The local-only check box decides whether lists homed on other servers are included.
            if (!_cxnDistributionListFunctions.GetAllListDetails(out lstListDetails,checkIncludeOnlyLocalLists.Checked)) {
                Logger.Log("(error) fetching list details, exiting",true);
                return;
            }
            // write the details out
            UpdateProgress("Writing list data to CSV", lstListDetails.Count + 2);
            WriteListDetailsToExportFile(lstListDetails, pListDetailsOutputPath);
            // A cancel during the details file skips the member file entirely.
            if (_cancel) return;
            UpdateProgress("Writing membership data to CSV");
            // write the member details out
            WriteListMemberDetailsToExportFile(lstListDetails, pListMembersOutputPath);
        }

        /// <summary>
        /// Each exported list is looked up again by alias to get the object ID that the member
        /// query needs. The header names the columns the member CSV import reads.
        /// </summary>
        private void WriteListMemberDetailsToExportFile(List<ListData> pListDetails, string pFileName) {
            Logger.LogMethodEntry("WriteListMemberDetailsToExportFile", this);
            StreamWriter oStreamWriter;
            try {
                // open the output file
                oStreamWriter = new StreamWriter(pFileName);
            }
            catch(Exception ex) {
                Logger.Log("(error) creating list member details output file:" + ex,true);
                return;
            }
            try {
                // write out the header
                oStreamWriter.WriteLine("{0},{1}", "DLAlias", "MemberAlias");
                // look up the membership details for the lists
                foreach (var oListEntry in pListDetails) {
                    UpdateProgress("");
                    bool lstIsOnLocalServer;
                    string strDlObjectId = _cxnDistributionListFunctions.FindDistributionListByAlias(oListEntry.Alias, out lstIsOnLocalServer);
                    if (string.IsNullOrEmpty(strDlObjectId)) {
                        // this should not happen - we just were given the alias list
                        Logger.Log("(warning) could not find list member by alias:" + oListEntry, true);
                        continue;
                    }
                    List<ListMemberDetails> oListMembers;
                    _cxnDistributionListFunctions.GetListOfMembersInDistributionList(strDlObjectId, out oListMembers);
                    // An empty list gets one placeholder row, so every exported list appears in the
                    // member file.
                    if (oListMembers.Count == 0) {
                        // empty list - write out a blank line - we want to document the list even if it has no members
                        oStreamWriter.WriteLine("{0},{1}", oListEntry.Alias, "[empty list]");
                        continue;
                    }
                    foreach (var oListMember in oListMembers) {
                        if (_cancel) break;
                        // output the membership
                        oStreamWriter.WriteLine("{0},{1}", oListEntry.Alias, oListMember.Alias);
                    }
                    // Stops the outer loop as well once a cancel is seen mid-list.
                    if (_cancel) break;
                }
            } finally {
                // the file is closed also when a lookup or write fails
                oStreamWriter.Close();
                oStreamWriter.Dispose();
            }
        }

        private void WriteListDetailsToExportFile(List<ListData> pListDetails, string pFileName) {
            Logger.LogMethodEntry("WriteListDetailsToExportFile", this);
            StreamWriter oStreamWriter;
            try {
                // open the output file
                oStreamWriter = new StreamWriter(pFileName);
            }
            catch(Exception ex) {
                Logger.Log("(error) creating list details output file:" + ex,true);
                return;
            }
            try {
                // write out the header
                oStreamWriter.WriteLine("{0},{1},{2}", "Alias", "DisplayName", "Extension");
                // write the details out
                foreach (var oListEntry in pListDetails) {
                    if (_cancel) break;
                    // write out each list
                    oStreamWriter.WriteLine("{0},{1},{2}", oListEntry.Alias, oListEntry.DisplayName.WrapWithQuotesIfContainsComman(), oListEntry.Extension);
                }
                // The whole details file counts as a single progress step.
                UpdateProgress("");
            } finally {
                oStreamWriter.Close();
            }
         }

        #endregion
    }
}
