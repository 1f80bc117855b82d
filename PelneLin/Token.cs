/*
 * Holds one pattern of a lexer rule: its text, the tokens TokenIDAnalyzer splits it into, its
 * lexer state and that state's default colour. The constructor fills a shared state-to-colour map
 * on first use, tokenises the text and keeps the tokens as an array. Matches then compares the
 * pattern against a run of input tokens from a given index, with special cases for empty text and
 * the two whitespace rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TokenState = PelneLin.LexerState;

namespace PelneLin
{
    class Token
    {
        public bool isBlockStart;
        public bool isBlockEnd;
        public string text;
        public string[] tokens;
        public TokenState state;
        public Colour defaultColour;

        /// <summary>
        /// With no explicit count, the state-change token count is the text's character count.
        /// </summary>
        public Token(string _s, TokenState _state)
            : this(_s, _state, _s.Length)
        {
        }

        public Token(string _s, TokenState _state, int numTokens)
        {
            // The shared map is filled once, by the first Token constructed, so every later lookup
            // sees the same entries.
            if (!isInitialized)
            {
                defaultColours.Add(TokenState.PlainText, Colour.PlainText);
                defaultColours.Add(TokenState.PlainTextLine, Colour.PlainText);
                defaultColours.Add(TokenState.Keyword, Colour.Keyword);
                defaultColours.Add(TokenState.String, Colour.String);
                defaultColours.Add(TokenState.RawString, Colour.RawString);
                defaultColours.Add(TokenState.Character, Colour.String);
                defaultColours.Add(TokenState.PreprocessorKeyword, Colour.PreprocessorKeyword);
                defaultColours.Add(TokenState.RegionKeyword, Colour.PreprocessorKeyword);
                defaultColours.Add(TokenState.BlockComment, Colour.Comment);
                defaultColours.Add(TokenState.InlineComment, Colour.Comment);
                defaultColours.Add(TokenState.BackprimeIdentifier, Colour.PlainText);
                defaultColours.Add(TokenState.HTMLAttributeName, Colour.HTMLAttributeName);
                defaultColours.Add(TokenState.HTMLAttributeEquals, Colour.HTMLOperator);
                defaultColours.Add(TokenState.HTMLAttributeValueSingle, Colour.HTMLAttributeValue);
                defaultColours.Add(TokenState.HTMLAttributeValueDouble, Colour.HTMLAttributeValue);
                defaultColours.Add(TokenState.HTMLAttributeValueNone, Colour.HTMLAttributeValue);
                defaultColours.Add(TokenState.HTMLAttributeValueCloseQuote, Colour.HTMLAttributeValue);
                defaultColours.Add(TokenState.HTMLComment, Colour.HTMLComment);
                defaultColours.Add(TokenState.HTMLElementName, Colour.HTMLElementName);
                defaultColours.Add(TokenState.HTMLEntity, Colour.HTMLEntity);
                defaultColours.Add(TokenState.HTMLASPScriptOpen, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLASPScriptClose, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLASPDirectiveOpen, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLASPDirectiveClose, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLPHPScriptOpen, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLPHPScriptClose, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLPHPDirectiveOpen, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLPHPDirectiveClose, Colour.HTMLServerSideScript);
                defaultColours.Add(TokenState.HTMLClientSideScript, Colour.PlainText);
                defaultColours.Add(TokenState.HTMLTagDelimiterOpen, Colour.HTMLTagDelimiter);
                defaultColours.Add(TokenState.HTMLTagDelimiterClose, Colour.HTMLTagDelimiter);
                defaultColours.Add(TokenState.CSSSelector, Colour.CSSSelector);
                defaultColours.Add(TokenState.CSSRuleBody, Colour.PlainText);
                defaultColours.Add(TokenState.CSSPropertyName, Colour.CSSPropertyName);
                defaultColours.Add(TokenState.CSSColon, Colour.PlainText);
                defaultColours.Add(TokenState.CSSPropertyValue, Colour.CSSPropertyValue);
                defaultColours.Add(TokenState.CSSStringValueDouble, Colour.CSSStringValue);
                defaultColours.Add(TokenState.CSSStringValueSingle, Colour.CSSStringValue);
                defaultColours.Add(TokenState.CSSClosingBrace, Colour.PlainText);
                defaultColours.Add(TokenState.CSSComment, Colour.CSSComment);
                defaultColours.Add(TokenState.NaughtySymbol, Colour.Keyword);
                defaultColours.Add(TokenState.SingleQuotedString, Colour.String);
                defaultColours.Add(TokenState.DoubleQuotedString, Colour.String);
                defaultColours.Add(TokenState.TripleSingleQuotedString, Colour.String);
                defaultColours.Add(TokenState.TripleDoubleQuotedString, Colour.String);
                defaultColours.Add(TokenState.DefinitionKeyword, Colour.Keyword);
                defaultColours.Add(TokenState.Definition, Colour.Definition);
                defaultColours.Add(TokenState.Heredoc, Colour.String);
                defaultColours.Add(TokenState.Pop, Colour.PlainText);
                isInitialized = true;
            }
            isBlockStart = false;
            isBlockEnd = false;
            text = _s;
            this.numTokens = numTokens;
            // The text is tokenised with a window of 100. ToArray throws if any token has already
            // left the window, so the text must produce at most 100 tokens.
            SlidingArray<string> substituteTokens = new TokenIDAnalyzer(false, TokenIDAnalyzer.TokenStyle.Tokens)
                .getTokenArray(new StringReader(text), 100);
            tokens = substituteTokens.ToArray();
            state = _state;
            // Throws KeyNotFoundException for a state that is not in the map.
            defaultColour = defaultColours[state];
        }

        /// <summary>
        /// Empty text matches anything. The whitespace rule matches one token that trims to empty,
        /// and the whitespace-to-end-of-line rule also needs that token to end in "\n"; both match
        /// only when the rule text is one character long. Otherwise each pattern token must equal
        /// the input token at the same distance from firstToken.
        /// </summary>
        public virtual bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
        {
            if (text == "") return true;
            if (text == ESSConstants.RULE_WHITESPACE)
            {
                if (text.Length == 1)
                    return TrimNET4.Trim(tokens[firstToken]) == "";
                else return false;
            }
            if (text == ESSConstants.RULE_WHITESPACE_EOL)
            {
                if ((text.Length == 1) && (TrimNET4.Trim(tokens[firstToken]) == ""))
                    return tokens[firstToken].EndsWith("\n");
                else return false;
            }
            // Reading firstToken + j through the sliding array pulls more input as needed. It
            // throws ArgumentOutOfRangeException if it runs past the end of the source.
            for (int j = 0; j < this.tokens.Length; j++)
                if (tokens[firstToken + j] != this.tokens[j])
                    return false;
            return true;
        }

        /// <summary>
        /// The count given at construction, or the text length when none was given.
        /// </summary>
        public int getStateChangeTokenCount() { return numTokens; }

        /// <summary>
        /// Shared by all tokens and filled by the first constructor call.
        /// </summary>
        private static Dictionary<TokenState, Colour> defaultColours = new Dictionary<TokenState, Colour>();
        private static bool isInitialized = false;
        private int numTokens;

    }
}
