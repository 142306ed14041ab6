/*
 * Runs each of the program's jobs end to end, each against its own freshly built test server:
 * silent runs in report, add-only and full modes over ODBC or REST, export through the main form,
 * both login paths, saved settings, logging and the CSV header checks. Silent runs happen in a
 * child process, so their results are read back from the server's SQLite file with
 * TestServer.Members and Column. Form-driven tests reach private members through Private. The
 * expected memberships depend on which lists the shared CSV constants name and on the rows each
 * server starts with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Calranex.Unity.Connection;
using Calranex.UnityConnection.RestFunctions;
using Calranex.Utility;
using Xunit;

namespace Calranex.UnityConnection.DistributionListSyncCsv.Tests
{
	/// <summary>
	/// One test a job, each through the program's own classes on a stand-in server made for it.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// The quoted display name checks that a comma inside quotes stays part of the field.
		/// </summary>
		private const string ListCsv = "Alias,DisplayName,Extension\nsales,Sales Team,5100\nsupport,\"Support, Tier 1\",5300\n";
		/// <summary>
		/// Sales gets two users, supplierdesk and the support list as a sub-list; branchstaff is
		/// named too, but the add-only and full tests show its membership stays at lchen.
		/// </summary>
		private const string MemberCsv = "DLAlias,MemberAlias\nsales,jsmith\nsales,akhan\nsales,support\nsales,supplierdesk\nsupport,mjones\nbranchstaff,jsmith\n";

		/// <summary>
		/// Writes both CSV files into the server's folder and runs the program silently on them;
		/// pMemberCsv lets a test swap in its own member rows.
		/// </summary>
		private static void RunSilent(TestServer pServer, string pMode, bool pOdbc, string pMemberCsv = MemberCsv)
		{
			pServer.RunSilent(pMode, pServer.WriteFile("lists.csv", ListCsv), pServer.WriteFile("members.csv", pMemberCsv), pOdbc);
		}

		[Fact]
		public void ReportOnlyRunLogsActionsAndChangesNothing()
		{
			var server = new TestServer();
			RunSilent(server, "report", false);

			// Report mode must not create the support list the CSV asks for, nor change sales'
			// members; only the log shows what a real run would do.
			Assert.Empty(server.Column("SELECT ObjectId FROM vw_distributionlist WHERE Alias = 'support'"));
			Assert.Equal(new[] { "jsmith", "mjones", "voicemailusertemplate" }, server.Members("sales"));
			// NewestLog picks the latest file in the program's Logs folder, which is the child
			// run's log because tests run one at a time.
			var log = File.ReadAllText(TestServer.NewestLog());
			Assert.Contains("Need to Add new list=support", log);
			Assert.Contains("Users to be removed from list:", log);
		}

		[Fact]
		public void AddOnlyRunCreatesListsAndAddsEveryMemberTypeOverOdbc()
		{
			var server = new TestServer();
			RunSilent(server, "addonly", true);

			// The new list keeps the quoted display name, takes 5300 as its DTMF access id and is
			// homed on the location flagged primary.
			Assert.Equal(new[] { "Support, Tier 1|5300|1" }, server.Column(
				"SELECT l.DisplayName || '|' || l.DtmfAccessId || '|' || o.IsPrimary FROM vw_distributionlist l JOIN vw_location o ON o.ObjectId = l.LocationObjectId WHERE l.Alias = 'support'"));
			// Add-only adds akhan, supplierdesk and the new support list, and keeps mjones and
			// voicemailusertemplate even though the CSV does not name them for sales.
			Assert.Equal(new[] { "akhan", "jsmith", "mjones", "supplierdesk", "support", "voicemailusertemplate" }, server.Members("sales"));
			Assert.Equal(new[] { "mjones" }, server.Members("support"));
			// The CSV's branchstaff,jsmith row leaves branchstaff unchanged; RuleTests shows that
			// list is not homed locally.
			Assert.Equal(new[] { "lchen" }, server.Members("branchstaff"));
		}

		[Fact]
		public void FullSyncRunRemovesUsersNotInCsvOverRest()
		{
			var server = new TestServer();
			RunSilent(server, "full", false);

			// Full mode drops mjones, who is not in the CSV for sales, yet keeps
			// voicemailusertemplate.
			Assert.Equal(new[] { "akhan", "jsmith", "supplierdesk", "support", "voicemailusertemplate" }, server.Members("sales"));
			Assert.Equal(new[] { "lchen" }, server.Members("branchstaff"));
		}

		[Fact]
		public void FullSyncRunRemovesUsersSubListsAndContactsOverOdbc()
		{
			var server = new TestServer();
			// Puts a sub-list (old-list) and a contact into list 7d…01, the id RuleTests shows
			// sales resolves to, so the full run has a member of each kind to remove.
			server.Execute(
				"INSERT INTO tbl_distributionlist VALUES ('old-list', 'oldlist', 'Old List', NULL, '6f1e2a10-0000-4000-8000-000000000001');" +
				"INSERT INTO tbl_distributionlistmember VALUES ('m-sub', '7d000000-0000-4000-8000-000000000001', NULL, NULL, 'old-list');" +
				"INSERT INTO tbl_distributionlistmember VALUES ('m-contact', '7d000000-0000-4000-8000-000000000001', NULL, '7c000000-0000-4000-8000-000000000002', NULL);");
			// The member CSV names only jsmith and akhan, so everything else on sales except
			// voicemailusertemplate must go.
			RunSilent(server, "full", true, "DLAlias,MemberAlias\nsales,jsmith\nsales,akhan\n");

			Assert.Equal(new[] { "akhan", "jsmith", "voicemailusertemplate" }, server.Members("sales"));
		}

		[Theory]
		[InlineData(false, true)]
		[InlineData(true, false)]
		[InlineData(true, true)]
		public void ExportWritesBothFilesThatReadBackAsImportInput(bool pOdbc, bool pLocalOnly)
		{
			// Three cases: REST listing only local lists, ODBC listing all lists, and ODBC listing
			// only local ones.
			var server = new TestServer();
			// hr has a comma in its display name and no members, so the export must quote it and
			// still write a row for an empty list.
			server.Execute("INSERT INTO tbl_distributionlist VALUES ('hr-list', 'hr', 'Human Resources, Payroll', '5400', '6f1e2a10-0000-4000-8000-000000000001')");
			ICxnDistributionListFunctions functions;
			if (pOdbc)
			{
				var connection = new ConnectionServer();
				Assert.True(connection.LoginDatabaseBlocking(TestServer.User, TestServer.Password, server.Name));
				functions = new CxnDistributionListFunctionsOdbc(connection);
				// the current server is another one, not yet signed in
				GlobalItems.CurrentConnectionServerOdbc = new ConnectionServer();
			}
			else
			{
				// The REST export goes through the global current server, which is set here before
				// the functions object is built on it.
				GlobalItems.CurrentConnectionServerRest = new ConnectionServerRest(server.Name, TestServer.User, TestServer.Password, true);
				functions = new CxnDistributionListFunctionsRest(GlobalItems.CurrentConnectionServerRest);
			}
			var listPath = Path.Combine(server.Folder, "listexport.csv");
			var memberPath = Path.Combine(server.Folder, "memberexport.csv");
			using (var form = new FormMain())
			{
				// The form is never shown; its private functions field and local-only box are set,
				// and ExportData is called directly with both paths.
				Private.SetField(form, "_cxnDistributionListFunctions", functions);
				Private.Field<CheckBox>(form, "checkIncludeOnlyLocalLists").Checked = pLocalOnly;
				Private.Call(form, "ExportData", listPath, memberPath);
			}

			Dictionary<string, ListData> lists;
			// The export is read back with the import readers, so the test checks the round trip
			// rather than the exact file text.
			new CsvListProcessingFunctions(listPath).GetAllListDetailsFromFile(out lists);
			Assert.Equal("Human Resources, Payroll", lists["hr"].DisplayName);
			Assert.Equal("5400", lists["hr"].Extension);
			// branchstaff is not homed locally, so it appears only when the local-only box is
			// clear.
			Assert.Equal(!pLocalOnly, lists.ContainsKey("branchstaff"));
			Dictionary<string, List<string>> members;
			new CsvMemberProcessingFunctions(memberPath).GetAllListDetailsFromFile(out members);
			// An empty list is written with CsvSyncDriver.EmptyListAlias as its one member;
			// RuleTests shows a lookup of that alias returns "".
			Assert.Equal(new[] { CsvSyncDriver.EmptyListAlias }, members["hr"]);
			// Sorted because the export order is not fixed; voicemailusertemplate, which is on the
			// server, is not in the export.
			Assert.Equal(new[] { "jsmith", "mjones" }, members["sales"].OrderBy(m => m));
		}

		[Fact]
		public void RestLoginSavesTheServerForTheDropDown()
		{
			var server = new TestServer();
			using (var form = new FormLoginRest())
			{
				var combo = Private.Field<ComboBox>(form, "comboServerName");
				combo.Text = server.Name;
				form.txtUserName.Text = TestServer.User;
				form.txtPassword.Text = TestServer.Password;
				// Clicks OK as the user would; a good sign-in leaves DialogResult at OK.
				Private.Call(form, "ButtonOk_Click", form, EventArgs.Empty);
				Assert.Equal(DialogResult.OK, form.DialogResult);

				// Refilling the drop-down from settings shows that the login was saved.
				SettingsSqliteDatabaseFunctions.FillInDropDownServerList(combo, false);
				Assert.Contains(server.Name, combo.Items.Cast<string>());
			}
			Assert.Equal(server.Name, GlobalItems.CurrentConnectionServerRest.ServerName);
			string user, password;
			long port;
			// The saved login is found with the name upper-cased, so the lookup ignores case, and
			// both user and password come back.
			Assert.True(SettingsSqliteDatabaseFunctions.GetServerLoginInfo(server.Name.ToUpper(), false, out user, out port, out password));
			Assert.Equal(TestServer.User + "/" + TestServer.Password, user + "/" + password);
		}

		[Fact]
		public void OdbcBackgroundLoginReportsFailureThenConnects()
		{
			var server = new TestServer();
			var connection = new ConnectionServer();
			var statuses = new List<ConnectionStatus>();
			// The handler signals on every status except ConnectingNow; AutoResetEvent clears
			// itself after each WaitOne, so each login needs its own signal.
			var done = new AutoResetEvent(false);
			connection.ConnectionStatusChange += c =>
			{
				statuses.Add(c.DatabaseConnectionStatus);
				if (c.DatabaseConnectionStatus != ConnectionStatus.ConnectingNow)
				{
					done.Set();
				}
			};

			connection.LoginDatabaseBackground(TestServer.User, "wrong", server.Name, "", "", "");
			Assert.True(done.WaitOne(10000));
			// The message comes from the server's sign-in check refusing the wrong password.
			Assert.Contains("refused", connection.DatabaseLastError);
			connection.LoginDatabaseBackground(TestServer.User, TestServer.Password, server.Name, "", "", "");
			Assert.True(done.WaitOne(10000));

			// Each attempt reports ConnectingNow first and then one outcome, in order.
			Assert.Equal(new[] { ConnectionStatus.ConnectingNow, ConnectionStatus.FailedToAssociate, ConnectionStatus.ConnectingNow, ConnectionStatus.Connected }, statuses.ToArray());
			// The version string and primary location id are read from the server file after the
			// sign-in.
			Assert.Equal("14.0.1.10000-1", connection.UnityVersionString);
			Assert.Equal("6f1e2a10-0000-4000-8000-000000000001", connection.PrimaryLocationObjectId);
			// A name with no server file makes the blocking login return false instead of
			// throwing.
			Assert.False(new ConnectionServer().LoginDatabaseBlocking(TestServer.User, TestServer.Password, "nosuchserver"));
		}

		[Fact]
		public void SettingsBringBackTheLastFilesAndModeWhileTheFilesStillParse()
		{
			var server = new TestServer();
			var listPath = server.WriteFile("lists.csv", ListCsv);
			var memberPath = server.WriteFile("members.csv", MemberCsv);
			using (var form = new FormMain())
			{
				Private.Field<TextBox>(form, "textListDetailsCsvPath").Text = listPath;
				Private.Field<TextBox>(form, "textCsvPath").Text = memberPath;
				Private.Field<RadioButton>(form, "radioAddOnly").Checked = true;
				// SaveSettings writes both paths and the mode; each new FormMain reads them back
				// with LoadSettings.
				Private.Call(form, "SaveSettings");
			}
			using (var form = new FormMain())
			{
				Private.Call(form, "LoadSettings");
				Assert.Equal(listPath, Private.Field<TextBox>(form, "textListDetailsCsvPath").Text);
				Assert.Equal(memberPath, Private.Field<TextBox>(form, "textCsvPath").Text);
				Assert.True(Private.Field<RadioButton>(form, "radioAddOnly").Checked);
			}
			// Once the member file is gone, LoadSettings leaves its box empty.
			File.Delete(memberPath);
			using (var form = new FormMain())
			{
				Private.Call(form, "LoadSettings");
				Assert.Equal("", Private.Field<TextBox>(form, "textCsvPath").Text);
			}
		}

		[Fact]
		public void DebugModeAloneWritesMethodEntriesAndCountsSkipTheSearchHint()
		{
			Logger.StartLogging("test", "logger test");
			// Method entries are written only while DebugMode is on, and the entry names both the
			// method and the caller.
			Logger.DebugMode = false;
			Logger.LogMethodEntry("HiddenMethod", this);
			Logger.DebugMode = true;
			Logger.LogMethodEntry("ShownMethod", "Caller");
			Logger.DebugMode = false;
			// This hint names both markers but is not counted: the totals below are one error and
			// one warning.
			Logger.Log("Search for '(error)' or '(warning)' to look for problems");
			Logger.Log("(error) one");
			Logger.Log("(warning) one");
			Logger.StopLogging();
			// A line logged after StopLogging still lands in the same file, and a second
			// StopLogging is allowed.
			Logger.Log("after stop");
			Logger.StopLogging();

			var log = File.ReadAllText(Logger.MostRecentLogFileName);
			Assert.DoesNotContain("HiddenMethod", log);
			Assert.Contains("[debug] Entering ShownMethod on Caller", log);
			Assert.Contains("after stop", log);
			Assert.Equal(1, Logger.ErrorCount);
			Assert.Equal(1, Logger.WarningCount);
		}

		[Fact]
		public void CsvFileMissingARequiredHeaderIsRefused()
		{
			var server = new TestServer();
			// Each reader's constructor checks the headers: Name instead of DisplayName, or Member
			// instead of MemberAlias, throws ArgumentException, as does a file that does not
			// exist.
			Assert.Throws<ArgumentException>(() => new CsvListProcessingFunctions(server.WriteFile("l.csv", "Alias,Name,Extension\na,b,c\n")));
			Assert.Throws<ArgumentException>(() => new CsvMemberProcessingFunctions(server.WriteFile("m.csv", "DLAlias,Member\na,b\n")));
			Assert.Throws<ArgumentException>(() => new CsvMemberProcessingFunctions(Path.Combine(server.Folder, "missing.csv")));
		}
	}
}
