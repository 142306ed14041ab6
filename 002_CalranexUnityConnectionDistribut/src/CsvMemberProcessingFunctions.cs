/*
 * Reads a CSV file that pairs distribution list aliases (DLAlias) with member aliases
 * (MemberAlias) and answers three questions about it. It can give every distinct list alias in the
 * file, the members of one named list, or all lists with their members grouped together. The
 * constructor checks that the file exists and reads the header row to record the two column
 * positions. The read methods rely on those positions. Each read method opens the file again and
 * normalizes aliases by trimming and lowercasing them, so a comparison between file values, or
 * against a caller's alias, ignores case and surrounding spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calranex.Utility;
using LumenWorks.Framework.IO.Csv;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	public class CsvMemberProcessingFunctions
	{
		#region Variables

		/// <summary>
		/// Validated in the constructor; every read method opens a new reader on this path.
		/// </summary>
		private readonly string _pathToCsv;

		/// <summary>
		/// Both indexes stay -1 until IsFileValidFormat finds the DLAlias and MemberAlias headers.
		/// </summary>
		private int _dlAliasColumn = -1;
		private int _memberAliasColumn = -1;

		#endregion

		#region Constructors 

		// ------------------------------------------------------------
		//	CsvMemberProcessingFunctions (constr) 
		// ------------------------------------------------------------
		public CsvMemberProcessingFunctions(string pPathToCsv)
		{
			#region Debug

			Logger.LogMethodEntry("CsvMemberProcessingFunctions", "Constructor");

			#endregion

			if (string.IsNullOrEmpty(pPathToCsv) || !File.Exists(pPathToCsv))
			{
				throw new ArgumentException("Path to CSV passed to CsvMemberProcessingFunctions invalid:" + pPathToCsv);
			}
			_pathToCsv = pPathToCsv;

			// Runs after _pathToCsv is set because header validation opens the file through it.
			if (!IsFileValidFormat())
			{
				throw new ArgumentException("CSV file passed to CsvPRocessingFunctions constructor is missing a required header field.");
			}
		}

		#endregion

		#region Private Methods

		// ------------------------------------------------------------
		//	IsFileValidFormat (private) 
		// ------------------------------------------------------------
		private bool IsFileValidFormat()
		{
			#region Debug

			Logger.LogMethodEntry("IsFileValidFormat", this);

			#endregion

			// Headers match case-insensitively, and a repeated header leaves the index of its last
			// occurrence.
			using (
				var csvReader = new CsvReader(
					new StreamReader(_pathToCsv), true))
			{
				var headers = csvReader.GetFieldHeaders();

				for (var i = 0; i < headers.Length; i++)
				{
					if (headers[i].Equals("DLAlias", StringComparison.InvariantCultureIgnoreCase))
					{
						_dlAliasColumn = i;
					}

					if (headers[i].Equals("MemberAlias", StringComparison.InvariantCultureIgnoreCase))
					{
						_memberAliasColumn = i;
					}
				}

				// Either header missing returns false and the constructor throws.
				if ((_dlAliasColumn < 0) | (_memberAliasColumn < 0))
				{
					return false;
				}
			}

			return true;
		}

		#endregion

		#region Internal Methods

		// ------------------------------------------------------------
		//	GetAllListAliasesInFile (public) 
		// ------------------------------------------------------------
		public bool GetAllListAliasesInFile(out List<string> pListAliases)
		{
			#region Debug

			Logger.LogMethodEntry("GetAllListAliasesInFile", this);

			#endregion

			// Aliases keep the order in which they first appear in the file; List.Contains makes
			// each duplicate check a linear scan.
			pListAliases = new List<string>();
			using (
				var csvReader = new CsvReader(
							new StreamReader(_pathToCsv), true))
			{
				// Rows with too few fields give empty strings, which the empty check below filters
				// out.
				csvReader.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;

				while (csvReader.ReadNextRecord())
				{
					var alias = csvReader[_dlAliasColumn].Trim().ToLower();

					if (!string.IsNullOrEmpty(alias) && !pListAliases.Contains(alias))
					{
						pListAliases.Add(alias);
					}
				}
			}
			return true;
		}

		// ------------------------------------------------------------
		//	GetAllMembersOfListInFile (public) 
		// ------------------------------------------------------------
		public bool GetAllMembersOfListInFile(string pListAlias, out List<string> pMemberAliases)
		{
			#region Debug

			Logger.LogMethodEntry("GetAllMembersOfListInFile", this);

			#endregion

			pMemberAliases = new List<string>();
			// The argument is normalized the same way as file values so the Equals below is an
			// exact match; for example " Sales" becomes "sales".
			var trimmedLowercaseListAlias = pListAlias.Trim().ToLower();

			if (string.IsNullOrEmpty(trimmedLowercaseListAlias))
			{
				Logger.Log("(error) invalid list alias passed to GetAllMembersOfListInFile:" + pListAlias);
				// This is the only false return; a matching list with no member rows still returns
				// true with an empty list.
				return false;
			}

			using (var csvReader = new CsvReader(new StreamReader(_pathToCsv), true))
			{
				csvReader.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
				csvReader.SkipEmptyLines = true;

				while (csvReader.ReadNextRecord())
				{
					var alias = csvReader[_dlAliasColumn].Trim().ToLower();

					// Rows that belong to other lists also take this branch, so every line for a
					// different list logs a warning.
					if (string.IsNullOrEmpty(alias) || !trimmedLowercaseListAlias.Equals(alias))
					{
						Logger.Log("(warning) invalid line encountered in CSV:" + csvReader.GetCurrentRawData());
						continue;
					}

					var memberAlias = csvReader[_memberAliasColumn].Trim().ToLower();

					// A repeated member keeps its first occurrence; the repeat and any blank
					// member are logged and skipped.
					if (string.IsNullOrEmpty(memberAlias) || pMemberAliases.Contains(memberAlias))
					{
						Logger.Log("(warning) invalid line encountered in CSV:" + csvReader.GetCurrentRawData());
						continue;
					}

					pMemberAliases.Add(memberAlias);
				}
			}
			return true;
		}

		// ------------------------------------------------------------
		//	GetAllListDetailsFromFile (public) 
		// ------------------------------------------------------------
		public bool GetAllListDetailsFromFile(out Dictionary<string, List<string>> pListData)
		{
			#region Debug

			Logger.LogMethodEntry("GetAllListDetailsFromFile", this);

			#endregion

			// Groups members under their list alias; rows "Sales,Bob" and "sales,bob" give one key
			// "sales" holding one member "bob".
			pListData = new Dictionary<string, List<string>>();
			using (
				var csvReader = new CsvReader(
							new StreamReader(_pathToCsv), true))
			{
				csvReader.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
				csvReader.SkipEmptyLines = true;

				while (csvReader.ReadNextRecord())
				{
					var alias = csvReader[_dlAliasColumn].Trim().ToLower();

					if (string.IsNullOrEmpty(alias))
					{
						Logger.Log(
							"(warning) invalid line encountered in CSV at line" + (csvReader.CurrentRecordIndex + 2) + " (missing list alias column)");
						continue;
					}

					var memberAlias = csvReader[_memberAliasColumn].Trim().ToLower();

					if (string.IsNullOrEmpty(memberAlias))
					{
						Logger.Log(
							"(warning) invalid line at " +
							(csvReader.CurrentRecordIndex + 2) +
							" encountered in CSV (empty member alias) for list alias=" +
							alias);
						continue;
					}

					// A list's entry is created the first time its alias appears with a non-empty
					// member.
					if (!pListData.ContainsKey(alias))
					{
						pListData.Add(alias, new List<string>());
					}

					List<string> listMembers;
					if (!pListData.TryGetValue(alias, out listMembers))
					{
						Logger.Log("(error) could not fetch member list from dictionary for list alias=" + alias);
						continue;
					}

					// Duplicate members within the same list are ignored silently, unlike in
					// GetAllMembersOfListInFile.
					if (!listMembers.Contains(memberAlias))
					{
						listMembers.Add(memberAlias);
					}
				}
			}
			return true;
		}
		#endregion
	}
}
