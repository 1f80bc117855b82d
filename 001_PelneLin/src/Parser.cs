/*
 * Turns source text into coloured token runs for syntax highlighting. The constructor fills static
 * tables once: file extensions map to languages, and each language maps every lexer state to an
 * ordered list of rules. It then chooses a language from the extension and tokenises the code
 * through Show. The four-output ExtractSymbols walks the token stream one line or chunk at a time.
 * It matches the current state's rules and keeps the state, colour and language stacks in step,
 * switching language for blocks opened from HTML states. The two-output ExtractSymbols wraps this
 * in a lazy enumerator that yields tokens and their colours in matching order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PelneLin
{
	/// <summary>
	/// A parser instance is single-pass: position, sectionStart, lineCount and the three stacks
	/// only move forward as sections are extracted. Extracting a second time from the same instance
	/// continues from wherever the first pass stopped.
	/// </summary>
	internal class Parser
	{
		/// <summary>
		/// This is the window size given to every SlidingArray the parser creates. It also bounds
		/// how far back a script tag's attributes are scanned, which is a quarter of this value.
		/// For example, a chunk size of 256 gives a window of 1024 and a look-back of 256 tokens.
		/// </summary>
		private static int slidingArraySize = Index.CHUNK_SIZE * 4;
		private static char[] whitespaceChars = new char[] { ' ', '\t', '\r', '\n' };
		/// <summary>
		/// This is a static table keyed by language, and then by lexer state, giving the rule array
		/// tried in that state. Several languages point at the same inner dictionary, so changing
		/// one family's rules changes all of its members.
		/// </summary>
		private static Dictionary<Language, Dictionary<LexerState, Token[]>> languagePatterns = new Dictionary<Language, Dictionary<LexerState, Token[]>>();
		/// <summary>
		/// Keys are compared exactly as stored. The constructor lowercases the incoming extension
		/// before the lookup, so keys must be stored in lowercase to ever match.
		/// </summary>
		private static Dictionary<string, Language> extensionLanguages = new Dictionary<string, Language>();
		/// <summary>
		/// This guards the one-time filling of the two static tables. It is set only after every
		/// entry has been added.
		/// </summary>
		private static bool initialised = false;
		/// <summary>
		/// This is the index in tokenStream where the section currently being built begins. Every
		/// token from here up to position belongs to the colour on top of colourStack.
		/// </summary>
		private int sectionStart;
		/// <summary>
		/// This is the index of the next unread token in tokenStream. AtEnd compares it to the
		/// stream's count.
		/// </summary>
		private int position;
		/// <summary>
		/// This counts tokens removed as trailing terminators plus blank tokens seen in emitted
		/// sections. ExtractSymbols subtracts it from position to report lineStartPosition.
		/// </summary>
		private int lineCount;
		/// <summary>
		/// Rules marked isBlockStart may match only while this is true. It is set at the start of
		/// each four-output ExtractSymbols call and cleared once a token has been consumed without
		/// ending the section.
		/// </summary>
		private bool atLineStart;
		/// <summary>
		/// This is the language chosen for the most recent server or client script block. It starts
		/// as VBScript and is overwritten by sniffing or by the defaults in ExtractSymbols.
		/// </summary>
		private Language scriptLanguage = Language.VBScript;
		/// <summary>
		/// This is the default for ASP script blocks that name no language. It changes only when a
		/// directive block's sniffed language is found.
		/// </summary>
		private Language pageLanguage = Language.VBScript;
		/// <summary>
		/// The top of this stack selects the rule array inside patterns. It is always pushed and
		/// popped together with colourStack, so the two stacks keep the same depth.
		/// </summary>
		private Stack<LexerState> states;
		/// <summary>
		/// Its top is the colour assigned to the section being built. It mirrors states
		/// one-for-one.
		/// </summary>
		private Stack<Colour> colourStack;
		/// <summary>
		/// Each entry is a language whose state table was active. The top always matches patterns,
		/// and popping it restores the enclosing language's table.
		/// </summary>
		private Stack<Language> languages;
		/// <summary>
		/// This holds the lowercased name of the last HTML element opened. It is cleared when that
		/// tag's closing delimiter is processed, and it decides whether script or style content
		/// follows.
		/// </summary>
		private string elementName = "";
		/// <summary>
		/// This is the token index of elementName. It is the earliest point scanned backwards for a
		/// script tag's language attribute.
		/// </summary>
		private int elementStart;
		/// <summary>
		/// This holds the tokens produced by Show. All matching and section ranges index into it.
		/// </summary>
		private SlidingArray<string> tokenStream;
		/// <summary>
		/// This is the state-to-rules table of the language on top of languages. It is reassigned
		/// on every language push or pop.
		/// </summary>
		private Dictionary<LexerState, Token[]> patterns;

		/// <summary>
		/// Instantiates a code colouriser for the specified extension using the specified code
		/// </summary>
		/// <param name="code"></param>
		/// <param name="extension"></param>
		public Parser(string code, string extension)
		{
			// This receives the extension lookup result. An unknown extension falls back to
			// Language.None.
			Language lang;
			// Only the first Parser instance builds the static tables. Later instances reuse them
			// and go straight to per-instance setup.
			if (!initialised)
			{
				#region C-style languages

				// One dictionary instance is shared by all five C-style languages registered
				// below. They therefore match with identical rules, and within each state the
				// first matching rule wins, so rule order in each array matters.
				Dictionary<LexerState, Token[]> c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.C] = c;
				languagePatterns[Language.CPlusPlus] = c;
				languagePatterns[Language.CSharp] = c;
				languagePatterns[Language.JSharp] = c;
				languagePatterns[Language.JScript] = c;

				//PlainText
				c.Add(LexerState.PlainText,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("ORs."), LexerState.RawString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("IA.."), LexerState.Character),
						new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
						new StringStateRule(zz558z.zz1af4zz("HGteYGJ oZw.."), LexerState.RegionKeyword, 2),
						new StringStateRule(zz558z.zz1af4zz("HA.."), LexerState.PreprocessorKeyword),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPScriptClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose),
					}
				);


				//Keyword
				c.Add(LexerState.Keyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("ORs."), LexerState.RawString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("IA.."), LexerState.Character),
						new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
						new StringStateRule(zz558z.zz1af4zz("HGteYGJoZw.."), LexerState.RegionKeyword, 2),
						new StringStateRule(zz558z.zz1af4zz("HA.."), LexerState.PreprocessorKeyword),
						new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPScriptClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose),
						new Token(zz558z.zz1af4zz("GQ.."), LexerState.Keyword),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new PopStringRule(""),
					}
				);

				//String
				c.Add(LexerState.String,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VRs."), LexerState.String),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.String),
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
						new PopStringRule(zz558z.zz1af4zz("Gw..")),
					}
				);

				//RawString
				c.Add(LexerState.RawString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Gxs."), LexerState.RawString),
						new PopStringRule(zz558z.zz1af4zz("Gw..")),
					}
				);

				//Character
				c.Add(LexerState.Character,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VVU."), LexerState.Character),
						new Token(zz558z.zz1af4zz("V SA."), LexerState.Character),
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
						new PopStringRule(zz558z.zz1af4zz("I A..")),
					}
				);

				//PreprocessorKeyword
				c.Add(LexerState.PreprocessorKeyword,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("GQ..")),
						new PopStringRule(zz558z.zz1af4zz("Ag..")),
						new PopStringRule(zz558z.zz1af4zz("A w..")),
					}
				);

				//RegionKeyword
				c.Add(LexerState.RegionKeyword,
					new Token[]
					{
						new SpecialStringStateRule(zz558z.zz1af4zz("G Q.."), LexerState.PlainTextLine),
						new SpecialStringStateRule(zz558z.zz1af4zz("Ag.."), LexerState.PlainTextLine),
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
					}
				);

				//InlineComment
				c.Add(LexerState.InlineComment,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VQM."), LexerState.InlineComment),
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
					}
				);

				//PlainTextLine
				c.Add(LexerState.PlainTextLine,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("A w..")),
					}
				);

				//BlockComment
				c.Add(LexerState.BlockComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("Iyg.")),
					}
				);

				#endregion

				#region VB and VBScript

				// A new dictionary is started so that the VB rules do not land in the C-style
				// table. VB and VBScript share it.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.VB] = c;
				languagePatterns[Language.VBScript] = c;

				//PlainText 
				c.Add(LexerState.PlainText, 
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("IA.."), LexerState.InlineComment),
						new KeywordMatcher(zz558z.zz1af4zz("a 15m"), LexerState.InlineComment, 1),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPScriptClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose),
					}
				);

				//Keyword
				c.Add(LexerState.Keyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("IA.."), LexerState.InlineComment),
						new KeywordMatcher(zz558z.zz1af4zz("a 15m"), LexerState.InlineComment, 1),
						new Token(zz558z.zz1af4zz("G Q.."), LexerState.Keyword),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new SpecialStringStateRule(zz558z.zz1af4zz("H jc."), LexerState.HTMLASPScriptClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("O Dc."), LexerState.HTMLPHPScriptClose),
						new PopStringRule(""),
					}
				);

				//String
				c.Add(LexerState.String,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Gxs."), LexerState.String),
						new PopStringRule(zz558z.zz1af4zz("Gw..")),
					}
				);
				//InlineComment
				c.Add(LexerState.InlineComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
					}
				);

				#endregion

				#region SQL

				// SQL gets its own table, with separate states for single- and double-quoted
				// strings.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.SQL] = c;

				//PlainText
				c.Add(LexerState.PlainText,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("I A.."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("G w.."), LexerState.DoubleQuotedString),
						new Token(zz558z.zz1af4zz("JiY."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
					}
				);

				//Keyword
				c.Add(LexerState.Keyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
						new Token(zz558z.zz1af4zz("JiY."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("K CM."), LexerState.BlockComment),
						new Token(zz558z.zz1af4zz("GQ.."), LexerState.Keyword),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new PopStringRule(""),
					}
				);

				//SingleQuotedString
				c.Add(LexerState.SingleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("ICA."), LexerState.SingleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("IA..")),
					}
				);

				//DoubleQuotedString
				c.Add(LexerState.DoubleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("G xs."), LexerState.DoubleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("Gw..")),
					}
				);

				//InlineComment
				c.Add(LexerState.InlineComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("A w..")),
					}
				);

				//BlockComment
				c.Add(LexerState.BlockComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("Iyg.")),
					}
				);

				#endregion

				#region HTML and XML

				// HTML and XML share one table. Rules with an empty text and no delimiter act as
				// fall-through transitions, for example from the tag-open state straight into the
				// element-name state.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.HTML] = c;
				languagePatterns[Language.XML] = c;

				//PlainText
				c.Add(LexerState.PlainText,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("NRk."), LexerState.PlainText),
						new Token(zz558z.zz1af4zz("H xk."), LexerState.PlainText),
						new Token(zz558z.zz1af4zz("NR omJg.."), LexerState.HTMLComment),
						new Token(zz558z.zz1af4zz("Hw.."), LexerState.HTMLEntity),
						new Token(zz558z.zz1af4zz("NR45"), LexerState.HTMLASPDirectiveOpen),
						new Token(zz558z.zz1af4zz("NR4."), LexerState.HTMLASPScriptOpen),
						new Token(zz558z.zz1af4zz("NTg."), LexerState.HTMLPHPScriptOpen),
						new Token(zz558z.zz1af4zz("NSg."), LexerState.HTMLTagDelimiterOpen),
						new Token(zz558z.zz1af4zz("NQ.."), LexerState.HTMLTagDelimiterOpen),
					}
				);

				//HTMLComment
				c.Add(LexerState.HTMLComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("JiY3")),
					}
				);

				//HTMLEntity
				c.Add(LexerState.HTMLEntity,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("NA..")),
						new PopStringRule(zz558z.zz1af4zz("GQ..")),
					}
				);

				//HTMLASPScriptOpen - the script language is sniffed separately
				c.Add(LexerState.HTMLASPScriptOpen,
					new Token[] 
					{
						new PopStringRule(zz558z.zz1af4zz("Hjc.")),
						new Token("", LexerState.PlainText),
					}
				);

				//HTMLASPScriptClose
				c.Add(LexerState.HTMLASPScriptClose,
					new Token[]
					{
						new SpecialStringStateRule("", LexerState.PlainText),
					}
				);

				//HTMLASPDirectiveOpen
				c.Add(LexerState.HTMLASPDirectiveOpen,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("Hjc.")),
						new SpecialStringStateRule("", LexerState.HTMLAttributeName),
					}
				);

				//HTMLASPDirectiveClose
				c.Add(LexerState.HTMLASPDirectiveClose,
					new Token[]
					{
						new PopStringRule(""),
					}
				);

				//HTMLPHPScriptOpen
				c.Add(LexerState.HTMLPHPScriptOpen, 
					new Token[] 
					{
						new PopStringRule(zz558z.zz1af4zz("O Dc.")),
						new Token("", LexerState.PlainText),
					}
				);

				//HTMLPHPScriptClose
				c.Add(LexerState.HTMLPHPScriptClose,
					new Token[]
					{
						new SpecialStringStateRule("", LexerState.PlainText),
					}
				);

				//HTMLTagDelimiterOpen
				c.Add(LexerState.HTMLTagDelimiterOpen,
					new Token[]
					{
						new SpecialStringStateRule("", LexerState.HTMLElementName),
					}
				);

				//HTMLTagDelimiterClose
				c.Add(LexerState.HTMLTagDelimiterClose,
					new Token[]
					{
						new PopStringRule(""),
					}
				);

				//HTMLElementName
				c.Add(LexerState.HTMLElementName,
					new Token[]
					{
						new SpecialStringStateRule(zz558z.zz1af4zz("KDc."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("N w.."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("G Q.."), LexerState.HTMLAttributeName),
					}
				);

				//HTMLAttributeName
				c.Add(LexerState.HTMLAttributeName,
					new Token[]
					{
						new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPDirectiveClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("KDc."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("Nw.."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("Ng.."), LexerState.HTMLAttributeEquals),
					}
				);

				//HTMLAttributeEquals
				c.Add(LexerState.HTMLAttributeEquals,
					new Token[]
					{
						new SpecialStringStateRule(zz558z.zz1af4zz("K Dc."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("Nw.."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPDirectiveClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("IA.."), LexerState.HTMLAttributeValueSingle),
						new SpecialStringStateRule(zz558z.zz1af4zz("Gw.."), LexerState.HTMLAttributeValueDouble),
						new SpecialStringStateRule(zz558z.zz1af4zz("GQ.."), LexerState.HTMLAttributeEquals),
						new SpecialStringStateRule("", LexerState.HTMLAttributeValueNone),
					}
				);


				//HTMLAttributeValueSingle
				c.Add(LexerState.HTMLAttributeValueSingle,
					new Token[]
					{
						new SpecialStringStateRule(zz558z.zz1af4zz("IA.."), LexerState.HTMLAttributeValueCloseQuote),
					}
				);

				//HTMLAttributeValueDouble
				c.Add(LexerState.HTMLAttributeValueDouble,
					new Token[]
					{
						new SpecialStringStateRule(zz558z.zz1af4zz("Gw.."), LexerState.HTMLAttributeValueCloseQuote),
					}
				);

				//HTMLAttributeValueCloseQuote
				c.Add(LexerState.HTMLAttributeValueCloseQuote,
					new Token[]
					{
						new SpecialStringStateRule("", LexerState.HTMLAttributeName),
					}
				);

				//HTMLAttributeValueNone
				c.Add(LexerState.HTMLAttributeValueNone,
					new Token[]
					{
						new SpecialStringStateRule(zz558z.zz1af4zz("KDc."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("Nw.."), LexerState.HTMLTagDelimiterClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPDirectiveClose),
						new SpecialStringStateRule(zz558z.zz1af4zz("GQ.."), LexerState.HTMLAttributeName),
					}
				);

				#endregion

				#region CSS

				// CSS has no PlainText entry. SetLanguage therefore starts CSS in CSSSelector, and
				// starting it in PlainText would make the rule lookup fail.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.CSS] = c;

				//CSSSelector
				c.Add(LexerState.CSSSelector,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
						new Token(zz558z.zz1af4zz("dA.."), LexerState.CSSRuleBody),
					}
				);


				//CSSComment
				c.Add(LexerState.CSSComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("Iyg.")),
					}
				);

				//CSSRuleBody
				c.Add(LexerState.CSSRuleBody,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
						new PopStringRule(zz558z.zz1af4zz("dg..")),
						new SpecialStringStateRule("", LexerState.CSSPropertyName),
					}
				);

				//CSSPropertyName
				c.Add(LexerState.CSSPropertyName,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
						new SpecialStringStateRule(zz558z.zz1af4zz("M w.."), LexerState.CSSColon),
						new SpecialStringStateRule(zz558z.zz1af4zz("dg.."), LexerState.CSSClosingBrace),
					}
				);

				//CSSColon
				c.Add(LexerState.CSSColon,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
						new SpecialStringStateRule("", LexerState.CSSPropertyValue),
						new SpecialStringStateRule(zz558z.zz1af4zz("dg.."), LexerState.CSSClosingBrace),
					}
				);

				//CSSPropertyValue
				c.Add(LexerState.CSSPropertyValue,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
						new Token(zz558z.zz1af4zz("IA.."), LexerState.CSSStringValueSingle),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.CSSStringValueDouble),
						new SpecialStringStateRule(zz558z.zz1af4zz("NA.."), LexerState.CSSRuleBody),
						new SpecialStringStateRule(zz558z.zz1af4zz("dg.."), LexerState.CSSClosingBrace),
					}
				);

				//CSSClosingBrace
				c.Add(LexerState.CSSClosingBrace,
					new Token[]
					{
						new PopStringRule(""),
					}
				);

				//CSSStringValueSingle
				c.Add(LexerState.CSSStringValueSingle,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VQM."), LexerState.CSSStringValueSingle),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.CSSStringValueSingle),
						new Token(zz558z.zz1af4zz("VSA."), LexerState.CSSStringValueSingle),
						new PopStringRule(zz558z.zz1af4zz("IA..")),
					}
				);

				//CSSStringValueDouble
				c.Add(LexerState.CSSStringValueDouble,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("V QM."), LexerState.CSSStringValueDouble),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.CSSStringValueDouble),
						new Token(zz558z.zz1af4zz("VRs."), LexerState.CSSStringValueDouble),
						new PopStringRule(zz558z.zz1af4zz("Gw..")),
					}
				);

				#endregion

				#region Naughty

				// This table is registered for Language.Naughty. Its PlainText and Keyword states
				// list the same rules, with Keyword adding a separator rule and a final pop.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.Naughty] = c;

				//PlainText
				c.Add(LexerState.PlainText,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("NA.."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("HHU."), LexerState.BlockComment),
						new Token(zz558z.zz1af4zz("IA.."), LexerState.NaughtySymbol),
						new Token(zz558z.zz1af4zz("X V5 f Ym deJmxyZ21acQ.."), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("bH Jn bVpxJ lxabF4."), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("bHJnbVpxJmt uZV5s"), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("Z V5t Iw.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("X 2 VuYl0 mZV5t"), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("bF5tGg.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("XV5fYmdeJm t eX G h r XSZtcmle"), LexerState.Keyword, 5),
						new Token(zz558z.zz1af4zz("XV5 fYmdeJ l5xaWhrbQ.."), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("XV 5fYmdeJlw mX25nXG1iaGc."), LexerState.Keyword, 5),
						new Token(zz558z.zz1af4zz("XV5 f Ym d e JlwmX25nXG1iaGcj"), LexerState.Keyword, 5),
						new Token(zz558z.zz1af4zz("M1plYmBn"), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M1tocQ.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M 2laa15nbQ.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M2 Z u bVpbZV4."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M2JnZW JnXg.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M11eX1p uZW0."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M2do ZyZcaGdsbQ.."), LexerState.Keyword, 4),
						new Token(zz558z.zz1af4zz("M21y aV4."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HG0."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HF8."), LexerState.Keyword, 2),
						new KeywordMatcher(zz558z.zz1af4zz("J w.."), LexerState.Keyword),
					}
				);

				//Keyword
				c.Add(LexerState.Keyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("NA.."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("H HU."), LexerState.BlockComment),
						new Token(zz558z.zz1af4zz("IA.."), LexerState.NaughtySymbol),
						new Token(zz558z.zz1af4zz("G Q.."), LexerState.Keyword),
						new Token(zz558z.zz1af4zz("XV 5fYmde Jmx y Z21acQ.."), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("bHJnbVpx JlxabF4."), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("bHJnb VpxJmtuZV5s"), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("ZV5tIw.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("X2VuYl0mZV5t"), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("bF5t Gg.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("XV5fYmd e JmteXGhrXSZtcmle"), LexerState.Keyword, 5),
						new Token(zz558z.zz1af4zz("XV5fYmdeJl5xa WhrbQ.."), LexerState.Keyword, 3),
						new Token(zz558z.zz1af4zz("XV5 fY mde Jlw mX25nXG1iaGc."), LexerState.Keyword, 5),
						new Token(zz558z.zz1af4zz("XV 5fYmdeJl wm X25nXG1iaGcj"), LexerState.Keyword, 5),
						new Token(zz558z.zz1af4zz("M1plYmBn"), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M 1tocQ.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M2la a1 5nbQ.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M2Zu bVpbZV4."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M2JnZWJnXg.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M11eX1puZW0."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("M2doZyZc aGdsbQ.."), LexerState.Keyword, 4),
						new Token(zz558z.zz1af4zz("M21yaV4."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HG0."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HF8."), LexerState.Keyword, 2),
						new KeywordMatcher(zz558z.zz1af4zz("J w.."), LexerState.Keyword),
						new PopStringRule(""),
					}
				);

				//NaughtySymbol
				c.Add(LexerState.NaughtySymbol,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Jg.."), LexerState.NaughtySymbol),
						new ValidTokenRule(LexerState.NaughtySymbol),
						new PopStringRule(""),
					}
				);

				//String
				c.Add(LexerState.String,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VRs."), LexerState.String),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.String),
						new PopStringRule(zz558z.zz1af4zz("G w..")),
					}
				);

				//InlineComment
				c.Add(LexerState.InlineComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
					}
				);

				//BlockComment
				c.Add(LexerState.BlockComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("dRw.")),
					}
				);

				#endregion

				#region FSharp

				// The F# table lets BlockComment re-enter itself through a rule for the same
				// state. That rule only splits the section if its delimiter text is the one
				// singled out in ExtractSymbols.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.FSharp] = c;

				//PlainText
				c.Add(LexerState.PlainText,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("ORs."), LexerState.RawString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("K Cg."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("ISM."), LexerState.BlockComment),
						new Token(zz558z.zz1af4zz("WVk."), LexerState.BackprimeIdentifier),
						new Token(zz558z.zz1af4zz("HGViYGFt"), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGJ nXV5nbQ.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGViZ14."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGdocFp rZw.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGJf"), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HF 5lbF4."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HF 5nXWJf"), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("H GFeZWk."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("H EI."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGVoW l0."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGpuYm0."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("H Gs."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HG1 iZl4."), LexerState.Keyword, 2),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
					}
				);

				//Keyword
				c.Add(LexerState.Keyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("ORs."), LexerState.RawString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
						new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("ISM."), LexerState.BlockComment),
						new Token(zz558z.zz1af4zz("GQ.."), LexerState.Keyword),
						new Token(zz558z.zz1af4zz("H G ViYGFt"), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGJnX V5nbQ.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("H G ViZ14."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGdocFprZw.."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HGJf"), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HF5lb F4."), LexerState.Keyword, 2),
						new Token(zz558z.zz1af4zz("HF5nXWJf"), LexerState.Keyword, 2),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new PopStringRule(""),
					}
				);

				//RawString
				c.Add(LexerState.RawString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("Gxs."), LexerState.RawString),
						new PopStringRule(zz558z.zz1af4zz("G w..")),
					}
				);

				//String
				c.Add(LexerState.String,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VRs."), LexerState.String),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.String),
						new PopStringRule(zz558z.zz1af4zz("Gw..")),
					}
				);

				//BackprimeIdentifier
				c.Add(LexerState.BackprimeIdentifier,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("WVk.")),
					}
				);

				//InlineComment
				c.Add(LexerState.InlineComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("A w..")),
					}
				);

				//BlockComment
				c.Add(LexerState.BlockComment,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("ISM."), LexerState.BlockComment),
						new PopStringRule(zz558z.zz1af4zz("IyI.")),
					}
				);

				#endregion

				#region Python

				// In the Python table, the two rules built with a trailing 1 lead into
				// DefinitionKeyword. From there an empty-text rule moves to Definition, which pops
				// on its next match.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.Python] = c;

				//PlainText
				c.Add(LexerState.PlainText,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("ICAg"), LexerState.TripleSingleQuotedString),
						new Token(zz558z.zz1af4zz("Gxsb"), LexerState.TripleDoubleQuotedString),
						new Token(zz558z.zz1af4zz("I A.."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
						new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("XGVabGw."), LexerState.DefinitionKeyword, 1),
						new Token(zz558z.zz1af4zz("XV5f"), LexerState.DefinitionKeyword, 1),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
					}
				);

				//Keyword
				c.Add(LexerState.Keyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("I CAg"), LexerState.TripleSingleQuotedString),
						new Token(zz558z.zz1af4zz("Gxsb"), LexerState.TripleDoubleQuotedString),
						new Token(zz558z.zz1af4zz("I A.."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("G w.."), LexerState.DoubleQuotedString),
						new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("XGVabGw."), LexerState.DefinitionKeyword, 1),
						new Token(zz558z.zz1af4zz("XV5f"), LexerState.DefinitionKeyword, 1),
						new Token(zz558z.zz1af4zz("GQ.."), LexerState.Keyword),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new PopStringRule(""),
					}
				);

				//DefinitionKeyword
				c.Add(LexerState.DefinitionKeyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("GQ.."), LexerState.DefinitionKeyword),
						new SpecialStringStateRule("", LexerState.Definition, 1),
					}
				);

				//Definition
				c.Add(LexerState.Definition,
					new Token[]
					{
						new PopStringRule(""),
					}
				);

				//TripleSingleQuotedString
				c.Add(LexerState.TripleSingleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VSA."), LexerState.TripleSingleQuotedString),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.TripleSingleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("ICAg")),
					}
				);

				//TripleDoubleQuotedString
				c.Add(LexerState.TripleDoubleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("V Rs."), LexerState.TripleDoubleQuotedString),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.TripleDoubleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("Gxsb")),
					}
				);

				//SingleQuotedString
				c.Add(LexerState.SingleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VSA."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.SingleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("IA..")),
					}
				);

				//DoubleQuotedString
				c.Add(LexerState.DoubleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("V Rs."), LexerState.DoubleQuotedString),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.DoubleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("Gw..")),
					}
				);

				//InlineComment
				c.Add(LexerState.InlineComment,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VQM."), LexerState.InlineComment),
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
					}
				);

				#endregion

				#region PHP

				// PHP gets its own table, which includes the heredoc handling below.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.PHP] = c;

				// Different types of PHP heredocs
				ModuleRule heredoc = new ModuleRule(LexerState.Heredoc);
				// The heredoc and endOfdoc instances are placed in PlainText here and also handed
				// to the Heredoc state's SingleParamEnd rule. That rule therefore holds references
				// to the very objects used to enter the state.
				PropertyRule endOfdoc = new PropertyRule(LexerState.Heredoc);

				//PlainText
				c.Add(LexerState.PlainText,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
						heredoc,
						endOfdoc,
						new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose),
					}
				);

				// Different types of PHP heredocs
				ModuleRule endheredoc = new ModuleRule(LexerState.Heredoc);
				// A second pair of instances is created for the Keyword state. All four are passed
				// together to the Heredoc rule.
				PropertyRule endend = new PropertyRule(LexerState.Heredoc);

				//Keyword
				c.Add(LexerState.Keyword,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
						endheredoc,
						endend,
						new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
						new Token(zz558z.zz1af4zz("K CM."), LexerState.BlockComment),
						new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose),
						new Token(zz558z.zz1af4zz("GQ.."), LexerState.Keyword),
						new KeywordMatcher(zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
						new PopStringRule(""),
					}
				);

				//SingleQuotedString
				c.Add(LexerState.SingleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VSA."), LexerState.SingleQuotedString),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.SingleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("IA..")),
					}
				);

				//DoubleQuotedString
				c.Add(LexerState.DoubleQuotedString,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VRs."), LexerState.DoubleQuotedString),
						new Token(zz558z.zz1af4zz("VVU."), LexerState.DoubleQuotedString),
						new PopStringRule(zz558z.zz1af4zz("G w..")),
					}
				);

				//Heredoc
				c.Add(LexerState.Heredoc,
					new Token[]
					{
						new SingleParamEnd(new IdentifierParserStateRule[] {heredoc, endheredoc, endOfdoc, endend}),
					}
				);

				//InlineComment
				c.Add(LexerState.InlineComment,
					new Token[]
					{
						new Token(zz558z.zz1af4zz("VQM."), LexerState.InlineComment),
						new PopStringRule(zz558z.zz1af4zz("Aw..")),
					}
				);

				//BlockComment
				c.Add(LexerState.BlockComment,
					new Token[]
					{
						new PopStringRule(zz558z.zz1af4zz("Iyg.")),
					}
				);

				#endregion

				#region No language

				// Language.None has a table with a single PlainText state and no rules. The
				// enumerator also treats this language specially and emits every token uncoloured.
				c = new Dictionary<LexerState, Token[]>();
				languagePatterns[Language.None] = c;

				c.Add(LexerState.PlainText,
					new Token[0]
				);

				#endregion

				//Associate known file extensions with languages
				extensionLanguages[zz558z.zz1af4zz("J 1w.")] = Language.C;
				// Extensions are looked up after lowercasing. If an extension string appears twice
				// in this list, the later assignment silently replaces the earlier one.
				extensionLanguages[zz558z.zz1af4zz("J 2tc")] = Language.C;
				extensionLanguages[zz558z.zz1af4zz("J2tc Kw..")] = Language.C;
				extensionLanguages[zz558z.zz1af4zz("J2E.")] = Language.CPlusPlus;
				extensionLanguages[zz558z.zz1af4zz("J 1xpaQ..")] = Language.CPlusPlus;
				extensionLanguages[zz558z.zz1af4zz("J2 Fp aQ..")] = Language.CPlusPlus;
				extensionLanguages[zz558z.zz1af4zz("J 1xxcQ..")] = Language.CPlusPlus;
				extensionLanguages[zz558z.zz1af4zz("J2Fx cQ..")] = Language.CPlusPlus;
				extensionLanguages[zz558z.zz1af4zz("J 1xs")] = Language.CSharp;
				extensionLanguages[zz558z.zz1af4zz("J1x s bA..")] = Language.CSS;
				extensionLanguages[zz558z.zz1af4zz("J2FtZmU.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2FtZ g..")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J1psaQ..")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J1psaXE.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2 l haQ..")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2 lhbWZl")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2lha Sw.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2lhaS0.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2lha S4.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2lhaTA.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2 lhaWw.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J1psXHE.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J1psZ nE.")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J2ZabG1e aw..")] = Language.HTML;
				extensionLanguages[zz558z.zz1af4zz("J1xo Z19iYA..")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J2x ebW1 iZ2Bs")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J 2Ns")] = Language.JScript;
				extensionLanguages[zz558z.zz1af4zz("J2N sZQ..")] = Language.JSharp;
				extensionLanguages[zz558z.zz1af4zz("J2Nab 1o.")] = Language.JSharp;
				extensionLanguages[zz558z.zz1af4zz("J29b")] = Language.VB;
				extensionLanguages[zz558z.zz1af4zz("J19rZg..")] = Language.VB;
				extensionLanguages[zz558z.zz1af4zz("J1 tabA..")] = Language.VB;
				extensionLanguages[zz558z.zz1af4zz("J1xlbA..")] = Language.VB;
				extensionLanguages[zz558z.zz1af4zz("J29bbA..")] = Language.VBScript;
				extensionLanguages[zz558z.zz1af4zz("J3F mZQ..")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J3FsX Q..")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J3F sZW0.")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J29caWtoY w..")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J1xsaWtoYw..")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J29 ba WtoYw..")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J29j bGlr aGM.")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J2te bHE.")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J 2x lZw..")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J2ZaZ2 JfXmxt")] = Language.XML;
				extensionLanguages[zz558z.zz1af4zz("J11c")] = Language.Naughty;
				extensionLanguages[zz558z.zz1af4zz("J19s")] = Language.FSharp;
				extensionLanguages[zz558z.zz1af4zz("J19sYg..")] = Language.FSharp;
				extensionLanguages[zz558z.zz1af4zz("J19scQ..")] = Language.FSharp;
				extensionLanguages[zz558z.zz1af4zz("J19sbF xr Ymlt")] = Language.FSharp;
				extensionLanguages[zz558z.zz1af4zz("J2Zl")] = Language.FSharp;
				extensionLanguages[zz558z.zz1af4zz("J2ZlYg..")] = Language.FSharp;
				extensionLanguages[zz558z.zz1af4zz("J 18c")] = Language.FSharp;
				extensionLanguages[zz558z.zz1af4zz("J2ly")] = Language.Python;
				extensionLanguages[zz558z.zz1af4zz("J 2lycA..")] = Language.Python;
				extensionLanguages[zz558z.zz1af4zz("J 2lycQ..")] = Language.Python;
				extensionLanguages[zz558z.zz1af4zz("J2tp cg..")] = Language.Python;
				extensionLanguages[zz558z.zz1af4zz("J2 xqZQ..")] = Language.SQL;
				extensionLanguages[zz558z.zz1af4zz("J2 1samU.")] = Language.SQL;

				// The flag is set last. An exception while filling the tables would leave it
				// false, and the next constructor call would try to add the same keys again.
				initialised = true;
			}

			//Initialise the parsing
			languages = new Stack<Language>();

			//See which language it is
			if (!extensionLanguages.TryGetValue(extension.ToLower(), out lang)) lang = Language.None;

			//Set the current state
			states = new Stack<LexerState>();
			// The state and colour stacks start empty. SetLanguage then pushes the first
			// language's starting state and colour onto both.
			colourStack = new Stack<Colour>();
			// This pushes the detected language, selects its rules and pushes its starting state.
			// Show is only called afterwards, so tokenisation happens with the stacks already
			// seeded.
			SetLanguage(lang);

			//Colour the code itself
			Show(code);
		}

        /// <summary>
        /// Colourises code. Mostly designed for internal use. Identified sections can be retrieved using a call to <see cref="ExtractSymbols"/>
        /// </summary>
        /// <param name="code"></param>
        public void Show(string code)
		{
			//Add an eol if necessary
			if (!code.EndsWith(zz558z.zz1af4zz("Aw..")))
				code += zz558z.zz1af4zz("Aw..");

			//Get the raw (non-groomed) tokens
			TokenIDAnalyzer tokeniser = new TokenIDAnalyzer(true, TokenIDAnalyzer.TokenStyle.Tokens);
			// The whole input is tokenised into a SlidingArray sized by slidingArraySize. The
			// terminator appended just above guarantees that the last token ends a section.
			tokenStream = tokeniser.getTokenArray(new StringReader(code), slidingArraySize);

			//Reset indices
			position = 0; //Position in the token stream
			// All three counters are reset, but the state, colour and language stacks are not.
			// Calling Show again on the same instance continues from whatever states were left
			// open.
			sectionStart = 0; //Position in the token stream for the start of a section
			lineCount = 0; //Code lines we've entered
		}

        /// <summary>
        /// Parses the colouring information
        /// </summary>
        public void ExtractSymbols(out SlidingArray<string> tokens, out SlidingArray<Colour> colours)
		{
			// The colour array is created with no source of its own. It is filled only as a side
			// effect of the enumerator behind tokens, so colours grow only as tokens are read.
			colours = new SlidingArray<Colour>(null, slidingArraySize);
			// The token array pulls lazily from ExtractSymbolsEnumerator. Each yielded token adds
			// exactly one colour first, so token i and colour i correspond.
			tokens = new SlidingArray<string>(ExtractSymbolsEnumerator(colours), slidingArraySize);
		}

		/// <summary>
		/// The outer loop runs once and ends at the break. Blank tokens are never yielded on their
		/// own: they are prefixed to the next non-blank token, and blanks after the last non-blank
		/// token are not emitted.
		/// </summary>
		protected IEnumerator<string> ExtractSymbolsEnumerator(SlidingArray<Colour> colours)
		{
			//Add while there are still sections to add
			while (true)
			{
				// Text with no language skips rule matching entirely. It relies on the language
				// stack holding just the None entry pushed by the constructor.
				if (languages.Count == 1 && languages.Peek() == Language.None)
				{
					//We don't need any colouring information
					string eol = "";

					//Write tokens
					foreach (string token in tokenStream)
					{
						// Tokens for which TrimNET4.Trim returns an empty string are only
						// buffered. For example, the tokens ["  ", "x"] yield one string "  x"
						// coloured PlainText.
						if (TrimNET4.Trim(token).Length == 0)
						{
							// This accumulates consecutive blank tokens until a visible token
							// arrives.
							eol += token;
						}
						else
						{
							colours.Add(Colour.PlainText);
							// The colour is added before the yield so the colour array is never
							// behind the token array.
							yield return eol + token;
							eol = "";
						}
					}
				}
				else
				{
					// This counter is incremented per line but not otherwise read by the loop.
					int sectionIndex = 1;

					int lineStartPosition;
					List<List<string>> sections;
					List<Colour> c;
					string eol;
					// This buffer carries blank tokens, and each line's trailing terminator,
					// forward across sections and lines. They are attached as a prefix to the next
					// visible token.
					string eolQueue = "";

					// Each call returns one line's (or one chunk's) sections with one colour per
					// section. It returns false once position reaches the end of the stream.
					while (ExtractSymbols(out sections, out c, out lineStartPosition, out eol))
					{
						for (int i = 0; i < sections.Count; i++)
							foreach (string line in sections[i])
							{
								// Blank entries inside a section are deferred in the same way. The
								// visible token that follows carries them, in the colour of its
								// own section.
								if (TrimNET4.Trim(line).Length == 0) eolQueue += line;
								else
								{
									colours.Add(c[i]);
									yield return eolQueue + line;
									eolQueue = "";
								}
							}
						// The terminator removed from the end of the line is queued here. It
						// therefore reappears as the prefix of the first visible token on the next
						// line.
						eolQueue += eol;
						sectionIndex++;
					}

					sections = null; c = null; eol = null;
				}

				// The enumerator finishes after a single pass over the stream.
				break;
			}
		}

		/// <summary>
		/// Sets the language of the code currently in processing
		/// </summary>
		private void SetLanguage(Language language)
		{
			//Store this languages patterns etc in a stack so we can return to the last language encountered
			languages.Push(language);
			// A language without an entry in languagePatterns would throw here. Every value passed
			// in must have a table.
			patterns = languagePatterns[language];

			//Push the starting state
			if (language == Language.CSS)
			{
				// CSS is the only language whose table lacks PlainText, so it alone gets a
				// different starting state and colour.
				states.Push(LexerState.CSSSelector);
				colourStack.Push(Colour.CSSSelector);
			}
			else
			{
				states.Push(LexerState.PlainText);
				colourStack.Push(Colour.PlainText);
			}
		}


		#region Helper methods for the parsing

		/// <summary>
		/// Gets whether or not we've reached the end of the sections
		/// </summary>
		/// <returns></returns>
		public bool AtEnd()
		{
			// Because position only moves forward, AtEnd becomes true once every token has been
			// consumed by ExtractSymbols.
			return position == tokenStream.Count;
		}

		/// <summary>
		/// Gets the next section, or returns false if we're at the end
		/// </summary>
		/// <returns></returns>
		public bool ExtractSymbols(out List<List<string>> sections, out List<Colour> colours, out int lineStartPosition, out string eol)
		{
			// Fresh lists are created on every call, including the false return at the end of the
			// stream. Callers always receive non-null outputs.
			sections = new List<List<string>>();
			colours = new List<Colour>();
			eol = "";
			// This is computed before any work, from the counters left by earlier calls. For
			// example, a position of 120 with 20 lines counted reports 100.
			lineStartPosition = position - lineCount;

			//Get the next section
			if (AtEnd())
				return false;

			// Each call starts a new line. Block-start rules may therefore match on its first
			// token.
			atLineStart = true;
			// This loop runs until a token ending in the terminator is consumed, or the section
			// grows too long. Either of these triggers the break further down.
			while (position < tokenStream.Count)
			{
				//Check for any language sections that we need to deal with
				bool processed = false;
				Token item = null;

				// Rules are tried in array order and the first match wins. A rule is skipped if
				// too few tokens remain for its delimiter, or if it is a block-start rule and this
				// is not the line start.
				foreach (Token pair in patterns[states.Peek()])
					if (position <= tokenStream.Count - pair.getStateChangeTokenCount())
						if (!pair.isBlockStart || atLineStart)
							if (pair.Matches(tokenStream, position, languages.Peek()))
							{
								item = pair;

								// The state is saved before any stack change. The script-language
								// sniff below depends on which opening state was just left.
								LexerState preState = states.Peek();

								//Find any new segments
								if (pair.state != states.Peek() || pair.text == zz558z.zz1af4zz("I SM."))
								{
									// Example: with sectionStart at 10 and position at 14, the
									// length is 4. Tokens 10 to 13 close off in the current
									// colour, and a pushed delimiter at 14 opens the new section
									// in the new colour.
									int length = position - sectionStart;
									// A pop rule's delimiter belongs to the state being left. In
									// the example above, a one-token pop makes the length 5, so
									// token 14 keeps the old colour.
									if (pair.state == LexerState.Pop) length += pair.getStateChangeTokenCount();

									// At position 0 there is nothing before the delimiter to emit.
									if (position > 0)
									{
										List<string> s = tokenStream.GetRange(sectionStart, length);
										// A terminator at the end of the range is stripped and
										// counted. It is carried separately through eol, so it is
										// not stored inside a coloured section.
										lineCount += RemoveTrailingEol(s);
										if (s.Count > 0)
										{
											sections.Add(s);
											colours.Add(colourStack.Peek());
										}
									}

									// A block-end rule replaces the top state instead of nesting.
									// This keeps the stack depth unchanged when moving between
									// sibling states such as attribute name and attribute value.
									if (pair.isBlockEnd)
									{
										//Replace this state with a different state
										states.Pop();
										colourStack.Pop();
										states.Push(pair.state);
										colourStack.Push(pair.defaultColour);
									}
									else if (pair.state == LexerState.Pop)
									{
										//Just pop the state
										states.Pop();
										colourStack.Pop();
									}
									else
									{
										//Add a different state
										states.Push(pair.state);
										colourStack.Push(pair.defaultColour);
									}

									// The next section begins right after the emitted range. For a
									// push, that is the delimiter itself; for a pop, it is the
									// token after the delimiter.
									sectionStart += length;
								}

								//Store HTML states
								if (pair.state == LexerState.HTMLElementName && tokenStream[position - 1] != zz558z.zz1af4zz("KA.."))
								{
									// The element name is recorded only when the token before it
									// is not a particular delimiter. This separates opening tags
									// from the other form, whose name is ignored.
									elementName = tokenStream[position].ToLower();
									elementStart = position;
								}

								//Skip past the current delimiter
								position += pair.getStateChangeTokenCount();
								processed = true;

								//Sniff for the language of the script block
								switch (preState)
								{
									case LexerState.HTMLASPScriptOpen:
									case LexerState.HTMLPHPScriptOpen:
									case LexerState.HTMLASPDirectiveOpen:
										StringBuilder sb = new StringBuilder();

										// This scans at most 30 tokens ahead. The loop stops one
										// token before the end so that tokenStream[i + 1] below is
										// always in range; for example, with a count of 20 and a
										// position of 15, i runs from 15 to 18.
										for (int i = position; i < Math.Min(tokenStream.Count - 1, position + 30); i++)
										{
											string token = tokenStream[i];
											// The scan stops at a two-token sequence that the code
											// treats as the end of the opening block. Later tokens
											// are not considered.
											if ((token == zz558z.zz1af4zz("Hg..") || token == zz558z.zz1af4zz("OA..")) && tokenStream[i + 1] == zz558z.zz1af4zz("Nw.."))
												break;
											if (TrimNET4.Trim(token) != "" && token != zz558z.zz1af4zz("Gw..") && token != zz558z.zz1af4zz("IA.."))
												sb.Append(token);
										}

										string code = sb.ToString().ToLower();

										// The collected text has blank tokens and two specific
										// delimiter tokens removed and is lowercased, so the
										// marker is searched in a compact form.
										int langIndex = code.IndexOf(zz558z.zz1af4zz("ZVpnYG5 aYF42"));
										// The nine characters starting at the marker are skipped,
										// so the language name is read right after them.
										if (langIndex >= 0) langIndex += 9;

										if (langIndex >= 0)
										{
											string langugage = code.Substring(langIndex);

											if (langugage.StartsWith(zz558z.zz1af4zz("b1s."))) scriptLanguage = Language.VBScript;
											else if (langugage.StartsWith(zz558z.zz1af4zz("XBw."))) scriptLanguage = Language.CSharp;
											else if (langugage.StartsWith(zz558z.zz1af4zz("Xxw."))) scriptLanguage = Language.FSharp;
											else if (langugage.StartsWith(zz558z.zz1af4zz("aX Jt YWhn"))) scriptLanguage = Language.Python;
											else if (langugage.StartsWith(zz558z.zz1af4zz("aWFp"))) scriptLanguage = Language.PHP;
											else if (langugage.StartsWith(zz558z.zz1af4zz("Y1pvWmxca2 J pbQ..")) ||
											         langugage.StartsWith(zz558z.zz1af4zz("Y2xca2Jpb Q.."))) scriptLanguage = Language.JScript;
											// A directive's detected language becomes the page
											// default. Later ASP script blocks with no explicit
											// language inherit it.
											if (preState == LexerState.HTMLASPDirectiveOpen) pageLanguage = scriptLanguage;
										}
										else
										{
											//Perhaps its the default language for something?
											if (preState == LexerState.HTMLPHPScriptOpen) scriptLanguage = Language.PHP;
											else if (preState == LexerState.HTMLASPScriptOpen) scriptLanguage = pageLanguage;
										}

										//Change language - directives don't change it
										if (preState != LexerState.HTMLASPDirectiveOpen)
										{
											// Directives keep the current language. Only
											// script-open states push the sniffed language,
											// together with its starting state and colour.
											SetLanguage(scriptLanguage);
										}

										break;
								}

								//Tag could be their end, or an inline script
								if (pair.state == LexerState.HTMLTagDelimiterClose)
								{
									// None means that the closed tag starts no embedded language.
									// In that case the states are left as the matching already set
									// them.
									Language lang = Language.None;

									// This element name defaults to JScript, then tries to refine
									// the language from the tag's own attributes.
									if (elementName == zz558z.zz1af4zz("bFx r Ymlt"))
									{
										//Default to JScript
										scriptLanguage = Language.JScript;

										//Sniff to see if it has a language attribute
										//Build up sample text
										StringBuilder sb = new StringBuilder();

										// The scan looks back to the element's start, but no
										// further than a quarter window. For example, with
										// position 100, elementStart 40 and a quarter window of
										// 256, it starts at 40; with elementStart 10 and a quarter
										// window of 50, it starts at 50.
										for (int i = Math.Max(elementStart, position - slidingArraySize / 4); i < position; i++)
										{
											string token = tokenStream[i];
											if (TrimNET4.Trim(token) != "" && token != zz558z.zz1af4zz("Gw..") && token != zz558z.zz1af4zz("IA.."))
												sb.Append(token);
										}

										//Normalise and look for a language attribute
										string code = sb.ToString().ToLowerInvariant();
										int langIndex = code.IndexOf(zz558z.zz1af4zz("Z VpnYG5aYF42"));
										// If the first marker is absent, a second marker is tried.
										// Both are assumed to be followed by nine characters that
										// are skipped below.
										if (langIndex == -1) langIndex = code.IndexOf(zz558z.zz1af4zz("cmle Nm1ecW0o"));

										if (langIndex >= 0)
										{
											// The offset is added only after a match is confirmed,
											// so a -1 result never turns into a valid index.
											langIndex += 9;
											string langugage = code.Substring(langIndex);

											//Set the language
											if (langugage.StartsWith(zz558z.zz1af4zz("b1s."))) scriptLanguage = Language.VBScript;
											else if (langugage.StartsWith(zz558z.zz1af4zz("XBw."))) scriptLanguage = Language.CSharp;
											else if (langugage.StartsWith(zz558z.zz1af4zz("Xxw."))) scriptLanguage = Language.FSharp;
											else if (langugage.StartsWith(zz558z.zz1af4zz("aXJt YWhn"))) scriptLanguage = Language.Python;
											else if (langugage.StartsWith(zz558z.zz1af4zz("aWFp"))) scriptLanguage = Language.PHP;
											else if (langugage.StartsWith(zz558z.zz1af4zz("Y1 p vWm x ca2JpbQ..")) ||
											         langugage.StartsWith(zz558z.zz1af4zz("Y 2 xca2JpbQ.."))) scriptLanguage = Language.JScript;
										}

										lang = scriptLanguage;
									}
									else if (elementName == zz558z.zz1af4zz("bG1yZV4.")) lang = Language.CSS;

									// The tag-close state on top is replaced by
									// HTMLClientSideScript, which acts as a floor marker. The
									// embedded language's starting state is then pushed above it,
									// so the end check below can unwind to this exact point.
									if (lang != Language.None)
									{
										states.Pop();
										colourStack.Pop();
										states.Push(LexerState.HTMLClientSideScript);
										colourStack.Push(Colour.PlainText);
										SetLanguage(lang);
									}
									// The element name is cleared on every tag close. A later
									// close does not reuse a stale name.
									elementName = "";
								}

								//If we're the end of a script block, switch back to the previous language
								if (pair.text == zz558z.zz1af4zz("Hjc.") || pair.text == zz558z.zz1af4zz("ODc."))
								{
									// The closing delimiter unwinds a whole server block only when
									// a script-open state is on the stack. Otherwise it is treated
									// as stray text in the current language.
									if (states.Contains(LexerState.HTMLASPScriptOpen) || states.Contains(LexerState.HTMLPHPScriptOpen))
									{
										LexerState state;

										//Pop these states and ourselves
										do
										{
											colourStack.Pop();
											state = states.Pop();
										} while (state != LexerState.HTMLASPScriptOpen && state != LexerState.HTMLPHPScriptOpen);

										//Push the closing tag state onto the stack
										states.Push(pair.state);
										colourStack.Push(pair.defaultColour);

										//Back to the PREVIOUS language
										languages.Pop();
										// Because the language was pushed when the block opened,
										// popping here restores the table that was active before
										// it.
										patterns = languagePatterns[languages.Peek()];
									}
									else
									{
										//Replace this state with plain text
										states.Pop();
										colourStack.Pop();
										// Without an enclosing script block, the close state is
										// replaced by PlainText, and no language is popped.
										states.Push(LexerState.PlainText);
										colourStack.Push(Colour.PlainText);
									}
								}

								// Only one rule is applied per token position. After a match the
								// while loop starts again with the new top state.
								break;
							}

				//Time for a new section?
				if (item == null || item.tokens.Length != 0)
				{
					// When no rule matched, the current token is ordinary content of the present
					// state and is consumed one at a time.
					if (!processed) position++;

					//Have we reached the end of a client-side script block?
					if (position < tokenStream.Count - 4 && tokenStream[position] == zz558z.zz1af4zz("N Q..") &&
					    tokenStream[position + 1] == zz558z.zz1af4zz("KA.."))
						if (languages.Peek() == Language.CSS && tokenStream[position + 2].ToLower() == zz558z.zz1af4zz("bG1yZV4.") ||
						    languages.Peek() != Language.CSS && tokenStream[position + 2].ToLower() == zz558z.zz1af4zz("bFx rYmlt"))
							if (tokenStream[position + 3] == zz558z.zz1af4zz("Nw..") && states.Contains(LexerState.HTMLClientSideScript))
							{
								// The script or style body ends only when a four-token closing
								// sequence matches the embedded language (a CSS or script element)
								// and HTMLClientSideScript is on the stack. The bound position <
								// Count - 4 keeps position + 3 in range.
								LexerState state;

								//Pop these states off
								do
								{
									colourStack.Pop();
									state = states.Pop();
								} while (state != LexerState.HTMLClientSideScript);

								//Back to the PREVIOUS language
								languages.Pop();
								// Popping the language restores the HTML table. The states above
								// and including HTMLClientSideScript were already unwound, so HTML
								// matching resumes in the state that was below it.
								patterns = languagePatterns[languages.Peek()];
							}

					// A line ends when the last consumed token ends with the same terminator that
					// Show guarantees is present at the end of the input.
					bool endsInEol = position > 0 && tokenStream[position - 1].EndsWith(zz558z.zz1af4zz("Aw.."));
					// Long runs without a line end are cut so that no single section exceeds half
					// a chunk. For example, with a chunk size of 64, a section is cut after 33
					// tokens.
					bool tooLong = position - sectionStart > Index.CHUNK_SIZE / 2;
					if (endsInEol || tooLong)
					{
						//We've come to the end of a token sequence - return the colour information and reset
						if (position > sectionStart)
						{
							List<string> s = tokenStream.GetRange(sectionStart, position - sectionStart);
							lineCount += RemoveTrailingEol(s);
							if (s.Count > 0)
							{
								sections.Add(s);
								colours.Add(colourStack.Peek());
							}
						}

						//Strip off the previous EOL onto the colouring
						sectionStart = position;
						// A chunk cut leaves eol empty. Only a real line end passes the terminator
						// token back to the enumerator.
						eol = endsInEol ? tokenStream[position - 1] : "";

						break;
					}

					// Any token consumed without ending the line clears the line-start flag, so
					// block-start rules stop matching until the next call.
					atLineStart = false;
				}
			}

			//If the last section is empty then it will confuse the later processing
			if (sections.Count == 1 && sections[0].Count == 0) sections.Clear();

			//Count the blank tokens as lines
			foreach (List<string> s in sections) foreach (string str in s) if (TrimNET4.Trim(str) == "") lineCount++;

			// This returns true even when no sections were collected, for example for a line
			// holding only a terminator. The caller still advances eolQueue in that case.
			return true;
		}

		/// <summary>
		/// Sometimes when reading section data we reach the end of a line. We look at the last string in a section
		/// and count the end-of-line we've hit - used later when we skip sections back onto the codebox
		/// </summary>
		/// <returns></returns>
		private static int RemoveTrailingEol(List<string> strings)
		{
			//Remove a trailing EOL
			if (strings.Count > 0 && strings[strings.Count - 1].EndsWith(zz558z.zz1af4zz("Aw..")))
			{
				// Only the final token is checked. A terminator in the middle of the list stays in
				// the section, and the return value of 1 or 0 is added to lineCount by the caller.
				strings.RemoveAt(strings.Count - 1);
				return 1;
			}
			return 0;
		}
		#endregion
	}
}
