// Stand-in for the Connection server itself (a host program that is not rebuilt here): each server
// is one SQLite file, <server name>.sqlite, built from ConnectionServer.sql in the folder that the
// environment variable CXN_STANDIN_SERVERS names. The Informix provider and REST SDK stand-ins both
// read and write it through this class.
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace StandIns
{
	internal static class StandInServer
	{
		internal const string FolderVariable = "CXN_STANDIN_SERVERS";

		static StandInServer()
		{
			SqliteFunction.RegisterFunction(typeof(FnToLower));
		}

		/// <summary>
		/// Opens the server's file; a name with no file there fails as an unreachable host does.
		/// </summary>
		internal static SqliteConnection Open(string pServerName)
		{
			var folder = Environment.GetEnvironmentVariable(FolderVariable);
			if (string.IsNullOrEmpty(folder) || string.IsNullOrEmpty(pServerName))
			{
				throw new IOException("Could not connect to host '" + pServerName + "': " + FolderVariable + " is not set or no host given");
			}
			var path = Path.Combine(folder, pServerName.Trim().ToLowerInvariant() + ".sqlite");
			if (!File.Exists(path))
			{
				throw new IOException("Could not connect to host '" + pServerName + "': no such server");
			}
			var connection = new SqliteConnection("Data Source=" + path);
			connection.Open();
			Execute(connection, "PRAGMA foreign_keys = ON");
			return connection;
		}

		/// <summary>
		/// Opens the server and checks the sign-in; a wrong user or password is refused.
		/// </summary>
		internal static SqliteConnection SignIn(string pServerName, string pUserName, string pPassword)
		{
			var connection = Open(pServerName);
			if (Convert.ToInt32(Scalar(connection, "SELECT COUNT(*) FROM tbl_signin WHERE UserName = ? AND Password = ?", pUserName, pPassword)) == 0)
			{
				connection.Dispose();
				throw new UnauthorizedAccessException("Sign-in refused for user '" + pUserName + "' on " + pServerName);
			}
			return connection;
		}

		internal static SqliteCommand Command(SqliteConnection pConnection, string pSql, params object[] pValues)
		{
			var command = new SqliteCommand(pSql, pConnection);
			foreach (var value in pValues)
			{
				command.Parameters.Add(new SqliteParameter { Value = value ?? DBNull.Value });
			}
			return command;
		}

		internal static object Scalar(SqliteConnection pConnection, string pSql, params object[] pValues)
		{
			using (var command = Command(pConnection, pSql, pValues))
			{
				return command.ExecuteScalar();
			}
		}

		internal static int Execute(SqliteConnection pConnection, string pSql, params object[] pValues)
		{
			using (var command = Command(pConnection, pSql, pValues))
			{
				return command.ExecuteNonQuery();
			}
		}

		internal static DataTable Table(SqliteConnection pConnection, string pSql, params object[] pValues)
		{
			var table = new DataTable();
			using (var command = Command(pConnection, pSql, pValues))
			using (var adapter = new SqliteDataAdapter(command))
			{
				adapter.Fill(table);
			}
			return table;
		}

		internal static string PrimaryLocationObjectId(SqliteConnection pConnection)
		{
			return Convert.ToString(Scalar(pConnection, "SELECT ObjectId FROM tbl_location WHERE IsPrimary = 1"));
		}

		/// <summary>
		/// Creates a list homed on the primary location and returns its new ObjectId.
		/// </summary>
		internal static string CreateList(SqliteConnection pConnection, string pAlias, string pDisplayName, string pDtmfAccessId)
		{
			var objectId = Guid.NewGuid().ToString();
			Execute(pConnection,
				"INSERT INTO tbl_distributionlist (ObjectId, Alias, DisplayName, DtmfAccessId, LocationObjectId) VALUES (?, ?, ?, NULLIF(?, ''), ?)",
				objectId, pAlias, pDisplayName, pDtmfAccessId, PrimaryLocationObjectId(pConnection));
			return objectId;
		}

		/// <summary>
		/// Adds a user, contact or sub-list, whichever id is given, and returns the membership ObjectId.
		/// </summary>
		internal static string AddMember(SqliteConnection pConnection, string pListObjectId, string pUserObjectId, string pContactObjectId, string pSubListObjectId)
		{
			if (Convert.ToInt32(Scalar(pConnection, "SELECT COUNT(*) FROM tbl_distributionlist WHERE ObjectId = ?", pListObjectId)) == 0)
			{
				throw new ArgumentException("No distribution list with ObjectId " + pListObjectId);
			}
			var objectId = Guid.NewGuid().ToString();
			Execute(pConnection,
				"INSERT INTO tbl_distributionlistmember (ObjectId, DistributionListObjectId, MemberGlobalUserObjectId, MemberContactObjectId, MemberDistributionListObjectId) " +
				"VALUES (?, ?, NULLIF(?, ''), NULLIF(?, ''), NULLIF(?, ''))",
				objectId, pListObjectId, pUserObjectId, pContactObjectId, pSubListObjectId);
			return objectId;
		}

		/// <summary>
		/// Removes a membership by its ObjectId; a list id, when given, must be the list it is in.
		/// </summary>
		internal static void DeleteMember(SqliteConnection pConnection, string pMemberObjectId, string pListObjectId = null)
		{
			if (Execute(pConnection, "DELETE FROM tbl_distributionlistmember WHERE ObjectId = ? AND DistributionListObjectId = IFNULL(?, DistributionListObjectId)",
				pMemberObjectId, pListObjectId) == 0)
			{
				throw new ArgumentException("No list membership with ObjectId " + pMemberObjectId);
			}
		}

		internal static string Text(DataRow pRow, string pColumn)
		{
			return pRow[pColumn] == DBNull.Value ? "" : Convert.ToString(pRow[pColumn]);
		}

		[SqliteFunction(Name = "fn_tolower", Arguments = 1, FuncType = FunctionType.Scalar)]
		private class FnToLower : SqliteFunction
		{
			public override object Invoke(object[] args)
			{
				return args[0] == null || args[0] == DBNull.Value ? (object)DBNull.Value : Convert.ToString(args[0]).ToLowerInvariant();
			}
		}
	}
}
