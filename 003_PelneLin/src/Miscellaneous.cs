using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Microsoft.VisualStudio.CommandBars;
using EnvDTE;
using EnvDTE80;

using Lucene.Net.Index;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;


using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;

using System.Windows;

using Directory = System.IO.Directory;


using System.Runtime;
using System.Security.Cryptography;

using System.Runtime.InteropServices;

namespace PelneLin
{
    class OperationAbortedException : Exception
    {
        public OperationAbortedException()
        {
        }
    }

    /* Lucene.NET extensions follow */


    /// <summary>
    /// Deletion policy that keeps commits for a certain amount of time
    /// Lucene must keep commits until IndexReaders (IndexSearcher) close and GC. Although you might be doing .Close(),
    /// IndexReaders may remain open
    /// </summary>
    class TimedIndexDeletionPolicy : IndexDeletionPolicy
    {
        DirectoryInfo _dir;
        FSDirectory _d;

        public TimedIndexDeletionPolicy(FSDirectory d)
        {
            _d = d;
            _dir = d.GetDirectory();
        }

        void IndexDeletionPolicy.OnCommit(System.Collections.IList commits)
        {
            delete(commits);
        }

        /// <summary>
        /// Applying the same rule on init prunes stale commits left over from earlier sessions as
        /// soon as the index is opened.
        /// </summary>
        void IndexDeletionPolicy.OnInit(System.Collections.IList commits)
        {
            delete(commits);
        }

        /// <summary>
        /// Each commit except the last is deleted only when the commit after it is examined, so the
        /// final entry in the list is never deleted here. The age that decides it is that of the
        /// following commit's segments file, so a commit goes once it has been superseded for
        /// longer than EnvDTEHelper.SecondsToKeepIndexes.
        /// </summary>
        void delete(System.Collections.IList commits)
        {
            IndexCommit cPrev = null;

            foreach (IndexCommit c in commits)
            {
                if (cPrev != null)
                {
                    string sCommitFile = Path.Combine(_dir.FullName, c.GetSegmentsFileName());

                    FileInfo fi = new FileInfo(sCommitFile);

                    // If the segments file is missing, FileInfo.CreationTime reports a far-past
                    // time, so the age exceeds the window and the previous commit is deleted.
                    TimeSpan ts = DateTime.Now.Subtract(fi.CreationTime);

                    if (ts.TotalSeconds > EnvDTEHelper.SecondsToKeepIndexes)
                        cPrev.Delete();
                }

                cPrev = c;
            }
        }
    }

    /* Class that assists with monitoring directories. */
    class DirectoryUpdateWatcher : FileSystemWatcher
    {
        ~DirectoryUpdateWatcher()
        {
            log4net.ILog _log = log4net.LogManager.GetLogger(this.GetType());

            _log.Info("DirectoryUpdateWatcher is cleaning up for " + this.Path + ".");
        }
    }

    /* This class converts an alphanumeric string into a series of tokens. So if the string is 
     * "int i = 0;", you will get a different token for the letters "int", the letter "i", the 
     * symbol "=", the number "0", and finally a token for the symbol ";".  This is used by the 
     * .NET SourceTokenizer, but can be used for the tokenization of any alphanumeric string. */
    class AlphanumericTokenStream : TokenStream
    {
        TextReader _reader;

        bool _fIsCaseSensitive;

        PelneLin.WhitespaceAnalyzer.EmitWhitespace _emitWhitespace;

        /* Create an AlphanumericTokenStream from the given TextReader as an AlphanumericTokenStream */
        public AlphanumericTokenStream(TextReader reader, bool isCaseSensitive, PelneLin.WhitespaceAnalyzer.EmitWhitespace emitWhitespace)
        {
            _reader = reader;
            _fIsCaseSensitive = isCaseSensitive;
            _emitWhitespace = emitWhitespace;
        }

        private bool _fReadString = false;

        /* This are some variables that help maintain state between calls. */
        private char _charStringReadBuffer = ' ';
        /// <summary>
        /// Counts characters read, so the first character sits at offset 0. A pushed-back character
        /// is not counted again.
        /// </summary>
        private int _nPositionReadBuffer = -1;
        private int _nPositionTokenBufferStart = -1;


        private bool _fEndOfStream = false;

        /* Get the next token from the stream */
        public override Token Next()
        {
            string sSpaceCollector = "";

            /* Determine if the SourceTokenizer wants to tokenize whitespace */
            if (_emitWhitespace == PelneLin.WhitespaceAnalyzer.EmitWhitespace.Tokens)
                return NextToken();

            /* If the SourceTokenizer wants to completely ignore whitespace, we just work our way 
             * through the tokens, and return when we find a token with content. */
            if (_emitWhitespace == PelneLin.WhitespaceAnalyzer.EmitWhitespace.Ignore)
            {
                Token t = NextToken();

                // Tokens whose trimmed text is empty are skipped; null still means the end of the
                // stream.
                while (t != null && PelneLin.TrimNET4.Trim(t.TermText()).Length == 0)
                {
                    t = NextToken();
                }

                return t;
            }

            /* The last option is that the SourceTokenizer wants to collect whitespace as part of 
             * the next token.  This loop behaves like the Ignore loop above, but saves the 
             * whitespace between the tokens it returns. */
            Token tSpace = NextToken();

            // Whitespace tokens end at each newline, so a run like "  \n\n    " arrives as several
            // tokens. A line break resets the collector, so only the last line break and the
            // indentation after it are kept. For "a  \n\n    b", the token returned after "a" is
            // "\n    b".
            while (tSpace != null && PelneLin.TrimNET4.Trim(tSpace.TermText()).Length == 0)
            {
                if (tSpace.TermText().EndsWith(@"
"))
                    sSpaceCollector = @"
";
                else
                    sSpaceCollector += tSpace.TermText();

                tSpace = NextToken();
            }


            /* If tSpace is null, then we have reached the end of the stream.  Otherwise, we add 
             * the whitespace we have collected to it and return it. */
            if (!(tSpace == null))
            {
                // Only the term text grows here; the offsets still cover just the visible token,
                // so start and end no longer match the term's length.
                if (sSpaceCollector != "")
                    tSpace.SetTermText(sSpaceCollector + tSpace.TermText());
            }
            return tSpace;
        }

        /* Return the next token */
        private Token NextToken()
        {
            bool letters = true;
            bool ws = false;

            StringBuilder b = new StringBuilder();

            /* Rather than reading a single character at a time, we read character strings of the 
             * same "type" from the reader.  First, we determine if the next character is a symbol, 
             * or a letter/digit. */
            while (!_fEndOfStream)
            {
                char c;

                /* To account for the fact that we read a non-matching character, we have a state 
                 * that indicates the reader should process this last matching character. */
                if (_fReadString)
                {
                    c = _charStringReadBuffer;
                    _fReadString = false;
                }
                else
                {
                    /* Read from the text file */
                    int i = _reader.Read();

                    /* End of the file */
                    if (i == -1)
                    {
                        // Stays set, so every later call returns null.
                        _fEndOfStream = true;
                        break;
                    }

                    /* Pull our character out of the number */
                    c = (char)i;
                    _nPositionReadBuffer++;
                }


                /* If the character is a symbol (not a letter, digit, whitespace or _ character), 
                 * then we break out of our reading loop, and return that as our string. */
                if (!(IsLetterOrDigitNET4.IsLetterOrDigit(c) || Char.IsWhiteSpace(c) || (c.ToString() == "_")))
                {
                    // letters is true only before the token's first character is accepted. A
                    // symbol there becomes a one-character token; otherwise it is pushed back and
                    // ends the current run.
                    if (letters)
                    {
                        _nPositionTokenBufferStart = _nPositionReadBuffer;

                        b.Append(c);
                        break;
                    }

                    _charStringReadBuffer = c;
                    _fReadString = true;

                    break;
                }

                /* If this character is the first character we've looked at as part of a potential 
                 * returned string, we test to see if it's whitespace or an alphanumeric.  We will 
                 * return a token that is all alphanumeric, or all whitespace (no mix) */
                if (letters)
                {
                    ws = Char.IsWhiteSpace(c);
                    _nPositionTokenBufferStart = _nPositionReadBuffer;
                }
                else
                {
                    // A switch between whitespace and non-whitespace ends the token, and the
                    // switching character is pushed back.
                    if (!(ws == Char.IsWhiteSpace(c)))
                    {
                        _charStringReadBuffer = c;
                        _fReadString = true;
                        break;
                    }
                }


                b.Append(c);

                // Ending on a newline makes each line break the last character of its whitespace
                // token, which Next relies on when collecting whitespace.
                if (c == '\n')
                {
                    break;
                }


                letters = false;
            }


            string termText = b.ToString();

            /* If the termText is a string of all 0 length, we just return null, as if we'd actually 
             * read something 0 in size.  Otherwise, we return our token as non-case sensitive (lower), 
             * and have the calling method enforce the case sensitivty of the SourceTokenizer.  This 
             * is important later when we're trying to determine what parts of the string to 
             * highlight (ignoring the case sensitive part, and highlighting the entire result, if 
             * we're in case sensitive mode) */
            if (!(termText == ""))
            {
                // Lower-casing happens only here; in case-sensitive mode the text is returned as
                // read.
                if (!_fIsCaseSensitive)
                    termText = termText.ToLower();

                return new Token(termText, _nPositionTokenBufferStart, _nPositionTokenBufferStart + termText.Length);
            }

            return null;
        }
    }

    /* The listing of names of the token classes that the .NET SourceTokenizer assigns to tokens.  The order 
     * of these and their underlying integer identifier is extremely important, because it determines the 
     * assignment of the color information to a particular Text position. */
    enum TokenClass
    {
        /// <summary>
        /// Values are implicit: PlainText is 0 and each following member is one more, so inserting
        /// or reordering a member shifts every value after it.
        /// </summary>
        PlainText,
        PlainTextLine,
        Keyword,
        String,
        RawString,
        Character,
        PreprocessorKeyword,
        RegionKeyword,
        BlockComment,
        InlineComment,
        HTMLAttributeName,
        HTMLAttributeEquals,
        HTMLAttributeValueSingle,
        HTMLAttributeValueDouble,
        HTMLAttributeValueNone,
        HTMLAttributeValueCloseQuote,
        HTMLComment,
        HTMLElementName,
        HTMLEntity,
        HTMLASPScriptOpen,
        HTMLASPScriptClose,
        HTMLASPDirectiveOpen,
        HTMLASPDirectiveClose,
        HTMLPHPScriptOpen,
        HTMLPHPScriptClose,
        HTMLPHPDirectiveOpen,
        HTMLPHPDirectiveClose,
        HTMLClientSideScript,
        HTMLTagDelimiterOpen,
        HTMLTagDelimiterClose,
        CSSSelector,
        CSSRuleBody,
        CSSPropertyName,
        CSSColon,
        CSSPropertyValue,
        CSSStringValueDouble,
        CSSStringValueSingle,
        CSSClosingBrace,
        CSSComment,
        NaughtySymbol,
        BackprimeIdentifier,
        SingleQuotedString,
        DoubleQuotedString,
        TripleSingleQuotedString,
        TripleDoubleQuotedString,
        DefinitionKeyword,
        Definition,
        Heredoc,
        Pop
    }
}
