#pragma warning disable 1591

using System;
using System.Linq;
using System.Windows.Forms;
using Calranex.Unity.Connection;
using Calranex.Utility;
using System.Diagnostics;
using System.Security.Principal;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	public partial class FormLoginOdbc
	{
		private delegate void EnableAllControls_delegate();

		public void Cancel_Click(object sender, EventArgs e)
		{
			// Cancelling the login ends the whole application, not just this dialog.
			if (MessageBox.Show("Are you sure you want to abort the login?  This will exit the application.", "Cancel login", MessageBoxButtons.YesNo) == DialogResult.No)
			{
				return;
			}
			GlobalItems.FinalExit(false);
		}

		// login button
		public void OK_Click(Object sender, EventArgs e)
		{
			if (this.txtServerName.Text.Length == 0)
			{
				this.txtServerName.Focus();
				MessageBox.Show("You must provide a server name");
				return;
			}
			if (this.txtUserName.Text.Length == 0)
			{
				this.txtUserName.Focus();
				MessageBox.Show("You must provide a user name");
				return;
			}
			if (this.txtPassword.Text.Length == 0)
			{
				this.txtPassword.Focus();
				MessageBox.Show("You must provide a password");
				return;
			}

			// Controls stay disabled until the status handler reports Connected or
			// FailedToAssociate, which keeps a second login from starting while one is running.
			this.DisableAllControls();
			GlobalItems.CurrentConnectionServerOdbc = new ConnectionServer();
			// Subscribe before starting the background login so no status change is raised before
			// the handler is attached.
			GlobalItems.CurrentConnectionServerOdbc.ConnectionStatusChange += this.AdoNetConnectionStatusChange;
			GlobalItems.CurrentConnectionServerOdbc.LoginDatabaseBackground(this.txtUserName.Text, this.txtPassword.Text, this.txtServerName.Text, "", "", "");
		}

		public void RemoteLogin_Load(System.Object sender, System.EventArgs e)
		{
			// Silent mode never shows the dialog: it either closes with OK or exits the
			// application, and it uses only logins already stored for this server.
			if (GlobalItems.CliArguments.Contains("/silent=["))
			{
				this.Visible = false;
				string MachineName;
				// if no login info specified, get out
				if (GlobalItems.GetCliChunk(GlobalItems.CliArguments, "Silent", out MachineName, true) == false)
				{
					Logger.Log("(error) parsing command line out looking for server.  CLI=" + GlobalItems.CliArguments, true, true, false, false, false, true, false);
					GlobalItems.FinalExit(false);
				}
				if (SettingsSqliteDatabaseFunctions.OpenDatabase() == false)
				{
					Logger.Log("(error) unable to open the settings.mdb database in the applciation installation folder.  Cannot continue, exiting.", true, true, false, false, false, true, false);
					GlobalItems.FinalExit(false);
				}
				string Password;
				Int64 Port;
				string UserName;
				// A false result means no stored login exists for this server, and the silent run
				// ends without prompting.
				if (SettingsSqliteDatabaseFunctions.GetServerLoginInfo(MachineName, false, out UserName, out Port, out Password) == true)
				{
					GlobalItems.CurrentConnectionServerOdbc = new ConnectionServer();
					if (GlobalItems.CurrentConnectionServerOdbc.LoginDatabaseBlocking(UserName, Password, MachineName, "", ""))
					{
						this.DialogResult = DialogResult.OK;
						this.Close();
						return;
					}
					else
					{
						Logger.Log("(error) Failed attaching to Connection server passed in on command line." + "CLI=" + GlobalItems.CliArguments + ", current Windows user=" + System.Environment.UserName, true, true, false, false, false, true, false);
						GlobalItems.FinalExit(false);
					}
				}
				else
				{
					Logger.Log("(error) Connection server passed in on command line is not found in the settings.MDB database with the current Windows user." + "CLI=" + GlobalItems.CliArguments + ", current Windows user=" + System.Environment.UserName, true, true, false, false, false, true, false);
					GlobalItems.FinalExit(false);
				}
			}

			// initialize the database.  If it fails to initialze, don't spew an error, just take the blank field and let the user go on.
			if (SettingsSqliteDatabaseFunctions.OpenDatabase())
			{
				SettingsSqliteDatabaseFunctions.FillInDropDownServerList(this.txtServerName, false);
			}
		}

		// if the connection status is good, add the credentials to the database and close the form
		private void AdoNetConnectionStatusChange(ConnectionServer oConnectionServer)
		{
			if (oConnectionServer.DatabaseConnectionStatus == ConnectionStatus.Connected)
			{
				// Unhook before closing so later status changes from this connection no longer
				// reach a closed form.
				oConnectionServer.ConnectionStatusChange -= AdoNetConnectionStatusChange;
				SettingsSqliteDatabaseFunctions.AddServerLoginInfo(oConnectionServer.DatabaseServerName, oConnectionServer.DatabaseLoginName, 20532, oConnectionServer.DatabaseLoginPassword, false, "", "", false);
				this.DialogResult = DialogResult.OK;
				this.Close();
				return;
			}
			else if (oConnectionServer.DatabaseConnectionStatus == ConnectionStatus.FailedToAssociate)
			{
				// A failed login re-enables the fields so the user can correct them and press OK
				// again, which builds a fresh ConnectionServer.
				EnableAllControls();
				oConnectionServer.ConnectionStatusChange -= AdoNetConnectionStatusChange;
				MessageBox.Show(oConnectionServer.DatabaseLastError);
				return;
			}
			else if (oConnectionServer.DatabaseConnectionStatus == ConnectionStatus.Null)
			{
				Debugger.Break();
				return;
			}
			else if (oConnectionServer.DatabaseConnectionStatus == ConnectionStatus.ConnectingNow)
			{
				// no real need to do anything here since it's in the middle of trying - when it fails or succeeds, 
				// it'll be captured by the conditionals above.
				return;
			}
			else
			{
				Debugger.Break();
			}
		}

		public void EnableAllControls()
		{
			if (this.buttonOK.InvokeRequired)
			{
				// Status events can arrive on the background login thread, so the control updates
				// are marshalled back to the UI thread here.
				this.buttonOK.Invoke(new EnableAllControls_delegate(this.EnableAllControls));
				return;
			}
			this.Cursor = Cursors.Default;
			this.buttonOK.Enabled = true;
			this.txtServerName.Enabled = true;
			this.txtPassword.Enabled = true;
			this.txtUserName.Enabled = true;

		}
		public void DisableAllControls()
		{
			this.buttonOK.Enabled = false;
			this.txtServerName.Enabled = false;
			this.txtPassword.Enabled = false;
			this.txtUserName.Enabled = false;
			// Refresh repaints the disabled state at once, before the login call starts.
			this.Refresh();
		}

		// a convenience function that links pressing the help button to calling the help routine from GlobalItems
		public void buttonHelp_Click(object sender, EventArgs e)
		{	
			GlobalItems.OpenHelpFile();
		}

		// when the server name is changed in the drop-down, scan the database for that server and apply those settings
		public void txtServerName_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			string Password = "";
			Int64 Port = 0;
			string UserName = "";
			// Only a stored match fills the fields; an unknown server leaves whatever the user
			// already typed.
			if (SettingsSqliteDatabaseFunctions.GetServerLoginInfo(txtServerName.Text, false, out UserName, out Port, out Password) == true)
			{
				this.txtPassword.Text = Password;
				this.txtUserName.Text = UserName;
			}
		}

		// convenience function to put focus in the right place when the form is shown
		private void frmRemoteLogin_Shown(object sender, EventArgs e)
		{
			// Focus goes to the first empty field, in tab order, or to OK when everything was
			// filled from the stored login.
			if (txtServerName.Text.Length == 0)
			{
				txtServerName.Focus();
			}
			else if (txtUserName.Text.Length == 0)
			{
				txtUserName.Focus();
			}
			else if (txtPassword.Text.Length == 0)
			{
				txtPassword.Focus();
			}
			else
			{
				buttonOK.Focus();
			}
		}
	}
}
