/*
 * A token flagged as a block end, with its state and optional token count passed to the base.
 */
namespace PelneLin
{
    class TokenStateChange : Token
    {
        public TokenStateChange(string _s, TokenState _state)
            : base(_s, _state)
        {
            isBlockEnd = true;
        }
        public TokenStateChange(string _s, TokenState _state, int numTokens)
            : base(_s, _state, numTokens)
        {
            isBlockEnd = true;
        }
    }
}
