/*
 * Looks up, creates and edits distribution lists and their members on a Connection server through
 * REST calls, turning each outcome into a bool or an empty string after logging the failure
 * instead of throwing. Every call goes through the one server object given to the constructor, and
 * list aliases found by FindDistributionListByAlias are cached in this instance so a later lookup
 * of the same alias needs no server call. Enumerating lists or members walks pages until the
 * server returns an empty one. Removing a member takes two calls: a query for the membership
 * object within the list, then a remove by that membership's id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calranex.Utility;
using Calranex.UnityConnection.RestFunctions;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	// this class is used for managing distribution lists on a Connection server via REST
	public class CxnDistributionListFunctionsRest : ICxnDistributionListFunctions
	{
		/// <summary>
		/// Server connection shared by every method; its PrimaryLocationObjectId is what decides
		/// whether a list counts as local.
		/// </summary>
		readonly ConnectionServerRest _server;

		public CxnDistributionListFunctionsRest(ConnectionServerRest pServer)
		{
			// Rejecting null here lets the other methods use _server without checking it.
			if (pServer == null)
			{
				throw new System.ArgumentException("Null ConnectionServer passed to CxnDistributionListFunctionsRest constructor");
			}
			_server = pServer;
		}

		/// <summary>
		/// Per-instance cache from alias to list id and locality, filled only by successful lookups
		/// in FindDistributionListByAlias. Failed or ambiguous lookups are not stored, so they
		/// query the server again next time.
		/// </summary>
		Dictionary<string, ListInfo> _publicListAliasToObjectIdMap = new Dictionary<string, ListInfo>();

		/// <summary>
		/// Resolves an alias to a list ObjectId and reports whether that list is homed on this
		/// server's primary location. The result is "" when nothing usable is found, and pIsLocal
		/// is false in that case.
		/// </summary>
		public string FindDistributionListByAlias(string pAlias, out bool pIsLocal)
		{
			Logger.LogMethodEntry("FindDistributionListByAlias", this);

			// Set first so every early return leaves the out parameter defined.
			pIsLocal = false;

			// handle special case where someone has the string "[empty list]" as the objectid
			if (pAlias.Equals("[empty list]"))
			{
				// This marker string returns "" without a server call and without touching the
				// cache.
				return "";
			}

			// look up from cache
			ListInfo li;
			// A cache hit returns the stored locality as well as the id, so both outputs match the
			// first lookup.
			if (_publicListAliasToObjectIdMap.TryGetValue(pAlias, out li))
			{
				pIsLocal = li.IsLocal;
				return li.ObjectId;
			}

			// if match not found in cache, fetch details from server
			List<DistributionList> rdlss;
			// Asks for page 1 with up to 20 lists whose alias matches. Any matches past the first
			// 20 are never looked at.
			WebCallResult wcr = DistributionList.GetDistributionLists(_server, out rdlss, 1, 20, "query=(alias is " + pAlias + ")");
			if (!wcr.Success)
			{
				Logger.Log("Error fetching lists by alias: " + wcr, true, true, false, false, false, false, false);
				return "";
			}

			// if no list found then quit
			if ((rdlss == null) || (rdlss.Count == 0))
			{
				Logger.Log("No list found by alias: " + pAlias, true, true, false, false, false, false, false);
				return "";
			}

			// An alias can match several lists, such as lists homed on different locations. Only a
			// list on the primary location breaks the tie, and the first such match is cached and
			// returned.
			if (rdlss.Count > 1)
			{
				// if more than one returned, look for one that is local
				foreach (DistributionList distributionlist in rdlss)
				{
					// For example, if two lists match and the second has LocationObjectId equal to
					// the primary location, that list's id is returned with pIsLocal true.
					if (distributionlist.LocationObjectId == _server.PrimaryLocationObjectId)
					{
						pIsLocal = true;
						li = new ListInfo();
						li.IsLocal = true;
						li.ObjectId = distributionlist.ObjectId;
						_publicListAliasToObjectIdMap.Add(pAlias, li);
						return li.ObjectId;
					}
				}
				// if no local found, then quit
				Logger.Log("(warning) more than one list returned with no local match for the alias=" + pAlias, true, true, false, false, false, false, false);
				// The ambiguity is not cached, so the same alias is queried again on the next
				// call.
				return "";
			}

			// only one returned, so use it
			pIsLocal = rdlss[0].LocationObjectId == _server.PrimaryLocationObjectId;
			li = new ListInfo();
			li.IsLocal = pIsLocal;
			li.ObjectId = rdlss[0].ObjectId;
			_publicListAliasToObjectIdMap.Add(pAlias, li);
			return li.ObjectId;
		}

		/// <summary>
		/// Value type kept as the cache entry; a copy is handed out on each TryGetValue.
		/// </summary>
		public struct ListInfo
		{
			public string ObjectId { get; set; }
			public bool IsLocal { get; set; }
		}

		/// <summary>
		/// A failed fetch also returns false, so callers cannot tell "not local" apart from "could
		/// not read the list".
		/// </summary>
		public bool IsListHomedLocally(string pDistributionListObjectId)
		{
			DistributionList list;
			WebCallResult wcr = DistributionList.GetDistributionList(out list, _server, pDistributionListObjectId, "");
			if (!wcr.Success || (list == null))
			{
				Logger.Log("(error) fetching list in IsListHomedLocally: " + wcr, true, true, false, false, false, false, false);
				return false;
			}
			return (list.LocationObjectId == _server.PrimaryLocationObjectId);
		}

		/// <summary>
		/// Builds alias, extension and display name rows for lists, either all of them or only
		/// those on the primary location. It returns false at the first failed page, and
		/// pListDetails then keeps whatever rows were collected before that page.
		/// </summary>
		public bool GetAllListDetails(out List<ListData> pListDetails, bool pLocalOnly)
		{
			Logger.LogMethodEntry("GetAllListDetails", this);

			pListDetails = new List<ListData>();
			int curPage = 1;
			List<DistributionList> returnedlist;
			do
			{
				WebCallResult wcr;
				if (pLocalOnly)
				{
					// The locality filter is applied by the server query, 50 lists per page.
					wcr = DistributionList.GetDistributionLists(_server, out returnedlist, curPage, 50, "query=(locationobjectid is " + _server.PrimaryLocationObjectId + ")");
				}
				else
				{
					wcr = DistributionList.GetDistributionLists(_server, out returnedlist, curPage, 50);
				}
				if (!wcr.Success)
				{
					Logger.Log("(error) fetching lists in GetAllListDetails for REST:" + wcr, true, true, false, false, false, false, false);
					return false;
				}

				foreach (Calranex.UnityConnection.RestFunctions.DistributionList list in returnedlist)
				{
					ListData listData = new ListData();
					listData.Alias = list.Alias;
					// DtmfAccessId is carried into the Extension field of the output row.
					listData.Extension = list.DtmfAccessId;
					listData.DisplayName = list.DisplayName;
					pListDetails.Add(listData);
				}

				curPage++;
			} while (returnedlist.Count > 0);
			
			return true;
		}

		/// <summary>
		/// Returns the user's ObjectId, or "" on any failure, and logs nothing; the empty id is the
		/// caller's signal that the user is missing.
		/// </summary>
		public string FindUserByAlias(string pAlias)
		{
			Logger.LogMethodEntry("FindUserByAlias", this);

			GlobalUser user;
			WebCallResult wcr = GlobalUser.GetUser(out user, _server, "", pAlias);
			if (!wcr.Success || (user == null))
			{
				return "";
			}
			return user.ObjectId;
		}

		/// <summary>
		/// Same contract as FindUserByAlias, but for contacts.
		/// </summary>
		public string FindContactByAlias(string pAlias)
		{
			Logger.LogMethodEntry("FindContactByAlias", this);

			Contact contact;
			WebCallResult wcr = Contact.GetContact(out contact, _server, "", pAlias);
			if (!wcr.Success || (contact == null))
			{
				return "";
			}
			return contact.ObjectId;
		}

		/// <summary>
		/// Collects only members that are users, skipping user templates; members that are contacts
		/// or other lists are left out. Each page holds 40 members, and the loop ends on the first
		/// empty page.
		/// </summary>
		public bool GetListOfMembersInDistributionList(string pDistributionListObjectId, out List<ListMemberDetails> pMembers)
		{
			Logger.LogMethodEntry("GetListOfMembersInDistributionList", this);

			pMembers = new List<ListMemberDetails>();

			List<DistributionListMember> members;
			int curPage = 1;
			do
			{
				WebCallResult wcr = DistributionListMember.GetDistributionListMembers(_server, pDistributionListObjectId, out members, curPage, 40);
				if (!wcr.Success)
				{
					Logger.Log("(error) fetching members in GetListOfMembersInDistributionList:" + wcr, true, true, false, false, false, false, false);
					return false;
				}

				foreach (DistributionListMember member in members)
				{
					// A member counts as a user only when MemberGlobalUserObjectId is filled in.
					if (!String.IsNullOrEmpty(member.MemberGlobalUserObjectId))
					{
						// if it's a user and it's not a user template
						if (!member.IsUserTemplate)
						{
							pMembers.Add(new ListMemberDetails(ListMemberType.User, member.Alias, member.MemberGlobalUserObjectId));
						}
					}
				}

				curPage++;
			} while (members.Count > 0);

			return true;
		}

		/// <summary>
		/// A call that reports success but returns no new ObjectId is still treated as a failure,
		/// so pNewListObjectId is non-empty exactly when the result is true.
		/// </summary>
		public bool AddNewDistributionList(string pDisplayName, string pAlias, string pExtension, out string pNewListObjectId)
		{
			Logger.LogMethodEntry("AddNewDistributionList", this);

			pNewListObjectId = "";

			// Passes null as the last argument.
			WebCallResult addListWcr = DistributionList.AddDistributionList(_server, pDisplayName, pAlias, pExtension, null);
			if (!addListWcr.Success || String.IsNullOrEmpty(addListWcr.ReturnedObjectId))
			{
				Logger.Log("(error) creating list in AddNewDistributionList:" + addListWcr, true, true, false, false, false, false, false);
				return false;
			}
			pNewListObjectId = addListWcr.ReturnedObjectId;
			return true;
		}

		public bool AddUserToDistributionList(string pUserObjectId, string pListObjectId)
		{
			Logger.LogMethodEntry("AddUserToDistributionList", this);

			// The list id is passed before the member id, the reverse of this method's own
			// parameter order.
			WebCallResult addListWcr = DistributionList.AddMemberUser(_server, pListObjectId, pUserObjectId);
			if (!addListWcr.Success)
			{
				Logger.Log("(error) adding member in AddUserToDistributionList:" + addListWcr, true, true, false, false, false, false, false);
				return false;
			}
			return true;
		}

		public bool AddContactToDistributionList(string pContactObjectId, string pListObjectId)
		{
			Logger.LogMethodEntry("AddContactToDistributionList", this);

			WebCallResult addListWcr = DistributionList.AddMemberContact(_server, pListObjectId, pContactObjectId);
			if (!addListWcr.Success)
			{
				Logger.Log("(error) adding member in AddContactToDistributionList:" + addListWcr, true, true, false, false, false, false, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Removal needs the membership object's id within the list, not the user's own ObjectId,
		/// so that id is looked up first.
		/// </summary>
		public bool RemoveUserFromDistributionList(string pUserObjectId, string pListObjectId)
		{
			Logger.LogMethodEntry("RemoveUserFromDistributionList", this);

			// find the specific membership object id of the member in the list
			string memberId = GetUserMemberIdOfDistributionList(pUserObjectId, pListObjectId);
			// A failed lookup and a user who is not in the list both end here with false.
			if (string.IsNullOrEmpty(memberId))
			{
				Logger.Log("(warning) user not found as a member in RemoveUserFromDistributionList. UserObjectId=" + pUserObjectId + ", ListObjectId=" + pListObjectId, true, true, false, false, false, false, false);
				return false;
			}

			// do the remove call with the membership object id
			WebCallResult wcr = DistributionList.RemoveMember(_server, pListObjectId, memberId);
			if (!wcr.Success)
			{
				Logger.Log("(error) removing member in RemoveUserFromDistributionList:" + wcr, true, true, false, false, false, false, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same two-step removal as for users, with the membership looked up by contact id.
		/// </summary>
		public bool RemoveContactFromDistributionList(string pContactObjectId, string pListObjectId)
		{
			Logger.LogMethodEntry("RemoveContactFromDistributionList", this);

			// find the specific membership object id of the member in the list
			string memberId = GetContactMemberIdOfDistributionList(pContactObjectId, pListObjectId);
			if (string.IsNullOrEmpty(memberId))
			{
				Logger.Log("(warning) contact not found as a member in RemoveContactFromDistributionList. ContactObjectId=" + pContactObjectId + ", ListObjectId=" + pListObjectId, true, true, false, false, false, false, false);
				return false;
			}

			// do the remove call with the membership object id
			WebCallResult wcr = DistributionList.RemoveMember(_server, pListObjectId, memberId);
			if (!wcr.Success)
			{
				Logger.Log("(error) removing member in RemoveContactFromDistributionList:" + wcr, true, true, false, false, false, false, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same two-step removal, with the membership looked up by the nested list's id.
		/// </summary>
		public bool RemoveSubListFromDistributionList(string pSubListObjectId, string pListObjectId)
		{
			Logger.LogMethodEntry("RemoveSubListFromDistributionList", this);

			// find the specific membership object of the member in the list
			string memberId = GetListMemberIdOfDistributionList(pSubListObjectId, pListObjectId);
			if (string.IsNullOrEmpty(memberId))
			{
				Logger.Log("(warning) list not found as a member in RemoveSubListFromDistributionList. ObjectId=" + pSubListObjectId + ", ListObjectId=" + pListObjectId, true, true, false, false, false, false, false);
				return false;
			}

			// do the remove call with the membership object id
			WebCallResult wcr = DistributionList.RemoveMember(_server, pListObjectId, memberId);
			if (!wcr.Success)
			{
				Logger.Log("(error) removing member in RemoveSubListFromDistributionList:" + wcr, true, true, false, false, false, false, false);
				return false;
			}
			return true;
		}

		public bool AddListToDistributionList(string pSubListObjectId, string pListObjectId)
		{
			Logger.LogMethodEntry("AddListToDistributionList", this);

			WebCallResult addListWcr = DistributionList.AddMemberList(_server, pListObjectId, pSubListObjectId);
			if (!addListWcr.Success)
			{
				Logger.Log("(error) adding member in AddListToDistributionList:" + addListWcr, true, true, false, false, false, false, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the membership ObjectId only when the query matches exactly one member; zero or
		/// several matches give "". At most 10 matches are fetched.
		/// </summary>
		private string GetUserMemberIdOfDistributionList(string pUserObjectId, string pDistributionListObjectId)
		{
			Logger.LogMethodEntry("GetUserMemberIdOfDistributionList", this);

			List<DistributionListMember> members;
			WebCallResult wcr = DistributionListMember.GetDistributionListMembers(_server, pDistributionListObjectId, out members, 1, 10, "query=(MemberGlobalUserObjectId is " + pUserObjectId + ")");
			if (!wcr.Success)
			{
				Logger.Log("(error) finding user from list membership in GetUserMemberIdOfDistributionList:" + wcr, true, true, false, false, false, false, false);
				return "";
			}
			if (members.Count == 1)
			{
				return members[0].ObjectId;
			}
			return "";
		}

		/// <summary>
		/// Same as GetUserMemberIdOfDistributionList, but matches on MemberContactObjectId.
		/// </summary>
		private string GetContactMemberIdOfDistributionList(string pContactObjectId, string pDistributionListObjectId)
		{
			Logger.LogMethodEntry("GetContactMemberIdOfDistributionList", this);

			List<DistributionListMember> members;
			WebCallResult wcr = DistributionListMember.GetDistributionListMembers(_server, pDistributionListObjectId, out members, 1, 10, "query=(MemberContactObjectId is " + pContactObjectId + ")");
			if (!wcr.Success)
			{
				Logger.Log("(error) finding contact from list membership in GetContactMemberIdOfDistributionList:" + wcr, true, true, false, false, false, false, false);
				return "";
			}
			if (members.Count == 1)
			{
				return members[0].ObjectId;
			}
			return "";
		}

		/// <summary>
		/// Same as GetUserMemberIdOfDistributionList, but matches on
		/// MemberDistributionListObjectId.
		/// </summary>
		private string GetListMemberIdOfDistributionList(string pSubListObjectId, string pDistributionListObjectId)
		{
			Logger.LogMethodEntry("GetListMemberIdOfDistributionList", this);

			List<DistributionListMember> members;
			WebCallResult wcr = DistributionListMember.GetDistributionListMembers(_server, pDistributionListObjectId, out members, 1, 10, "query=(MemberDistributionListObjectId is " + pSubListObjectId + ")");
			if (!wcr.Success)
			{
				Logger.Log("(error) finding list from list membership in GetListMemberIdOfDistributionList:" + wcr, true, true, false, false, false, false, false);
				return "";
			}
			if (members.Count == 1)
			{
				return members[0].ObjectId;
			}
			return "";
		}
	}
}
