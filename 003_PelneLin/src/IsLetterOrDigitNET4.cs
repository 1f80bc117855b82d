/*
 * Answers letter-or-digit queries by looking up a per-character table.
 */
namespace PelneLin
{
    public partial class IsLetterOrDigitNET4
    {
        private static bool[] chardata;
        /// <summary>
        /// The char's code is the index, so chardata needs entries 0 through 65535.
        /// </summary>
        public static bool IsLetterOrDigit(char c) { return chardata[c];}
    }
}
