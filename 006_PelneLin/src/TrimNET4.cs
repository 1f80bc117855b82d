/*
 * Trims char.IsWhiteSpace characters from both ends and keeps null as null. "  ab " gives start 2,
 * end 3 and "ab", while an all-whitespace string yields "" because end drops below start.
 */
using System;
namespace PelneLin
{
    public class TrimNET4
    {
        public static string Trim(string s)
        {
            if (s == null) return null;
            if (s == "") return "";
            int start = 0;
            for (; start < s.Length; start++) if (!char.IsWhiteSpace(s[start])) break;
            int end = s.Length-1;
            for (; end >= 0; end--) if (!char.IsWhiteSpace(s[end])) break;
            if (end < start) return "";
            return s.Substring(start, end-start+1);
        }
    }
}
