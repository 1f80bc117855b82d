/*
 * Defines token-matching rules built on Token, each given a LexerState: fixed-string rules flagged
 * as block start or block end, a fixed-string rule given State.Pop, and rules that inspect a run
 * of tokens. ModuleRule and PropertyRule match three "<" tokens followed by a name, bare or in
 * matching quotes, and store it in identifier. SingleParamEnd holds those same rule instances and
 * matches only the name one of them has stored, so a pusher must match before its end can.
 */
using System;

using State = PelneLin.LexerState;
using ParserStateRule = PelneLin.Token;

namespace PelneLin
{
    class StringStateRule : ParserStateRule
    {
        public StringStateRule(string _s, State _state, int numTokens) : base(_s, _state, numTokens)
        {
            isBlockStart = true;
        }

        public StringStateRule(string _s, State _state) : base(_s, _state)
        {
            isBlockStart = true;
        }
    }

    class PopStringRule : ParserStateRule
    {
        public PopStringRule(string _s) : base(_s, State.Pop)
        {
        }
    }

    class SpecialStringStateRule : ParserStateRule
    {
        public SpecialStringStateRule(string _s, State _state) : base(_s, _state)
        {
            isBlockEnd = true;
        }

        public SpecialStringStateRule(string _s, State _state, int numTokens) : base(_s, _state, numTokens)
        {
            isBlockEnd = true;
        }
    }

    /// <summary>
    /// Base for rules that capture a name from the tokens; the name stays in identifier until
    /// SingleParamEnd resets it.
    /// </summary>
    abstract class IdentifierParserStateRule : ParserStateRule
    {
        public string identifier;

        public IdentifierParserStateRule(State _state, int _numTokens) : base("Q", _state, _numTokens)
        {
        }
    }

    class ModuleRule : IdentifierParserStateRule
    {
        public ModuleRule(State _state) : base(_state, 4)
        {
        }

        /// <summary>
        /// Needs four tokens from firstToken: for example "&lt;", "&lt;", "&lt;", "EOT" matches and
        /// stores "EOT", while a name starting with a digit is rejected.
        /// </summary>
        public override bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
        {
            // While the source is not exhausted SlidingArray.Count reports Int32.MaxValue, so this
            // length check only rejects near the real end of the input.
            if (tokens.Count >= firstToken + 4 &&
                tokens[firstToken] == "<" &&
                tokens[firstToken+1] == "<" &&
                tokens[firstToken+2] == "<" )
            {
                string func = tokens[firstToken + 3];
                if (func.Length>0 && (func[0] == '_' || Char.IsLetter(func[0])))
                {
                    identifier = func;
                    return true;
                }
            }
            return false;
        }

    }

    class PropertyRule : IdentifierParserStateRule
    {
        public PropertyRule(State _state) : base(_state, 6)
        {
        }

        /// <summary>
        /// For example "&lt;", "&lt;", "&lt;", "\"", "EOT", "\"" stores "EOT"; the two quote tokens
        /// must be identical and either both double or both single quotes.
        /// </summary>
        public override bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
        {
            if (tokens.Count >= firstToken + 6 &&
                tokens[firstToken] == "<" &&
                tokens[firstToken + 1] == "<" &&
                tokens[firstToken + 2] == "<" )
            {
                string start1 = tokens[firstToken + 3];
                string func = tokens[firstToken + 4];
                string start2 = tokens[firstToken + 5];

                if (start1 == start2)
                    if (start1 == "\"" || start1 == "'")
                        if (func.Length>0 && (func[0] == '_' || Char.IsLetter(func[0])))
                        {
                            identifier = func;
                            return true;
                        }
            }
            return false;
        }

    }

    class SingleParamEnd : ParserStateRule
    {
        protected IdentifierParserStateRule[] pushers;

        public SingleParamEnd(IdentifierParserStateRule[] _pushers) : base("", State.Pop, 2)
        {
            pushers = _pushers;
        }

        /// <summary>
        /// Matches a token ending in a newline followed by a token equal to the name held by any
        /// pusher; the first pusher that matches has its name reset to "".
        /// </summary>
        public override bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
        {
            if (tokens.Count >= firstToken+2 &&
                tokens[firstToken].EndsWith("\n"))
            {
                string func = tokens[firstToken+1];

                foreach (IdentifierParserStateRule pusher in pushers)
                    if (func == pusher.identifier)
                    {
                        pusher.identifier = "";
                        return true;
                    }
            }
            return false;
        }

    }

    class ValidTokenRule : ParserStateRule
    {
        public ValidTokenRule(State _state) : base("Q", _state)
        {
        }
        /// <summary>
        /// Only the token at firstToken is read, and trimming it first means leading whitespace
        /// does not hide its first character.
        /// </summary>
        public override bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
        {
            string token = TrimNET4.Trim(tokens[firstToken]);
            if (token.Length>0)
                return IsLetterOrDigitNET4.IsLetterOrDigit(token[0]);
            return false;
        }

    }
}
