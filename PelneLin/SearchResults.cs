/*
 * Turns search hits into display rows and console text. For each hit, buildSingleResultText gets
 * the indexed chunk that holds the match, from a shared chunk cache or by looking up its stored
 * document. It cuts out the matching line with some context, splits it into coloured tokens, and
 * locates the hit and any other query matches in it. writeTextResults fills a line template from
 * those rows and can colour the file name and the hit on the console, and hitMany runs a query and
 * prints every hit through it. The caller owns both caches and reuses them across items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Lucene.Net.Index;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Util;
using ZetaLongPaths;

namespace PelneLin
{
    class SearchResults
    {
        public static SearchFormResultItem buildSingleResultText(ESSHitCollector hits, int itemIndex, int subresult, bool allowRecursion, int verbosity,
            Dictionary<string, ESSIndexResultItem> chunkCache, Dictionary<int, SearchFormResultItem> resultsCache)
        {
            string fullPath = hits.path(itemIndex);
            string path = ZlpPathHelper.GetDirectoryPathNameFromFilePath(fullPath);
            string filename = ZlpPathHelper.GetFileNameFromFilePath(fullPath);
            string extension = ZlpPathHelper.GetExtension(fullPath);

            bool ignorePositions = hits.isIgnoringPositions();

            List<int> positionsList = hits.positions(itemIndex);
            List<int> lengthsList = hits.lengths(itemIndex);
            List<int> queryNumbersList = hits.queryNumbers(itemIndex);
            List<int> chunkNumberOffsetsList = hits.chunkNumberOffsets(itemIndex);
            int position = ignorePositions ? 0 : positionsList[subresult];
            int length = ignorePositions ? 0 : lengthsList[subresult];
            int queryNumber = ignorePositions ? 0 : queryNumbersList[subresult];
            int chunkNumberOffset = ignorePositions ? 0 : chunkNumberOffsetsList[subresult];

            List<string> tokens = new List<string>();
            Colour[] colours = null;
            // Character offsets into the chunk code, later made relative to the displayed text; -1
            // means not found yet.
            int hitStart = -1;
            int hitEnd = -1;
            string text = "";
            int lineNumber = 1;
            List<int[]> queryMarkers = null;

            // preLength and preTokens give the character and token offsets where the displayed
            // text begins; afterStart and afterTokens mark where it ends.
            int preLength = 0;
            int preTokens = 0;
            int afterStart = 0;
            int afterTokens = 0;

            bool ignoredPre = false;
            bool ignoredPost = false;
            bool ignoredNewlinePost = false;

            int verbosityStart = 0;
            int verbosityStartTokens = 0;
            // Distance from the source line start to the start of the displayed text, so hitStart
            // + hitOffset stays the hit's column in its source line.
            int hitOffset = 0;
            int lastTokenStart = 0;

            char lastc = ' ';
            int j = 0;
            ESSIndexResultItem cacheItem = null;
            if (!ignorePositions)
            {
                // Periodically clear the cache.
                if (chunkCache.Count > 400)
                {
                    List<string> removeKeys = new List<string>();
                    j = 0;
                    foreach (string k in chunkCache.Keys)
                    {
                        // Removes every fourth key in enumeration order, about a quarter of the
                        // cache; 401 entries lose 101.
                        if (j % 4 == 0) removeKeys.Add(k);
                        j++;
                    }
                    foreach (string k in removeKeys)
                        chunkCache.Remove(k);
                }
                // Chunk documents are keyed by the start of their token range. With a chunk size
                // of 100, position 250 and offset 1 give (2 + 1) * 100 = 300.
                string subID = ((position / Index.CHUNK_SIZE + chunkNumberOffset) * Index.CHUNK_SIZE).ToString();
                string cacheKey = hits.docId(itemIndex) + ":" + subID;
                cacheItem = null;
                if (!chunkCache.TryGetValue(cacheKey, out cacheItem))
                {
                    IndexReader reader = hits.index(itemIndex).getOnSearchSearcher(GetReaderReason.GET_READER_FOR_CHUNKS).IndexReader;
                    // Looks for the live document whose id field equals the key, and checks the
                    // stored id again. On any miss cacheItem stays null, and the row has no text.
                    DocsEnum tDocs = MultiFields.GetTermDocsEnum(reader, MultiFields.GetLiveDocs(reader), ESSConstants.FIELD_ID, new BytesRef(cacheKey));
                    if (tDocs != null)
                    {
                        if (tDocs.NextDoc() != DocIdSetIterator.NO_MORE_DOCS)
                        {
                            Document doc = reader.Document(tDocs.DocID);
                            if (doc.Get(ESSConstants.FIELD_ID) == cacheKey)
                            {
                                cacheItem = ESSIndexResultItem.FromString(doc.Get(ESSConstants.FIELD_TEXT));
                                chunkCache.Add(cacheKey, cacheItem);
                            }
                        }
                    }
                }
            }

            if (cacheItem != null)
            {
                int characters = 0;
                lineNumber = cacheItem.lineNumber;
                string temp = cacheItem.code;
                int tempLength = temp.Length;

                // lineChars[k] holds the token count reached at character k, which turns a
                // character position into a token position.
                List<int> lineChars = new List<int>();

                for (j = 0; j < tempLength; j++)
                {
                    char c = temp[j];
                    // A token starts at whitespace after non-whitespace, after any punctuation, or
                    // at punctuation after non-whitespace. So leading whitespace joins the
                    // following token and each punctuation mark stands alone: "x (y" splits into
                    // "x", " (" and "y".
                    if (j > 0 && (char.IsWhiteSpace(c) && !char.IsWhiteSpace(lastc) ||
                        isDelimNotWhitespace(lastc) || (isDelimNotWhitespace(c) && !char.IsWhiteSpace(lastc))))
                    {
                        characters++;
                        lastTokenStart = j;
                    }

                    // Terminate by limit
                    if (hitEnd != -1 && j > hitEnd + (verbosity * 2))
                    {
                        afterStart = j;
                        afterTokens = characters + 1;
                        ignoredPost = true;
                        break;
                    }

                    // Mark the pre-hit line start
                    if (hitStart == -1 && lastc == '\n') { 
                        lineNumber++;
                        preLength = j;
                        preTokens = characters;
                    }

                    // Mark the hit start and end
                    if (hitStart == -1 && !char.IsWhiteSpace(c) && characters == position - cacheItem.tokenOffset) hitStart = j;
                    if (hitEnd == -1 && characters == position - cacheItem.tokenOffset + length) hitEnd = j;

                    // Keeps a point verbosity characters behind the scan. Its last value is set
                    // one character before the hit, so verbosity 40 and hitStart 100 give
                    // verbosityStart 59.
                    if (hitStart == -1 && j > verbosity)
                    {
                        verbosityStart = j - verbosity;
                        verbosityStartTokens = lineChars[verbosityStart];
                    }

                    // Terminate naturally
                    if (hitStart != -1 && hitStart != j && lastc == '\n')
                    {
                        afterStart = j;
                        afterTokens = characters;
                        if (hitEnd != -1) // i.e. past 2nd marker without hitting limit
                        {
                            // Nothing to do really - had enough verbosity
                            break;
                        }
                        else // very long line
                        {
                            hitEnd = lastTokenStart;
                            ignoredNewlinePost = true;
                            break;
                        }
                    }
                    lastc = c;
                    lineChars.Add(characters);
                }
                // The scan reached the chunk end without stopping, so the display runs to the end.
                if (afterStart == 0)
                {
                    afterStart = tempLength;
                    afterTokens = characters + 1;
                }
                if (hitEnd == -1) hitEnd = tempLength;

                // Trim any intraline text that we don't want
                if (verbosityStart > preLength + 2)
                {
                    hitOffset += verbosityStart - preLength;
                    preLength = verbosityStart;
                    preTokens = verbosityStartTokens;
                    ignoredPre = true;
                }
                hitStart -= preLength;
                hitEnd -= preLength;

                // Now build the tokens etc.
                int tokenStart = preLength;

                // Re-splits the displayed text with the same rule as the first pass, so the tokens
                // line up with the chunk's per-token colour letters.
                for (j = preLength; j < afterStart; j++)
                {
                    char c = temp[j];
                    if (j > preLength)
                    {
                        if ((char.IsWhiteSpace(c) && !char.IsWhiteSpace(lastc)) ||
                            isDelimNotWhitespace(lastc) || (isDelimNotWhitespace(c) && !char.IsWhiteSpace(lastc)))
                        {
                            tokens.Add(temp.Substring(tokenStart, j - tokenStart));
                            tokenStart = j;
                            characters++;
                        }
                    }
                    lastc = c;
                }
                string finalToken = temp.Substring(tokenStart, j - tokenStart).TrimEnd();
                if (finalToken.Length > 0) tokens.Add(finalToken);

                // cleanup for output at end
                text = temp.Substring(preLength, afterStart - preLength).TrimEnd();
                // The chunk stores one colour letter per token; the letter minus 'a' gives the
                // Colour value.
                string colourTemp = cacheItem.colours.Substring(preTokens, afterTokens - preTokens);

                if (ignoredPre)
                {
                    text = "..." + text;
                    tokens.Insert(0, "...");
                    colourTemp = "aaa" + colourTemp;
                    hitStart += 3;
                    hitEnd += 3;
                    hitOffset -= 3;
                    afterStart += 3;
                }
                if (ignoredPost)
                {
                    text += "...";
                    tokens.Add("...");
                    colourTemp += "aaa";
                }
                if (ignoredNewlinePost)
                {
                    text += "\r\n";
                    tokens.Add("\r\n");
                    colourTemp += "aaa";
                    hitEnd += 2;
                }

                colours = new Colour[tokens.Count];
                for (j = 0; j < tokens.Count; j++) colours[j] = (Colour)(colourTemp[j] - 'a');

                // When the item has several matches, each match other than subresult is marked as
                // a [start, end, query number] character range in the displayed text.
                if (positionsList.Count > 1)
                {
                    queryMarkers = new List<int[]>();
                    int[] markerStarts = new int[positionsList.Count];
                    // x walks global token indexes from the first displayed token, and oldX walks
                    // character offsets in the text, starting past any leading ellipsis.
                    int x = cacheItem.tokenOffset + preTokens;
                    int oldX = ignoredPre ? 3 : 0;

                    // Ellipsis tokens are not source tokens, so they are left out of the walk.
                    List<string> innerTokens = tokens;
                    if (ignoredPre || ignoredPost)
                    {
                        innerTokens = new List<string>(tokens);
                        if (ignoredPre) innerTokens.RemoveAt(0);
                        if (ignoredPost) innerTokens.RemoveAt(innerTokens.Count - 1);
                    }

                    // omit is the first match other than subresult. If the start was cut and that
                    // match lies before the displayed part, the leading ellipsis carries its query
                    // number.
                    int omit = (subresult != 0) ? 0 : 1;
                    if (ignoredPre && positionsList[omit] < x) queryMarkers.Add(new int[] { 0, 3, queryNumbersList[omit] });

                    foreach (string t in innerTokens)
                    {
                        for (int r = 0; r < positionsList.Count; r++) if (r != subresult)
                        {
                            // A marker starts after the token's leading whitespace and closes when
                            // x reaches the match's start plus its length.
                            if (positionsList[r] == x) markerStarts[r] = oldX + (t.Length - t.TrimStart().Length);
                            if (positionsList[r] + lengthsList[r] == x)
                            {
                                queryMarkers.Add(new int[] { markerStarts[r], oldX, queryNumbersList[r] });
                                markerStarts[r] = -1;
                            }
                        }
                        x++;
                        oldX += t.Length;
                    }
                    for (int r = 0; r < positionsList.Count; r++) if (r != subresult && markerStarts[r] > 0) queryMarkers.Add(new int[] { markerStarts[r], oldX, queryNumbersList[r] });
                    // otherNumber is the last match other than subresult. If the end was cut and
                    // that match runs past it, the trailing ellipsis is marked.
                    int otherNumber = subresult == positionsList.Count - 1 ? positionsList.Count - 2 : positionsList.Count - 1;

                    if (ignoredPost && positionsList[otherNumber] + lengthsList[otherNumber] > x)
                        queryMarkers.Add(new int[] { text.Length - 3, text.Length, queryNumbersList[otherNumber] });

                    if (queryMarkers.Count == 0) queryMarkers = null;
                }
            }


            bool isFirstForFile = hits.isFirstForFile(itemIndex);
            bool isFirstForFolder = hits.isFirstForFolder(itemIndex);
            bool hasTitle;

            // A title is shown for rows without text, the first row, and the first row of a file.
            // Otherwise it is shown only when the previous row has no hits or sits on another
            // line.
            if (cacheItem == null) hasTitle = true;
            else if (isFirstForFile || ignorePositions || itemIndex == 0) hasTitle = true;
            else if (allowRecursion)
            {
                SearchFormResultItem previousResult = null;
                if (!resultsCache.TryGetValue(itemIndex - 1, out previousResult))
                    previousResult = buildSingleResultText(hits, itemIndex - 1, 0, false, verbosity, chunkCache, resultsCache);
                hasTitle = !previousResult.hasHits() || lineNumber != previousResult.lineNumber;
            }
            else hasTitle = false;

            // UseItemStyleForSubItems is false, so each column can be styled on its own.
            return new SearchFormResultItem(new ListViewItem(new string[] { path, filename, lineNumber.ToString(), text }) { UseItemStyleForSubItems = false },
                lineNumber, tokens, colours, hitStart, hitEnd, queryNumber,
                hitStart + hitOffset, hitEnd + hitOffset, isFirstForFile, isFirstForFolder, hasTitle, extension, queryMarkers);
        }

        /// <summary>
        /// True for punctuation, meaning any character that is not whitespace, not '_' and not a
        /// letter or digit.
        /// </summary>
        private static bool isDelimNotWhitespace(char c)
        {
            if (c != '_' && !IsLetterOrDigitNET4.IsLetterOrDigit(c)) return !char.IsWhiteSpace(c);
            return false;
        }

        public static void writeTextResults(ESSHitCollector hits, TextWriter outputFile, string lineFormat, bool highlightMatches, int verbosity,
            int start, int count, Dictionary<string, ESSIndexResultItem> chunkCache, Dictionary<int, SearchFormResultItem> resultsCache)
        {
            IntPtr std_out_handle = IntPtr.Zero;
            ushort startAttributes = 0;

            // Console colouring needs a real console. A zero or invalid handle, or a failed
            // buffer-info read, turns highlighting off, and the starting attributes are kept so
            // they can be restored after each coloured part.
            if (highlightMatches)
            {
                std_out_handle = NativeMethods.GetStdHandle(-11); // STD_OUTPUT_HANDLE
                highlightMatches = (std_out_handle.ToInt64() != 0) && (std_out_handle != NativeMethods.INVALID_HANDLE_VALUE);
                if (highlightMatches)
                {
                    NativeMethods.CONSOLE_SCREEN_BUFFER_INFO console_info;
                    if (NativeMethods.GetConsoleScreenBufferInfo(std_out_handle, out console_info)) startAttributes = (ushort)console_info.wAttributes;
                    else highlightMatches = false;
                }
            }

            hits.maxPathLength();
            for (int i = start; i < Math.Min(hits.length(), start + count); i++)
            {
                SearchFormResultItem result = null;
                if (!resultsCache.TryGetValue(i, out result))
                    result = buildSingleResultText(hits, i, 0, false, verbosity, chunkCache, resultsCache);

                string folder = result.listItem.SubItems[Cols.FOLDER].Text;
                string file = result.listItem.SubItems[Cols.FILE].Text;
                string line = result.listItem.SubItems[Cols.LINE].Text;
                string hit = result.listItem.SubItems[Cols.HIT].Text;
                string output;
                // Rows without hits use a fixed template instead of lineFormat.
                output = (result.hasHits()) ? lineFormat : ESSConstants.PATH_LINE_CONST + "#\"[]/";
                output = output.Replace("\\#", "\x1");
                output = output.Replace(ESSConstants.PATH_LINE_CONST + "%", folder);
                output = output.Replace(ESSConstants.PATH_LINE_CONST + "^", file);
                output = output.Replace(ESSConstants.PATH_LINE_CONST + "&", line);

                int hitStartIndex = -1;
                int hitEndIndex = -1;
                // The hit range in the output is the hit's column in its source line, shifted by
                // the position of the hit placeholder. hlPad is zero, so no padding is added.
                int hitStart = output.IndexOf(ESSConstants.PATH_LINE_CONST + "()");
                if (hitStart != -1)
                {
                    int hlPad = 0;

                    string pre = output.Substring(0, hitStart);
                    hitStartIndex = result.sourceStartChar + hlPad + hitStart;
                    hitEndIndex = result.sourceEndChar + hlPad + hitStart;
                    output = pre + new string(' ', hlPad) + output.Substring(hitStart);
                    output = output.Replace(ESSConstants.PATH_LINE_CONST+"()",hit);
                }
                
                // Expects the line to begin with the folder, one separator character and then the
                // file name. Each part is flushed before the attribute changes so that buffered
                // text is drawn in the colour set for it.
                if (highlightMatches)
                {
                    outputFile.Write(output.Substring(0, folder.Length + 1));
                    outputFile.Flush();
                    NativeMethods.SetConsoleTextAttribute(std_out_handle, (ushort)ConsoleColor.White);
                    outputFile.Write(output.Substring(folder.Length + 1, file.Length));
                    outputFile.Flush();
                    if (hitStartIndex != -1)
                    {
                        int endFile = folder.Length + 1 + file.Length;
                        NativeMethods.SetConsoleTextAttribute(std_out_handle, (ushort)startAttributes);
                        outputFile.Write(output.Substring(endFile, hitStartIndex - endFile));
                        outputFile.Flush();
                        NativeMethods.SetConsoleTextAttribute(std_out_handle, (ushort)ConsoleColor.Yellow);
                        outputFile.Write(output.Substring(hitStartIndex, hitEndIndex - hitStartIndex));
                        outputFile.Flush();
                        NativeMethods.SetConsoleTextAttribute(std_out_handle, (ushort)startAttributes);
                        outputFile.WriteLine(output.Substring(hitEndIndex));
                    }
                    else
                    {
                        NativeMethods.SetConsoleTextAttribute(std_out_handle, (ushort)startAttributes);
                        outputFile.WriteLine(output.Substring(folder.Length + 1 + file.Length));
                    }

                }
                else
                    outputFile.WriteLine(output);
            }
        }

        public static int hitMany(CompositeIndex index, string queryText, string currentPath,
            TextWriter outputFile, TextWriter errorFile, int verbosity, bool isPhrase, bool isCaseSensitive, bool isLoose, bool isFuzzy)
        {
            int resultCount;
            string output = "";

            Dictionary<string, ESSIndexResultItem> chunkCache = new Dictionary<string, ESSIndexResultItem>();
            Dictionary<int, SearchFormResultItem> resultsCache = new Dictionary<int, SearchFormResultItem>();
            ESSQueryParser analyser = new ESSQueryParser(isPhrase, isCaseSensitive, isLoose, isFuzzy);
            ESSHitCollector hits = index.compositeSearch(0, queryText, currentPath, false, SortOrder.FolderAscending, analyser, ref output, out resultCount);
            if (hits == null)
            {
                // A null result with a positive count means too many matches; with a zero count
                // the query had no terms.
                if (resultCount > 0) errorFile.WriteLine(ESSConstants.TOO_MANY_RESULTS);
                else errorFile.WriteLine("No query terms provided - no results found.");
                return 0;
            }
            // Prints every hit with a fixed folder, file and line template and asks for
            // highlighting, which writeTextResults turns off when there is no console.
            writeTextResults(hits, outputFile, ESSConstants.PATH_LINE_CONST + "%^1[" + ESSConstants.PATH_LINE_CONST + "&]3", true, verbosity, 0, hits.length(), chunkCache, resultsCache);

            if (output != "")
            {
                errorFile.WriteLine();
                errorFile.WriteLine(output);
            }

            // A positive count alongside returned hits adds a warning that the query may be too
            // broad.
            if (resultCount > 0)
            {
                errorFile.WriteLine();
                errorFile.WriteLine("The search string may be too broad to return the requested number of results (" + resultCount + "), use filters (exclude / sub-folder) to reduce the result set.");
            }

            return hits.length();
        }
    }
}
