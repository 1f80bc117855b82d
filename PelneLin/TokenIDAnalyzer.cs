/*
 * A Lucene analyzer that tokenises text with ESSIndexLuceneTokeniser, using the given case
 * sensitivity and whitespace style. It exposes the resulting terms as a lazy string sequence, or
 * as a SlidingArray window over that sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;

namespace PelneLin
{
    class TokenIDAnalyzer : Analyzer
    {
        public enum TokenStyle
        {
            None,
            Tokens,
            Prefixes
        }

        private bool caseSensitive;
        private TokenStyle emitWhitespace;
        public TokenIDAnalyzer(bool isCaseSensitive, TokenStyle emitWhitespace)
        {
            this.caseSensitive = isCaseSensitive;
            this.emitWhitespace = emitWhitespace;
        }

        protected override TokenStreamComponents CreateComponents(String fieldName, TextReader reader)
        {
            return new TokenStreamComponents(new ESSIndexLuceneTokeniser(reader, caseSensitive, emitWhitespace));
        }

        /// <summary>
        /// maxCacheSize becomes the window size, so callers that read by index can only look back
        /// within it.
        /// </summary>
        public SlidingArray<string> getTokenArray(TextReader reader, int maxCacheSize)
        {
            return new SlidingArray<string>(tokens(reader), maxCacheSize);
        }

        /// <summary>
        /// Runs lazily, so nothing is read until the first MoveNext. Reset must come before
        /// IncrementToken, and after the last term the stream is ended and disposed and the reader
        /// is closed.
        /// </summary>
        public IEnumerator<string> tokens(TextReader reader)
        {
            TokenStream tokens = this.GetTokenStream("", reader);
            ICharTermAttribute term = tokens.AddAttribute<ICharTermAttribute>();
            tokens.Reset();
            while (true)
            {
                if (tokens.IncrementToken()) yield return term.ToString();
                else
                {
                    tokens.End();
                    tokens.Dispose();
                    reader.Close();
                    break;
                }
            }
        }

    }
}
