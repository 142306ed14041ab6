/*
 * Reads a CSV file of distribution list definitions and turns its rows into a dictionary of list
 * details keyed by list alias. The constructor checks that the file exists and then reads the
 * header row once to find the Alias, DisplayName and Extension columns. It stores their positions
 * in fields that later reads index by, so the constructor has to succeed before any read.
 * GetAllListDetailsFromFile opens the file again from the start and gathers one entry per distinct
 * alias. It skips rows that have no alias or no display name and logs a warning for each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Calranex.Utility;
using LumenWorks.Framework.IO.Csv;

namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	/// <summary>
	/// Carries the fields of one distribution list; the CSV reader in this file fills only
	/// DisplayName and Extension, because the alias becomes the dictionary key.
	/// </summary>
	public struct ListData
	{
		public string Alias { get; set; }
		public string DisplayName { get; set; }
		public string Extension { get; set; }
		public string ObjectId { get; set; }
	}

	internal class CsvListProcessingFunctions
	{
		#region Variables

		/// <summary>
		/// Set only after the existence check passes; each method opens its own reader on this
		/// path, so the file is read again on every call.
		/// </summary>
		private readonly string _pathToCsv;

		/// <summary>
		/// Column positions stay -1 until IsFileValidFormat finds the matching header; the row
		/// reads below index by them.
		/// </summary>
		private int _dlAliasColumn = -1;
		private int _displayNAmeColumn = -1;
		private int _extensionColumn = -1;

		#endregion

		#region Constructors 

		// ------------------------------------------------------------
		//	CsvListProcessingFunctions (constr) 
		// ------------------------------------------------------------
		public CsvListProcessingFunctions(string pPathToCsv)
		{
			#region Debug

			Logger.LogMethodEntry("CsvListProcessingFunctions", "Constructor");

			#endregion

			if (string.IsNullOrEmpty(pPathToCsv) || !File.Exists(pPathToCsv))
			{
				throw new ArgumentException("Path to CSV passed to CsvListProcessingFunctions invalid:" + pPathToCsv);
			}
			_pathToCsv = pPathToCsv;

			// Header validation runs after _pathToCsv is assigned because IsFileValidFormat opens
			// the file through that field.
			if (!IsFileValidFormat())
			{
				throw new ArgumentException("CSV file passed to CsvListProcessingFunctions constructor is missing a required header field.");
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

			// Header names are matched case-insensitively, so "alias" or "ALIAS" both count; if a
			// header appears twice, the later column's index overwrites the earlier one.
			using (
				var csvReader = new CsvReader(
					new StreamReader(_pathToCsv), true))
			{
				var headers = csvReader.GetFieldHeaders();

				for (var i = 0; i < headers.Length; i++)
				{
					if (headers[i].Equals("Alias", StringComparison.InvariantCultureIgnoreCase))
					{
						_dlAliasColumn = i;
					}

					if (headers[i].Equals("DisplayName", StringComparison.InvariantCultureIgnoreCase))
					{
						_displayNAmeColumn = i;
					}

					if (headers[i].Equals("Extension", StringComparison.InvariantCultureIgnoreCase))
					{
						_extensionColumn = i;
					}
				}

				// A single missing header is enough to return false, which makes the constructor
				// throw.
				if ((_dlAliasColumn < 0) | (_displayNAmeColumn < 0) | (_extensionColumn < 0))
				{
					return false;
				}
			}

			return true;
		}

		#endregion

		#region Internal Methods

		// ------------------------------------------------------------
		//	GetAllListDetailsFromFile (public) 
		// ------------------------------------------------------------
		public bool GetAllListDetailsFromFile(out Dictionary<string, ListData> pListData)
		{
			#region Debug

			Logger.LogMethodEntry("GetAllListDetailsFromFile", this);

			#endregion

			pListData = new Dictionary<string, ListData>();
			using (
				var csvReader = new CsvReader(
							new StreamReader(_pathToCsv), true))
			{
				// Short rows yield empty strings instead of an exception, so they fall into the
				// empty-alias or empty-name checks below.
				csvReader.MissingFieldAction = MissingFieldAction.ReplaceByEmpty;
				csvReader.SkipEmptyLines = true;

				while (csvReader.ReadNextRecord())
				{
					// Trimming and lowercasing make " Sales " and "sales" the same key.
					var alias = csvReader[_dlAliasColumn].Trim().ToLower();

					if (string.IsNullOrEmpty(alias))
					{
						Logger.Log(
							"(warning) invalid line encountered in CSV at line" + (csvReader.CurrentRecordIndex + 2) + " (missing list alias column)");
						continue;
					}

					// The extension is lowercased like the alias; the display name keeps the case
					// it has in the file.
					var displayName = csvReader[_displayNAmeColumn].Trim();

					if (string.IsNullOrEmpty(displayName))
					{
						Logger.Log(
							"(warning) invalid line at " +
							(csvReader.CurrentRecordIndex + 2) +
							" encountered in CSV (empty display name) for list alias=" +
							alias);
						continue;
					}

					var extenstion = csvReader[_extensionColumn].Trim().ToLower();

					// The first row for an alias wins; later rows with the same alias are dropped
					// without a warning.
					if (!pListData.ContainsKey(alias))
					{
						var singleList = new ListData()
						{
							DisplayName = displayName,
							Extension 	= extenstion
						};

						pListData.Add(alias, singleList);
					}
				}
			}
			// Returns true on every path that completes; parse or I/O errors surface as
			// exceptions, not as false.
			return true;
		}
		#endregion
	}
}
