/*
 * Matches fixed token sequences in a sliding token window. The two pushers check for a fixed
 * prefix followed by an identifier-like token and store that identifier in pushme. The clearer
 * holds the pushers passed to it; when a suffix-ending token is followed by one of their stored
 * identifiers, it blanks that pusher's pushme. StartToken accepts a token whose trimmed text
 * begins with a letter or digit.
 */
using System;

namespace PelneLin
{
    class RegExPushStringVarOnStack : Pusher
    {
        public RegExPushStringVarOnStack(StackID _state) : base(_state, 4) { }
        public override bool Matches(SlidingArray<string> tokens, int firstToken, tokenizeAPI.Language language)
        {
            // Needs four tokens from firstToken; the fourth must be non-empty and start with an
            // underscore or letter, so "9x" fails.
            if (tokens.Count >= firstToken + 4 && tokens[firstToken] == "NŃ‚QŃ‚" &&
                tokens[firstToken + 1] == "NQ" &&
                tokens[firstToken + 2] == "NQ" &&
                tokens[firstToken + 3].Length > 0 &&
                (tokens[firstToken + 3][0] == '_' || Char.IsLetter(tokens[firstToken + 3][0])))
            {
                pushme = tokens[firstToken + 3];
                return true;
            }
            return false;
        }
    }

    class RegExPushStringVarOnStack2 : Pusher
    {
        public RegExPushStringVarOnStack2(StackID _state) : base(_state, 6) { }
        public override bool Matches(SlidingArray<string> tokens, int firstToken, tokenizeAPI.Language language)
        {
            // The fourth and sixth tokens must be the same one of two fixed strings, so the
            // identifier in the fifth is enclosed by a matching pair.
            if (tokens.Count >= firstToken + 6 && tokens[firstToken] == "NŃ‚QŃ‚" &&
                tokens[firstToken + 1] == "NŃ‚Q" && tokens[firstToken + 2] == "NŃ‚Q" &&
                tokens[firstToken + 3] == tokens[firstToken + 5] &&
                (tokens[firstToken + 3] == "Ńđ" || tokens[firstToken + 3] == "Es") &&
                tokens[firstToken + 4].Length > 0 &&
                (tokens[firstToken + 4][0] == '_' || Char.IsLetter(tokens[firstToken + 4][0])))
            {
                pushme = tokens[firstToken + 4];
                return true;
            }
            return false;
        }
    }

    class P_PStackClearer : SuffixMatch
    {
        protected Pusher[] my_list;
        public P_PStackClearer(Pusher[] _pushers) : base("", StackID.Pop, 2) { my_list = _pushers; }

        public override bool Matches(SlidingArray<string> tokens, int firstToken, tokenizeAPI.Language language)
        {
            if (tokens.Count >= firstToken + 2 && tokens[firstToken].EndsWith("ńÁ"))
            {
                string sNext = tokens[firstToken + 1];
                // Only the first pusher whose pushme equals the next token is cleared; later
                // pushers holding the same value keep it.
                foreach (Pusher p in my_list)
                    if (sNext == p.pushme)
                    {
                        p.pushme = "";
                        return true;
                    }

            }
            return false;
        }

    }
    class StartToken : SuffixMatch
    {
        public StartToken(StackID _state) : base("cQŃ‚", _state) { }
        public override bool Matches(SlidingArray<string> tokens, int firstToken, tokenizeAPI.Language language)
        {
            // Trimming first makes a whitespace-only token empty, so it does not match.
            string s = TrimNET4.Trim(tokens[firstToken]);
            if (s.Length > 0)
                return IsLetterOrDigitNET4.IsLetterOrDigit(s[0]);
            return false;
        }
    }
}
