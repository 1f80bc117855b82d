/*
 * Turns search-box text into Lucene queries: parse tokenizes the text with TokenIDAnalyzer, walks
 * the tokens, and groups them into parts, each of which builds one MultiPhraseQuery. A part ends
 * at a separator token outside quotes. In phrase mode, though, plain words keep joining the same
 * part until a plus, minus, field specifier or the end of input. Each finished part becomes a
 * plain query, a positive filter (leading plus or a field prefix) or a negative filter (leading
 * minus), and when a parts list is given it is also recorded as ESSQueryPart entries with
 * character offsets. Wildcards, age values and fuzzy words are expanded into concrete index terms
 * by walking a field's sorted terms through the nested TermEnum, calling the canceller after each
 * term.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Lucene.Net.Index;
using Lucene.Net.Search;
using ZetaLongPaths;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Util;
using log4net;
using Token = Lucene.Net.Analysis.Token;
using System.Linq;

namespace PelneLin {
    public class ESSQueryParser {

        /// <summary>
        /// Logger created per instance from the runtime type; parse writes each incoming query text
        /// to it at debug level.
        /// </summary>
        public ILog _log;

        /// <summary>
        /// The four flags are fixed for the parser's lifetime and are read by every later parse
        /// call.
        /// </summary>
        public ESSQueryParser(bool isPhrase, bool isCaseSensitive, 
                              bool isLoose, bool isFuzzy) {
            _log = LogManager.GetLogger(GetType());
            _isPhrase = isPhrase;
            _isCaseSensitive = isCaseSensitive;
            _isLoose = isLoose;
            _isFuzzy = isFuzzy;
        }

        private bool _isPhrase, _isCaseSensitive, _isLoose, _isFuzzy;
        /// <summary>
        /// Gap value given to term arrays in non-default fields and to loose specifiers with more
        /// than nine digits, which would otherwise risk overflowing int.Parse.
        /// </summary>
        private static int GAP_TOKEN_TOKEN = 1000000000;

        /// <summary>
        /// INT_REGEX recognizes "loose" with optional digits (e.g. "loose3"), PREFIX_REGEX a
        /// leading "word:" in a part's text, and PER_LINE_GAP_REGEX an all-digit gap count after
        /// "_:".
        /// </summary>
        private static Regex INT_REGEX = new Regex(@"^loose(\d*)$"),
                             PREFIX_REGEX = new Regex(@"^[\w\d]+:(.+)"),
                             PER_LINE_GAP_REGEX = new Regex(@"^\d+$");

        // The field names the query syntax offers, and the indexed fields they search.
        private static Dictionary<string, string> UI_FIELDS = new Dictionary<string, string> {
            { "dir", "path" }, { "file", "file_name" }, { "ext", "file_ext" }, { "age", "file_age" } };


        // Parses the query text (terms plus enclosed quotes) into a list of Lucene
        // queries that should be ANDed to form a complete query
        public void parse(IndexReader reader, IESSSearchCanceller canceller, 
                          string queryText, string currentPath, 
                          List<Query> queries, 
                          List<MultiPhraseQuery> positiveFilters, 
                          List<MultiPhraseQuery> negativeFilters,
                          List<ESSQueryPart> parts,
                          out bool hasPerLineGaps,
                          out bool hasExtendedExtensions,
                          out string warning) {

            _log.Debug("Parsing query: `" + queryText + "`");
            
            hasPerLineGaps = false;
            hasExtendedExtensions = false;
            warning = "";

            // variables initialized to currentPath stuff iff the user included those term
            string currentDir = "", currentFile = "", currentExt = "";

            // The current path is split into directory, file name and extension so that a "#"
            // value can refer to it; if the helper throws ArgumentException, the path is treated
            // as absent and "#" then expands to nothing.
            if(currentPath != null && currentPath != "") {
                try {
                    currentDir = ZlpPathHelper.GetDirectoryPathNameFromFilePath(currentPath);
                    currentFile = ZlpPathHelper.GetFileNameFromFilePath(currentPath);
                    currentExt = ZlpPathHelper.GetExtension(currentPath);
                } catch(ArgumentException) {
                    currentPath = "";
                }
            } else {
                currentPath = "";
            }
            
            // Each output list may be null, which simply skips collecting that kind of result;
            // non-null lists are emptied so results never mix with an earlier call.
            if (queries != null) queries.Clear();
            if (positiveFilters != null) positiveFilters.Clear();
            if (negativeFilters != null) negativeFilters.Clear();

            queryText = queryText.Trim();  // Needed to make queries of the form xyz + work (otherwise, the plus needs some other text after it)

            // Silly, Lucene chops off the last token if it isn't followed by whitespace or some punctuation and there's no way
            // to turn this off.  But it's pretty easy to push a fake token on the end in such a way that we can detect and
            // handle it later.
            queryText += " _";

            // Prevent literal Ks and Ms from subsequently being confused with the "thousand" and "million"
            // that represent the queryText equivalents, by replacing the literal ones with other characters
            queryText = queryText.Replace(@"\*", "꧍");
            // Escaped "\*" and "\_" are swapped for characters the analyzer keeps inside tokens;
            // they are turned back into a literal * and _ when each term is built, so they never
            // act as wildcards.
            queryText = queryText.Replace(@"\_", "꧞");

            string field = _isCaseSensitive ? "TxtCaseSensitive" : "Txt"; // this needs to match TPHandler.cs
            
            TextReader tr = new StringReader(queryText);
            // Tokens come with their start offsets into queryText; these offsets are later used to
            // slice out each part's text and to position its tokens relative to the part's start.
            Analyzer analyzer = new TokenIDAnalyzer(_isCaseSensitive, TokenIDAnalyzer.TokenStyle.Tokens);
            TokenStream ts = analyzer.GetTokenStream(field, tr);
            ICharTermAttribute termAtt = ts.AddAttribute<ICharTermAttribute>();
            IOffsetAttribute offsetAtt = ts.AddAttribute<IOffsetAttribute>();
            // Lucene's TokenStream contract requires Reset before the first IncrementToken, and
            // End followed by Dispose once the tokens are used up.
            ts.Reset();

            int position = 0;
            List<int> tokenStartIndices = new List<int>();
            List<string> tokens = new List<string>();

            while(ts.IncrementToken()) {
                string termText = termAtt.ToString();
                // A "*" wildcard is stored as "_", so from here on "_" is the only wildcard and
                // gap marker the loop checks for.
                tokens.Add(termText == "*" ? "_" : termText); // the syntax's * is the parser's _
                tokenStartIndices.Add(offsetAtt.StartOffset); position += termText.Length;
            }
            ts.End();
            ts.Dispose();
            // like Lucene's own analyzers, drop the last token: the " _" sentinel's "_"
            tokens.RemoveAt(tokens.Count - 1);
            tokenStartIndices.RemoveAt(tokenStartIndices.Count - 1);

            // Per-part state: insideParen tracks an open double quote, queryIndex is the token
            // index where the current part began, and prefix, isExcluded, isMandatory and slop
            // describe the part until it is flushed.
            bool insideParen = false;
            int queryIndex = 0;
            string prefix = null;
            bool isExcluded = false;
            bool isMandatory = false; 
            int slop = 0;
            bool hasSlop = false;
            bool hasGaps = false;
            MultiPhraseQuery queryTerms = null;
            Dictionary<int, int> currentExtensions = null;
            ESSQueryPart queryPart = null;
            // queryCounter counts plain-query parts already recorded, so every recorded part
            // carries the number of plain queries that came before it.
            int queryCounter = 0;
            int numTokens = 0;

            for(int j = 0; j < tokens.Count; j++) {
                string tokenText = tokens[j];

                // Detect word that's followed by colon (field specifier)
                bool hasPrefix = prefix != null || slop > 0;
                // An opening quote is accepted only at the start, after a separator, after a
                // leading plus or minus, or right after a field specifier (optionally itself
                // signed); a quote anywhere else is handled as an ordinary token.
                if(!insideParen && tokenText == "\"") {
                    if(j == 0 || 
                       tokens[j - 1].Trim() == "" ||

                        // Allow all of these:  "( abc", "- ( abc" and "+ ( abc"
                        (j == 1 && (tokens[j-1] == "-" || tokens[j-1] == "+")) ||
                        (j >= 2 && (tokens[j-1] == "-" || tokens[j-1] == "+") && tokens[j-2].Trim() == "") ||

                        // Also allow "word ( abc" as though "word" were a capitalized field specifier (necessary for Google compatibility)
                        (j >= 2 && hasPrefix && queryIndex == j-2 ||
                         j >= 3 && prefix != null && queryIndex == j-3 && 
                                    (tokens[j-3] == "-" || tokens[j-3] == "+"))) {
                        insideParen = true;
                        continue;
                    }
                }

                // Detect incorrect closing paren
                if(insideParen && tokenText == "\"" && tokens[j+1].Trim() == "") {
                    insideParen = false;
                    continue;
                }

                // If the input ends while a quote is still open, the quote is dropped so the final
                // separator can still flush the last part.
                if(j == tokens.Count - 1 && insideParen)
                    insideParen = false;

                if(tokenText.Trim().Length == 0) {
                    // A separator finishes the open part unless it lies inside quotes. In phrase
                    // mode a plain word part stays open across separators, so "red car" becomes
                    // one two-position phrase, while a signed or prefixed part, the last token, or
                    // a following +, - or field specifier forces the flush.
                    if(!insideParen && queryTerms != null && (
                                         !_isPhrase || isExcluded || isMandatory || prefix != null ||
                                         j == tokens.Count - 1 || NextTokenIsPrefix(tokens, j+1))) {
                        int numLists = queryTerms.GetTermArrays().Count;
                        bool hasLists = numLists > 0;
                        MultiPhraseQuery lineGapQuery = null;
                        // For extension searches a second phrase is built over the "txt" field
                        // from the same term texts and gaps, ending in a "_" term; having a
                        // nonzero gap or three or more arrays marks the result as an extended
                        // extension search.
                        if(prefix == "file_ext") {
                            int i = 0;
                            lineGapQuery = new MultiPhraseQuery();
                            foreach(Term[] termList in queryTerms.GetTermArrays()) {
                                Term[] extraTerms = new Term[termList.Length];
                                for(int k = 0; k < termList.Length; k++)
                                    extraTerms[k] = new Term("txt", termList[k].Text());
                                lineGapQuery.Add(extraTerms);
                                int currentGap = currentExtensions.ContainsKey(i) ? currentExtensions[i] : 0;
                                lineGapQuery.SetCurrentGap(currentGap);
                                if(currentGap != 0 || i >= 2) hasExtendedExtensions = true;
                                i++;
                            }
                            lineGapQuery.Add(new Term("txt", "_"));
                            lineGapQuery.SetSlop(queryTerms.GetSlop());
                        }

                        // Exclusion wins over everything else; filters are stored only when at
                        // least one term array was collected, so a part whose expansion added
                        // nothing leaves no filter behind.
                        if(isExcluded) {
                            queryPart.type = ESSQueryPartType.QP_NEGATIVE_FILTER;
                            if(hasLists && negativeFilters != null){
                                negativeFilters.Add(queryTerms);
                                if(lineGapQuery != null) negativeFilters.Add(lineGapQuery);
                            }
                        } else if(isMandatory || prefix != null) {
                            queryPart.type = ESSQueryPartType.QP_POSITIVE_FILTER;
                            if(hasLists && positiveFilters != null){
                                positiveFilters.Add(queryTerms);
                                if(lineGapQuery != null) positiveFilters.Add(lineGapQuery);
                            }
                        } else {
                            queryPart.type = ESSQueryPartType.QP_QUERY;

                            // Slop is set only on multi-array queries. An explicit loose specifier
                            // beats loose mode, e.g. "loose3:red car" gets slop 3 while plain
                            // loose mode uses Settings.defaultLooseness.
                            if(slop > 0 && numLists > 1)
                                queryTerms.SetSlop(slop);
                            else if(_isLoose && numLists > 1)
                                queryTerms.SetSlop(Settings.defaultLooseness);

                            if(queries != null) queries.Add(queryTerms);
                        }

                        if(parts != null) {
                            // The part's text runs from its first token's offset up to the
                            // separator that ended it, trimmed of surrounding whitespace.
                            string queryPartText = queryText.Substring(tokenStartIndices[queryIndex], tokenStartIndices[j] - tokenStartIndices[queryIndex]).Trim();
                            int prefixLength = 0;
                            Match m = PREFIX_REGEX.Match(queryPartText);
                            if(m.Success) {
                                ESSQueryPart prefixQueryPart = new ESSQueryPart();
                                prefixQueryPart.type = ESSQueryPartType.QP_PREFIX;
                                prefixQueryPart.text = queryPartText.Substring(0, m.Length);
                                prefixQueryPart.startChar = tokenStartIndices[queryIndex];
                                prefixQueryPart.field = field;
                                prefixQueryPart.queryIndex = queryCounter;
                                parts.Add(prefixQueryPart);
                                queryPartText = queryPartText.Substring(m.Length);
                                prefixLength = m.Length;
                            }
                            if(queryPartText != "") {
                                queryPart.text = queryPartText;
                                queryPart.startChar = tokenStartIndices[queryIndex] + prefixLength;
                                if(prefixLength != 0) {
                                    foreach(ESSQueryPartToken t in queryPart.tokens) {
                                        t.startChar -= prefixLength;
                                    }
                                }
                                // Parts without a prefix report the text field chosen by case
                                // sensitivity; prefixed parts report the index field the prefix
                                // maps to.
                                queryPart.field = prefix == null ? field : prefix;
                                queryPart.queryIndex = queryCounter;
                                parts.Add(queryPart);
                                if(queryPart.type == ESSQueryPartType.QP_QUERY) queryCounter++;
                            }
                        }

                        // Per-part state is reset for the next part, but hasSlop and hasGaps
                        // deliberately keep accumulating because they feed the warning issued
                        // after the loop.
                        queryTerms = null; currentExtensions = null; queryPart = null;
                        prefix = null; isExcluded = false; isMandatory = false; slop = 0;
                    }
                    continue;
                }

                // The first non-separator token of a part allocates its query, its gap map (array
                // index to gap) and its ESSQueryPart.
                bool isStart = (queryTerms == null);
                if(isStart) {
                    queryIndex = j;
                    if(insideParen) queryIndex--; // account for excluder or mandatory PLUS

                    queryTerms = new MultiPhraseQuery();
                    currentExtensions = new Dictionary<int, int>();
                    queryPart = new ESSQueryPart();
                }

                // termField is the field whose terms are enumerated for expansion, and ptField is
                // the field written into the query; extension values are looked up among "path"
                // terms but queried as "file_ext".
                string termField = prefix == null ? field : (prefix == "file_ext" ? "path" : prefix);
                string ptField = prefix == null ? field : prefix;
                MatchCollection intMatches = INT_REGEX.Matches(tokenText);

                // A leading minus or plus only marks the part when a non-separator follows it
                // directly, so a lone "-" falls through and becomes an ordinary term.
                if(isStart && !insideParen && 
                    tokenText == "-" && tokens[j+1].Trim() != "") {
                    isExcluded = true;
                    continue;
                }
                if(isStart && !insideParen && 
                    tokenText == "+" && tokens[j + 1].Trim() != "") {
                    isMandatory = true;
                    continue;
                }

                // A run of word tokens containing at least one wildcard (e.g. "ab", "_", "cd") is
                // replaced by every index term that matches the pattern; path-like fields get
                // lowercased copies of the tokens first.
                if(RecognizeCompactMetricNotation(tokens, j, out numTokens)) {
                    Term[] revisedList;
                    if(prefix == "path" || prefix == "file_name" || prefix == "file_modified" || prefix == "file_ext") {
                        List<string> scanTokens = new List<string>();
                        foreach(string textToScan in tokens.GetRange(j, numTokens)) {
                            scanTokens.Add(textToScan.ToLower());
                        }
                        revisedList = AddMatchingExpandedTermEnumTerms(reader, canceller, termField, ptField, scanTokens, 0, numTokens);
                    } else {
                        revisedList = AddMatchingExpandedTermEnumTerms(reader, canceller, termField, ptField, tokens, j, numTokens);
                    }
                    if(revisedList.Length != 0) {
                        queryTerms.Add(revisedList);
                        // Matches from prefixed fields other than file_ext are followed by the
                        // large gap, and the gap is stored under this array's index for the later
                        // extension phrase.
                        if(ptField != field && prefix != "file_ext") {
                            queryTerms.SetCurrentGap(GAP_TOKEN_TOKEN);
                            currentExtensions[queryTerms.GetTermArrays().Count - 1] = GAP_TOKEN_TOKEN;
                            hasGaps = true;
                        }
                    } else {
                        // When nothing matched, a single fixed term that is looked up in ptField
                        // is added, so the array count still advances and the query keeps this
                        // position.
                        queryTerms.Add(new Term[]{new Term(ptField, "Init-Empty")});
                    }
                    for(int k = j; k < j + numTokens; k++) {
                        queryPart.tokens.Add(new ESSQueryPartToken(tokens[k], tokenStartIndices[k] - tokenStartIndices[queryIndex]));
                    }
                    // The loop's own increment moves past the last consumed token, so j lands on
                    // the token after the run.
                    j += numTokens - 1;
                    continue;
                }

                // A field specifier is recognized only as the part's first token, or right after
                // its sign, and only outside quotes.
                if(isStart || (isExcluded && j == queryIndex + 1) || 
                    (isMandatory && j == queryIndex + 1)) {
                    // this is really a field specifier in the form word:user-supplied-stuff (where query part == word)
                    if(!insideParen && j < tokens.Count - 1 && 
                                    tokens[j+1] == ":" && IsASingleWordToken(tokenText)) {
                        // "loose" specifiers set slop instead of a prefix: "loose3:" gives 3, a
                        // bare "loose:" gives the default looseness, and ten or more digits give
                        // the large gap value.
                        if(intMatches.Count == 1) {
                            string maybeExtNumStr = intMatches[0].Groups[1].Value;
                            if(maybeExtNumStr.Length > 9) slop = GAP_TOKEN_TOKEN;
                            else if(maybeExtNumStr.Length > 0) slop = int.Parse(maybeExtNumStr);
                            else slop = Settings.defaultLooseness;
                            hasSlop = slop > 0;
                        } else {
                            // UI names map to index fields ("dir" becomes "path"); any other
                            // recognized name is used as the field unchanged, and j++ skips the
                            // colon.
                            prefix = UI_FIELDS.ContainsKey(tokenText) ? UI_FIELDS[tokenText] : tokenText;
                        }
                        j++;
                        continue;
                    }
                }

                bool hasExtracted = false;
                // True when this token is the part's entire value: no arrays collected yet and a
                // separator follows.
                bool atFirstToken = (queryTerms.GetTermArrays().Count == 0 && tokens[j+1].Trim() == "");
                if(prefix == "file_name" || prefix == "file_modified") {
                    if(tokenText == "*") {
                        tokenText = "+";
                    }
                }

                // Path-like values are matched in lowercase. A lone "#" value is replaced with the
                // tokenized current path, file name or extension, and "dir:#" outside quotes is
                // switched to file_modified so it searches the full current path.
                if(prefix == "path" || prefix == "file_modified" || prefix == "file_ext" || prefix == "file_name") {
                    tokenText = tokenText.ToLower();
                    if(atFirstToken && tokenText == "#") {
                        if(prefix == "path" && !insideParen) prefix = "file_modified";
                        // we just read the current path and put it in the query
                        string fileOrPath = "";
                        if(prefix == "file_modified" && currentPath != "") fileOrPath = currentPath;
                        if(prefix == "file_name" && currentFile != "")     fileOrPath = currentFile;
                        if(prefix == "file_ext" && currentExt != "")       fileOrPath = currentExt;
                        if(fileOrPath != "") {
                            fileOrPath = fileOrPath.ToLower();
                            TextReader stringReader = new StringReader(fileOrPath);
                            TokenStream fopTS = analyzer.GetTokenStream(prefix, stringReader);
                            ICharTermAttribute fopTermAtt = fopTS.AddAttribute<ICharTermAttribute>();
                            fopTS.Reset();
                            while(fopTS.IncrementToken()) {
                                String text = fopTermAtt.ToString();
                                if(text == "*") text = "+";
                                queryTerms.Add(new Term(prefix, text));
                            }
                            hasExtracted = true;
                        }
                    }
                } else if(prefix == "file_age") {
                    List<int> minValues     = new List<int>();
                    // Age values such as "1d2h30min" must be one token made only of back-to-back
                    // number-unit pairs; here "1d2h" gives 1440 + 120 = 1560 minutes.
                    MatchCollection matches = MINUTE_MINUTES_HOUR_HOURS_MATCHER.Matches(tokenText);
                    bool isValid            = atFirstToken && matches.Count>0 && matches[0].Index==0 && matches[matches.Count-1].Index + matches[matches.Count-1].Length == tokenText.Length;
                    if(isValid) {
                        int lastMatchEnd = 0;
                        foreach(Match match in matches) {
                            if(match.Index > lastMatchEnd) {
                                isValid = false;
                                break;
                            }
                            int value              = int.Parse(match.Groups[1].Value);
                            string magnitudeSearch = match.Groups[2].Value;
                            int magnitude = 1;
                            if(magnitudeSearch == "d") magnitude = 1440;
                            else if(magnitudeSearch == "h")   magnitude = 60;
                            minValues.Add(value * magnitude);
                            lastMatchEnd = match.Index + match.Length;
                        }
                    }
                    if(!isValid) {
                        warning = "Couldn't parse age expression";
                    } else {
                        int totalMinuteValues = 0;
                        foreach(int i in minValues) {
                            totalMinuteValues += i;
                        }

                        DateTime now                 = DateTime.Now;
                        // The cutoff is now minus the total age and an extra 30 seconds, converted
                        // to whole minutes since Const.unixEpoch; e.g. 1560 minutes gives a
                        // TimeSpan of 26 hours, 0 minutes and 30 seconds.
                        DateTime offsetByAge         = now.Subtract(new TimeSpan(totalMinuteValues / 60, totalMinuteValues % 60, 30));
                        DateTime epoch               = Const.unixEpoch;
                        int minutesSinceExactEpoch   = (int)offsetByAge.Subtract(epoch).TotalMinutes;
                        // If no indexed age qualifies, a fixed file_age term is added instead,
                        // keeping the array count consistent.
                        Term[] terms = LookupMinutesAgoTerms(reader, canceller, minutesSinceExactEpoch);
                        if(terms.Length == 0) {
                            queryTerms.Add(new Term[]{
                                new Term("file_age", "Init-Empty")
                            });
                        } else {
                            queryTerms.Add(terms);
                        }
                        hasExtracted = true;
                    }
                }

                // Restores the escaped characters swapped out before tokenizing, so escaped
                // asterisks and underscores are searched literally.
                string cleanedUpToken = tokenText.Replace("꧍", "*").Replace("꧞", "_");
                if(!hasExtracted) {
                    // Fuzzy mode replaces an unprefixed word with every similar-sounding index
                    // term; if none is similar, the word contributes no array at all.
                    if(_isFuzzy && prefix == null && tokenText != "_") {
                        Term[] quasiTerms = AddSoundsLikeTerms(reader, canceller, termField, ptField, cleanedUpToken);
                        if(quasiTerms.Length != 0)
                            queryTerms.Add(quasiTerms);
                    }
                    else if(tokenText != "_" || tokens.Count == 2) {
                        queryTerms.Add(new Term(ptField, cleanedUpToken));
                    }
                    else if(tokenText == "_") {
                        // handle per-line token
                        MatchCollection numericalGapMatches = null;
                        // "_:N" (e.g. "_:5") sets a numeric gap of N after the previous array and
                        // consumes the colon and number tokens.
                        if(j < tokens.Count - 3 && tokens[j+1] == ":") 
                            numericalGapMatches = PER_LINE_GAP_REGEX.Matches(tokens[j+2]);

                        // is this an interval- or per-line-scoped Init token we didn't see coming?
                         if(numericalGapMatches != null && numericalGapMatches.Count == 1) {
                            int currentGap = int.Parse(tokens[j+2]);
                            queryTerms.SetCurrentGap(currentGap);
                            currentExtensions[queryTerms.GetTermArrays().Count - 1] = currentGap;
                            hasGaps = true;
                            j += 2; // account for ":", "#-#"
                        } else {
                            // A bare "_" in the default text field sets gap -1 and reports
                            // per-line gaps to the caller; in any other field it sets the large
                            // gap value.
                            if(ptField == field) {
                                queryTerms.SetCurrentGap(-1);
                                currentExtensions[queryTerms.GetTermArrays().Count - 1] = -1;
                                hasGaps = true;
                                hasPerLineGaps = true;
                            } else {
                                queryTerms.SetCurrentGap(GAP_TOKEN_TOKEN);
                                currentExtensions[queryTerms.GetTermArrays().Count - 1] = GAP_TOKEN_TOKEN;
                                hasGaps = true;
                            }
                        }
                    }
                }
                // Token offsets are stored relative to the part's start so they can be shifted if
                // a prefix is stripped from the part's text.
                queryPart.tokens.Add(new ESSQueryPartToken(cleanedUpToken, tokenStartIndices[j] - tokenStartIndices[queryIndex]));
            }

            // Only one warning is kept: an age parse failure takes precedence over the note that
            // looseness is ignored whenever gaps were used.
            if(warning == "" && hasGaps)
                if(hasSlop || _isLoose)
                    warning = "Loose mode ignored here; it's incompatible with per-line and intervening operators";

            tr.Close();
        }

        private static Regex MINUTE_MINUTES_HOUR_HOURS_MATCHER = new Regex(@"(\d+)(min|h|d)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Called with the index just after a separator; true when that token begins a new part,
        /// either a sign or "word:" followed by a value, which forces the preceding phrase-mode
        /// part to end.
        /// </summary>
        private bool NextTokenIsPrefix(List<string> tokens, int i) {

            // The final token has nothing after it to form a prefix, and this check also keeps the
            // i+1 lookup in range.
            if(i == tokens.Count - 1) return false;
            if(i > 0 && tokens[i-1].Trim() != "") return false;
            if(tokens[i+1].Trim() == "") return false;

            bool isExcluderOrMandatory = tokens[i] == "+" || tokens[i] == "-";
            bool isFieldSpecifier = i < tokens.Count - 2 && IsASingleWordToken(tokens[i]) && 
                                    tokens[i+1] == ":" && tokens[i+2].Trim() != "";

            return isExcluderOrMandatory || isFieldSpecifier;
        }

        /// <summary>
        /// Recognizes the UI field names, the internal field names and "loose" specifiers; any
        /// other word before a colon is treated as ordinary text.
        /// </summary>
        private static bool IsASingleWordToken(string tokenText) {
            if(UI_FIELDS.ContainsKey(tokenText) || tokenText == "file_modified" || 
                tokenText == "file_name"    || 
                tokenText == "path"    || 
                tokenText == "file_ext" || 
                tokenText == "file_age") return true;
            return (INT_REGEX.Matches(tokenText).Count == 1);
        }

        /// <summary>
        /// Scans forward from startIndex over "_" tokens and word tokens, stopping at the first
        /// token that is neither (typically a separator). It succeeds only if the run holds at
        /// least one "_" and one word token; e.g. "ab", "_", "cd", " " yields numTokens 3.
        /// </summary>
        private bool RecognizeCompactMetricNotation(List<string> tokens, int startIndex, out int numTokens) {
            Regex packedNumericMetricMatcher = new Regex(@"^\w+$");
            int i = startIndex;
            bool hasMagnitude = false;
            bool hasValue = false;
            for(i = startIndex; i < tokens.Count; i++) {
                if(tokens[i] == "_") 
                    hasMagnitude = true;
                else if(!packedNumericMetricMatcher.IsMatch(tokens[i])) {
                    break;
                } else {
                    hasValue = true;
                    continue;
                }
            }
            if(hasMagnitude && hasValue) {
                numTokens = i - startIndex;
                return true;
            }
            numTokens = 0;
            return false;
        }

        /// <summary>
        /// Enumerates infoField terms and keeps those matching the token run as a wildcard pattern:
        /// word tokens must occur in order, a leading word must start the term, and a trailing word
        /// must end it. For "ab", "_", "cd", both "abcd" and "abxcd" match but "xabcd" does not.
        /// Matches are rebuilt in termField.
        /// </summary>
        private Term[] AddMatchingExpandedTermEnumTerms(IndexReader reader, IESSSearchCanceller canceller,
                                                        string infoField, string termField, 
                                                        List<string> tokens, int startIndex, int numTokens) 
        {
            List<Term> matchingTerms = new List<Term>();
            if(reader == null) {
                // Without an index reader a single fixed term is returned instead of enumerating.
                matchingTerms.Add(new Term(termField, "Init=Z"));
                return matchingTerms.ToArray();
            }

            // With a literal first token, enumeration seeks to the first term at or after it;
            // since terms are sorted, the loop can stop at the first term that no longer starts
            // with it.
            bool hasPrefix = (tokens[startIndex] != "_");
            TermEnum terms = hasPrefix ? new TermEnum(reader, new Term(infoField, tokens[startIndex])) :
                                         new TermEnum(reader, new Term(infoField, ""));
            try {
                while(terms.Term() != null) {
                    Term term = terms.Term();
                    string termText = term.Text();
                    if(term.Field != infoField) break;
                    if(hasPrefix && !termText.StartsWith(tokens[startIndex])) break;
                    bool unmatched = false;
                    int lastFoundIndex = 0;
                    for(int i = startIndex; i < startIndex + numTokens; i++) {
                        if(tokens[i] == "_") continue;
                        // Each search resumes after the end of the previous match, which enforces
                        // the order of the word tokens inside the term.
                        lastFoundIndex = termText.IndexOf(tokens[i], lastFoundIndex);
                        if(lastFoundIndex == -1) {
                            unmatched = true;
                            break;
                        } else {
                            lastFoundIndex += tokens[i].Length;
                        }
                    }
                    string lastToken = tokens[startIndex + numTokens - 1];
                    if(!unmatched && lastToken != "_")
                        unmatched = !termText.EndsWith(lastToken);
                    if(!unmatched) matchingTerms.Add(new Term(termField, termText));
                    if(!terms.Next()) break;
                    canceller.throwIfCancelled();
                }
            } finally {
                // Runs even when the canceller throws mid-scan.
                terms.Close(); // very important!
            }

            return matchingTerms.ToArray();
        }

        /// <summary>
        /// Unlike wildcard expansion, this walks every term of the field, because similar words
        /// share no common prefix to seek to.
        /// </summary>
        private Term[] AddSoundsLikeTerms(IndexReader reader, IESSSearchCanceller canceller,
                                          string infoField, string termField, string token) {
            List<Term> matchingTerms = new List<Term>();
            if(reader == null) {
                matchingTerms.Add(new Term(termField, "Init=Z"));
            } else {
                TermEnum terms = new TermEnum(reader, new Term(infoField, ""));
                while(terms.Term() != null) {
                    Term term = terms.Term();
                    if(term.Field != infoField) break;
                    if(SloppyTermMatch(token, term.Text())) 
                        matchingTerms.Add(new Term(termField, term.Text()));
                    if(!terms.Next()) break;
                    canceller.throwIfCancelled();
                }
                terms.Close();
            }
            return matchingTerms.ToArray();
        }

        /// <summary>
        /// Keeps each file_age term whose number, read after stripping leading zeros, is at least
        /// minMinuteAge; with minutes counted from the epoch, that means items at or after the age
        /// cutoff.
        /// </summary>
        private Term[] LookupMinutesAgoTerms(IndexReader reader, IESSSearchCanceller canceller, int minMinuteAge) {
            string infoField = "file_age", termField=infoField;
            List<Term> matchingTerms = new List<Term>();
            if(reader == null) {
                matchingTerms.Add(new Term(termField, "Init=Z"));
            } else {
                TermEnum terms = new TermEnum(reader, new Term(infoField, ""));
                while(terms.Term() != null) {
                    Term term = terms.Term();
                    string text  = term.Text();
                    string field = term.Field;
                    if(field != infoField) break;

                    if(int.Parse(text.TrimStart(new char[]{'0'})) >= minMinuteAge)
                        matchingTerms.Add(new Term(termField, text));
                    if(!terms.Next()) break; // wrapped
                    canceller.throwIfCancelled();
                }
                terms.Close();
            }
            return matchingTerms.ToArray();
        }

        // Walks the terms of one field from a starting term on, as Lucene's TermEnum did.
        private class TermEnum {
            private TermsEnum terms;
            private Lucene.Net.Index.Term term;

            public TermEnum(IndexReader reader, Lucene.Net.Index.Term start) {
                Terms fieldTerms = MultiFields.GetTerms(reader, start.Field);
                terms = fieldTerms == null ? null : fieldTerms.GetEnumerator();
                // SeekCeil places the enumerator on the first term at or after the start text; if
                // none exists, term stays null and the loop never starts.
                if(terms != null && terms.SeekCeil(new BytesRef(start.Text)) != TermsEnum.SeekStatus.END)
                    term = new Lucene.Net.Index.Term(start.Field, terms.Term.Utf8ToString());
            }

            public Lucene.Net.Index.Term Term() { return term; }

            public bool Next() {
                // Advances in byte order within the one field; the new term reuses the current
                // term's field name.
                term = terms.MoveNext() ? new Lucene.Net.Index.Term(term.Field, terms.Term.Utf8ToString()) : null;
                return term != null;
            }

            public void Close() { }
        }

        /// <summary>
        /// Accepts equal strings or close spellings. A one-character word matches only a
        /// two-character term containing that character; lengths may differ by at most half the
        /// shorter length; and the edit distance may be at most (shorter length + 3) / 4. For
        /// "color" and "colour" the length difference 1 is within 5 / 2 = 2, and distance 1 is
        /// within 8 / 4 = 2, so they match.
        /// </summary>
        private bool SloppyTermMatch(string one, string two) {
            if(one == two) return true;
            string greater, lesser;
            if(one.Length > two.Length) {
                greater = one;
                lesser  = two;
            } else {
                greater = two;
                lesser  = one;
            }
            if(lesser.Length == 1) {
                if(greater.Length == 2) {
                    if(lesser[0] == greater[0] || lesser[0] == greater[1]) return true;
                }
                return false;
            }
            if(lesser.Length == 2 && greater.Length > 3) return false;
            if (greater.Length - lesser.Length > lesser.Length / 2) return false;

            int editDistance = EditDistance(lesser, greater);
            return editDistance <= (lesser.Length + 3) / 4;
        }

        /// <summary>
        /// Levenshtein distance keeping only two rows of the table, so memory grows with the second
        /// sequence's length. For example "cat" versus "cut" returns 1, a single substitution.
        /// </summary>
        public static int EditDistance(IEnumerable<char> x, IEnumerable<char> y) {
            var a = (x as IList<char>) ?? new List<char>(x);
            var b = (y as IList<char>) ?? new List<char>(y);
            int m = a.Count;
            int n = b.Count;

            if(m == 0) return n;
            if(n == 0) return m;

            int currentRow = 0;
            int nextRow = 1;
            var rows = new[] {new int[n + 1], new int[n + 1]};

            for(int j = 0; j <= n; j++) rows[currentRow][j] = j;

            for(int i = 1; i <= m; i++) {
                rows[nextRow][0] = i;

                for(int j = 1; j <= n; j++) {
                    int del = rows[currentRow][j] + 1;
                    int ins = rows[nextRow][j - 1] + 1;
                    int sub = rows[currentRow][j - 1] + (a[i - 1].Equals(b[j - 1]) ? 0 : 1);

                    rows[nextRow][j] = Math.Min(del, Math.Min(ins, sub));
                }
                // The rows swap roles after each pass, so after the loop the last completed row is
                // the one currentRow points to.
                if(currentRow == 0) {
                    currentRow = 1;
                    nextRow = 0;
                } else {
                    currentRow = 0;
                    nextRow = 1;
                }
            }

            return rows[currentRow][n];
        }
    }
}
