/*
 * Two token types: one always takes parse state Pop, the other forwards text, state and optional
 * token count to the base and flags itself as a comment.
 */
using PelneLin;

namespace PelneLin
{
    internal class SQLPopToken : SQLToken
    {
        public SQLPopToken(string _s)
            : base(_s, SQLParseState.Pop)
        {

        }
    }

    internal class SQLCommentToken : SQLToken
    {
        public SQLCommentToken(string _s, SQLParseState _state)
            : base(_s, _state)
        {
            isComment = true;
        }

        public SQLCommentToken(string _s, SQLParseState _state, int numTokens)
            : base(_s, _state, numTokens)
        {
            isComment = true;
        }
    }
}
