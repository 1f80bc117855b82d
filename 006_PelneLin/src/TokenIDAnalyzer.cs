using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Lucene.Net.Analysis;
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

        public override TokenStream TokenStream(String fieldName, TextReader reader)
        {
            return new TokenIDTokenizer(reader, caseSensitive, emitWhitespace);
        }

        public SlidingArray<string> getTokenArray(TextReader reader, int maxCacheSize)
        {
            return new SlidingArray<string>(tokens(reader), maxCacheSize);
        }

        public IEnumerator<string> tokens(TextReader reader)
        {
            TokenStream tokens = this.TokenStream("", reader);
            while (true)
            {
                Lucene.Net.Analysis.Token t = tokens.Next();
                if (t != null) yield return t.TermText();
                else
                {
                    reader.Close();
                    break;
                }
            }
        }

    }
}
