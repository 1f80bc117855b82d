/*
 * A token whose text is the whitespace rule, with a given state and token count plus a free tag
 * string.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;

namespace PelneLin
{
    class TokenText : Token
    {
        public string tag;
        public TokenText(TokenState _state, int _numTokens)
            : base(ESSConstants.RULE_WHITESPACE, _state, _numTokens)
        {
        }
    }
}
