/*
 * Helpers the tests share. TestServer builds one SQLite server file per test and runs the program
 * silently against it, and User answers modal windows on a timer. FailingDirectory makes list
 * lookup fail, and Private reaches non-public form members by reflection. TestServer's constructor
 * points CXN_STANDIN_SERVERS at its own folder for the whole process, so the program finds the
 * most recently created server.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

// Tests share settings.sqlite, the log and the stand-in folder setting, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calranex.UnityConnection.DistributionListSyncCsv.Tests
{
	/// <summary>
	/// A fresh stand-in Connection server built from stubs/ConnectionServer.sql in its own folder.
	/// </summary>
	internal sealed class TestServer
	{
		internal const string User = "admin";
		internal const string Password = "Passw0rd!";

		/// <summary>
		/// Each server gets a new temp folder, so files from one test do not meet another's.
		/// </summary>
		internal readonly string Folder = Path.Combine(Path.GetTempPath(), "dls" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Lower-case hex only, as the Guid "N" format gives, so the name matches the lower-cased
		/// file name the program opens.
		/// </summary>
		internal readonly string Name = "cuc" + Guid.NewGuid().ToString("N").Substring(0, 8);

		internal TestServer()
		{
			Directory.CreateDirectory(Folder);
			Environment.SetEnvironmentVariable("CXN_STANDIN_SERVERS", Folder);
			// Opening the file creates it, and the schema script from the build output fills it.
			Execute(File.ReadAllText(Path.Combine(Bin, "ConnectionServer.sql")));
		}

		internal static string Bin => AppDomain.CurrentDomain.BaseDirectory;

		private SqliteConnection Open()
		{
			// Unlike the program's own open, this does not turn foreign keys on, so rows written
			// here are not checked against them.
			var connection = new SqliteConnection("Data Source=" + Path.Combine(Folder, Name + ".sqlite"));
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Runs a whole script, as the schema and the multi-row inserts need.
		/// </summary>
		internal void Execute(string pSql)
		{
			using (var connection = Open())
			using (var command = new SqliteCommand(pSql, connection))
			{
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Member aliases of a list, sorted.
		/// </summary>
		internal List<string> Members(string pListAlias)
		{
			return Column("SELECT m.Alias FROM vw_distributionlistmember m JOIN vw_distributionlist l ON l.ObjectId = m.DistributionListObjectId " +
				"WHERE l.Alias = ? ORDER BY m.Alias", pListAlias);
		}

		/// <summary>
		/// Returns the first column of every row as text, with parameters bound to the ? marks in
		/// order; a NULL comes back as "".
		/// </summary>
		internal List<string> Column(string pSql, params object[] pValues)
		{
			var values = new List<string>();
			using (var connection = Open())
			using (var command = new SqliteCommand(pSql, connection))
			{
				foreach (var value in pValues)
				{
					command.Parameters.Add(new SqliteParameter { Value = value });
				}
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						values.Add(Convert.ToString(reader[0]));
					}
				}
			}
			return values;
		}

		internal string WriteFile(string pName, string pText)
		{
			var path = Path.Combine(Folder, pName);
			File.WriteAllText(path, pText);
			return path;
		}

		/// <summary>
		/// Saves the login as an interactive login would, then starts the program's silent run on
		/// this server and waits for it to exit.
		/// </summary>
		internal void RunSilent(string pMode, string pListCsv, string pMemberCsv, bool pOdbc)
		{
			// Saves the login that the child process will look up by server name.
			SettingsSqliteDatabaseFunctions.AddServerLoginInfo(Name, User, pOdbc ? 20532 : 0, Password, false, "", "", false);
			// Closed so that the child process opens the settings file on its own.
			SettingsSqliteDatabaseFunctions.CloseDatabase();
			var start = new ProcessStartInfo("mono")
			{
				Arguments = string.Format("\"{0}\" /silent=[{1}] /mode=[{2}] /listdetailscsvfile=[{3}] /memberdetailscsvfile=[{4}]{5}",
					Path.Combine(Bin, "DistributionListSyncher.exe"), Name, pMode, pListCsv, pMemberCsv, pOdbc ? " /odbc" : ""),
				UseShellExecute = false
			};
			// Points the child at this server's folder.
			start.EnvironmentVariables["CXN_STANDIN_SERVERS"] = Folder;
			using (var process = Process.Start(start))
			{
				// The exit code is not checked; the tests judge the run by what it left on the
				// server and in the log.
				Assert.True(process.WaitForExit(60000), "silent run did not exit");
			}
		}

		internal static string NewestLog()
		{
			// Takes the latest-written file in the Logs folder; Last throws if the folder holds
			// none.
			return new DirectoryInfo(Path.Combine(Bin, "Logs")).GetFiles().OrderBy(f => f.LastWriteTimeUtc).Last().FullName;
		}
	}

	/// <summary>
	/// Stands for the user at the program's modal windows: every 100 ms each open modal window is
	/// closed with the result that pAnswer gives for it, or left open when that is null.
	/// </summary>
	internal sealed class User : IDisposable
	{
		/// <summary>
		/// A Windows Forms timer ticks on the thread that pumps messages, so answers happen only
		/// while a form's message loop runs, for example inside ShowDialog.
		/// </summary>
		private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };

		internal User(Func<Form, DialogResult?> pAnswer)
		{
			_timer.Tick += (s, e) =>
			{
				// Copied to an array first, because setting DialogResult closes a modal form and
				// changes OpenForms.
				foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					var answer = pAnswer(form);
					if (answer.HasValue)
					{
						form.DialogResult = answer.Value;
					}
				}
			};
			_timer.Start();
		}

		public void Dispose()
		{
			// Disposing stops the timer, so no answers are given after the using block.
			_timer.Dispose();
		}
	}

	/// <summary>
	/// A directory whose list lookup fails after a second.
	/// </summary>
	internal sealed class FailingDirectory : ICxnDistributionListFunctions
	{
		public string FindDistributionListByAlias(string pAlias, out bool pIsLocal)
		{
			// The delay keeps the import running long enough for its splash to be shown before the
			// failure.
			Thread.Sleep(1000);
			throw new InvalidOperationException("directory unreachable");
		}

		/// <summary>
		/// Every other member throws, so any call the import should not make shows up as a failure.
		/// </summary>
		public bool IsListHomedLocally(string pId) { throw new NotSupportedException(); }
		public bool AddNewDistributionList(string pDisplayName, string pAlias, string pExtension, out string pId) { throw new NotSupportedException(); }
		public bool GetAllListDetails(out List<ListData> pListDetails, bool pLocalOnly) { throw new NotSupportedException(); }
		public string FindUserByAlias(string pAlias) { throw new NotSupportedException(); }
		public string FindContactByAlias(string pAlias) { throw new NotSupportedException(); }
		public bool GetListOfMembersInDistributionList(string pId, out List<ListMemberDetails> pMembers) { throw new NotSupportedException(); }
		public bool AddUserToDistributionList(string pId, string pListId) { throw new NotSupportedException(); }
		public bool AddContactToDistributionList(string pId, string pListId) { throw new NotSupportedException(); }
		public bool AddListToDistributionList(string pId, string pListId) { throw new NotSupportedException(); }
		public bool RemoveUserFromDistributionList(string pId, string pListId) { throw new NotSupportedException(); }
		public bool RemoveContactFromDistributionList(string pId, string pListId) { throw new NotSupportedException(); }
		public bool RemoveSubListFromDistributionList(string pId, string pListId) { throw new NotSupportedException(); }
	}

	internal static class Private
	{
		/// <summary>
		/// Non-public instance members only; a wrong name gives a null lookup and a
		/// NullReferenceException, and exceptions from the method come wrapped in
		/// TargetInvocationException.
		/// </summary>
		internal static object Call(object pTarget, string pMethod, params object[] pArgs)
		{
			return pTarget.GetType().GetMethod(pMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pTarget, pArgs);
		}

		internal static T Field<T>(object pTarget, string pField)
		{
			return (T)pTarget.GetType().GetField(pField, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pTarget);
		}

		internal static void SetField(object pTarget, string pField, object pValue)
		{
			pTarget.GetType().GetField(pField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pTarget, pValue);
		}
	}
}
