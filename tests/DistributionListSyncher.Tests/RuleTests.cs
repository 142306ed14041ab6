/*
 * Checks the rules the jobs depend on, each against its own test server or CSV file. It covers how
 * both CSV readers map headers and skip or merge rows, how GetCliChunk finds a switch's value, and
 * how list lookup chooses between lists that share an alias. It also covers how the main and login
 * forms behave when the import worker fails or the user cancels. Dialogs are answered by a User
 * object, which acts only while a modal window's message loop runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Calranex.Unity.Connection;
using Calranex.UnityConnection.RestFunctions;
using Calranex.Utility;
using Xunit;

namespace Calranex.UnityConnection.DistributionListSyncCsv.Tests
{
	/// <summary>
	/// The rules the jobs rest on: both CSV readers, the command-line parser and the list lookup.
	/// </summary>
	public class RuleTests
	{
		[Fact]
		public void ListCsvIsReadByHeaderNameAndSkipsIncompleteRows()
		{
			var server = new TestServer();
			// Headers come in any case and order; the rows hold a quoted comma, no display name,
			// no alias, a repeat of sales, a blank line, no extension, and too few fields.
			var path = server.WriteFile("lists.csv",
				"extension,ALIAS,displayname\n" +
				"5100, Sales ,\"Sales, Team\"\n" +
				",blank,\n" +
				"5200,,No Alias\n" +
				"5300,sales,Second Sales\n" +
				"\n" +
				",support,Support\n" +
				"5400,short\n");

			Dictionary<string, ListData> lists;
			Assert.True(new CsvListProcessingFunctions(path).GetAllListDetailsFromFile(out lists));

			// Only the first sales row and support survive, in file order; the alias is trimmed
			// and lower-cased, and the later sales row does not replace the first.
			Assert.Equal(new[] { "sales", "support" }, lists.Keys);
			Assert.Equal("Sales, Team", lists["sales"].DisplayName);
			Assert.Equal("5100", lists["sales"].Extension);
			// A missing extension is kept as "", so only the alias and display name are required.
			Assert.Equal("", lists["support"].Extension);
		}

		[Fact]
		public void MemberCsvGroupsMembersByListWithoutRepeats()
		{
			var server = new TestServer();
			// The header order is reversed; JSmith,Sales and jsmith,sales count as one member, and
			// the blank line, the empty member and the quotes are dropped.
			var path = server.WriteFile("members.csv",
				"MemberAlias,DLAlias\n" +
				"JSmith,Sales\n" +
				"jsmith,sales\n" +
				"\n" +
				",sales\n" +
				"mjones,support\n" +
				"\"akhan\",sales\n");
			var csv = new CsvMemberProcessingFunctions(path);

			Dictionary<string, List<string>> byList;
			Assert.True(csv.GetAllListDetailsFromFile(out byList));
			// Members keep the order in which they were first seen: jsmith, then akhan.
			Assert.Equal(new[] { "jsmith", "akhan" }, byList["sales"]);
			Assert.Equal(new[] { "mjones" }, byList["support"]);

			List<string> aliases;
			Assert.True(csv.GetAllListAliasesInFile(out aliases));
			Assert.Equal(new[] { "sales", "support" }, aliases);

			List<string> members;
			// The list alias is trimmed and matched without regard to case; a blank alias returns
			// false.
			Assert.True(csv.GetAllMembersOfListInFile(" SALES ", out members));
			Assert.Equal(new[] { "jsmith", "akhan" }, members);
			Assert.False(csv.GetAllMembersOfListInFile(" ", out members));
		}

		[Fact]
		public void CliChunkIsFoundWithAndWithoutBrackets()
		{
			// Bracketed values may hold spaces and slashes, and the switch name is matched without
			// regard to case.
			const string cli = "/silent=[cuc1] /mode=[full] /listdetailscsvfile=[/tmp/a b.csv] /odbc ";
			string value;

			Assert.True(GlobalItems.GetCliChunk(cli, "ListDetailsCsvFile", out value));
			Assert.Equal("/tmp/a b.csv", value);
			// With false, the value is read without brackets and ends at the next space or at the
			// end of the text.
			Assert.True(GlobalItems.GetCliChunk("/mode=full /odbc", "mode", out value, false));
			Assert.Equal("full", value);
			Assert.True(GlobalItems.GetCliChunk("/odbc /mode=report", "mode", out value, false));
			Assert.Equal("report", value);
			// An absent switch, or an empty command line, returns false.
			Assert.False(GlobalItems.GetCliChunk(cli, "MemberDetailsCsvFile", out value));
			Assert.False(GlobalItems.GetCliChunk("", "mode", out value));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ListLookupPrefersTheLocalListAndReportsRemoteOnes(bool pOdbc)
		{
			var server = new TestServer();
			// A second list aliased sales, so the lookup has two candidates to choose from.
			server.Execute("INSERT INTO tbl_distributionlist VALUES ('remote-sales', 'sales', 'Remote Sales', NULL, '6f1e2a10-0000-4000-8000-000000000002')");
			ICxnDistributionListFunctions functions;
			if (pOdbc)
			{
				GlobalItems.CurrentConnectionServerOdbc = new ConnectionServer();
				GlobalItems.CurrentConnectionServerOdbc.LoginDatabaseBlocking(TestServer.User, TestServer.Password, server.Name);
				functions = new CxnDistributionListFunctionsOdbc(GlobalItems.CurrentConnectionServerOdbc);
			}
			else
			{
				functions = new CxnDistributionListFunctionsRest(new ConnectionServerRest(server.Name, TestServer.User, TestServer.Password, true));
			}
			bool isLocal;

			// Upper-case SALES still finds the seeded local list, 7d…01, rather than remote-sales.
			Assert.Equal("7d000000-0000-4000-8000-000000000001", functions.FindDistributionListByAlias("SALES", out isLocal));
			Assert.True(isLocal);
			// branchstaff is found but flagged as not local, and IsListHomedLocally agrees.
			Assert.Equal("7d000000-0000-4000-8000-000000000002", functions.FindDistributionListByAlias("branchstaff", out isLocal));
			Assert.False(isLocal);
			Assert.False(functions.IsListHomedLocally("7d000000-0000-4000-8000-000000000002"));
			// The empty-list alias and an unknown alias both return "".
			Assert.Equal("", functions.FindDistributionListByAlias(CsvSyncDriver.EmptyListAlias, out isLocal));
			Assert.Equal("", functions.FindDistributionListByAlias("nosuchlist", out isLocal));
		}

		[Fact]
		public void ImportWorkerFailureIsLoggedAndClosesTheSplash()
		{
			var server = new TestServer();
			// The clock serves both the automaton's five-second cancel and the final check.
			var clock = Stopwatch.StartNew();
			Logger.StartLogging("test", "import worker test");
			using (var form = new FormMain())
			// The user cancels the splash only if it is still up after 5 s, and answers No to the rest.
			using (new User(f => !(f is FrmSplashScreen) ? DialogResult.No : clock.ElapsedMilliseconds > 5000 ? DialogResult.Cancel : (DialogResult?)null))
			{
				var listPath = server.WriteFile("lists.csv", "Alias,DisplayName,Extension\nsales,Sales Team,5100\n");
				var memberPath = server.WriteFile("members.csv", "DLAlias,MemberAlias\nsales,jsmith\n");
				Private.Field<TextBox>(form, "textListDetailsCsvPath").Text = listPath;
				Private.Field<TextBox>(form, "textCsvPath").Text = memberPath;
				Private.SetField(form, "_csvListFunctions", new CsvListProcessingFunctions(listPath));
				Private.SetField(form, "_csvMemberFunctions", new CsvMemberProcessingFunctions(memberPath));
				// FailingDirectory throws on the first list lookup after one second, while the
				// splash is up.
				Private.SetField(form, "_cxnDistributionListFunctions", new FailingDirectory());
				// The click starts the import worker and shows the splash modally until the worker
				// ends.
				Private.Call(form, "ButtonImport_Click", form, EventArgs.Empty);
			}

			// Under five seconds means the splash closed because the worker failed, not because
			// the User cancelled it.
			Assert.True(clock.ElapsedMilliseconds < 5000, "the splash stayed up after the worker failed");
			// The failure is logged once as an error, together with the exception's message.
			Assert.Equal(1, Logger.ErrorCount);
			Assert.Contains("directory unreachable", File.ReadAllText(Logger.MostRecentLogFileName));
		}

		[Fact]
		public void OdbcLoginStaysOpenWhenTheUserDoesNotConfirmCancel()
		{
			// 0: the login form is up; 1: Cancel has been clicked; 2: the confirmation was
			// answered No.
			var step = 0;
			DialogResult result;
			using (var form = new FormLoginOdbc())
			using (new User(f =>
			{
				// Any other modal form is the cancel confirmation.
				if (f != form)
				{
					step = 2;
					return DialogResult.No;
				}
				if (step == 0)
				{
					step = 1;
					// Posted, so the click runs from the dialog's message loop after this tick
					// returns; the confirmation it opens is modal too, so the ticks go on.
					form.BeginInvoke(new MethodInvoker(form.buttonCancel.PerformClick));
				}
				// still open after the No: the user goes on and the test closes it
				return step == 2 ? DialogResult.OK : (DialogResult?)null;
			}))
			{
				result = form.ShowDialog();
			}
			// Step 2 shows the confirmation appeared, and OK shows the login form stayed open
			// after the No.
			Assert.Equal(2, step);
			Assert.Equal(DialogResult.OK, result);
		}

		[Fact]
		public void CancelledLoginStopsTheMainWindowLoadingWhenExitIsDeclined()
		{
			Exception failure = null;
			// Exceptions on the UI thread go to Application.ThreadException instead of ending the
			// test, so they are caught here.
			ThreadExceptionEventHandler onFailure = (s, e) => failure = e.Exception;
			GlobalItems.CurrentConnectionServerOdbc = null;
			// With no current ODBC server and /odbc on the command line, showing the main form
			// asks for an ODBC login.
			GlobalItems.CliArguments = "/odbc ";
			Application.ThreadException += onFailure;
			try
			{
				using (new User(f => f is FormLoginOdbc ? DialogResult.Cancel : DialogResult.No))
				using (var form = new FormMain())
				{
					// the login is cancelled and the exit declined: loading stops there
					form.Show();
				}
			}
			finally
			{
				// Both globals are shared by all tests and are restored whatever happens.
				Application.ThreadException -= onFailure;
				GlobalItems.CliArguments = "";
			}
			// Loading stopped without any exception.
			Assert.Null(failure);
		}
	}
}
