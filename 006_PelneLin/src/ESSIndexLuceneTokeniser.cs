using System;
using System.IO;
using Lucene.Net.Analysis;

namespace PelneLin
{
	class ESSIndexLuceneTokeniser : TokenStream
	{
		private TextReader rd;
		private bool stored;
		private ESSIndex.TokenSeparators tseps;
		private bool quess;
		private bool eof;
		private char last = ' ';
		private int totalRead = -1;
		private int startPos = -1;

		public ESSIndexLuceneTokeniser(TextReader reader, bool isCaseSensitive, ESSIndex.TokenSeparators emitWhitespace)
		{
			rd = reader;
			stored = isCaseSensitive;
			tseps = emitWhitespace;
		}

		public override Token Next()
		{
			if (tseps == ESSIndex.TokenSeparators.Tokens)
				return NextRawToken();

			if (tseps == ESSIndex.TokenSeparators.NonWhitespace)
			{
				Token local_Token = NextRawToken();
				while (local_Token != null && TrimNET4.Trim(local_Token.TermText()).Length == 0)
					local_Token = NextRawToken();

				return local_Token;
			}
			else
			{
				string shingleTerm = "";
				Token found = NextRawToken();
				while (found != null && TrimNET4.Trim(found.TermText()).Length == 0)
				{
					if (found.TermText().EndsWith("\n") == true)
						shingleTerm = "\n";
					else
						shingleTerm += found.TermText();
					found = NextRawToken();
				}
				
				if (found != null && shingleTerm != "")
					found.SetTermText(shingleTerm + found.TermText());

				return found;
			}
		}

		private Token NextRawToken()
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
						if (searchingFirstCharIsWhitespace != Char.IsWhiteSpace(c))
						{
							last = c;
							quess = true;
							break;
						}
					}
					term += c;
				}

				if (c == '\n')
					break;

				findingFirstChar = false;
			}

			if (term != "")
			{
				if (stored == false)
					term = term.ToLower();
				return new Token(term, startPos, startPos + term.Length);
			}
			else
				return null;
		}
	}
}
