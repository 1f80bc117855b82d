/*
 * A token in the Pop lexer state whose state-change token count is its text length.
 */
namespace PelneLin
{
    class TokenPop : Token
    {
        public TokenPop(string _s)
            : base(_s, TokenState.Pop)
        {
        }
    }
}
