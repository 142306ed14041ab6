/*
 * Holds application-wide state and helpers: the current REST and ODBC server connections, the raw
 * command-line text, an exit routine, a help-page launcher and a command-line parser. The exit
 * routine can first ask the user to confirm, then closes the settings database and stops logging
 * before ending the process. The parser pulls one /name=value chunk out of the command-line
 * string, where the value is either wrapped in square brackets or ends at a space.
 */
using System;
using System.Diagnostics;
using Calranex.Utility;
using Calranex.UnityConnection.DistributionListSyncCsv.Properties;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	public static class GlobalItems
	{
		/// <summary>
		/// Returns false only when the user answers No. The database and logger are shut down
		/// before Environment.Exit because the process ends there. The final return true is reached
		/// only if Exit throws and that exception is swallowed.
		/// </summary>
		internal static bool FinalExit(bool pAskToExit)
		{
			if (pAskToExit && System.Windows.Forms.MessageBox.Show("Are you sure you want to exit?", "Exit application?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
			{
				return false;
			}
			SettingsSqliteDatabaseFunctions.CloseDatabase();
			Logger.StopLogging();
			try
			{
				System.Environment.Exit(0);
			}
			catch
			{ }
			return true;
		}
		internal static void OpenHelpFile()
		{
			// The help page is looked for in a Help folder beside the executable, and
			// Process.Start opens it with the shell's handler for .htm files.
			string pathName = System.IO.Directory.GetParent(System.Windows.Forms.Application.ExecutablePath) + @"\Help\" + "DistributionListSyncherForCsv.htm";
			if (System.IO.File.Exists(pathName))
			{
				try
				{
					Process.Start(pathName);
				}
				catch (System.IO.FileNotFoundException)
				{
					System.Windows.Forms.MessageBox.Show("Error launching help file, file not found: " + pathName);
				}
				catch (System.ObjectDisposedException odEx)
				{
					System.Windows.Forms.MessageBox.Show("Error launching help file, object disposed: " + odEx.Message);
				}
				catch (System.ComponentModel.Win32Exception w32Ex)
				{
					System.Windows.Forms.MessageBox.Show("Error launching help file, Win32Exception: " + w32Ex.Message);
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Help file not found under install directory");
			}
		}
		/// <summary>
		/// Only the chunk name is lowercased, not the command line, so the match is case-sensitive
		/// against the lowercased name.
		/// </summary>
		internal static bool GetCliChunk(string pCommandLine, string pChunkName, out string pData, bool pExpectBrackets = true)
		{
			pChunkName = pChunkName.ToLower();
			pData = "";
			Logger.Log("[debug] Entering GetCliChunk on ConnectionLimitedBackupFunctions.cs", true, true, false, true, false, false, false);
			if (string.IsNullOrEmpty(pCommandLine))
			{
				Logger.Log("(warning) invalid empty command line string passed to GetCliChunk on ConnectionHotModeBackupFunctions", true, true, false, false, false, false, false);
				return false;
			}
			if (string.IsNullOrEmpty(pChunkName))
			{
				Logger.Log("(warning) invalid empty chunk name string passed to GetCliChunk on ConnectionHotModeBackupFunctions", true, true, false, false, false, false, false);
				return false;
			}
			if (pCommandLine.Length < pChunkName.Length)
			{
				Logger.Log("(warning) invalid empty chunk name string passed to GetCliChunk on ConnectionHotModeBackupFunctions", true, true, false, false, false, false, false);
				return false;
			}

			int start;
			if (pExpectBrackets)
			{
				// For "/alias=[Sales Team]" and name "alias", start is the slash and end is the
				// "]". The value then begins at start+5+3, skipping "/", "=" and "[", which yields
				// "Sales Team".
				start = pCommandLine.IndexOf(string.Format("/{0}=[", pChunkName));
			}
			else
			{
				start = pCommandLine.IndexOf(string.Format("/{0}=", pChunkName));
			}
			if (start < 0)
			{
				return false;
			}

			int end;
			if (pExpectBrackets)
			{
				end = pCommandLine.IndexOf("]", start);
			}
			else
			{
				// Unbracketed values end at the first space after the switch, or at the end of the
				// string when no space follows. For example, "/server=cuc1 /x" gives "cuc1".
				end = pCommandLine.IndexOf(" ", start);
				if (end < 1)
				{
					end = pCommandLine.Length;
				}
			}
			// A missing closing bracket makes IndexOf return -1, which fails this check.
			if (end <= start)
			{
				return false;
			}
			if (pExpectBrackets)
			{
				pData = pCommandLine.Substring(start + pChunkName.Length + 3, end - start - pChunkName.Length - 3);
			}
			else
			{
				pData = pCommandLine.Substring(start + pChunkName.Length + 2, end - start - pChunkName.Length - 2);
			}
			return true;
		}

		internal static Calranex.UnityConnection.RestFunctions.ConnectionServerRest CurrentConnectionServerRest;
		internal static Calranex.Unity.Connection.ConnectionServer CurrentConnectionServerOdbc;
		/// <summary>
		/// Defaults to empty rather than null, and GetCliChunk returns false on an empty command
		/// line without throwing.
		/// </summary>
		internal static string CliArguments { get; set; } = "";

	}
}
