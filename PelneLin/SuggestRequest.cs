/*
 * Holds a suggestion's token span, key and field, all empty or zero by default.
 */
namespace PelneLin {
    public class SuggestRequest {
        public int suggestTokenStart = 0;
        public int suggestTokenLength = 0;
        public string suggestKey = "";
        public string suggestField = "";

        public SuggestRequest() {}
    }
}
