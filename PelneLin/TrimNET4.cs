using System;

namespace PelneLin
{
    /// <summary>
    /// Work-around to use NET4's hyperefficient Trim on older versions of the framework
    /// </summary>
    public class TrimNET4
    {
        /// <summary>
        /// Null comes back as null instead of throwing. For example, "  ab " gives start 2, last 3,
        /// Substring(2, 2) = "ab".
        /// </summary>
        public static string Trim(string s)
        {
            if (s == null)
                return null;
            if (s == "")
                return "";

            int startIndex = 0;

            // find the first non-whitespace character
            for (; startIndex < s.Length; startIndex++)
                if (!Char.IsWhiteSpace(s[startIndex]))
                    break;

            // For an all-whitespace string this loop ends at -1 and startIndex at Length.
            int lastIndex = s.Length-1;

            // find the last non-whitespace character
            for (; lastIndex >= 0; lastIndex--)
                if (!Char.IsWhiteSpace(s[lastIndex]))
                    break;

            // if there are no non-whitespace characters, or the last non-whitespace precedes the first
            if ((lastIndex < startIndex))
                return "";

            // collect the string between the leading and trailing whitespace
            return s.Substring(startIndex, lastIndex - startIndex + 1);
        }

    }
}
