/*
 * Reads and changes Unity Connection distribution lists through the server's database. Reads are
 * SQL queries on views and changes go through stored procedures called over the Informix data
 * provider. Every method works through the ConnectionServer given to the constructor and its
 * DatabaseFunctions helper. Lookups turn aliases into object ids, case-insensitively. The
 * membership methods then take those ids to add or remove users, contacts and nested lists.
 * FindDistributionListByAlias keeps a per-instance cache of alias lookups, so repeated lookups of
 * the same alias during a run query the database once. The stored procedure calls each follow the
 * same sequence: start a command, add its parameters, then execute it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Calranex.Unity.Connection;
using IBM.Data.Informix;
using Calranex.Utility;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	internal class CxnDistributionListFunctionsOdbc : ICxnDistributionListFunctions
	{
		#region Variables

		/// <summary>
		/// Shared by every method; all queries and procedure calls run through its
		/// DatabaseFunctions.
		/// </summary>
		private readonly ConnectionServer _server;

		// Key on Alias, holds the object id and whethe the list is local to the connection server.
		private Dictionary<string, ListInfo> _publicListAliasToObjectIdMap = new Dictionary<string, ListInfo>();

		/// <summary>
		/// Cached result of one alias lookup: the list's object id and whether its home location is
		/// the server's primary location.
		/// </summary>
		public struct ListInfo
		{
			public string ObjectId { get; set; }
			public bool IsLocal { get; set; }
		}

		#endregion

		#region Constructors 

		// ------------------------------------------------------------
		//	CxnDistributionListFunctionsOdbc (constr) 
		// ------------------------------------------------------------
		public CxnDistributionListFunctionsOdbc(ConnectionServer pConnectionServer)
		{
			// A null server is rejected here so the methods below can use _server without checking
			// it.
			if (pConnectionServer == null)
			{
				throw new System.ArgumentException("Null ConnectionServer passed to CxnDistributionListFunctionsOdbc constructor");
			}
			_server = pConnectionServer;
		}

		#endregion

		#region Internal Methods

		// ------------------------------------------------------------
		//	FindDistributionListByAlias (public) 
		// ------------------------------------------------------------
		public string FindDistributionListByAlias(string pAlias, out bool pIsLocal)
		{
			#region Debug

			Logger.LogMethodEntry("FindDistributionListByAlias", this);

			#endregion

			// Every early return below leaves pIsLocal false, including the not-found and error
			// paths that return "".
			pIsLocal = false;

			// The sentinel alias short-circuits to an empty id without touching the cache or the
			// database.
			if (pAlias.Equals(CsvSyncDriver.EmptyListAlias))
			{
				return "";
			}

			ListInfo info;

			// The cache is keyed on pAlias exactly as passed, so "Sales" and "sales" are cached
			// separately even though the query treats them alike; failed lookups are never cached
			// and are queried again next time.
			if (_publicListAliasToObjectIdMap.TryGetValue(pAlias, out info))
			{
				pIsLocal = info.IsLocal;
				return info.ObjectId;
			}

			DataTable listTable;
			// Both sides are lowercased, so the match ignores case whatever case the alias is
			// stored in.
			var fetchResult =
				_server.DatabaseFunctions.FillDataTableBlocking(
					"SELECT ObjectID, LocationObjectId from vw_DistributionList where fn_tolower(alias) = ?", out listTable,
					false, pAlias.ToLower());

			if (!fetchResult.Successful)
			{
				Logger.Log(
					"(error) fetching data in FindDistributionListByAlias:" +
					fetchResult);

				return "";
			}

			if (listTable.Rows.Count == 0)
			{
				Logger.Log(
					"No list found with the alias=" +
					pAlias);

				return "";
			}

			// With several matches, the first row homed at the server's primary location is chosen
			// and cached as local; rows homed elsewhere are skipped.
			if (listTable.Rows.Count > 1)
			{                    
				foreach (DataRow row in listTable.Rows)
				{
					if(!row["LocationObjectId"].ToString().Equals(_server.PrimaryLocationObjectId))
						continue;

					info = new ListInfo {IsLocal = true, ObjectId = row["ObjectId"].ToString()};

					// Add cannot collide here because the TryGetValue above just missed for this
					// key.
					_publicListAliasToObjectIdMap.Add(pAlias, info);
					pIsLocal = true;
					return info.ObjectId;
				}
                    
				// Several matches with none homed locally is treated as not found, and nothing is
				// cached.
				Logger.Log(
					"(warning) more than one list returned with no local match for the alias=" +
					pAlias);

				return "";
			}

			// A single match is accepted whether or not it is local; the flag records which case
			// it was.
			pIsLocal = listTable.Rows[0]["LocationObjectId"].ToString().Equals(_server.PrimaryLocationObjectId);
			info = new ListInfo { IsLocal = pIsLocal, ObjectId = listTable.Rows[0]["ObjectId"].ToString() };
			_publicListAliasToObjectIdMap.Add(pAlias, info);
			return info.ObjectId;
		}

		// ------------------------------------------------------------
		//	IsListHomedLocally (public) 
		// ------------------------------------------------------------
		public bool IsListHomedLocally(string pDistributionListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("IsListHomedLocally", this);

			#endregion

			// Queries the database directly each time and does not read or fill the alias cache.
			var homeLocationId = _server.DatabaseFunctions.GetSingleValueFromQuery(
				"SELECT LocationObjectId from vw_DistributionList where ObjectId = ?", false, "", pDistributionListObjectId);

			return homeLocationId.Equals(_server.PrimaryLocationObjectId);
		}

		// ------------------------------------------------------------
		//	GetAllListDetails (public) 
		// ------------------------------------------------------------
		public bool GetAllListDetails(out List<ListData> pListDetails, bool pLocalOnly)
		{
			#region Debug

			Logger.LogMethodEntry("GetAllListDetails", this);

			#endregion

			pListDetails = new List<ListData>();

			string queryText;
			object[] queryParams = new object[0];
			// The local-only query filters by the primary location id; otherwise no parameters are
			// passed and every list is returned.
			if (pLocalOnly)
			{
				queryText =
					"SELECT Alias, DTMFAccessID, DisplayName FROM vw_DistributionList WHERE LocationObjectId=?";
				queryParams = new object[] { _server.PrimaryLocationObjectId };
			}
			else
			{
				queryText = "SELECT Alias, DisplayName, DTMFAccessId from vw_distributionlist";
			}

			IfxDataReader reader;
			// The reader stays open until the finally block below disposes it, so rows are
			// streamed rather than loaded into a table.
			var fetchResult = _server.DatabaseFunctions.FillDataReader(queryText, out reader, false, queryParams);

			if (!fetchResult.Successful)
			{
				Logger.Log("(error) fetching list data from Connection in GetAllListDetails for ODBC:" + fetchResult);
				return false;
			}

			try
			{
				while (reader.Read())
				{
					var listData = new ListData()
					{
						Alias		= reader["alias"].ToString(),
						DisplayName	= reader["DisplayName"].ToString(),
						Extension	= reader["DTMFAccessId"].ToString()
					};

					pListDetails.Add(listData);
				}
			}
			finally
			{
				// Disposing in finally releases the reader even when a row read throws partway
				// through.
				reader.Dispose();
			}
			// ObjectId is not filled in these entries; only alias, display name and extension come
			// from the query.
			return true;
		}

		// ------------------------------------------------------------
		//	FindUserByAlias (public) 
		// ------------------------------------------------------------
		public string FindUserByAlias(string pAlias)
		{
			#region Debug

			Logger.LogMethodEntry("FindUserByAlias", this);

			#endregion

			// The lowercased alias is compared with fn_tolower(alias), so the lookup ignores case;
			// the result is whatever GetSingleValueFromQuery returns for the first column.
			return _server.DatabaseFunctions.GetSingleValueFromQuery(
				"SELECT ObjectID from vw_globaluser where fn_tolower(alias) = ?", true, "", pAlias.ToLower());
		}

		// ------------------------------------------------------------
		//	FindContactByAlias (public) 
		// ------------------------------------------------------------
		public string FindContactByAlias(string pAlias)
		{
			#region Debug

			Logger.LogMethodEntry("FindContactByAlias", this);

			#endregion

			// Same case-insensitive pattern as FindUserByAlias, but against the contact view.
			return _server.DatabaseFunctions.GetSingleValueFromQuery(
				"SELECT ObjectID from vw_contact where fn_tolower(alias) = ?", true, "", pAlias.ToLower());
		}

		// ------------------------------------------------------------
		//	GetListOfMembersInDistributionList (public) 
		// ------------------------------------------------------------
		public bool GetListOfMembersInDistributionList(string pDistributionListObjectId,
			out List<ListMemberDetails> pMembers)
		{
			#region Debug

			Logger.LogMethodEntry("GetListOfMembersInDistributionList", this);

			#endregion

			pMembers = new List<ListMemberDetails>();

			DataTable memberDataTable;
			// Template rows are excluded by the IsUserTemplate=0 and IsContactTemplate=0 filters.
			var fetchResult = _server.DatabaseFunctions.FillDataTableBlocking(
					"SELECT Alias, MemberGlobalUserObjectId, MemberDistributionListObjectID, MemberContactObjectId " +
					"FROM vw_distributionlistmember " +
					"WHERE distributionlistobjectid=? " +
						"AND IsUserTemplate=0 " +
						"AND IsContactTemplate=0"
					, out memberDataTable,
					false, pDistributionListObjectId);

			if (!fetchResult.Successful)
			{
				Logger.Log("(error) fetching list members in GetListOfMembersInDistributionList:" + fetchResult);
				return false;
			}

			foreach (DataRow row in memberDataTable.Rows)
			{
				// The constructor takes alias, sub-list id, user id and contact id in that order,
				// which is not the column order of the SELECT.
				pMembers.Add(new ListMemberDetails(row["Alias"].ToString(), row["MemberDistributionListObjectID"].ToString(), row["MemberGlobalUserObjectId"].ToString(), row["MemberContactObjectId"].ToString()));
			}
			return true;
		}

		// ------------------------------------------------------------
		//	AddNewDistributionList (public) 
		// ------------------------------------------------------------
		public bool AddNewDistributionList(string pDisplayName, string pAlias, string pExtension, out string pNewListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("AddNewDistributionList", this);

			#endregion

			// Parameters attach to the command begun by StartNewCommand, so these calls must run
			// in this order, with no other command started on the same DatabaseFunctions in
			// between.
			_server.DatabaseFunctions.StartNewCommand("csp_distributionlistcreate");
			_server.DatabaseFunctions.AddCommandParam("pAlias", IfxType.VarChar, pAlias, false);
			_server.DatabaseFunctions.AddCommandParam("pDisplayName", IfxType.VarChar, pDisplayName, false);
			_server.DatabaseFunctions.AddCommandParam("pDtmfAccessId", IfxType.VarChar, pExtension, false);

			var fetchResult = _server.DatabaseFunctions.ExecuteProc(out pNewListObjectId);

			// A call that reports success but returns an empty object id is still treated as
			// failure.
			if (!fetchResult.Successful || string.IsNullOrEmpty(pNewListObjectId))
			{
				Logger.Log("(error) failed creating new list in AddNewDistributionList:" + fetchResult);
				return false;
			}
			return true;
		}

		// ------------------------------------------------------------
		//	AddUserToDistributionList (public) 
		// ------------------------------------------------------------
		public bool AddUserToDistributionList(string pUserObjectId, string pListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("AddUserToDistributionList", this);

			#endregion

			// Same procedure as for contacts and sub-lists; the member type follows from which
			// member parameter is supplied, here the global user id.
			_server.DatabaseFunctions.StartNewCommand("csp_distributionlistmembercreate");
			_server.DatabaseFunctions.AddCommandParam("pDistributionListObjectId", IfxType.Char, pListObjectId, false);
			_server.DatabaseFunctions.AddCommandParam("pMemberGlobalUserObjectId", IfxType.Char, pUserObjectId, false);

			string newSubscriberId;
			// The id returned by the procedure is not used; only the success flag decides the
			// result.
			var fetchResult = _server.DatabaseFunctions.ExecuteProc(out newSubscriberId);

			if (!fetchResult.Successful)
			{
				Logger.Log("(error) failed adding user in AddUserToDistributionList:" + fetchResult);
				return false;
			}

			return true;
		}

		// ------------------------------------------------------------
		//	AddContactToDistributionList (public) 
		// ------------------------------------------------------------
		public bool AddContactToDistributionList(string pContactObjectId, string pListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("AddContactToDistributionList", this);

			#endregion

			_server.DatabaseFunctions.StartNewCommand("csp_distributionlistmembercreate");
			_server.DatabaseFunctions.AddCommandParam("pDistributionListObjectId", IfxType.Char, pListObjectId, false);
			// Passing the contact id parameter instead of the user id adds a contact through the
			// same member-create procedure.
			_server.DatabaseFunctions.AddCommandParam("pMemberContactObjectId", IfxType.Char, pContactObjectId, false);

			string newSubscriberId;
			var fetchResult = _server.DatabaseFunctions.ExecuteProc(out newSubscriberId);

			if (!fetchResult.Successful)
			{
				Logger.Log("(error) failed adding contact in AddContactToDistributionList:" + fetchResult);
				return false;
			}

			return true;
		}

		// ------------------------------------------------------------
		//	RemoveUserFromDistributionList (public) 
		// ------------------------------------------------------------
		public bool RemoveUserFromDistributionList(string pUserObjectId, string pListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("RemoveUserFromDistributionList", this);

			#endregion

			// Removal takes two steps: first find the membership row linking this user to the
			// list, then delete that row by its own object id.
			var memberObjectId = _server.DatabaseFunctions.GetSingleValueFromQuery(
				"SELECT objectId from vw_distributionlistmember where distributionlistobjectid=? AND memberglobaluserobjectid=?", true, "", pListObjectId, pUserObjectId);

			// A user who is not a member returns false and logs an error; no delete is attempted.
			if (string.IsNullOrEmpty(memberObjectId))
			{
				Logger.Log("(error) user:" + pUserObjectId + " not found as a member of list:" + pListObjectId + " in RemoveUserFromDistributionList");
				return false;
			}

			_server.DatabaseFunctions.StartNewCommand("csp_distributionlistmemberdelete");
			_server.DatabaseFunctions.AddCommandParam("pObjectId", IfxType.Char, memberObjectId, false);

			var result = _server.DatabaseFunctions.ExecuteProc();

			if (!result.Successful)
			{
				Logger.Log("(error) failed removing user in RemoveUserFromDistributionList:" + result);
				return false;
			}

			return true;
		}

		// ------------------------------------------------------------
		//	RemoveContactFromDistributionList (public) 
		// ------------------------------------------------------------
		public bool RemoveContactFromDistributionList(string pContactObjectId, string pListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("RemoveContactFromDistributionList", this);

			#endregion

			// Same two-step removal as for users, matched on the contact id column.
			var memberObjectId = _server.DatabaseFunctions.GetSingleValueFromQuery(
				"SELECT objectId from vw_distributionlistmember where distributionlistobjectid=? AND membercontactobjectid=?", true, "", pListObjectId, pContactObjectId);

			if (string.IsNullOrEmpty(memberObjectId))
			{
				Logger.Log("(error) contact:" + pContactObjectId + " not found as a member of list:" + pListObjectId + " in RemoveContactFromDistributionList");
				return false;
			}

			_server.DatabaseFunctions.StartNewCommand("csp_distributionlistmemberdelete");
			_server.DatabaseFunctions.AddCommandParam("pObjectId", IfxType.Char, memberObjectId, false);

			var result = _server.DatabaseFunctions.ExecuteProc();

			if (!result.Successful)
			{
				Logger.Log("(error) failed removing user in RemoveContactFromDistributionList:" + result);
				return false;
			}

			return true;
		}

		// ------------------------------------------------------------
		//	RemoveSubListFromDistributionList (public) 
		// ------------------------------------------------------------
		public bool RemoveSubListFromDistributionList(string pSubListObjectId, string pListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("RemoveSubListFromDistributionList", this);

			#endregion

			// Same two-step removal, matched on the nested list's object id.
			var memberObjectId = _server.DatabaseFunctions.GetSingleValueFromQuery(
				"SELECT objectId from vw_distributionlistmember where distributionlistobjectid=? AND memberdistributionlistobjectid=?", true, "", pListObjectId, pSubListObjectId);

			if (string.IsNullOrEmpty(memberObjectId))
			{
				Logger.Log("(error) sub list:" + pSubListObjectId + " not found as a member of list:" + pListObjectId + " in RemoveSubListFromDistributionList");
				return false;
			}

			_server.DatabaseFunctions.StartNewCommand("csp_distributionlistmemberdelete");
			_server.DatabaseFunctions.AddCommandParam("pObjectId", IfxType.Char, memberObjectId, false);

			var result = _server.DatabaseFunctions.ExecuteProc();

			if (!result.Successful)
			{
				Logger.Log("(error) failed removing list in RemoveSubListFromDistributionList:" + result);
				return false;
			}

			return true;
		}

		// ------------------------------------------------------------
		//	AddListToDistributionList (public) 
		// ------------------------------------------------------------
		public bool AddListToDistributionList(string pSubListObjectId, string pListObjectId)
		{
			#region Debug

			Logger.LogMethodEntry("AddListToDistributionList", this);

			#endregion

			// The nested list is passed as pMemberDistributionListObjectId, and the parent as
			// pDistributionListObjectId.
			_server.DatabaseFunctions.StartNewCommand("csp_distributionlistmembercreate");
			_server.DatabaseFunctions.AddCommandParam("pDistributionListObjectId", IfxType.Char, pListObjectId, false);
			_server.DatabaseFunctions.AddCommandParam("pMemberDistributionListObjectId", IfxType.Char, pSubListObjectId, false);

			string newSubscriberId;
			var fetchResult = _server.DatabaseFunctions.ExecuteProc(out newSubscriberId);

			if (!fetchResult.Successful)
			{
				Logger.Log("(error) failed adding list in AddListToDistributionList:" + fetchResult);
				return false;
			}

			return true;
		}

		#endregion
	}
}
