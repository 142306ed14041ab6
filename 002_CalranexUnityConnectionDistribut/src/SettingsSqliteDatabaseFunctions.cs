/*
 * Keeps saved server logins in a SQLite file beside the executable. OpenDatabase opens a single
 * shared connection on first use and creates the ServerLogin table if it is absent. Later calls
 * reuse that connection until CloseDatabase drops it. Rows are keyed by server name together with
 * a flag that separates application logins from SSH logins, so a server holds at most one of each.
 * Saves replace the existing row, and reads fill out parameters or a combo box.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	/// <summary>
	/// Saved server logins in settings.sqlite beside the executable, created with its table when
	/// absent. Server names are host names, so they match case-insensitively; application and SSH
	/// logins for a server are kept apart.
	/// </summary>
	internal static class SettingsSqliteDatabaseFunctions
	{
		private static SqliteConnection _connection;

		internal static string DatabasePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.sqlite");

		internal static bool OpenDatabase()
		{
			if (_connection != null)
			{
				return true;
			}
			try
			{
				// _connection is assigned only after the table statement succeeds, so a failure
				// leaves it null and the next call tries again.
				var connection = new SqliteConnection("Data Source=" + DatabasePath);
				connection.Open();
				// IsSshLogin is part of the key, so saving an SSH login for a server leaves that
				// server's application login untouched.
				using (var command = new SqliteCommand(
					"CREATE TABLE IF NOT EXISTS ServerLogin (ServerName TEXT NOT NULL COLLATE NOCASE, IsSshLogin INTEGER NOT NULL, " +
					"LoginName TEXT, Port INTEGER, Password TEXT, SshKeyFile TEXT, SshKeyPassphrase TEXT, UseSshKey INTEGER, " +
					"PRIMARY KEY (ServerName, IsSshLogin))", connection))
				{
					command.ExecuteNonQuery();
				}
				_connection = connection;
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		internal static void CloseDatabase()
		{
			_connection?.Dispose();
			_connection = null;
		}

		private static SqliteCommand Command(string pSql, params object[] pValues)
		{
			var command = new SqliteCommand(pSql, _connection);
			foreach (var value in pValues)
			{
				command.Parameters.Add(new SqliteParameter { Value = value });
			}
			return command;
		}

		/// <summary>
		/// Saves the login for the server, replacing any saved before under that name.
		/// </summary>
		internal static bool AddServerLoginInfo(string pServerName, string pLoginName, long pPort, string pPassword, bool pIsSshLogin,
			string pSshKeyFile, string pSshKeyPassphrase, bool pUseSshKey)
		{
			if (!OpenDatabase())
			{
				return false;
			}
			// VALUES has no column list, so the arguments must follow the table's column order:
			// ServerName, IsSshLogin, LoginName, Port, Password, SshKeyFile, SshKeyPassphrase,
			// UseSshKey.
			using (var command = Command("INSERT OR REPLACE INTO ServerLogin VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
				pServerName, pIsSshLogin, pLoginName, pPort, pPassword, pSshKeyFile, pSshKeyPassphrase, pUseSshKey))
			{
				// INSERT OR REPLACE reports the written row as affected, so a successful save
				// returns true whether the row was new or replaced.
				return command.ExecuteNonQuery() > 0;
			}
		}

		internal static bool GetServerLoginInfo(string pServerName, bool pIsSshLogin, out string pLoginName, out long pPort, out string pPassword)
		{
			pLoginName = "";
			pPort = 0;
			pPassword = "";
			if (!OpenDatabase())
			{
				return false;
			}
			using (var command = Command("SELECT LoginName, Port, Password FROM ServerLogin WHERE ServerName = ? AND IsSshLogin = ?", pServerName, pIsSshLogin))
			using (var reader = command.ExecuteReader())
			{
				// When no row matches, the method returns false and leaves the out values at "", 0
				// and "".
				if (!reader.Read())
				{
					return false;
				}
				pLoginName = reader.GetString(0);
				pPort = reader.GetInt64(1);
				pPassword = reader.GetString(2);
				return true;
			}
		}

		/// <summary>
		/// This method uses the shared connection without calling OpenDatabase, so OpenDatabase
		/// must already have succeeded before it runs.
		/// </summary>
		internal static void FillInDropDownServerList(ComboBox pComboBox, bool pIsSshLogin)
		{
			pComboBox.Items.Clear();
			using (var command = Command("SELECT ServerName FROM ServerLogin WHERE IsSshLogin = ? ORDER BY ServerName", pIsSshLogin))
			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					pComboBox.Items.Add(reader.GetString(0));
				}
			}
		}
	}
}
