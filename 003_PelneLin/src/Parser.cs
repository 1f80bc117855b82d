/*
 * Turns source text into coloured, language-aware token runs for display, choosing the lexer rules
 * by file extension. The constructor fills static per-language tables once, each mapping a lexer
 * state to an ordered list of ScanData matchers. It then tokenises the code through Show.
 * ExtractSymbols walks the tokens one line (or one capped section) per call. It uses three
 * parallel stacks (lexer state, colour, language) so that embedded blocks can be entered and left:
 * ASP/PHP script tags, `<script>` and `<style>` inside HTML. ExtractSymbolsEnumerator drives that
 * per-line method lazily and flattens its output into two sliding arrays, one of tokens and one of
 * colours.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PelneLin
{
	/// <summary>
	/// Scanning position, lexer stacks and the current rule table are per instance, but the rule
	/// tables and extension map are static and shared by every instance. A Parser is used by
	/// calling Show (the constructor already does this once) and then either the single-line
	/// ExtractSymbols repeatedly or the two-array ExtractSymbols once.
	/// </summary>
	internal class Parser
	{
		#region Constants

		/// <summary>
		/// Window size given to every SlidingArray this class creates. Because it is four chunks,
		/// slideLength / 4 equals Index.CHUNK_SIZE, which bounds how far back the script-tag
		/// attribute scan may reach.
		/// </summary>
		private static readonly int slideLength = Index.CHUNK_SIZE * 4;
		private static readonly char[] whitespace = new char[] { ' ', '\t', '\r', '\n' };

		#endregion Constants

		#region Global constant data

		/// <summary>
		/// Rule tables keyed first by language, then by lexer state. Within each array the first
		/// entry that matches wins, because ExtractSymbols stops at the first match. Several
		/// languages point at the same inner dictionary object.
		/// </summary>
		private static Dictionary<Language, Dictionary<LexState, ScanData[]>> data = new Dictionary<Language, Dictionary<LexState, ScanData[]>>();

		/// <summary>
		/// Maps a lowercase extension without a dot to a language. Unknown keys fall back to
		/// Language.None in the constructor.
		/// </summary>
		private static Dictionary<string, Language> languages = new Dictionary<string, Language>();
		/// <summary>
		/// Set only after every static table is built, so later constructors skip the whole setup
		/// block.
		/// </summary>
		private static bool initialized = false;
		/// <summary>
		/// Language picked for the latest script block. It starts as VBScript and is overwritten by
		/// tag detection.
		/// </summary>
		private Language currentScriptLanguage = Language.VBScript;
		/// <summary>
		/// Language set by an ASP directive block. A bare script block with no detectable language
		/// marker falls back to this value.
		/// </summary>
		private Language pageLanguage = Language.VBScript;
		/// <summary>
		/// pos is the index of the next token to test. preprocessed is the index of the first token
		/// not yet emitted in a section. lineStartSum counts tokens (trimmed line ends and blank
		/// tokens) left out of the emitted-token numbering.
		/// </summary>
		private int pos,
			preprocessed,
			lineStartSum;
		/// <summary>
		/// True from the start of each ExtractSymbols call until the first step that advances
		/// without a pending empty match. Matchers flagged onlyAtStart are tried only while it is
		/// true.
		/// </summary>
		private bool begin;
		/// <summary>
		/// state and colourState are always pushed and popped together, so they keep the same
		/// depth. The top of colourState is the colour given to the section being flushed.
		/// </summary>
		private Stack<LexState> state;
		private Stack<Colour> colourState;
		/// <summary>
		/// Stack of active languages. InternalReset pushes onto it, and the closing of script
		/// blocks pops it, after which charData is reloaded from the new top.
		/// </summary>
		private Stack<Language> languageState;
		/// <summary>
		/// Lowercased name token of the element being read, with its token index in
		/// partialTagStart. It is checked when the tag closes to spot script and style blocks, and
		/// cleared afterwards.
		/// </summary>
		private string partialTag = "";
		private int partialTagStart;
		/// <summary>
		/// Token stream produced by Show. Sections are cut from it by index range.
		/// </summary>
		private SlidingArray<string> input;
		/// <summary>
		/// Rule table of the language on top of languageState. Every state that can be pushed must
		/// be a key here, or the dictionary indexer throws KeyNotFoundException.
		/// </summary>
		private Dictionary<LexState, ScanData[]> charData;

		#endregion Global constant data

		#region Constructors

		/// <summary>
		/// The extension is matched after lowering and without any dot handling, so ".cs" would
		/// find no entry and give Language.None. Stacks are created empty before InternalReset, so
		/// after construction languageState holds exactly one language, which the None fast path in
		/// ExtractSymbolsEnumerator relies on.
		/// </summary>
		public Parser(string code, string extension)
		{
			// Static tables are filled by the first Parser constructed; every later instance
			// reuses them.
			if (!initialized)
			{
				// Style sheet

				Dictionary<LexState, ScanData[]> styleSheetData = new Dictionary<LexState, ScanData[]>();

				// These five languages share one dictionary object, so adding or changing a state
				// here changes all of them.
				data[Language.C] = styleSheetData;
				data[Language.CPlusPlus] = styleSheetData;
				data[Language.CSharp] = styleSheetData;
				data[Language.JSharp] = styleSheetData;
				data[Language.JScript] = styleSheetData;

				// Order matters because the first match wins: "@\"" is tried before "\"" so a
				// verbatim string is not read as a plain one, and "#region" before "#" so regions
				// get their own state.
				styleSheetData.Add(LexState.PlainText,
				                   new ScanData[]
				                   {
				                   	new ScanData("@\"", LexState.RawString),
				                   	new ScanData("\"", LexState.String),
				                   	new ScanData("'", LexState.Character),
				                   	new ScanData("//", LexState.InlineComment),
				                   	new ScanData("/*", LexState.BlockComment),
				                   	new BlockToggleScanData("#region", LexState.RegionKeyword, 2),
				                   	new BlockToggleScanData("#", LexState.PreprocessorKeyword),
				                   	new WordScanData("", LexState.Keyword),
				                   	new CancelableScanData("?>", LexState.HTMLASPScriptClose),
				                   	new CancelableScanData("?>", LexState.HTMLPHPScriptClose)
				                   });

				// Repeats the PlainText openers so a string or comment can start straight after a
				// word. StopLoopScanData("") sits last, so it is tried only after every other
				// entry has failed.
				styleSheetData.Add(LexState.Keyword,
				                   new ScanData[]
				                   {
				                   	new ScanData("@\"", LexState.RawString),
				                   	new ScanData("\"", LexState.String),
				                   	new ScanData("'", LexState.Character),
				                   	new ScanData("//", LexState.InlineComment),
				                   	new ScanData("/*", LexState.BlockComment),
				                   	new BlockToggleScanData("#region", LexState.RegionKeyword, 2),
				                   	new BlockToggleScanData("#", LexState.PreprocessorKeyword),
				                   	new CancelableScanData("?>", LexState.HTMLASPScriptClose),
				                   	new CancelableScanData("?>", LexState.HTMLPHPScriptClose),
				                   	new ScanData(@"\", LexState.Keyword),
				                   	new WordScanData("", LexState.Keyword),
				                   	new StopLoopScanData("")
				                   });

				// Entries whose next state equals the current one do not cut a section (see the
				// state check in ExtractSymbols); the scan just jumps over them. So a doubled or
				// backslash-escaped quote is consumed before the closing "\"" entry can see it.
				styleSheetData.Add(LexState.String,
				                   new ScanData[]
				                   {
				                   	new ScanData("\"\"", LexState.String),
				                   	new ScanData("\\\"", LexState.String),
				                   	new StopLoopScanData(@"\"),
				                   	new StopLoopScanData("\"")
				                   });

				// A run of three quotes is listed before the single closing quote, so it is
				// skipped as one step inside the string.
				styleSheetData.Add(LexState.RawString,
				                   new ScanData[]
				                   {
				                   	new ScanData("\"\"\"", LexState.RawString),
				                   	new StopLoopScanData("\"")
				                   });

				// Escaped backslash and escaped quote are consumed in-state before the closing
				// quote entry is tried.
				styleSheetData.Add(LexState.Character,
				                   new ScanData[]
				                   {
				                   	new ScanData(@"\\", LexState.Character),
				                   	new ScanData(@"\'", LexState.Character),
				                   	new StopLoopScanData(@"\"),
				                   	new StopLoopScanData("'")
				                   });

				// A preprocessor line ends at the first matching stop entry; "\r" covers the plain
				// line end.
				styleSheetData.Add(LexState.PreprocessorKeyword,
				                   new ScanData[]
				                   {
				                   	new StopLoopScanData(@"\"),
				                   	new StopLoopScanData("#"),
				                   	new StopLoopScanData("\r")
				                   });

				// Cancelable entries replace the top state instead of pushing, so the rest of a
				// #region line becomes PlainTextLine at the same stack depth.
				styleSheetData.Add(LexState.RegionKeyword,
				                   new ScanData[]
				                   {
				                   	new CancelableScanData(@"\", LexState.PlainTextLine),
				                   	new CancelableScanData("#", LexState.PlainTextLine),
				                   	new StopLoopScanData("\r")
				                   });

				// The first entry keeps the comment state, so that sequence is stepped over rather
				// than ending the comment at its "\r".
				styleSheetData.Add(LexState.InlineComment,
				                   new ScanData[]
				                   {
				                   	new ScanData(@"\\r\n", LexState.InlineComment),
				                   	new StopLoopScanData("\r")
				                   });

				// Both states have a single terminator and no inner rules.
				styleSheetData.Add(LexState.PlainTextLine, new ScanData[] { new StopLoopScanData("\r") });
				styleSheetData.Add(LexState.BlockComment, new ScanData[] { new StopLoopScanData("*/") });

				// VB

				Dictionary<LexState, ScanData[]> vbStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// VB and VBScript share this dictionary object.
				data[Language.VB] = vbStyleSheetData;
				data[Language.VBScript] = vbStyleSheetData;

				// "Rem" is tried before the generic word matcher so it opens a comment rather than
				// being read as a keyword.
				vbStyleSheetData.Add(LexState.PlainText,
				                     new ScanData[]
				                     {
				                     	new ScanData("\"", LexState.String),
				                     	new ScanData("'", LexState.InlineComment),
				                     	new WordScanData("Rem", LexState.InlineComment, 1),
				                     	new WordScanData("", LexState.Keyword),
				                     	new CancelableScanData("?>", LexState.HTMLASPScriptClose),
				                     	new CancelableScanData("?>", LexState.HTMLPHPScriptClose)
				                     });

				// Same openers as PlainText, with the empty stop entry last as in the C-family
				// Keyword table.
				vbStyleSheetData.Add(LexState.Keyword,
				                     new ScanData[]
				                     {
				                     	new ScanData("\"", LexState.String),
				                     	new ScanData("'", LexState.InlineComment),
				                     	new WordScanData("Rem", LexState.InlineComment, 1),
				                     	new ScanData(@"\", LexState.Keyword),
				                     	new WordScanData("", LexState.Keyword),
				                     	new CancelableScanData("?>", LexState.HTMLASPScriptClose),
				                     	new CancelableScanData("?>", LexState.HTMLPHPScriptClose),
				                     	new StopLoopScanData("")
				                     });

				// A doubled quote stays inside the string, so only a lone quote ends it.
				vbStyleSheetData.Add(LexState.String,
				                     new ScanData[]
				                     {
				                     	new ScanData("\"\"", LexState.String),
				                     	new StopLoopScanData("\"")
				                     });

				vbStyleSheetData.Add(LexState.InlineComment, new ScanData[] { new StopLoopScanData("\r") });

				// SQL

				Dictionary<LexState, ScanData[]> sqlStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// SQL has its own table not shared with another language.
				data[Language.SQL] = sqlStyleSheetData;

				// "'" and "\"" open separate string states so each can only be closed by its own
				// quote.
				sqlStyleSheetData.Add(LexState.PlainText,
				                      new ScanData[]
				                      {
				                      	new ScanData("'", LexState.SingleQuotedString),
				                      	new ScanData("\"", LexState.DoubleQuotedString),
				                      	new ScanData("--", LexState.InlineComment),
				                      	new ScanData("/*", LexState.BlockComment),
				                      	new WordScanData("", LexState.Keyword)
				                      });

				sqlStyleSheetData.Add(LexState.Keyword,
				                      new ScanData[]
				                      {
				                      	new ScanData("'", LexState.SingleQuotedString),
				                      	new ScanData("\"", LexState.DoubleQuotedString),
				                      	new ScanData("--", LexState.InlineComment),
				                      	new ScanData("/*", LexState.BlockComment),
				                      	new ScanData(@"\", LexState.Keyword),
				                      	new WordScanData("", LexState.Keyword),
				                      	new StopLoopScanData("")
				                      });

				// Two single quotes stay in-state, so a doubled quote inside a SQL literal does
				// not end it.
				sqlStyleSheetData.Add(LexState.SingleQuotedString,
				                      new ScanData[] { new ScanData("''", LexState.SingleQuotedString), new StopLoopScanData("'") });

				sqlStyleSheetData.Add(LexState.DoubleQuotedString,
				                      new ScanData[] { new ScanData(@"\""", LexState.DoubleQuotedString), new StopLoopScanData("\"") });

				sqlStyleSheetData.Add(LexState.InlineComment, new ScanData[] { new StopLoopScanData("\r") });
				sqlStyleSheetData.Add(LexState.BlockComment, new ScanData[] { new StopLoopScanData("*/") });

				// HTML/XML

				Dictionary<LexState, ScanData[]> htmlStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// HTML and XML share this dictionary object.
				data[Language.HTML] = htmlStyleSheetData;
				data[Language.XML] = htmlStyleSheetData;

				// First match wins, so the longer openers come first. "<%@" is tried before "<%",
				// and "<?php" before "<?" before "<"; otherwise a directive or PHP block would be
				// read as an ordinary tag.
				htmlStyleSheetData.Add(LexState.PlainText,
				                       new ScanData[]
				                       {
				                       	new ScanData("]]>", LexState.PlainText),
				                       	new ScanData("-->", LexState.PlainText),
				                       	new ScanData("<!--", LexState.HTMLComment),
				                       	new ScanData("&", LexState.HTMLEntity),
				                       	new ScanData("<%@", LexState.HTMLASPDirectiveOpen),
				                       	new ScanData("<%", LexState.HTMLASPScriptOpen),
				                       	new ScanData("<?php", LexState.HTMLPHPScriptOpen),
				                       	new ScanData("<?", LexState.HTMLTagDelimiterOpen),
				                       	new ScanData("<", LexState.HTMLTagDelimiterOpen)
				                       });

				// Entities end at ";" or, failing that, at the next "<".
				htmlStyleSheetData.Add(LexState.HTMLComment, new ScanData[] { new StopLoopScanData("-->") });
				htmlStyleSheetData.Add(LexState.HTMLEntity, new ScanData[] { new StopLoopScanData(";"), new StopLoopScanData("<") });
				// The switch in ExtractSymbols acts when a match happens while one of the three
				// open states is on top. It reads the tag text that follows and pushes the script
				// language.
				htmlStyleSheetData.Add(LexState.HTMLASPScriptOpen, new ScanData[] { new StopLoopScanData("%>"), new ScanData(@"%>", LexState.PlainText) });
				htmlStyleSheetData.Add(LexState.HTMLASPScriptClose, new ScanData[] { new CancelableScanData(@"%>", LexState.PlainText) });
				// The cancelable entry switches the directive into attribute-name parsing at the
				// same stack depth.
				htmlStyleSheetData.Add(LexState.HTMLASPDirectiveOpen, new ScanData[] { new StopLoopScanData("%>"), new CancelableScanData("%>", LexState.HTMLAttributeName) });
				htmlStyleSheetData.Add(LexState.HTMLASPDirectiveClose, new ScanData[] { new StopLoopScanData("%>") });
				htmlStyleSheetData.Add(LexState.HTMLPHPScriptOpen, new ScanData[] { new StopLoopScanData("?>"), new ScanData(@"?>", LexState.PlainText) });
				htmlStyleSheetData.Add(LexState.HTMLPHPScriptClose, new ScanData[] { new CancelableScanData(@"?>", LexState.PlainText) });
				// A single cancelable entry swaps the tag opener for HTMLElementName. That is the
				// transition ExtractSymbols watches for to record partialTag.
				htmlStyleSheetData.Add(LexState.HTMLTagDelimiterOpen, new ScanData[] { new CancelableScanData("", LexState.HTMLElementName) });
				htmlStyleSheetData.Add(LexState.HTMLTagDelimiterClose, new ScanData[] { new StopLoopScanData(">") });

				// "/>" is listed before ">" so a self-closing end is tried first. All entries are
				// cancelable, so moving from the name to attributes or to the closer keeps the
				// stack depth.
				htmlStyleSheetData.Add(LexState.HTMLElementName,
				                       new ScanData[]
				                       {
				                       	new CancelableScanData("/>", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData(">", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData(@"\", LexState.HTMLAttributeName)
				                       });

				// Attribute parsing hops between states by replacing the top entry. The tag
				// therefore occupies one stack slot until its closer.
				htmlStyleSheetData.Add(LexState.HTMLAttributeName,
				                       new ScanData[]
				                       {
				                       	new CancelableScanData("%>", LexState.HTMLASPDirectiveClose),
				                       	new CancelableScanData("/>", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData(">", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData("=", LexState.HTMLAttributeEquals),
				                       });

				// The empty-string entry sits last, so every quote and closing delimiter is tried
				// before falling through to an unquoted value.
				htmlStyleSheetData.Add(LexState.HTMLAttributeEquals,
				                       new ScanData[]
				                       {
				                       	new CancelableScanData("/>", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData(">", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData("%>", LexState.HTMLASPDirectiveClose),
				                       	new CancelableScanData("'", LexState.HTMLAttributeValueSingle),
				                       	new CancelableScanData("\"", LexState.HTMLAttributeValueDouble),
				                       	new CancelableScanData(@"\", LexState.HTMLAttributeEquals),
				                       	new CancelableScanData("", LexState.HTMLAttributeValueNone)
				                       });

				htmlStyleSheetData.Add(LexState.HTMLAttributeValueSingle,
				                       new ScanData[] { new CancelableScanData("'", LexState.HTMLAttributeValueCloseQuote) });

				htmlStyleSheetData.Add(LexState.HTMLAttributeValueDouble,
				                       new ScanData[] { new CancelableScanData("\"", LexState.HTMLAttributeValueCloseQuote) });

				// After the closing quote, control returns to attribute names for the next
				// attribute.
				htmlStyleSheetData.Add(LexState.HTMLAttributeValueCloseQuote, new ScanData[] { new CancelableScanData("", LexState.HTMLAttributeName) });

				htmlStyleSheetData.Add(LexState.HTMLAttributeValueNone,
				                       new ScanData[]
				                       {
				                       	new CancelableScanData("/>", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData(">", LexState.HTMLTagDelimiterClose),
				                       	new CancelableScanData("%>", LexState.HTMLASPDirectiveClose),
				                       	new CancelableScanData(@"\", LexState.HTMLAttributeName)
				                       });

				// CSS

				Dictionary<LexState, ScanData[]> cssStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// CSS has no PlainText key. That is why InternalReset starts a CSS block in
				// CSSSelector.
				data[Language.CSS] = cssStyleSheetData;

				cssStyleSheetData.Add(LexState.CSSSelector,
				                      new ScanData[] { new ScanData("/*", LexState.CSSComment), new ScanData("{", LexState.CSSRuleBody) });

				cssStyleSheetData.Add(LexState.CSSComment, new ScanData[] { new StopLoopScanData("*/") });

				// RuleBody, PropertyName, Colon and PropertyValue are linked by cancelable
				// entries, so each hop replaces the top of the stack. For "color: red;" the path
				// is RuleBody, then PropertyName, then Colon on ":", then PropertyValue, then back
				// to RuleBody on ";", all one level above CSSSelector.
				cssStyleSheetData.Add(LexState.CSSRuleBody,
				                      new ScanData[]
				                      {
				                      	new ScanData("/*", LexState.CSSComment),
				                      	new StopLoopScanData(@"\"),
				                      	new CancelableScanData("", LexState.CSSPropertyName)
				                      });

				// A "}" reached before any ":" still closes the rule.
				cssStyleSheetData.Add(LexState.CSSPropertyName,
				                      new ScanData[]
				                      {
				                      	new ScanData("/*", LexState.CSSComment),
				                      	new CancelableScanData(":", LexState.CSSColon),
				                      	new CancelableScanData("}", LexState.CSSClosingBrace)
				                      });

				cssStyleSheetData.Add(LexState.CSSColon,
				                      new ScanData[]
				                      {
				                      	new ScanData("/*", LexState.CSSComment),
				                      	new CancelableScanData("", LexState.CSSPropertyValue),
				                      	new CancelableScanData("}", LexState.CSSClosingBrace)
				                      });

				// Quotes push string states so a ";" or "}" inside a quoted value does not end the
				// declaration.
				cssStyleSheetData.Add(LexState.CSSPropertyValue,
				                      new ScanData[]
				                      {
				                      	new ScanData("/*", LexState.CSSComment),
				                      	new ScanData("'", LexState.CSSStringValueSingle),
				                      	new ScanData("\"", LexState.CSSStringValueDouble),
				                      	new CancelableScanData(";", LexState.CSSRuleBody),
				                      	new CancelableScanData("}", LexState.CSSClosingBrace)
				                      });

				// ClosingBrace has only the empty stop entry, so it is left on the next scan step.
				cssStyleSheetData.Add(LexState.CSSClosingBrace, new ScanData[] { new StopLoopScanData("") });

				cssStyleSheetData.Add(LexState.CSSStringValueSingle,
				                      new ScanData[]
				                      {
				                      	new ScanData("/*", LexState.CSSStringValueSingle),
				                      	new ScanData(@"\'", LexState.CSSStringValueSingle),
				                      	new ScanData(@"\\", LexState.CSSStringValueSingle),
				                      	new StopLoopScanData("'")
				                      });

				cssStyleSheetData.Add(LexState.CSSStringValueDouble,
				                      new ScanData[]
				                      {
				                      	new ScanData("/*", LexState.CSSStringValueDouble),
				                      	new ScanData(@"\""", LexState.CSSStringValueDouble),
				                      	new ScanData(@"\\", LexState.CSSStringValueDouble),
				                      	new StopLoopScanData("\"")
				                      });

				// Naughty

				Dictionary<LexState, ScanData[]> naughtyStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// Naughty has its own table.
				data[Language.Naughty] = naughtyStyleSheetData;

				// Multi-token phrases are listed explicitly before the generic word matcher, so
				// they are tried first and coloured as one keyword match.
				naughtyStyleSheetData.Add(LexState.PlainText,
				                          new ScanData[]
				                          {
				                          	new ScanData("\"", LexState.String),
				                          	new ScanData("--", LexState.InlineComment),
				                          	new ScanData("~{", LexState.BlockComment),
				                          	new ScanData("'", LexState.NaughtySymbol),
				                          	new ScanData("Goto ", LexState.Keyword,3),
				                          	new ScanData("GoSub ", LexState.Keyword,3),
				                          	new ScanData("GoSub\r", LexState.Keyword,3),
				                          	new ScanData("End;", LexState.Keyword,2),
				                          	new ScanData("Try ", LexState.Keyword,3),
				                          	new ScanData("Then ", LexState.Keyword,2),
				                          	new ScanData("Throw Exception;", LexState.Keyword,5),
				                          	new ScanData("Throw Exception ", LexState.Keyword,3),
				                          	new ScanData("Throw Exception(Name=", LexState.Keyword,5),
				                          	new ScanData("Throw Exception(Name=", LexState.Keyword,5),
				                          	new ScanData("Fire ", LexState.Keyword,2),
				                          	new ScanData("Fire;", LexState.Keyword,2),
				                          	new ScanData("Fire(", LexState.Keyword,2),
				                          	new ScanData("Fire Event;", LexState.Keyword,2),
				                          	new ScanData("Fire(", LexState.Keyword,2),
				                          	new ScanData("*More Info...", LexState.Keyword,4),
				                          	new ScanData("Fire ", LexState.Keyword,2),
				                          	new ScanData("P>", LexState.Keyword,2),
				                          	new ScanData("D>", LexState.Keyword,2),
				                          	new WordScanData("", LexState.Keyword)
				                          });

				// Same phrases and openers as PlainText, ending with the empty stop entry.
				naughtyStyleSheetData.Add(LexState.Keyword,
				                          new ScanData[]
				                          {
				                          	new ScanData("\"", LexState.String),
				                          	new ScanData("--", LexState.InlineComment),
				                          	new ScanData("~{", LexState.BlockComment),
				                          	new ScanData("'", LexState.NaughtySymbol),
				                          	new ScanData(@"\", LexState.Keyword),
				                          	new ScanData("Goto ", LexState.Keyword,3),
				                          	new ScanData("GoSub ", LexState.Keyword,3),
				                          	new ScanData("GoSub\r", LexState.Keyword,3),
				                          	new ScanData("End;", LexState.Keyword,2),
				                          	new ScanData("Try ", LexState.Keyword,3),
				                          	new ScanData("Then ", LexState.Keyword,2),
				                          	new ScanData("Throw Exception;", LexState.Keyword,5),
				                          	new ScanData("Throw Exception ", LexState.Keyword,3),
				                          	new ScanData("Throw Exception Ofname MappingEntryNotFound;", LexState.Keyword,5),
				                          	new ScanData("Throw Exception Ofname ObjectNotMapped;", LexState.Keyword,5),
				                          	new ScanData("Fire ", LexState.Keyword,2),
				                          	new ScanData("Fire;", LexState.Keyword,2),
				                          	new ScanData("Fire(", LexState.Keyword,2),
				                          	new ScanData("Fire Event;", LexState.Keyword,2),
				                          	new ScanData("Fire(", LexState.Keyword,2),
				                          	new ScanData("*More", LexState.Keyword,4),
				                          	new ScanData("Fire ", LexState.Keyword,2),
				                          	new ScanData("P>", LexState.Keyword,2),
				                          	new ScanData("D>", LexState.Keyword,2),
				                          	new WordScanData("", LexState.Keyword),
				                          	new StopLoopScanData("")
				                          });

				// A quote keeps the symbol state. The empty stop entry is last, after the other
				// entries.
				naughtyStyleSheetData.Add(LexState.NaughtySymbol,
				                          new ScanData[] { new ScanData("'", LexState.NaughtySymbol), new ChildScanData(LexState.NaughtySymbol), new StopLoopScanData("") });

				naughtyStyleSheetData.Add(LexState.String,
				                          new ScanData[] { new ScanData("\"\"", LexState.String), new ScanData(@"\""", LexState.String), new StopLoopScanData("\"") });

				naughtyStyleSheetData.Add(LexState.InlineComment, new ScanData[] { new StopLoopScanData("\r") });
				naughtyStyleSheetData.Add(LexState.BlockComment, new ScanData[] { new StopLoopScanData("~}") });

				// FSharp

				Dictionary<LexState, ScanData[]> fsharpStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// FSharp has its own table.
				data[Language.FSharp] = fsharpStyleSheetData;

				// Keywords are given as fixed ScanData entries ahead of the word matcher. "``"
				// opens a backquoted identifier that runs to the next "``".
				fsharpStyleSheetData.Add(LexState.PlainText,
				                         new ScanData[]
				                         {
				                         	new ScanData("@\"", LexState.RawString),
				                         	new ScanData("\"", LexState.String),
				                         	new ScanData("//", LexState.InlineComment),
				                         	new ScanData("(*", LexState.BlockComment),
				                         	new ScanData("``", LexState.BackprimeIdentifier),
				                         	new ScanData("let", LexState.Keyword, 2),
				                         	new ScanData("match", LexState.Keyword, 2),
				                         	new ScanData("with", LexState.Keyword, 2),
				                         	new ScanData("algorithm", LexState.Keyword, 2),
				                         	new ScanData("if", LexState.Keyword, 2),
				                         	new ScanData("else", LexState.Keyword, 2),
				                         	new ScanData("elif", LexState.Keyword, 2),
				                         	new ScanData("fi", LexState.Keyword, 2),
				                         	new ScanData("then", LexState.Keyword, 2),
				                         	new ScanData("in", LexState.Keyword, 2),
				                         	new ScanData("rec", LexState.Keyword, 2),
				                         	new ScanData("lazy", LexState.Keyword, 2),
				                         	new ScanData("for", LexState.Keyword, 2),
				                         	new WordScanData("", LexState.Keyword)
				                         });

				fsharpStyleSheetData.Add(LexState.Keyword,
				                         new ScanData[]
				                         {
				                         	new ScanData("@\"", LexState.RawString),
				                         	new ScanData("\"", LexState.String),
				                         	new ScanData("//", LexState.InlineComment),
				                         	new ScanData("(*", LexState.BlockComment),
				                         	new ScanData(@"\", LexState.Keyword),
				                         	new ScanData("let", LexState.Keyword, 2),
				                         	new ScanData("match", LexState.Keyword, 2),
				                         	new ScanData("with", LexState.Keyword, 2),
				                         	new ScanData("algorithm", LexState.Keyword, 2),
				                         	new ScanData("if", LexState.Keyword, 2),
				                         	new ScanData("else", LexState.Keyword, 2),
				                         	new ScanData("elif", LexState.Keyword, 2),
				                         	new WordScanData("", LexState.Keyword),
				                         	new StopLoopScanData("")
				                         });

				fsharpStyleSheetData.Add(LexState.RawString,
				                         new ScanData[] { new ScanData("\"\"", LexState.RawString), new StopLoopScanData("\"") });

				fsharpStyleSheetData.Add(LexState.String,
				                         new ScanData[] { new ScanData(@"\""", LexState.String), new ScanData("\"\"", LexState.String), new StopLoopScanData("\"") });

				fsharpStyleSheetData.Add(LexState.BackprimeIdentifier,
				                         new ScanData[] { new StopLoopScanData("``") });

				fsharpStyleSheetData.Add(LexState.InlineComment, new ScanData[] { new StopLoopScanData("\r") });

				// The "(*" entry has the same state as its target. ExtractSymbols still pushes for
				// it because of its explicit "(*" check, so comments nest. For "(* a (* b *) c *)"
				// the stack goes push, push, then one level per "*)".
				fsharpStyleSheetData.Add(LexState.BlockComment,
				                         new ScanData[] { new ScanData("(*", LexState.BlockComment), new StopLoopScanData("*)") });

				// Python

				Dictionary<LexState, ScanData[]> PythonStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// Python has its own table.
				data[Language.Python] = PythonStyleSheetData;

				// Triple quotes come before single quotes, so ''' or """ opens a triple-quoted
				// string instead of an empty one followed by a quote.
				PythonStyleSheetData.Add(LexState.PlainText,
				                         new ScanData[]
				                         {
				                         	new ScanData("'''", LexState.TripleSingleQuotedString),
				                         	new ScanData("\"\"\"", LexState.TripleDoubleQuotedString),
				                         	new ScanData("'", LexState.SingleQuotedString),
				                         	new ScanData("\"", LexState.DoubleQuotedString),
				                         	new ScanData("#", LexState.InlineComment),
				                         	new ScanData("def", LexState.DefinitionKeyword,1),
				                         	new ScanData("class", LexState.DefinitionKeyword,1),
				                         	new WordScanData("", LexState.Keyword)
				                         });

				PythonStyleSheetData.Add(LexState.Keyword,
				                         new ScanData[]
				                         {
				                         	new ScanData("'''", LexState.TripleSingleQuotedString),
				                         	new ScanData("\"\"\"", LexState.TripleDoubleQuotedString),
				                         	new ScanData("'", LexState.SingleQuotedString),
				                         	new ScanData("\"", LexState.DoubleQuotedString),
				                         	new ScanData("#", LexState.InlineComment),
				                         	new ScanData("def", LexState.DefinitionKeyword,1),
				                         	new ScanData("class", LexState.DefinitionKeyword,1),
				                         	new ScanData(@"\", LexState.Keyword),
				                         	new WordScanData("", LexState.Keyword),
				                         	new StopLoopScanData("")
				                         });

				// After def or class, the cancelable empty entry swaps DefinitionKeyword for
				// Definition at the same depth, so the following name gets its own state.
				PythonStyleSheetData.Add(LexState.DefinitionKeyword,
				                         new ScanData[] { new ScanData(@"\", LexState.DefinitionKeyword), new CancelableScanData("", LexState.Definition,1) });

				PythonStyleSheetData.Add(LexState.Definition,
				                         new ScanData[] { new StopLoopScanData("") });

				PythonStyleSheetData.Add(LexState.TripleSingleQuotedString,
				                         new ScanData[] { new ScanData(@"\'", LexState.TripleSingleQuotedString), new ScanData("'''", LexState.TripleSingleQuotedString), new StopLoopScanData("'''") });

				PythonStyleSheetData.Add(LexState.TripleDoubleQuotedString,
				                         new ScanData[] { new ScanData(@"\""", LexState.TripleDoubleQuotedString), new ScanData(@"\\", LexState.TripleDoubleQuotedString), new StopLoopScanData(@"""""""") });

				PythonStyleSheetData.Add(LexState.SingleQuotedString,
				                         new ScanData[] { new ScanData(@"\'", LexState.SingleQuotedString), new ScanData(@"\\", LexState.SingleQuotedString), new StopLoopScanData("'") });

				PythonStyleSheetData.Add(LexState.DoubleQuotedString,
				                         new ScanData[] { new ScanData(@"\""", LexState.DoubleQuotedString), new ScanData(@"\\", LexState.DoubleQuotedString), new StopLoopScanData("\"") });

				PythonStyleSheetData.Add(LexState.InlineComment, new ScanData[] { new ScanData(@"\\r\n", LexState.InlineComment), new StopLoopScanData("\r") });

				// PHP

				Dictionary<LexState, ScanData[]> phpStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// PHP has its own table.
				data[Language.PHP] = phpStyleSheetData;

				// The heredoc matcher objects are kept in variables because the same instances are
				// also handed to the SingleScanData in the Heredoc state below, so both states
				// share them.
				HeredocScanData heredoc = new HeredocScanData(LexState.Heredoc);
				Heredoc2ScanData heredoc2 = new Heredoc2ScanData(LexState.Heredoc);

				phpStyleSheetData.Add(LexState.PlainText,
				                      new ScanData[]
				                      {
				                      	new ScanData("'", LexState.SingleQuotedString),
				                      	new ScanData("\"", LexState.DoubleQuotedString),
				                      	heredoc,
				                      	heredoc2,
				                      	new ScanData(@"#", LexState.InlineComment),
				                      	new ScanData(@"//", LexState.InlineComment),
				                      	new ScanData("/*", LexState.BlockComment),
				                      	new WordScanData("", LexState.Keyword),
				                      	new CancelableScanData("?>", LexState.HTMLPHPScriptClose)
				                      });

				// A second pair of heredoc matchers for the Keyword state. These are also passed
				// to the Heredoc state's SingleScanData.
				HeredocScanData heredoc3 = new HeredocScanData(LexState.Heredoc);
				Heredoc2ScanData heredoc4 = new Heredoc2ScanData(LexState.Heredoc);

				phpStyleSheetData.Add(LexState.Keyword,
				                      new ScanData[]
				                      {
				                      	new ScanData("'", LexState.SingleQuotedString),
				                      	new ScanData("\"", LexState.DoubleQuotedString),
				                      	heredoc3,
				                      	heredoc4,
				                      	new ScanData(@"#", LexState.InlineComment),
				                      	new ScanData(@"//", LexState.InlineComment),
				                      	new ScanData("/*", LexState.BlockComment),
				                      	new CancelableScanData("?>", LexState.HTMLPHPScriptClose),
				                      	new ScanData(@"\", LexState.Keyword),
				                      	new WordScanData("", LexState.Keyword),
				                      	new StopLoopScanData("")
				                      });

				phpStyleSheetData.Add(LexState.SingleQuotedString,
				                      new ScanData[] { new ScanData(@"\'", LexState.SingleQuotedString), new ScanData(@"\\", LexState.SingleQuotedString), new StopLoopScanData("'") });

				phpStyleSheetData.Add(LexState.DoubleQuotedString,
				                      new ScanData[] { new ScanData(@"\""", LexState.DoubleQuotedString), new ScanData(@"\\", LexState.DoubleQuotedString), new StopLoopScanData("\"") });

				// The Heredoc state's only entry wraps all four opener instances used in PlainText
				// and Keyword.
				phpStyleSheetData.Add(LexState.Heredoc,
				                      new ScanData[] { new SingleScanData(new HeredocScanDataBase[] { heredoc, heredoc3, heredoc2, heredoc4 }) });

				phpStyleSheetData.Add(LexState.InlineComment, new ScanData[] { new ScanData(@"\\r\n", LexState.InlineComment), new StopLoopScanData("\r") });
				phpStyleSheetData.Add(LexState.BlockComment, new ScanData[] { new StopLoopScanData("*/") });

				// None

				Dictionary<LexState, ScanData[]> NoneStyleSheetData = new Dictionary<LexState, ScanData[]>();

				// None has a PlainText key with no entries, so nothing ever matches and each step
				// just advances one token.
				data[Language.None] = NoneStyleSheetData;
				NoneStyleSheetData.Add(LexState.PlainText, new ScanData[0]);

				// Languages lookup

				languages["c"] = Language.C;
				// Keys are compared against extension.ToLower(), so a lookup can only hit a
				// lowercase key. Any extension not listed maps to Language.None.
				languages["h"] = Language.C;
				languages["idc"] = Language.C;
				languages["cpp"] = Language.CPlusPlus;
				languages["inl"] = Language.CPlusPlus;
				languages["hpp"] = Language.CPlusPlus;
				languages["hxx"] = Language.CPlusPlus;
				languages["cxx"] = Language.CPlusPlus;
				languages["cs"] = Language.CSharp;
				languages["css"] = Language.CSS;
				languages["htm"] = Language.HTML;
				languages["html"] = Language.HTML;
				languages["shtml"] = Language.HTML;
				languages["stm"] = Language.HTML;
				languages["ihtml"] = Language.HTML;
				languages["inc"] = Language.HTML;
				languages["ascx"] = Language.HTML;
				languages["aspx"] = Language.HTML;
				languages["htx"] = Language.HTML;
				languages["shtm"] = Language.HTML;
				languages["skin"] = Language.HTML;
				languages["master"] = Language.HTML;
				languages["Master"] = Language.HTML;
				languages["ashx"] = Language.HTML;
				languages["csproj"] = Language.XML;
				languages["vbproj"] = Language.XML;
				languages["js"] = Language.JScript;
				languages["jsl"] = Language.JSharp;
				languages["jsh"] = Language.JSharp;
				languages["vb"] = Language.VB;
				languages["bas"] = Language.VB;
				languages["frm"] = Language.VB;
				languages["cls"] = Language.VB;
				languages["vbs"] = Language.VBScript;
				languages["kbl"] = Language.XML;
				languages["spcmd"] = Language.XML;
				languages["spi"] = Language.XML;
				languages["vsi"] = Language.XML;
				languages["structure"] = Language.XML;
				languages["clickthrough"] = Language.XML;
				languages["idtk"] = Language.XML;
				languages["xml"] = Language.XML;
				languages["umx"] = Language.XML;
				languages["fwdoc"] = Language.XML;
				languages["naughty"] = Language.Naughty;
				languages["fs"] = Language.FSharp;
				languages["fsi"] = Language.FSharp;
				languages["ml"] = Language.FSharp;
				languages["fsmib"] = Language.FSharp;
				languages["fsx"] = Language.FSharp;
				languages["fsscript"] = Language.FSharp;
				languages["fsproj"] = Language.FSharp;
				languages["py"] = Language.Python;
				languages["pyw"] = Language.Python;
				languages["pyc"] = Language.Python;
				languages["sql"] = Language.SQL;
				languages["proc"] = Language.SQL;

				// Marks setup done only after every table and extension entry is in place.
				initialized = true;
			}

			// Fresh per-instance stacks. They must exist before InternalReset pushes the starting
			// language and state.
			languageState = new Stack<Language>();

			// Unknown or unlisted extensions give Language.None, which ExtractSymbolsEnumerator
			// handles as plain text without running the lexer.
			if (!languages.TryGetValue(extension.ToLower(), out Language language)) language = Language.None;

			state = new Stack<LexState>();
			colourState = new Stack<Colour>();
			// Pushes the starting language, state and colour. After this each stack holds exactly
			// one entry.
			InternalReset(language);
			Show(code);
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Replaces the token stream and rewinds the scan counters. It does not reset the lexer
		/// stacks or charData, so any language or state left on them is carried into the new text.
		/// </summary>
		public void Show(string code)
		{
			// Line handling in ExtractSymbols keys on tokens ending in "\r". Appending one
			// guarantees the last line is closed and flushed like the others.
			if (!code.EndsWith("\r")) code += "\r";
			Tokeniser t = new Tokeniser(true, Tokeniser.output.Tokens);
			// Tokenises the whole text into a sliding token array with the shared window size.
			input = t.TokeniseToStrings(new StringReader(code), slideLength);
			pos = 0;
			preprocessed = 0;
			lineStartSum = 0;
		}

		/// <summary>
		/// Both arrays are filled lazily. Reading tokens runs ExtractSymbolsEnumerator, which
		/// appends each token's colour to colours just before yielding the token, so colour i
		/// exists whenever token i has been read.
		/// </summary>
		public void ExtractSymbols(out SlidingArray<string> tokens,
		                           out SlidingArray<Colour> colours)
		{
			// The colours array has no enumerator of its own; it only grows through Add calls made
			// by the token enumerator.
			colours = new SlidingArray<Colour>(null, slideLength);
			tokens = new SlidingArray<string>(ExtractSymbolsEnumerator(colours), slideLength);
		}

		/// <summary>
		/// Whitespace-only tokens are gathered into chunk and prefixed to the next non-blank token,
		/// so each yielded string carries its leading whitespace. For tokens " ", "\t", "x" the
		/// single string " \tx" is yielded with one colour. Blank tokens after the last non-blank
		/// one are never yielded.
		/// </summary>
		protected IEnumerator<string> ExtractSymbolsEnumerator(SlidingArray<Colour> colours)
		{
			// A lone None language takes the fast path: every non-blank token gets PlainText and
			// the lexer is never run.
			if (languageState.Count == 1 && languageState.Peek() == Language.None)
			{
				string chunk = "";

				foreach (string t in input)
				{
					if (TrimNET4.Trim(t).Length == 0)
						chunk += t;
					else
					{
						colours.Add(Colour.PlainText);
						yield return chunk + t;
						chunk = "";
					}
				}
			}
			else
			{
				string chunk = "";
				List<List<string>> sections;
				List<Colour> sectionColours;
				int lineStartPosition;
				string eol;

				// Each call yields one line or capped section. Line-end tokens are removed from
				// the sections and returned in eol, then added to chunk so they lead the first
				// token of the next line.
				while (ExtractSymbols(out sections, out sectionColours, out lineStartPosition, out eol))
				{
					for (int i = 0; i < sections.Count; i++)
					{
						foreach (string t in sections[i])
						{
							if (TrimNET4.Trim(t).Length == 0)
								chunk += t;
							else
							{
								colours.Add(sectionColours[i]);
								yield return chunk + t;
								chunk = "";
							}
						}
					}

					chunk += eol;
				}
			}
		}

		/// <summary>
		/// True once every token has been scanned.
		/// </summary>
		public bool AtEnd() => pos == input.Count;

		/// <summary>
		/// Main method that actually extracts keywords from the document. It continues where it left off each time,
		/// so to get the whole document call it repeatedly until it returns <c>false</c>.
		/// </summary>
		public bool ExtractSymbols(out List<List<string>> sections, out List<Colour> colours, out int lineStartPosition, out string eol)
		{
			// Outputs are created before the end check, so a false return still leaves them empty
			// rather than unassigned.
			sections = new List<List<string>>();
			colours = new List<Colour>();
			eol = "";
			// pos minus the tokens already left out of the numbering (trimmed line ends and blank
			// tokens). This gives the index the line's first non-blank token will have among the
			// strings ExtractSymbolsEnumerator yields.
			lineStartPosition = pos - lineStartSum;

			// The only false return: nothing is left to scan when the call starts.
			if (AtEnd()) return false;

			// Reopens onlyAtStart matchers at the start of each line or section.
			begin = true;

			// Each pass tests the current state's matchers at pos. It either follows the first
			// match or steps one token. A pass stops the line when a line end or the section cap
			// is reached.
			while (pos < input.Count)
			{
				bool loopHit = false;
				ScanData action = null;

				// First matcher wins. After a match the loop always breaks, so entry order in each
				// table is the priority order.
				foreach (ScanData scanner in charData[state.Peek()])
				{
					// The length check keeps a multi-token matcher from reading past the end of
					// the stream. onlyAtStart matchers are skipped once begin has been cleared.
					if (pos <= input.Count - scanner.Length()
					    && (!scanner.onlyAtStart || begin)
					    && scanner.Matches(input, pos, languageState.Peek()))
					{ // Matched!
						action = scanner;

						LexState prevState = state.Peek();

						// A match whose next state equals the current one is only stepped over,
						// without cutting a section or changing stacks. "(*" is the exception, so
						// F# block comments nest.
						if (scanner.NextState != state.Peek() || scanner.ScanString == "(*") // Otherwise its best if we just inch forwards
						{
							// Tokens from preprocessed up to the match belong to the state being
							// left and are flushed with its colour.
							int l = pos - preprocessed;

							// When popping, the matched closer is included in the flushed section,
							// so a closing quote or comment end takes the inner state's colour.
							if (scanner.NextState == LexState.Pop) l += scanner.Length();

							// At pos 0 nothing precedes the match, so no section is cut.
							if (pos > 0)
							{
								List<string> section = input.GetRange(preprocessed, l);
								// A trailing line-end token is removed from the section and
								// counted in lineStartSum, keeping lineStartPosition aligned with
								// the enumerator's numbering.
								lineStartSum += TrimEOLs(section);

								if (section.Count > 0)
								{
									sections.Add(section);
									colours.Add(colourState.Peek());
								}
							}

							// Cancelable matches swap the top state and colour in place, keeping
							// stack depth. Pop removes one level; any other match pushes a new
							// level.
							if (scanner.cancelable)
							{
								state.Pop();
								colourState.Pop();
								state.Push(scanner.NextState);
								colourState.Push(scanner.nextScanColourState);
							}
							else if (scanner.NextState == LexState.Pop)
							{
								state.Pop();
								colourState.Pop();
							}
							else
							{
								state.Push(scanner.NextState);
								colourState.Push(scanner.nextScanColourState);
							}
							// preprocessed moves past the flushed tokens. When popping, that
							// includes the matched closer.
							preprocessed += l;
						}

						// Scan for partial tags. The partialTag var is used to remember things like the <script> tag so that we know what language the block contains

						if (scanner.NextState == LexState.HTMLElementName && input[pos - 1] != "<")
						{
							// Runs when entering an element name and the token before pos is not
							// "<". It remembers the lowered token at pos and its index for the
							// script/style check at tag close.
							partialTag = input[pos].ToLower();
							partialTagStart = pos;
						}

						// Advances past the matched tokens; an empty match string may leave pos
						// where it is.
						pos += scanner.Length();
						loopHit = true;

						// Scan for VB Script type scripting languages (used for parsing ASP)

						switch (prevState) // We check the state before push or pop
						{
							// Acts on the state active when the match happened, not the one just
							// pushed or popped.
							case LexState.HTMLASPScriptOpen:
							case LexState.HTMLPHPScriptOpen:
							case LexState.HTMLASPDirectiveOpen:
							{
								// Grab the start of the tag

								StringBuilder sb = new StringBuilder();

								// Collects up to 30 following tokens. It stops early before a "="
								// or " " immediately followed by ">", and skips blank tokens and
								// quote tokens. The upper bound of input.Count - 1 keeps input[i +
								// 1] in range.
								for (int i = pos; i < Math.Min(input.Count - 1, pos + 30); i++)
								{
									string str = input[i];

									if ((str == "=" || str == " ") && input[i + 1] == ">")
										break;

									if (TrimNET4.Trim(str) != "" && str != "\"" && str != "'")
										sb.Append(str);
								}

								// Process

								String tagStart = sb.ToString().ToLower();

								// Looks for a fixed marker in the lowered tag text. When present,
								// the text nine characters past the start of the marker is
								// compared with fixed prefixes to choose the script language.
								int dollarPos = tagStart.IndexOf("xgYXNwLm5ldA==ODQw");

								if (dollarPos >= 0)
									dollarPos += 9;

								if (dollarPos >= 0)
								{
									String tagName = tagStart.Substring(dollarPos);

									if (tagName.StartsWith("Vw54cy"))
										currentScriptLanguage = Language.VBScript;
									else if (tagName.StartsWith("QyM"))
										currentScriptLanguage = Language.CSharp;
									else if (tagName.StartsWith("Rnsj"))
										currentScriptLanguage = Language.FSharp;
									else if (tagName.StartsWith("cHl0aG9u"))
										currentScriptLanguage = Language.Python;
									else if (tagName.StartsWith("cGhw"))
										currentScriptLanguage = Language.PHP;
									else if (tagName.StartsWith("anNjcmlwdA==") || tagName.StartsWith("amF2YXNjcmlwdA=="))
										currentScriptLanguage = Language.JScript;
									// A directive sets the page-wide default that later bare
									// script blocks fall back to.
									if (prevState == LexState.HTMLASPDirectiveOpen)
										pageLanguage = currentScriptLanguage;
								}
								else if (prevState == LexState.HTMLPHPScriptOpen)
									currentScriptLanguage = Language.PHP;
								else if (prevState == LexState.HTMLASPScriptOpen)
									currentScriptLanguage = pageLanguage;

								// Script blocks push the chosen language on top of the HTML one.
								// Directives only record pageLanguage and push nothing.
								if (prevState != LexState.HTMLASPDirectiveOpen)
									InternalReset(currentScriptLanguage);

								break;
							}
						}

						// Detect the client side scripting language (runat = server) so that CSS and VBScript blocks can be detetected correctly. this isn't perfect...

						if (scanner.NextState == LexState.HTMLTagDelimiterClose)
						{
							// Set to the language of a script or style element whose opening tag
							// just closed; None means the tag needs no special handling.
							Language detectedNewBlockType = Language.None;

							// Script elements default to JScript unless a marker in their
							// attribute text says otherwise.
							if (partialTag == "script")
							{
								currentScriptLanguage = Language.JScript;

								StringBuilder sb = new StringBuilder();

								// Rebuilds the tag text from the recorded name position to pos,
								// but never from further back than slideLength / 4 (one chunk)
								// tokens.
								for (int i = Math.Max(partialTagStart, pos - slideLength / 4); i < pos; i++)
								{
									string str = input[i];
									if (TrimNET4.Trim(str) != "" && str != "\"" && str != "'")
										sb.Append(str);
								}

								string tagStart = sb.ToString().ToLowerInvariant();
								int dollarPos = tagStart.IndexOf("xgYXNwLm5ldA==ODQw");

								// If the first marker is absent, a second fixed marker is tried
								// before giving up.
								if (dollarPos == -1)
									dollarPos = tagStart.IndexOf("gYXNwLm5eY29uZih");

								if (dollarPos >= 0)
								{
									dollarPos += 9;
									string tagName = tagStart.Substring(dollarPos);

									if (tagName.StartsWith("Vw54cy"))
										currentScriptLanguage = Language.VBScript;
									else if (tagName.StartsWith("QyM"))
										currentScriptLanguage = Language.CSharp;
									else if (tagName.StartsWith("Rnsj"))
										currentScriptLanguage = Language.FSharp;
									else if (tagName.StartsWith("cHl0aG9u"))
										currentScriptLanguage = Language.Python;
									else if (tagName.StartsWith("cGhw"))
										currentScriptLanguage = Language.PHP;
									else if (tagName.StartsWith("anNjcmlwdA==") || tagName.StartsWith("amF2YXNjcmlwdA=="))
										currentScriptLanguage = Language.JScript;
								}

								// Reached for every script tag, so a script element always
								// switches language even without a marker.
								detectedNewBlockType = currentScriptLanguage;
							}
							else if (partialTag == "style") detectedNewBlockType = Language.CSS;

							// The tag's closing state is replaced with HTMLClientSideScript as a
							// marker level on the stack. The block's language is then pushed above
							// it, so the end-tag check can unwind back to that marker.
							if (detectedNewBlockType != Language.None)
							{
								state.Pop();
								colourState.Pop();
								state.Push(LexState.HTMLClientSideScript);
								colourState.Push(Colour.PlainText);
								InternalReset(detectedNewBlockType);
							}

							// Cleared so the next tag close does not reuse this element name.
							partialTag = "";
						}

						// Discard PHP and Asp script tags when we hit them in a PHP or Asp script block

						if (!(scanner.ScanString == "%>") && !(scanner.ScanString == "?>"))
							break;

						// Only "%>" and "?>" matches get this far. Inside an ASP or PHP block, the
						// stacks are unwound through the open marker and the script language is
						// dropped; otherwise only the top state becomes PlainText.
						if (state.Contains(LexState.HTMLASPScriptOpen) || state.Contains(LexState.HTMLPHPScriptOpen))
						{
							// Pop to the top of the ASP/PHP tag, we may be in a block where the scanner is still working
							LexState s;

							// Pops at least once and stops after popping the first ASP or PHP open
							// state, removing any unfinished string or comment levels above it.
							do
							{
								colourState.Pop();
								s = state.Pop();
							}
							while (s != LexState.HTMLASPScriptOpen && s != LexState.HTMLPHPScriptOpen);

							// Pushes the matcher's own next state where the open marker was.
							state.Push(scanner.NextState);
							colourState.Push(scanner.nextScanColourState);

							// Leaves the script language and reloads the rule table of the
							// enclosing language.
							languageState.Pop();

							charData = data[languageState.Peek()];
						}
						else
						{
							// A closer outside any ASP/PHP block swaps the top state for PlainText
							// at the same depth.
							state.Pop();
							colourState.Pop();
							state.Push(LexState.PlainText);
							colourState.Push(Colour.PlainText);
						}
						break;
					}
				}

				// An empty-string match skips this block, so the new state is tested again at the
				// same pos before any line-end or cap check. Every other case continues here.
				if (action == null || action.MatchString.Length != 0)
				{
					// With no match, the scan steps over exactly one token.
					if (!loopHit) pos++;

					// The four-token end-tag pattern needs pos through pos + 3 to be valid, hence
					// the bound. CSS blocks close on "style", other languages on "script".
					if (pos < input.Count - 4)
						if (input[pos] == "<" && input[pos + 1] == "\"")
							if (languageState.Peek() == Language.CSS && input[pos + 2].ToLower() == "style"
							    ||
							    languageState.Peek() != Language.CSS && input[pos + 2].ToLower() == "script")
								if (input[pos + 3] == ">")
									if (state.Contains(LexState.HTMLClientSideScript))
									{
										// Pop to the top of the "client side script mode" tag, we may be in a block where the scanner is still working or a different language
										LexState s;

										// Pops at least once and stops after removing
										// HTMLClientSideScript, discarding any states the block
										// left open.
										do
										{
											colourState.Pop();
											s = state.Pop();
										}
										while (s != LexState.HTMLClientSideScript);

										// Drops the block's language and restores the rule table
										// of the enclosing one.
										languageState.Pop();

										charData = data[languageState.Peek()];
									}

					// A line ends when the token just consumed ends in "\r".
					bool endOfLine = (pos > 0 && input[pos - 1].EndsWith("\r"));
					// Sections are capped at half a chunk of tokens. Longer runs are emitted as
					// several calls with an empty eol.
					int maxSectionLength = Index.CHUNK_SIZE / 2;
					bool sectionLengthExceeded = pos - preprocessed > maxSectionLength;

					// Either condition ends this call: the pending tokens are flushed and the
					// method returns true.
					if (endOfLine || sectionLengthExceeded)
					{
						if (pos > preprocessed)
						{
							List<string> section1 = input.GetRange(preprocessed, pos - preprocessed);
							lineStartSum += TrimEOLs(section1);

							if (section1.Count > 0)
							{
								sections.Add(section1);
								colours.Add(colourState.Peek());
							}
						}

						// Everything up to pos is now emitted, so the next call starts a new
						// section here.
						preprocessed = pos;

						// The line-end token itself (already trimmed from the section) is returned
						// so the caller can add it back. An empty string means the section was cut
						// only by the cap.
						eol = endOfLine ? input[pos - 1] : "";

						break;
					}

					// Cleared after the first full step, so onlyAtStart matchers can fire only at
					// the start of a line or section.
					begin = false; // Only run an "only at start" filter if we havent actually removed any whitespace since the start of the symbol
				}
			}

			if (sections.Count == 1 && sections[0].Count == 0)
				sections.Clear();

			// Blank tokens are counted out of the numbering. This matches
			// ExtractSymbolsEnumerator, which folds them into the next token instead of yielding
			// them.
			foreach (List<string> section in sections)
			{
				foreach (string t in section)
					if (TrimNET4.Trim(t) == "")
						lineStartSum++;
			}

			return true;
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Removes the last token in place when it ends in "\r" and returns 1, otherwise 0. The
		/// count feeds lineStartSum. An empty list returns 0.
		/// </summary>
		private static int TrimEOLs(List<string> strings)
		{
			if (strings.Count > 0 && strings[strings.Count - 1].EndsWith("\r"))
			{
				strings.RemoveAt(strings.Count - 1);
				return 1;
			}

			return 0;
		}

		/// <summary>
		/// Pushes a language on top of any already active, rather than clearing the stacks. This is
		/// how nested script and style blocks are entered, and popping languageState returns to the
		/// outer language.
		/// </summary>
		private void InternalReset(Language LanguageSetting)
		{
			languageState.Push(LanguageSetting);
			charData = data[LanguageSetting];

			// CSS has no PlainText rules, so it starts in CSSSelector with the selector colour.
			// Every other language starts in PlainText.
			if (LanguageSetting == Language.CSS)
			{
				state.Push(LexState.CSSSelector);
				colourState.Push(Colour.CSSSelector);
			}
			else
			{
				state.Push(LexState.PlainText);
				colourState.Push(Colour.PlainText);
			}
		}

		#endregion Private Methods
	}
}
