/*
 * Declares the distribution-list operations against a server: finding lists, users and contacts by
 * alias, checking where a list is homed, creating lists, reading members, and adding or removing
 * each member kind. Lookups return object id strings, and the other operations report success as a
 * bool with results in out parameters.
 */
using System.Collections.Generic;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	internal interface ICxnDistributionListFunctions
	{
		string FindDistributionListByAlias(string pAlias, out bool pIsLocal);
		bool IsListHomedLocally(string pDistributionListObjectId);
		bool AddNewDistributionList(string pDisplayName, string pAlias, string pExtension, out string pNewListObjectId);
		bool GetAllListDetails(out List<ListData> pListDetails, bool pLocalOnly);

		string FindUserByAlias(string pAlias);
		string FindContactByAlias(string pAlias);

		bool GetListOfMembersInDistributionList(string pDistributionListObjectId, out List<ListMemberDetails> pMembers);
		/// <summary>
		/// The add and remove methods take the member's object id first and the target list's
		/// object id second.
		/// </summary>
		bool AddUserToDistributionList(string pUserObjectId, string pListObjectId);
		bool AddContactToDistributionList(string pContactObjectId, string pListObjectId);
		bool AddListToDistributionList(string pSubListObjectId, string pListObjectId);
		bool RemoveUserFromDistributionList(string pUserObjectId, string pListObjectId);
		bool RemoveContactFromDistributionList(string pContactObjectId, string pListObjectId);
		bool RemoveSubListFromDistributionList(string pSubListObjectId, string pListObjectId);
	}
}
