using System.Windows.Forms;

namespace Calranex.Unity.Connection
{
    /// <summary>
    /// This structure is returned as the end result of any data retrieve or set operation.
    /// </summary>
    public struct DbFetchResult
    {
        public bool Successful { get; set; }

        public string ErrorDetails { get; set; }

        public string SQLQuery { get; set; }

        /// <summary>
        /// Contains how many records were affected by a retrieve or set operation.
        /// </summary>
        public int RowsAffected { get; set; }

        public override string ToString()
        {
            // Null SQLQuery or ErrorDetails prints as empty text. The successful flag and the row
            // count are not part of this text.
            return string.Format("Query={0} \n Error={1}", SQLQuery, ErrorDetails);
        }
    }
}
