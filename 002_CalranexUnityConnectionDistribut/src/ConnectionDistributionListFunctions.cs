/*
 * Describes one member of a distribution list by alias, object id and kind. Equality is by object
 * id alone, so List<T> lookups such as Contains match members by that id.
 */
using System;


namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	public enum ListMemberType
	{
		Unknown,
		User,
		DistributionList,
		Contact
	}

	public class ListMemberDetails : IEquatable<ListMemberDetails>
	{
		public ListMemberDetails() { }

		public ListMemberDetails(ListMemberType pType, string pAlias, string pObjectId)
		{
			MemberType = pType;
			Alias = pAlias;
			ObjectId = pObjectId;
		}

		/// <summary>
		/// The kind comes from the first non-empty id, checked in the order user, list, contact.
		/// For example, with both a user id and a list id set, the member becomes User with the
		/// user id. With all three empty, it becomes Contact and keeps the contact id as passed.
		/// </summary>
		public ListMemberDetails(string pAlias, string pListObjectId, string pUserObjectId, string pContactObjectId)
		{
			Alias = pAlias;
			if (!string.IsNullOrEmpty(pUserObjectId))
			{
				this.MemberType = ListMemberType.User;
				this.ObjectId = pUserObjectId;
			}
			else if (!string.IsNullOrEmpty(pListObjectId))
			{
				this.MemberType = ListMemberType.DistributionList;
				this.ObjectId = pListObjectId;
			}
			else
			{
				this.MemberType = ListMemberType.Contact;
				this.ObjectId = pContactObjectId;
			}
		}

		public string ObjectId { get; set; }
		public string Alias { get; set; }
		public ListMemberType MemberType { get; set; }

		/// <summary>
		/// Alias and MemberType are ignored here, so two entries with the same ObjectId but
		/// different kinds compare equal.
		/// </summary>
		public bool Equals(ListMemberDetails other)
		{
			return ObjectId == other.ObjectId;
		}

		public override string ToString()
		{
			return string.Format("[{2}] Alias={0}, Objectid={1}", Alias, ObjectId, MemberType.ToString());
		}
	}
}
