namespace Calranex.UnityConnection.DistributionListSyncCsv
{
	/// <summary>
	/// Names shared by the import and export of the two CSV files.
	/// </summary>
	internal static class CsvSyncDriver
	{
		/// <summary>
		/// The member alias written for a list with no members, so the list still appears in the
		/// member file; it never names a real list.
		/// </summary>
		internal const string EmptyListAlias = "[empty list]";
	}
}
