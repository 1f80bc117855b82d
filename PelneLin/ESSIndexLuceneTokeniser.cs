/*
 * Splits text into single punctuation characters, runs of letters, digits and underscores, and
 * whitespace runs that end at a newline, lowercasing them unless case-sensitive. IncrementToken
 * takes each token from Next, which, by token style, passes whitespace tokens through, drops them
 * or glues them onto the following token. NextRawToken reads one character too far and pushes it
 * back through shared fields. Reset must run before the first token because it sets the reader.
 */
using System;
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;

namespace PelneLin
{
	class ESSIndexLuceneTokeniser : Tokenizer
	{
		private TextReader rd;
		private bool stored;
		private TokenIDAnalyzer.TokenStyle tseps;
		/// <summary>
		/// With quess set, last holds a character already read but not consumed; it is replayed
		/// before the reader is read again.
		/// </summary>
		private bool quess;
		private bool eof;
		private char last = ' ';
		/// <summary>
		/// Index of the last character read; starting at -1 gives the first character offset 0.
		/// </summary>
		private int totalRead = -1;
		private int startPos = -1;

		private ICharTermAttribute termAtt;
		private IOffsetAttribute offsetAtt;

		public ESSIndexLuceneTokeniser(TextReader reader, bool isCaseSensitive, TokenIDAnalyzer.TokenStyle emitWhitespace)
			: base(reader)
		{
			stored = isCaseSensitive;
			tseps = emitWhitespace;
			termAtt = AddAttribute<ICharTermAttribute>();
			offsetAtt = AddAttribute<IOffsetAttribute>();
		}

		public override void Reset()
		{
			base.Reset();
			rd = m_input;
			quess = false;
			eof = false;
			last = ' ';
			totalRead = -1;
			startPos = -1;
		}

		public sealed override bool IncrementToken()
		{
			ClearAttributes();
			Lucene.Net.Analysis.Token t = Next();
			if (t == null)
				return false;
			termAtt.SetEmpty().Append(t.ToString());
			offsetAtt.SetOffset(CorrectOffset(t.StartOffset), CorrectOffset(t.EndOffset));
			return true;
		}

		private Lucene.Net.Analysis.Token Next()
		{
			if (tseps == TokenIDAnalyzer.TokenStyle.Tokens)
				return NextRawToken();

			if (tseps == TokenIDAnalyzer.TokenStyle.None)
			{
				Lucene.Net.Analysis.Token local_Token = NextRawToken();
				while (local_Token != null && TrimNET4.Trim(local_Token.ToString()).Length == 0)
					local_Token = NextRawToken();

				return local_Token;
			}
			else
			{
				// Whitespace tokens are gathered and prefixed to the next real token, and a run
				// ending in a newline replaces whatever was gathered; for "a", space, newline, two
				// spaces, "b" the second token is newline, two spaces and "b". Trailing whitespace
				// with no token after it is dropped.
				string shingleTerm = "";
				Lucene.Net.Analysis.Token found = NextRawToken();
				while (found != null && TrimNET4.Trim(found.ToString()).Length == 0)
				{
					if (found.ToString().EndsWith("\n") == true)
						shingleTerm = "\n";
					else
						shingleTerm += found.ToString();
					found = NextRawToken();
				}
				
				if (found != null && shingleTerm != "")
					found.SetEmpty().Append(shingleTerm + found.ToString());

				return found;
			}
		}

		private Lucene.Net.Analysis.Token NextRawToken()
		{
			bool findingFirstChar = true;
			bool searchingFirstCharIsWhitespace = false;
			string term = "";
        
			while (!eof)
			{
				char c;
				if (quess)
				{
					// read over an ungotten char
					c = last;
					quess = false;
				}
				else
				{
					int i = rd.Read();
					if (i == -1)		// EOF
					{
						eof = true;
						break;
					}
					c = (char)i;
					totalRead++;
				}

				// A punctuation character is a token on its own when it comes first; otherwise it
				// ends the current run and is pushed back.
				if (!IsLetterOrDigitNET4.IsLetterOrDigit(c) && !Char.IsWhiteSpace(c) && c != '_')
				{
					if (findingFirstChar)
					{
						startPos = totalRead;
						term += c;
						break;
					}
					else
					{
						last = c;
						quess = true;
						break;
					}
				}
				else
				{
					if (findingFirstChar)
					{
						searchingFirstCharIsWhitespace = Char.IsWhiteSpace(c);
						startPos = totalRead;
					}
					else
					{
						// Switching between whitespace and word characters ends the run and pushes
						// the new character back.
						if (searchingFirstCharIsWhitespace != Char.IsWhiteSpace(c))
						{
							last = c;
							quess = true;
							break;
						}
					}
					term += c;
				}

				// The newline stays in its run and ends it, so a whitespace token never continues
				// past a newline.
				if (c == '\n')
					break;

				findingFirstChar = false;
			}

			if (term != "")
			{
				if (stored == false)
					term = term.ToLower();
				return new Lucene.Net.Analysis.Token(term, startPos, startPos + term.Length);
			}
			else
				return null;
		}
	}
}
