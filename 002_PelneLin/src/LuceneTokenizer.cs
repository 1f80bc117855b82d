using Lucene.Net.Analysis;
using System;
using System.IO;
using System.Text;

namespace PelneLin
{
	/// <summary>
	/// Splits text into runs of word characters, runs of whitespace, and single other characters.
	/// Text is lowercased unless case-sensitive.
	/// </summary>
	class LuceneTokenizer : TokenStream
	{
		private TextReader _input;
		private int _iPosition = -1;

		private bool _isCaseSensitive;

		private LuceneAnalyzer.WhitespaceMode _whitespaceMode;

		private bool _bEOF = false;

		private char _cPending = ' ';
		private bool _bPendingExists = false;
		private int _iTokenStart = -1;

		public LuceneTokenizer(TextReader reader, bool isCaseSensitive, LuceneAnalyzer.WhitespaceMode emitWhitespace)
		{
			_input = reader;
			_isCaseSensitive = isCaseSensitive;
			_whitespaceMode = emitWhitespace;
		}

		/// <summary>
		/// Tokens mode returns every token, and IgnoreWhitespace drops whitespace-only ones. Any
		/// other mode prepends the preceding whitespace to the next word, e.g. "a  b" -&gt; [a] [
		/// b]. Whitespace at the end of input is dropped.
		/// </summary>
		public override Lucene.Net.Analysis.Token Next()
		{
			if (_whitespaceMode == LuceneAnalyzer.WhitespaceMode.Tokens)
			{
				return _NextIncludingWhitespace();
			}

			else if (_whitespaceMode == LuceneAnalyzer.WhitespaceMode.IgnoreWhitespace)
			{
				for (;;)
				{
					Lucene.Net.Analysis.Token token = _NextIncludingWhitespace();
					if (token == null || TrimNET4.Trim(token.TermText()).Length != 0)
					{
						return token;
					}
				}
			}

			else
			{
				string leading = "";

				for (;;)
				{
					Lucene.Net.Analysis.Token token = _NextIncludingWhitespace();

					if (token == null)
					{
						return null;
					}

					if (TrimNET4.Trim(token.TermText()).Length != 0)
					{
						if (leading != "")
						{
							token.SetTermText(leading + token.TermText());
						}
						return token;
					}

					// A run ending in a newline resets the prefix to "\n" and later runs are
					// appended, so "x \n  y" -> [x] [\n  y].
					if (token.TermText().EndsWith("\n"))
						leading = "\n";
					else
						leading += token.TermText();
				}
			}
		}

		private Lucene.Net.Analysis.Token _NextIncludingWhitespace()
		{
			// Whitespace mode? Rules:
			// - A word character is a letter, a digit or an underscore.
			// - A whitespace character is any character that is whitespace.
			// - A token must be composed of characters of the same type.
			// - A newline ends the current whitespace token.
			// 
			// "abc" -> [abc]
			// "abc def" -> [abc] [ ] [def]
			// "abc\ndef" -> [abc] [\n] [def]
			// " \n" -> [ \n]

			bool first = true;
			bool isWs = false;
			StringBuilder sb = new StringBuilder();

			while (_bEOF == false)
			{
				char c;

				if (_bPendingExists)
				{
					c = _cPending;
					_bPendingExists = false;
				}
				else
				{
					// _iPosition starts at -1, so the first character read is at 0. A pushed-back
					// character keeps the position it was read at.
					int i = _input.Read();

					if (i == -1)
					{
						_bEOF = true;
						break;
					}

					c = (char) i;
					_iPosition += 1;
				}

				// A switch between word and whitespace pushes the character back so it starts the
				// next token.
				if (IsLetterOrDigitNET4.IsLetterOrDigit(c) || Char.IsWhiteSpace(c) || c == '_') // NB: isWhiteSpace includes NEL \x85
				{
					if (first)
					{
						isWs = Char.IsWhiteSpace(c);
						_iTokenStart = _iPosition;
					}
					else if (isWs != Char.IsWhiteSpace(c))
					{
						_cPending = c;
						_bPendingExists = true;
						break;
					}
					sb.Append(c);
					if (c == '\n')
					{
						break;
					}
				}
				else
				{
					// Non-letter. Immediately terminates current word (if not first).
					// Becomes own word.
					if (first)
					{
						_iTokenStart = _iPosition;
						sb.Append(c);
						break;
					}
					else
					{
						// push back
						_cPending = c;
						_bPendingExists = true;
						break;
					}
				}

				first = false;
			}

			string s = sb.ToString();

			// Empty only at end of input. Once _bEOF is set, every later call returns null, which
			// ends the stream for Next.
			if (s != "")
			{
				if (!_isCaseSensitive)
				{
					s = s.ToLower();
				}
				return new Lucene.Net.Analysis.Token(s, _iTokenStart, (_iTokenStart + s.Length));
			}
			else
			{
				return null;
			}
		}
	}
}
