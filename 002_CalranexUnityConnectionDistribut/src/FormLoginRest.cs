/*
 * Runs the sign-in dialog that opens a connection server session over REST for the rest of the
 * program. On Load it opens the settings database and fills the server dropdown. With `/silent=[`
 * on the command line it hides itself, reads the saved login for the named server, connects and
 * closes without user input. Interactively, ButtonOk_Click checks the three fields and builds the
 * connection into GlobalItems.CurrentConnectionServerRest. It then saves the login and closes with
 * DialogResult.OK. Any close without OK asks for confirmation and then exits the whole application
 * through GlobalItems.FinalExit.
 */
using Calranex.UnityConnection.DistributionListSyncCsv.Properties;
using Calranex.Utility;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Calranex.UnityConnection.RestFunctions;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	public class FormLoginRest : Form
	{
		/// <summary>
		/// Shared instance handed out by Default. Only the Default getter attaches the FormClosed
		/// handler that clears it again.
		/// </summary>
		private static FormLoginRest defaultInstance;
		private IContainer components;
		internal Label Label2;
		internal Button buttonCancel;
		internal Button buttonOK;
		internal TextBox txtPassword;
		internal Label PasswordLabel;
		internal Label UsernameLabel;
		internal PictureBox LogoPictureBox;
		internal TextBox txtUserName;
		private ComboBox comboServerName;
		internal Button buttonHelp;

		public FormLoginRest()
		{
			InitializeComponent();
			// A form built directly with new also becomes the shared instance if none exists yet.
			if (defaultInstance == null)
			{
				defaultInstance = this;
			}
		}
		/// <summary>
		/// Creates the form lazily on first access and returns the same instance until it is
		/// closed.
		/// </summary>
		public static FormLoginRest Default
		{
			get
			{
				if (defaultInstance == null)
				{
					defaultInstance = new FormLoginRest();
					defaultInstance.FormClosed += defaultInstance_FormClosed;
				}

				return defaultInstance;
			}
		}
		private static void defaultInstance_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Clearing the field makes the next Default access build a new form.
			defaultInstance = null;
		}


		private void ButtonCancel_Click(System.Object sender, System.EventArgs e)
		{
			// Setting Cancel, not OK, means FormLogin_FormClosing still shows the abort prompt.
			// Answering Yes there exits the program.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Each empty field stops the attempt in turn: server, then user name, then password. Focus
		/// moves to the first empty one so the user can type straight away.
		/// </summary>
		private void ButtonOk_Click(System.Object sender, System.EventArgs e)
		{
			//check to make sure enough information was entered to login and then create the CUC object
			if (comboServerName.Text.Length == 0) {
				comboServerName.Focus();
				MessageBox.Show("You must provide a server name");
				return;
			}
			if (txtUserName.Text.Length == 0) {
				txtUserName.Focus();
				MessageBox.Show("You must provide a user name");
				return;
			}
			if (txtPassword.Text.Length == 0) {
				txtPassword.Focus();
				MessageBox.Show("You must provide a password");
				return;
			}
			// The connection is built on the UI thread, so inputs are locked first to prevent a
			// second click or edits while it runs.
			DisableAllControls();
			try {
				GlobalItems.CurrentConnectionServerRest = new ConnectionServerRest(comboServerName.Text,txtUserName.Text, txtPassword.Text, true);
			} catch {
				// Any exception from the constructor counts as a failed login. The controls are
				// unlocked so the user can correct the entries and retry.
				System.Windows.Forms.MessageBox.Show("Login failed, make sure the server name is valid, DNS is working properly and the user name and login are valid");
				EnableAllControls();
				return;
			}
			// A connection object that was created but has an empty ServerName is also treated as
			// a failed login.
			if (GlobalItems.CurrentConnectionServerRest.ServerName.Length == 0) {
				System.Windows.Forms.MessageBox.Show("Login failed, make sure the server name is valid, DNS is working properly and the user name and login are valid");
				EnableAllControls();
				return;
			}
			// Reached only after a successful connection, so only logins that worked are written
			// to the settings database.
			SettingsSqliteDatabaseFunctions.AddServerLoginInfo(comboServerName.Text,txtUserName.Text ,0, txtPassword.Text, false, "", "", false);
			// OK is set before Close so FormLogin_FormClosing lets the dialog close without the
			// abort prompt.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void DisableAllControls()
		{
			//"disable" all controls on the login screen until the login is complete (typcially long)
			this.Cursor = Cursors.WaitCursor;
			buttonOK.Enabled = false;
			comboServerName.Enabled = false;
			txtPassword.Enabled = false;
			txtUserName.Enabled = false;
			// Forces a repaint now, because the UI thread stays busy in the constructor and could
			// not otherwise show the disabled state.
			this.Refresh();
		}
		/// <summary>
		/// Cancel and Help are never disabled by either method, so they stay usable throughout.
		/// </summary>
		private void EnableAllControls()
		{
			//"enable" all controls once the login is complete (regardless of success)
			this.Cursor = Cursors.Default;
			buttonOK.Enabled = true;
			comboServerName.Enabled = true;
			txtPassword.Enabled = true;
			txtUserName.Enabled = true;
		}

		private void FormLogin_Shown(System.Object sender, System.EventArgs e)
		{
			//place the focus on to the text box control that does not have any text in it yet, if both have text then the password textbox gets focus as that is the item the user would likely need to address
			if (!Logger.CanCreateLogFile()) {
				Logger.Log("Error!  Unable to create log files in the Logs folder under the install directory for this tool.  Make sure you are running using an account that has permissions necessary for this or use the 'Run As Administrator' option if you're on a Windows 7/Vista/Win2008 or similiar client.", true, true, false, false, true, true, false);
                GlobalItems.FinalExit(false);
			}
			if (string.IsNullOrEmpty(comboServerName.Text)) {
				comboServerName.Focus();
				return;
			}
			if (string.IsNullOrEmpty(txtUserName.Text)) {
				txtUserName.Focus();
				return;
			}
			txtPassword.Focus();
		}

        /// <summary>
        /// Runs for every close without OK: the X button, the Cancel button, or a system close.
        /// Answering No sets e.Cancel and keeps the dialog open with its entries intact.
        /// </summary>
        private void FormLogin_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (DialogResult != System.Windows.Forms.DialogResult.OK) {
                //caution the "X" (close) button was pressed, double check the user wants to close the program
                if (System.Windows.Forms.MessageBox.Show("Are you sure you want to abort the login?  This will exit the application.", "Cancel login", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No) {
                    //they canceled the close
                    e.Cancel = true;
                return;
                } else {
                    //they really want to leave, kill the application in a non-graceful way
                    GlobalItems.FinalExit(false);
                }
            }
			
		}

		/// <summary>
		/// Only a change of selected index triggers this, not typing a new name. If nothing is
		/// saved for the server, the text boxes keep their current contents.
		/// </summary>
		private void ComboServerName_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			//see if this server has a saved sign in, if it does then populate the username and password textboxes
            string strPassword;
            Int64 intSshPort;
            string strUserName;
            
            if (SettingsSqliteDatabaseFunctions.GetServerLoginInfo(comboServerName.Text, false, out strUserName, out intSshPort, out strPassword)) {
                //got results
                txtPassword.Text = strPassword;
                txtUserName.Text = strUserName;
			}
		}

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            GlobalItems.OpenHelpFile();
        }

        /// <summary>
        /// If the database fails to open, the program exits only when popups are suppressed.
        /// Otherwise the form still loads with an empty server list.
        /// </summary>
        private void FormLoginRest_Load(object sender, EventArgs e)
        {
            //connect to the database, if this fails then exit the program
            if (SettingsSqliteDatabaseFunctions.OpenDatabase()) {
                SettingsSqliteDatabaseFunctions.FillInDropDownServerList(comboServerName, false);
                Logger.Log("sqlite database open", true, true, false, false, false, false, false);
            } else {
                Logger.Log("Failed to open settings.sqlite file - check the installation", true, true, false, false, true, false, false);
                if (Logger.SuppressPopups) {
                    GlobalItems.FinalExit(false);
                }
            }
            // A plain substring test, so the marker can appear anywhere in the command line.
            if (GlobalItems.CliArguments.Contains("/silent=[")) {
                //hide the form since the UI isn't needed for a complete silent mode
                this.Visible = false;
                Logger.SuppressPopups = true;
                Logger.SetEventLogOutput(true);

                string strIPAddress;
                // Pulls the value of the Silent option into strIPAddress. If it cannot be parsed,
                // the failure is logged and the program exits.
                if (!GlobalItems.GetCliChunk(GlobalItems.CliArguments, "Silent", out strIPAddress, true)) {
                    Logger.Log("(error) parsing command line out looking for server.  CLI=" + GlobalItems.CliArguments, true, true, false, false, false, true, false);
                    GlobalItems.FinalExit(false);
                }
                //fetch the server login details for this server from the settings file
                string strPassword;
                Int64 intSshPort;
                string strUserName;
                // Silent mode can only use logins already saved for this server. Nothing is
                // prompted for.
                if (SettingsSqliteDatabaseFunctions.GetServerLoginInfo(strIPAddress, false, out strUserName, out intSshPort, out strPassword)) {
                    try {
                        GlobalItems.CurrentConnectionServerRest = new ConnectionServerRest(strIPAddress, strUserName, strPassword, true);
                    } catch {
                        Logger.Log("(error) Login failed, make sure the server name is valid, DNS is working properly and the user name and login are valid", true, true, false, false, false, false, false);
                        GlobalItems.FinalExit(false);
                    }
                    if (GlobalItems.CurrentConnectionServerRest.ServerName.Length == 0) {
                        Logger.Log("(error) Login failed, make sure the server name is valid, DNS is working properly and the user name and login are valid", true, true, false, false, false, false, false);
                        GlobalItems.FinalExit(false);
                    }
                    // Uses the same OK-then-Close order as ButtonOk_Click so the closing prompt is
                    // skipped while the form is hidden.
                    DialogResult = DialogResult.OK;
                    Close();
                    return;
                } else {
                    // The log names the current Windows user because the saved login lookup did
                    // not find this server for that user.
                    Logger.Log("(error) Connection server passed in on command line is not found in the settings.MDB database with the current Windows user." + "CLI=" + GlobalItems.CliArguments + ", current Windows user=" + Environment.UserName, true, true, false, false, false, true, false);
                    GlobalItems.FinalExit(false);
                }
            }
        }

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// components is only non-null when the designer created container-owned components.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Tab order runs server, user name, password, Help, OK, Cancel. AcceptButton makes Enter
		/// run ButtonOk_Click. Both text boxes are limited to 40 characters.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLoginRest));
			Label2 = new Label();
			txtPassword = new TextBox();
			PasswordLabel = new Label();
			UsernameLabel = new Label();
			buttonCancel = new Button();
			buttonOK = new Button();
			txtUserName = new TextBox();
			LogoPictureBox = new PictureBox();
			comboServerName = new ComboBox();
			buttonHelp = new Button();
			((ISupportInitialize)LogoPictureBox).BeginInit();
			this.SuspendLayout();
			//
			//Label2
			//
			Label2.Location = new Point(144, 9);
			Label2.Name = "Label2";
			Label2.Size = new Size(220, 23);
			Label2.TabIndex = 0;
			Label2.Text = "&Server Name";
			Label2.TextAlign = ContentAlignment.MiddleLeft;
			//
			//txtPassword
			//
			txtPassword.Location = new Point(149, 115);
			txtPassword.MaxLength = 40;
			txtPassword.Name = "txtPassword";
			txtPassword.PasswordChar = '*';
			txtPassword.Size = new Size(221, 20);
			txtPassword.TabIndex = 5;
			//
			//PasswordLabel
			//
			PasswordLabel.Location = new Point(147, 95);
			PasswordLabel.Name = "PasswordLabel";
			PasswordLabel.Size = new Size(220, 23);
			PasswordLabel.TabIndex = 4;
			PasswordLabel.Text = "&Password";
			PasswordLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//UsernameLabel
			//
			UsernameLabel.Location = new Point(147, 52);
			UsernameLabel.Name = "UsernameLabel";
			UsernameLabel.Size = new Size(220, 23);
			UsernameLabel.TabIndex = 2;
			UsernameLabel.Text = "&User name";
			UsernameLabel.TextAlign = ContentAlignment.MiddleLeft;
			//
			//buttonCancel
			//
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Image = Resources.x_24;
			buttonCancel.ImageAlign = ContentAlignment.MiddleRight;
			buttonCancel.Location = new Point(267, 154);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new Size(100, 31);
			buttonCancel.TabIndex = 8;
			buttonCancel.Text = "&Cancel";
			buttonCancel.Click += ButtonCancel_Click;
			//
			//buttonOK
			//
			buttonOK.Image = Resources.ok_24;
			buttonOK.ImageAlign = ContentAlignment.MiddleRight;
			buttonOK.Location = new Point(161, 154);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new Size(100, 31);
			buttonOK.TabIndex = 7;
			buttonOK.Text = "&OK";
			buttonOK.Click += ButtonOk_Click;
			//
			//txtUserName
			//
			txtUserName.Location = new Point(149, 72);
			txtUserName.MaxLength = 40;
			txtUserName.Name = "txtUserName";
			txtUserName.Size = new Size(221, 20);
			txtUserName.TabIndex = 3;
			//
			//LogoPictureBox
			//
			LogoPictureBox.Image = Resources.authentication_lock_128;
			LogoPictureBox.Location = new Point(10, 12);
			LogoPictureBox.Name = "LogoPictureBox";
			LogoPictureBox.Size = new Size(128, 129);
			LogoPictureBox.TabIndex = 13;
			LogoPictureBox.TabStop = false;
			//
			//comboServerName
			//
			comboServerName.FormattingEnabled = true;
			comboServerName.Location = new Point(147, 28);
			comboServerName.Name = "comboServerName";
			comboServerName.Size = new Size(223, 21);
			comboServerName.TabIndex = 1;
			comboServerName.SelectedIndexChanged += ComboServerName_SelectedIndexChanged;
			//
			//buttonHelp
			//
			buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonHelp.Image = Resources.help_24;
			buttonHelp.ImageAlign = ContentAlignment.MiddleRight;
			buttonHelp.Location = new Point(12, 155);
			buttonHelp.Name = "buttonHelp";
			buttonHelp.Size = new Size(100, 30);
			buttonHelp.TabIndex = 6;
			buttonHelp.Text = "&Help";
			buttonHelp.UseVisualStyleBackColor = true;
			buttonHelp.Click += ButtonHelp_Click;
			//
			//FormLoginRest
			//
			AcceptButton = buttonOK;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(376, 197);
			this.Controls.Add(buttonHelp);
			this.Controls.Add(comboServerName);
			this.Controls.Add(Label2);
			this.Controls.Add(buttonCancel);
			this.Controls.Add(buttonOK);
			this.Controls.Add(txtPassword);
			this.Controls.Add(txtUserName);
			this.Controls.Add(PasswordLabel);
			this.Controls.Add(UsernameLabel);
			this.Controls.Add(LogoPictureBox);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "FormLoginRest";
			this.Text = "Unity Connection Login";
			FormClosing += FormLogin_FormClosing;
			Load += FormLoginRest_Load;
			Shown += FormLogin_Shown;
			((ISupportInitialize)LogoPictureBox).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
