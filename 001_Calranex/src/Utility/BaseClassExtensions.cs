namespace Calranex.Utility
{
    public static class BaseClassExtensions
    {
        /// <summary>
        /// This function asumes that input string does not have quotes and returns a csv safe string.
        /// If string property which has a comma as part of the text itself, then it needs quequs around it to be csv safe.
        /// csv cms = "this value has this , in it". Without quotes around it is is not csv safe.
        /// </summary>
        public static string WrapWithQuotesIfContainsComman(this string pString)
        {
            // Null and empty input both come back as an empty string, so callers never get null.
            if (string.IsNullOrEmpty(pString)) { return ""; }

            // Only commas trigger quoting; the text is trimmed in both branches, so " a,b "
            // becomes "\"a,b\"".
            if (pString.Contains(","))
            {
                return "\"" + pString.Trim() + "\"";
            }
            return pString.Trim();
        }
        /// <summary>
        /// This function asumes that input string does not have quotes and returns a csv safe string.
        /// If string property which has a comma as part of the text itself, then it needs quequs around it to be csv safe.
        /// csv cms = "this value has this ' in it". This ' needs to be escaped by a ' to be qyery safe.
        /// This funciton will double sqoute all embeded single quotes if input string has not already been double sqouted
        /// </summary>
        public static string QuerySafe(this string pString)
        {
            if (string.IsNullOrEmpty(pString)) { return ""; }
            string outString = pString.Trim();
            //If this string has been double escaped. replace it with single escape.
            //"This is Dan O''Brien" Will become "This is Dan O'Brien",
            //since that is the only way this string can be in its currentstate.
            outString = outString.Replace("''", "'");
            // Now double escape "This is Dan O'Brien" Will become "This is Dan O''Brien",
            outString = outString.Replace("'", "''");
            return outString;
        }
    }
}
