/*
 * Trims leading and trailing whitespace by scanning inward from both ends with char.IsWhiteSpace,
 * returning null for null.
 */
using System;

namespace PelneLin
{
    // For .Net 4.0 compatibility.
    public class TrimNET4
    {
        public static string Trim(string s)
        {
            if (s == null)
                return null;
            if (s == "")
                return "";

            int first = 0;
            for (; first < s.Length && char.IsWhiteSpace(s[first]); first++) ;
            int last = s.Length - 1;
            for (; last >= 0 && char.IsWhiteSpace(s[last]); last--) ;

            // An all-whitespace string leaves first at Length and last at -1.
            if (last < first)
                return "";
            else return s.Substring(first, last - first + 1);
        }
    }   
}
