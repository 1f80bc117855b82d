/*
 * Colouring tests run the parser on a snippet, with the language picked by file extension. Each
 * token is mapped to its colour, and the tests check keywords, comments, strings, HTML parts,
 * embedded script and code blocks, and that an unknown extension gives plain text everywhere.
 */
using System.Collections.Generic;
using PelneLin;
using Xunit;

namespace PelneLin.Tests
{
	public class ColouriserTests
	{
		/// <summary>
		/// Tokens and colours come back as two parallel sliding arrays walked with one counter; a
		/// token that appears twice keeps the colour of its last occurrence, because later entries
		/// overwrite earlier ones.
		/// </summary>
		static Dictionary<string, Colour> colour(string code, string extension)
		{
			SlidingArray<string> tokens;
			SlidingArray<Colour> colours;
			new Parser(code, extension).ExtractSymbols(out tokens, out colours);
			var result = new Dictionary<string, Colour>();
			int i = 0;
			foreach (string token in tokens)
				result[token.Trim()] = colours[i++];
			return result;
		}

		[Fact]
		public void CSharpKeywordCommentAndString()
		{
			var c = colour("class Foo\n{\n\t// note here\n\tstring s = \"text\";\n}\n", ".cs");
			Assert.Equal(Colour.Keyword, c["class"]);
			Assert.Equal(Colour.PlainText, c["Foo"]);
			Assert.Equal(Colour.Comment, c["note"]);
			Assert.Equal(Colour.String, c["text"]);
			Assert.Equal(Colour.Keyword, c["string"]);
		}

		[Fact]
		public void HtmlWithEmbeddedScript()
		{
			// Inside the script element the text is coloured as JavaScript, so var is a keyword
			// and the quoted word a string.
			var c = colour("<html>\n<!-- remark -->\n<script type=\"text/javascript\">\nvar x = 'word';\n</script>\n</html>\n", ".htm");
			Assert.Equal(Colour.HTMLElementName, c["html"]);
			Assert.Equal(Colour.HTMLComment, c["remark"]);
			Assert.Equal(Colour.HTMLAttributeName, c["type"]);
			Assert.Equal(Colour.Keyword, c["var"]);
			Assert.Equal(Colour.String, c["word"]);

			// In an .aspx page the code between <% and %> is coloured as code, so foreach comes
			// out as a keyword.
			c = colour("<%@ Page Language=\"C#\" %>\n<script type=\"text/javascript\">\nvar x = 1;\n</script>\n<% foreach (int n in list) { } %>\n", ".aspx");
			Assert.Equal(Colour.Keyword, c["foreach"]);
		}

		[Fact]
		public void UnknownExtensionIsPlainText()
		{
			// The same kind of text that gave keyword, comment and string colours under .cs stays
			// plain here.
			var c = colour("class Foo // note \"text\"\n", ".zzz");
			Assert.All(c.Values, v => Assert.Equal(Colour.PlainText, v));
			Assert.Equal(Colour.PlainText, c["class"]);
		}
	}
}
