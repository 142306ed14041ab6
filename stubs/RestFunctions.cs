// Stand-in for Calranex.UnityConnection.RestFunctions, the maker's REST SDK, which is not served
// here. Only the members the program calls, each doing its work on the stand-in Connection server
// (StandInServer.cs) with the sign-in given to ConnectionServerRest: paging by page number and rows
// per page (an empty page past the end) and "query=(field is value)" clauses matched
// case-insensitively.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using StandIns;

namespace Calranex.UnityConnection.RestFunctions
{
	public class ConnectionServerRest
	{
		private static readonly Regex QueryClause = new Regex(@"^query=\((\w+) is (.*)\)$", RegexOptions.IgnoreCase);
		private readonly string _loginName;
		private readonly string _loginPassword;

		/// <summary>
		/// Throws when the server cannot be reached or the sign-in is refused.
		/// </summary>
		public ConnectionServerRest(string pServerName, string pLoginName, string pLoginPassword, bool pAllowSelfSignedCertificates = true)
		{
			using (var connection = StandInServer.SignIn(pServerName, pLoginName, pLoginPassword))
			{
				Version = Convert.ToString(StandInServer.Scalar(connection, "SELECT Version FROM vw_version"));
				PrimaryLocationObjectId = StandInServer.PrimaryLocationObjectId(connection);
			}
			ServerName = pServerName;
			_loginName = pLoginName;
			_loginPassword = pLoginPassword;
		}

		public string ServerName { get; }
		public string Version { get; }
		public string PrimaryLocationObjectId { get; }

		internal WebCallResult Call(string pOperation, Func<SqliteConnection, string> pWork)
		{
			try
			{
				using (var connection = StandInServer.SignIn(ServerName, _loginName, _loginPassword))
				{
					return new WebCallResult { Success = true, ReturnedObjectId = pWork(connection) ?? "" };
				}
			}
			catch (Exception ex)
			{
				return new WebCallResult { ErrorText = pOperation + " failed: " + ex.Message };
			}
		}

		/// <summary>
		/// One page of rows from a view, ordered by alias, filtered by the fixed condition and clauses.
		/// </summary>
		internal WebCallResult Fetch<T>(string pOperation, string pView, string pCondition, object pConditionValue, string[] pClauses,
			int pPageNumber, int pRowsPerPage, Func<DataRow, T> pMake, out List<T> pItems)
		{
			var items = new List<T>();
			pItems = items;
			var conditions = new List<string>();
			var values = new List<object>();
			if (pCondition != null)
			{
				conditions.Add(pCondition);
				values.Add(pConditionValue);
			}
			foreach (var clause in pClauses ?? new string[0])
			{
				var match = QueryClause.Match(clause ?? "");
				if (!match.Success)
				{
					return new WebCallResult { ErrorText = pOperation + " failed: unsupported clause " + clause };
				}
				conditions.Add("lower(" + match.Groups[1].Value + ") = lower(?)");
				values.Add(match.Groups[2].Value);
			}
			values.Add(pRowsPerPage);
			values.Add((Math.Max(pPageNumber, 1) - 1) * pRowsPerPage);
			var sql = "SELECT * FROM " + pView + (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "") +
				" ORDER BY Alias, ObjectId LIMIT ? OFFSET ?";
			return Call(pOperation, connection =>
			{
				items.AddRange(StandInServer.Table(connection, sql, values.ToArray()).Rows.Cast<DataRow>().Select(pMake));
				return null;
			});
		}

		/// <summary>
		/// A single object by ObjectId, or by alias when no ObjectId is given; none found is a failure.
		/// </summary>
		internal WebCallResult FetchOne<T>(string pOperation, string pView, string pObjectId, string pAlias, Func<DataRow, T> pMake, out T pItem) where T : class
		{
			List<T> items;
			var clause = string.IsNullOrEmpty(pObjectId) ? "query=(Alias is " + pAlias + ")" : "query=(ObjectId is " + pObjectId + ")";
			var result = Fetch(pOperation, pView, null, null, new[] { clause }, 1, 2, pMake, out items);
			pItem = items.FirstOrDefault();
			if (result.Success && pItem == null)
			{
				return new WebCallResult { ErrorText = pOperation + " failed: not found, ObjectId=" + pObjectId + ", alias=" + pAlias };
			}
			return result;
		}
	}

	public class WebCallResult
	{
		public bool Success { get; set; }
		public string ReturnedObjectId { get; set; } = "";
		public string ErrorText { get; set; } = "";

		public override string ToString()
		{
			return Success ? "Success, ReturnedObjectId=" + ReturnedObjectId : "Failed: " + ErrorText;
		}
	}

	public class DistributionList
	{
		public string ObjectId { get; set; }
		public string Alias { get; set; }
		public string DisplayName { get; set; }
		public string DtmfAccessId { get; set; }
		public string LocationObjectId { get; set; }

		private static DistributionList FromRow(DataRow pRow)
		{
			return new DistributionList
			{
				ObjectId = StandInServer.Text(pRow, "ObjectId"),
				Alias = StandInServer.Text(pRow, "Alias"),
				DisplayName = StandInServer.Text(pRow, "DisplayName"),
				DtmfAccessId = StandInServer.Text(pRow, "DtmfAccessId"),
				LocationObjectId = StandInServer.Text(pRow, "LocationObjectId")
			};
		}

		public static WebCallResult GetDistributionLists(ConnectionServerRest pServer, out List<DistributionList> pLists, int pPageNumber = 1,
			int pRowsPerPage = 20, params string[] pClauses)
		{
			return pServer.Fetch("GetDistributionLists", "vw_distributionlist", null, null, pClauses, pPageNumber, pRowsPerPage, FromRow, out pLists);
		}

		public static WebCallResult GetDistributionList(out DistributionList pList, ConnectionServerRest pServer, string pObjectId, string pAlias = "")
		{
			return pServer.FetchOne("GetDistributionList", "vw_distributionlist", pObjectId, pAlias, FromRow, out pList);
		}

		/// <summary>
		/// Creates a list homed on the server's primary location; ReturnedObjectId is its ObjectId.
		/// Extra properties are not kept by this stand-in.
		/// </summary>
		public static WebCallResult AddDistributionList(ConnectionServerRest pServer, string pDisplayName, string pAlias, string pDtmfAccessId,
			IDictionary<string, string> pExtraProperties)
		{
			return pServer.Call("AddDistributionList", connection => StandInServer.CreateList(connection, pAlias, pDisplayName, pDtmfAccessId));
		}

		public static WebCallResult AddMemberUser(ConnectionServerRest pServer, string pListObjectId, string pUserObjectId)
		{
			return pServer.Call("AddMemberUser", connection => StandInServer.AddMember(connection, pListObjectId, pUserObjectId, null, null));
		}

		public static WebCallResult AddMemberContact(ConnectionServerRest pServer, string pListObjectId, string pContactObjectId)
		{
			return pServer.Call("AddMemberContact", connection => StandInServer.AddMember(connection, pListObjectId, null, pContactObjectId, null));
		}

		public static WebCallResult AddMemberList(ConnectionServerRest pServer, string pListObjectId, string pSubListObjectId)
		{
			return pServer.Call("AddMemberList", connection => StandInServer.AddMember(connection, pListObjectId, null, null, pSubListObjectId));
		}

		/// <summary>
		/// Removes a member by its membership ObjectId.
		/// </summary>
		public static WebCallResult RemoveMember(ConnectionServerRest pServer, string pListObjectId, string pMemberObjectId)
		{
			return pServer.Call("RemoveMember", connection =>
			{
				StandInServer.DeleteMember(connection, pMemberObjectId, pListObjectId);
				return null;
			});
		}
	}

	public class DistributionListMember
	{
		public string ObjectId { get; set; }
		public string Alias { get; set; }
		public string MemberGlobalUserObjectId { get; set; }
		public bool IsUserTemplate { get; set; }

		public static WebCallResult GetDistributionListMembers(ConnectionServerRest pServer, string pListObjectId, out List<DistributionListMember> pMembers,
			int pPageNumber = 1, int pRowsPerPage = 20, params string[] pClauses)
		{
			return pServer.Fetch("GetDistributionListMembers", "vw_distributionlistmember", "DistributionListObjectId = ?", pListObjectId, pClauses,
				pPageNumber, pRowsPerPage, row => new DistributionListMember
				{
					ObjectId = StandInServer.Text(row, "ObjectId"),
					Alias = StandInServer.Text(row, "Alias"),
					MemberGlobalUserObjectId = StandInServer.Text(row, "MemberGlobalUserObjectId"),
					IsUserTemplate = Convert.ToInt32(row["IsUserTemplate"]) != 0
				}, out pMembers);
		}
	}

	public class GlobalUser
	{
		public string ObjectId { get; set; }

		public static WebCallResult GetUser(out GlobalUser pUser, ConnectionServerRest pServer, string pObjectId, string pAlias = "")
		{
			return pServer.FetchOne("GetUser", "vw_globaluser", pObjectId, pAlias, row => new GlobalUser { ObjectId = StandInServer.Text(row, "ObjectId") }, out pUser);
		}
	}

	public class Contact
	{
		public string ObjectId { get; set; }

		public static WebCallResult GetContact(out Contact pContact, ConnectionServerRest pServer, string pObjectId, string pAlias = "")
		{
			return pServer.FetchOne("GetContact", "vw_contact", pObjectId, pAlias, row => new Contact { ObjectId = StandInServer.Text(row, "ObjectId") }, out pContact);
		}
	}
}
