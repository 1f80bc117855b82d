/*
 * Splits source text into tokens and groups them, line by line, into runs that each carry one
 * highlighting colour, using a state machine for each language. On first construction it fills
 * static tables that map each language to an ordered array of transition rules for every parser
 * state, and map lowercased file extensions to languages. zzb4z walks the raw token list from the
 * current position and tries the current state's rules in order. Each time the state changes, it
 * cuts the tokens since the last cut into a section coloured by the state it leaves. Parallel
 * state, colour and language stacks let script blocks embedded in markup switch rule sets and then
 * return. EnumerateTokens drives zzb4z and flattens its sections into a stream where whitespace is
 * folded into the next token and each token gets one colour; zzb0z exposes this as two lazily
 * filled SlidingArrays, after the constructor has built the tables, pushed the start language and
 * tokenised the input through zzafz.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace PelneLin
{
	/// <summary>
	/// Holds the parse position and stacks for one input; the rule and extension tables it reads
	/// are static and shared by every instance.
	/// </summary>
	internal class zz9ez
	{
		/// <summary>
		/// Buffer size shared by the tokeniser and both output arrays. A quarter of it, CHUNK_SIZE
		/// tokens, limits how far back zzb4z searches a client-side script tag for its language.
		/// </summary>
		private static int TokenBufferSize = Index.CHUNK_SIZE * 4;
		private static char[] WhitespaceChars = new char[4] { ' ', '\t', '\r', '\n' };

		/// <summary>
		/// Raw token index where the section not yet emitted begins; zzb4z advances it each time it
		/// cuts a section.
		/// </summary>
		private int sectionStart;
		/// <summary>
		/// Raw token index of the next token to test against the rules; it equals codeTokens.Count
		/// once input is used up.
		/// </summary>
		private int position;
		/// <summary>
		/// Running count of raw tokens that are not emitted as tokens of their own, namely removed
		/// line-end tokens and whitespace-only tokens. It is used to map raw positions into the
		/// folded stream that EnumerateTokens yields.
		/// </summary>
		private int skippedTokens;
		/// <summary>
		/// True from the start of each zzb4z call until a token is consumed, either by the no-match
		/// step or by a rule whose zz7ez is non-empty. Rules with zz7bz set are tried only while it
		/// holds.
		/// </summary>
		private bool atLineStart;
		/// <summary>
		/// Parser states, kept in step with colourStack: every push or pop on one is matched on the
		/// other, so the top colour always belongs to the top state.
		/// </summary>
		private Stack<zz48z> stateStack;
		private Stack<Colour> colourStack;
		/// <summary>
		/// The bottom entry is the language chosen from the file extension, and embedded script
		/// blocks push more. currentRules is reset from the top entry after every change.
		/// </summary>
		private Stack<Language> languageStack;
		/// <summary>
		/// Raw index where the last recorded element name started; the client-side script scan
		/// never looks before it.
		/// </summary>
		private int elementNamePosition;
		/// <summary>
		/// Raw tokens of the current input, produced by zzafz.
		/// </summary>
		private SlidingArray<string> codeTokens;
		/// <summary>
		/// Rule table of the language on top of languageStack, indexed by parser state.
		/// </summary>
		private Dictionary<zz48z, zz7az[]> currentRules;
		/// <summary>
		/// Language picked for the latest server-side or client-side script block. It keeps its
		/// previous value when no marker in the tag names a known language.
		/// </summary>
		private Language scriptLanguage = Language.VBScript;
		/// <summary>
		/// Default language for server-side blocks whose open tag names none; a directive that
		/// names a language sets it.
		/// </summary>
		private Language pageLanguage = Language.VBScript;
		/// <summary>
		/// Lowercased name of the tag being parsed. It is recorded when a rule enters
		/// HTMLElementName and cleared when the tag's close delimiter is reached.
		/// </summary>
		private string elementName = "";

		/// <summary>
		/// Builds the shared rule tables on first use, picks the starting language from the
		/// extension, and tokenises code. An extension missing from the table selects
		/// Language.None, which EnumerateTokens handles without running the state machine.
		/// </summary>
		public zz9ez(string code, string extension)
		{
			// The tables are static, so every instance shares them, and this block runs only while
			// rulesInitialised is false.
			if (!rulesInitialised)
			{
				Dictionary<zz48z, zz7az[]> rules;

				rules = new Dictionary<zz48z, zz7az[]>();
				// C, C++, C#, J# and JScript share one dictionary instance, so editing any of its
				// states changes all five languages.
				LanguageRules[Language.C] = rules;
				LanguageRules[Language.CPlusPlus] = rules;
				LanguageRules[Language.CSharp] = rules;
				LanguageRules[Language.JSharp] = rules;
				LanguageRules[Language.JScript] = rules;
				// In every state array the first matching rule wins, so an entry listed earlier
				// shadows any later entry that would match at the same position. Reordering
				// entries changes which state is entered.
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ORs."), zz48z.RawString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.Character),
					new zz7az(zz237z.zz1af4zz("KCg."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.BlockComment),
					new zz85z(zz237z.zz1af4zz("HGteYGJoZw.."), zz48z.RegionKeyword, 2),
					new zz85z(zz237z.zz1af4zz("HA.."), zz48z.PreprocessorKeyword),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz87z(zz237z.zz1af4zz("Hjc."), zz48z.HTMLASPScriptClose),
					new zz87z(zz237z.zz1af4zz("ODc."), zz48z.HTMLPHPScriptClose)
					});
				// Keyword repeats the PlainText openers so a string, comment or script close can
				// begin right after a keyword token. Its entry that targets Keyword itself keeps
				// the tokens in the open section, because zzb4z does not cut when the target
				// equals the current state.
				rules.Add(zz48z.Keyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ORs."), zz48z.RawString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.Character),
					new zz7az(zz237z.zz1af4zz("KCg."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.BlockComment),
					new zz85z(zz237z.zz1af4zz("HGteYGJoZw.."), zz48z.RegionKeyword, 2),
					new zz85z(zz237z.zz1af4zz("HA.."), zz48z.PreprocessorKeyword),
					new zz87z(zz237z.zz1af4zz("Hjc."), zz48z.HTMLASPScriptClose),
					new zz87z(zz237z.zz1af4zz("ODc."), zz48z.HTMLPHPScriptClose),
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.Keyword),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz86z("")});
				// Entries that target String while already in String consume their tokens inside
				// the current section, so those tokens keep the string's colour.
				rules.Add(zz48z.String, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VRs."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.String),
					new zz86z(zz237z.zz1af4zz("Aw..")),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.RawString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gxs."), zz48z.RawString),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.Character, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.Character),
					new zz7az(zz237z.zz1af4zz("VSA."), zz48z.Character),
					new zz86z(zz237z.zz1af4zz("Aw..")),
					new zz86z(zz237z.zz1af4zz("IA.."))});
				rules.Add(zz48z.PreprocessorKeyword, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("GQ..")),
					new zz86z(zz237z.zz1af4zz("Ag..")),
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				rules.Add(zz48z.RegionKeyword, new zz7az[] {
					new zz87z(zz237z.zz1af4zz("GQ.."), zz48z.PlainTextLine),
					new zz87z(zz237z.zz1af4zz("Ag.."), zz48z.PlainTextLine),
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				rules.Add(zz48z.InlineComment, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VQM."), zz48z.InlineComment),
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				rules.Add(zz48z.PlainTextLine, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				rules.Add(zz48z.BlockComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Iyg."))});



				// VB and VBScript share this dictionary; it has no Character, RawString or
				// BlockComment state.
				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.VB] = rules;
				LanguageRules[Language.VBScript] = rules;
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.InlineComment),
					new zz8fz(zz237z.zz1af4zz("a15m"), zz48z.InlineComment, 1),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz87z(zz237z.zz1af4zz("Hjc."), zz48z.HTMLASPScriptClose),
					new zz87z(zz237z.zz1af4zz("ODc."), zz48z.HTMLPHPScriptClose)
					});
				rules.Add(zz48z.Keyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.InlineComment),
					new zz8fz(zz237z.zz1af4zz("a15m"), zz48z.InlineComment, 1),
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.Keyword),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz87z(zz237z.zz1af4zz("Hjc."), zz48z.HTMLASPScriptClose),
					new zz87z(zz237z.zz1af4zz("ODc."), zz48z.HTMLPHPScriptClose),
					new zz86z("")});
				rules.Add(zz48z.String, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gxs."), zz48z.String),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.InlineComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Aw.."))});



				// SQL keeps two separate quoted-string states, each with its own self-targeting
				// entry, so the two kinds of quoted text can end independently.
				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.SQL] = rules;
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.DoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("JiY."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.BlockComment),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword)});
				rules.Add(zz48z.Keyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.DoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("JiY."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.BlockComment),
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.Keyword),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz86z("")});
				rules.Add(zz48z.SingleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ICA."), zz48z.SingleQuotedString),
					new zz86z(zz237z.zz1af4zz("IA.."))});
				rules.Add(zz48z.DoubleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gxs."), zz48z.DoubleQuotedString),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.InlineComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				rules.Add(zz48z.BlockComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Iyg."))});



				// HTML and XML share one table. The script open states reached from PlainText are
				// where zzb4z looks ahead to choose the embedded language.
				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.HTML] = rules;
				LanguageRules[Language.XML] = rules;
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("NRk."), zz48z.PlainText),
					new zz7az(zz237z.zz1af4zz("Hxk."), zz48z.PlainText),
					new zz7az(zz237z.zz1af4zz("NRomJg.."), zz48z.HTMLComment),
					new zz7az(zz237z.zz1af4zz("Hw.."), zz48z.HTMLEntity),
					new zz7az(zz237z.zz1af4zz("NR45"), zz48z.HTMLASPDirectiveOpen),
					new zz7az(zz237z.zz1af4zz("NR4."), zz48z.HTMLASPScriptOpen),
					new zz7az(zz237z.zz1af4zz("NTg."), zz48z.HTMLPHPScriptOpen),
					new zz7az(zz237z.zz1af4zz("NSg."), zz48z.HTMLTagDelimiterOpen),
					new zz7az(zz237z.zz1af4zz("NQ.."), zz48z.HTMLTagDelimiterOpen)});
				rules.Add(zz48z.HTMLComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("JiY3"))});
				rules.Add(zz48z.HTMLEntity, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("NA..")),
					new zz86z(zz237z.zz1af4zz("GQ.."))});
				// zzb4z recognises this state as outerState after a match and then pushes the
				// detected script language, so the code that follows is parsed with that
				// language's table.
				rules.Add(zz48z.HTMLASPScriptOpen, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Hjc.")),
					new zz7az("", zz48z.PlainText)});
				rules.Add(zz48z.HTMLASPScriptClose, new zz7az[] {
					new zz87z("", zz48z.PlainText)});
				// A directive does not push a language; zzb4z only records pageLanguage for it,
				// and the final entry here leads into the HTML attribute states.
				rules.Add(zz48z.HTMLASPDirectiveOpen, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Hjc.")),
					new zz87z("", zz48z.HTMLAttributeName)});
				rules.Add(zz48z.HTMLASPDirectiveClose, new zz7az[] {
					new zz86z("")});
				rules.Add(zz48z.HTMLPHPScriptOpen, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("ODc.")),
					new zz7az("", zz48z.PlainText)});
				rules.Add(zz48z.HTMLPHPScriptClose, new zz7az[] {
					new zz87z("", zz48z.PlainText)});
				// Entering HTMLElementName from here makes zzb4z record elementName and
				// elementNamePosition, unless the token before the match is the one encoded text
				// it excludes.
				rules.Add(zz48z.HTMLTagDelimiterOpen, new zz7az[] {
					new zz87z("", zz48z.HTMLElementName)});
				rules.Add(zz48z.HTMLTagDelimiterClose, new zz7az[] {
					new zz86z("")});
				rules.Add(zz48z.HTMLElementName, new zz7az[] {
					new zz87z(zz237z.zz1af4zz("KDc."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("Nw.."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("GQ.."), zz48z.HTMLAttributeName)});
				rules.Add(zz48z.HTMLAttributeName, new zz7az[] {
					new zz87z(zz237z.zz1af4zz("Hjc."), zz48z.HTMLASPDirectiveClose),
					new zz87z(zz237z.zz1af4zz("KDc."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("Nw.."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("Ng.."), zz48z.HTMLAttributeEquals)});
				// Entries are tried in order, so the final empty-text entry leading to
				// HTMLAttributeValueNone is reached only after every specific entry before it has
				// failed.
				rules.Add(zz48z.HTMLAttributeEquals, new zz7az[] {
					new zz87z(zz237z.zz1af4zz("KDc."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("Nw.."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("Hjc."), zz48z.HTMLASPDirectiveClose),
					new zz87z(zz237z.zz1af4zz("IA.."), zz48z.HTMLAttributeValueSingle),
					new zz87z(zz237z.zz1af4zz("Gw.."), zz48z.HTMLAttributeValueDouble),
					new zz87z(zz237z.zz1af4zz("GQ.."), zz48z.HTMLAttributeEquals),
					new zz87z("", zz48z.HTMLAttributeValueNone)});
				rules.Add(zz48z.HTMLAttributeValueSingle, new zz7az[] {
					new zz87z(zz237z.zz1af4zz("IA.."), zz48z.HTMLAttributeValueCloseQuote)});
				rules.Add(zz48z.HTMLAttributeValueDouble, new zz7az[] {
					new zz87z(zz237z.zz1af4zz("Gw.."), zz48z.HTMLAttributeValueCloseQuote)});
				rules.Add(zz48z.HTMLAttributeValueCloseQuote, new zz7az[] {
					new zz87z("", zz48z.HTMLAttributeName)});
				rules.Add(zz48z.HTMLAttributeValueNone, new zz7az[] {
					new zz87z(zz237z.zz1af4zz("KDc."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("Nw.."), zz48z.HTMLTagDelimiterClose),
					new zz87z(zz237z.zz1af4zz("Hjc."), zz48z.HTMLASPDirectiveClose),
					new zz87z(zz237z.zz1af4zz("GQ.."), zz48z.HTMLAttributeName)});



				// CSS has no PlainText state; PushLanguage starts it at CSSSelector instead.
				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.CSS] = rules;
				rules.Add(zz48z.CSSSelector, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.CSSComment),
					new zz7az(zz237z.zz1af4zz("dA.."), zz48z.CSSRuleBody)});
				rules.Add(zz48z.CSSComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Iyg."))});
				rules.Add(zz48z.CSSRuleBody, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.CSSComment),
					new zz86z(zz237z.zz1af4zz("dg..")),
					new zz87z("", zz48z.CSSPropertyName)});
				rules.Add(zz48z.CSSPropertyName, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.CSSComment),
					new zz87z(zz237z.zz1af4zz("Mw.."), zz48z.CSSColon),
					new zz87z(zz237z.zz1af4zz("dg.."), zz48z.CSSClosingBrace)});
				rules.Add(zz48z.CSSColon, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.CSSComment),
					new zz87z("", zz48z.CSSPropertyValue),
					new zz87z(zz237z.zz1af4zz("dg.."), zz48z.CSSClosingBrace)});
				rules.Add(zz48z.CSSPropertyValue, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.CSSComment),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.CSSStringValueSingle),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.CSSStringValueDouble),
					new zz87z(zz237z.zz1af4zz("NA.."), zz48z.CSSRuleBody),
					new zz87z(zz237z.zz1af4zz("dg.."), zz48z.CSSClosingBrace)});
				rules.Add(zz48z.CSSClosingBrace, new zz7az[] {
					new zz86z("")});
				rules.Add(zz48z.CSSStringValueSingle, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VQM."), zz48z.CSSStringValueSingle),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.CSSStringValueSingle),
					new zz7az(zz237z.zz1af4zz("VSA."), zz48z.CSSStringValueSingle),
					new zz86z(zz237z.zz1af4zz("IA.."))});
				rules.Add(zz48z.CSSStringValueDouble, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VQM."), zz48z.CSSStringValueDouble),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.CSSStringValueDouble),
					new zz7az(zz237z.zz1af4zz("VRs."), zz48z.CSSStringValueDouble),
					new zz86z(zz237z.zz1af4zz("Gw.."))});



				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.Naughty] = rules;
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("NA.."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("HHU."), zz48z.BlockComment),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.NaughtySymbol),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJmxyZ21acQ.."), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("bHJnbVpxJlxabF4."), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("bHJnbVpxJmtuZV5s"), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("ZV5tIw.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("X2VuYl0mZV5t"), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("bF5tGg.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJmteXGhrXSZtcmle"), zz48z.Keyword, 5),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJl5xaWhrbQ.."), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJlwmX25nXG1iaGc."), zz48z.Keyword, 5),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJlwmX25nXG1iaGcj"), zz48z.Keyword, 5),
					new zz7az(zz237z.zz1af4zz("M1plYmBn"), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M1tocQ.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2laa15nbQ.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2ZubVpbZV4."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2JnZWJnXg.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M11eX1puZW0."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2doZyZcaGdsbQ.."), zz48z.Keyword, 4),
					new zz7az(zz237z.zz1af4zz("M21yaV4."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HG0."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HF8."), zz48z.Keyword, 2),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword)});
				// This list repeats the PlainText list, with the self-targeting Keyword entry
				// inserted and a final empty-text entry added. Edits to one list need matching
				// edits to the other.
				rules.Add(zz48z.Keyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("NA.."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("HHU."), zz48z.BlockComment),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.NaughtySymbol),
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.Keyword),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJmxyZ21acQ.."), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("bHJnbVpxJlxabF4."), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("bHJnbVpxJmtuZV5s"), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("ZV5tIw.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("X2VuYl0mZV5t"), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("bF5tGg.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJmteXGhrXSZtcmle"), zz48z.Keyword, 5),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJl5xaWhrbQ.."), zz48z.Keyword, 3),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJlwmX25nXG1iaGc."), zz48z.Keyword, 5),
					new zz7az(zz237z.zz1af4zz("XV5fYmdeJlwmX25nXG1iaGcj"), zz48z.Keyword, 5),
					new zz7az(zz237z.zz1af4zz("M1plYmBn"), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M1tocQ.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2laa15nbQ.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2ZubVpbZV4."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2JnZWJnXg.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M11eX1puZW0."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("M2doZyZcaGdsbQ.."), zz48z.Keyword, 4),
					new zz7az(zz237z.zz1af4zz("M21yaV4."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HG0."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HF8."), zz48z.Keyword, 2),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz86z("")});
				rules.Add(zz48z.NaughtySymbol, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Jg.."), zz48z.NaughtySymbol),
					new zz8ez(zz48z.NaughtySymbol),
					new zz86z("")});
				rules.Add(zz48z.String, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VRs."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.String),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.InlineComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				rules.Add(zz48z.BlockComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("dRw."))});



				// F# gets its own table, and its BlockComment state can nest, as set up at that
				// state below.
				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.FSharp] = rules;
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ORs."), zz48z.RawString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("KCg."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("ISM."), zz48z.BlockComment),
					new zz7az(zz237z.zz1af4zz("WVk."), zz48z.BackprimeIdentifier),
					new zz7az(zz237z.zz1af4zz("HGViYGFt"), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGJnXV5nbQ.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGViZ14."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGdocFprZw.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGJf"), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HF5lbF4."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HF5nXWJf"), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGFeZWk."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HEI."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGVoWl0."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGpuYm0."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGs."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HG1iZl4."), zz48z.Keyword, 2),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword)});
				rules.Add(zz48z.Keyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ORs."), zz48z.RawString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("KCg."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("ISM."), zz48z.BlockComment),
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.Keyword),
					new zz7az(zz237z.zz1af4zz("HGViYGFt"), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGJnXV5nbQ.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGViZ14."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGdocFprZw.."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HGJf"), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HF5lbF4."), zz48z.Keyword, 2),
					new zz7az(zz237z.zz1af4zz("HF5nXWJf"), zz48z.Keyword, 2),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz86z("")});
				rules.Add(zz48z.RawString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("Gxs."), zz48z.RawString),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.String, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VRs."), zz48z.String),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.String),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.BackprimeIdentifier, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("WVk."))});
				rules.Add(zz48z.InlineComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				// This entry has the same encoded text that PlainText uses to enter BlockComment,
				// which is the one text zzb4z exempts from its same-state rule. A nested opener is
				// therefore pushed as another BlockComment level with its own section instead of
				// being merged into the current one.
				rules.Add(zz48z.BlockComment, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ISM."), zz48z.BlockComment),
					new zz86z(zz237z.zz1af4zz("IyI."))});



				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.Python] = rules;
				// The entries leading to the TripleSingleQuotedString and TripleDoubleQuotedString
				// states are listed ahead of those for the other quoted states. Since the first
				// match wins, this order decides which string state is entered.
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ICAg"), zz48z.TripleSingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gxsb"), zz48z.TripleDoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.DoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("HA.."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("XGVabGw."), zz48z.DefinitionKeyword, 1),
					new zz7az(zz237z.zz1af4zz("XV5f"), zz48z.DefinitionKeyword, 1),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword)});
				rules.Add(zz48z.Keyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("ICAg"), zz48z.TripleSingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gxsb"), zz48z.TripleDoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.DoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("HA.."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("XGVabGw."), zz48z.DefinitionKeyword, 1),
					new zz7az(zz237z.zz1af4zz("XV5f"), zz48z.DefinitionKeyword, 1),
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.Keyword),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz86z("")});
				rules.Add(zz48z.DefinitionKeyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.DefinitionKeyword),
					new zz87z("", zz48z.Definition, 1)});
				rules.Add(zz48z.Definition, new zz7az[] {
					new zz86z("")});
				rules.Add(zz48z.TripleSingleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VSA."), zz48z.TripleSingleQuotedString),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.TripleSingleQuotedString),
					new zz86z(zz237z.zz1af4zz("ICAg"))});
				rules.Add(zz48z.TripleDoubleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VRs."), zz48z.TripleDoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.TripleDoubleQuotedString),
					new zz86z(zz237z.zz1af4zz("Gxsb"))});
				rules.Add(zz48z.SingleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VSA."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.SingleQuotedString),
					new zz86z(zz237z.zz1af4zz("IA.."))});
				rules.Add(zz48z.DoubleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VRs."), zz48z.DoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.DoubleQuotedString),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				rules.Add(zz48z.InlineComment, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VQM."), zz48z.InlineComment),
					new zz86z(zz237z.zz1af4zz("Aw.."))});



				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.PHP] = rules;
				// The heredoc objects are created as named variables because the Heredoc state
				// below must receive these same instances.
				zz8az heredoc1 = new zz8az(zz48z.Heredoc);
				zz8bz p1 = new zz8bz(zz48z.Heredoc);
				rules.Add(zz48z.PlainText, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.DoubleQuotedString),
					heredoc1,
					p1,
					new zz7az(zz237z.zz1af4zz("HA.."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCg."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.BlockComment),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz87z(zz237z.zz1af4zz("ODc."), zz48z.HTMLPHPScriptClose)});
				zz8az heredoc2 = new zz8az(zz48z.Heredoc);
				zz8bz p2 = new zz8bz(zz48z.Heredoc);
				rules.Add(zz48z.Keyword, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("IA.."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("Gw.."), zz48z.DoubleQuotedString),
					heredoc2,
					p2,
					new zz7az(zz237z.zz1af4zz("HA.."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCg."), zz48z.InlineComment),
					new zz7az(zz237z.zz1af4zz("KCM."), zz48z.BlockComment),
					new zz87z(zz237z.zz1af4zz("ODc."), zz48z.HTMLPHPScriptClose),
					new zz7az(zz237z.zz1af4zz("GQ.."), zz48z.Keyword),
					new zz8fz(zz237z.zz1af4zz("Jw.."), zz48z.Keyword),
					new zz86z("")});
				rules.Add(zz48z.SingleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VSA."), zz48z.SingleQuotedString),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.SingleQuotedString),
					new zz86z(zz237z.zz1af4zz("IA.."))});
				rules.Add(zz48z.DoubleQuotedString, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VRs."), zz48z.DoubleQuotedString),
					new zz7az(zz237z.zz1af4zz("VVU."), zz48z.DoubleQuotedString),
					new zz86z(zz237z.zz1af4zz("Gw.."))});
				// The Heredoc rule is built from the same four objects placed in the PlainText and
				// Keyword lists, so they are shared between those opening entries and this state.
				// Replacing any of them in one place with a new instance breaks that link.
				rules.Add(zz48z.Heredoc, new zz7az[] {
					new zz8cz(new zz88z[] { heredoc1, heredoc2, p1, p2 })});
				rules.Add(zz48z.InlineComment, new zz7az[] {
					new zz7az(zz237z.zz1af4zz("VQM."), zz48z.InlineComment),
					new zz86z(zz237z.zz1af4zz("Aw.."))});
				rules.Add(zz48z.BlockComment, new zz7az[] {
					new zz86z(zz237z.zz1af4zz("Iyg."))});



				rules = new Dictionary<zz48z, zz7az[]>();
				LanguageRules[Language.None] = rules;
				// Language.None has an empty PlainText list, so zzb4z never matches and advances
				// one token at a time. EnumerateTokens bypasses zzb4z entirely when None is the
				// only language.
				rules.Add(zz48z.PlainText, new zz7az[0]);

				// Keys are compared against the extension after the constructor lowercases it, so
				// a key is only found if it is stored in lowercase. Several extensions map to one
				// language, and a later assignment to the same key would overwrite an earlier one.
				ExtensionLanguages[zz237z.zz1af4zz("J1w.")] = Language.C;
				ExtensionLanguages[zz237z.zz1af4zz("J2tc")] = Language.C;
				ExtensionLanguages[zz237z.zz1af4zz("J2tcKw..")] = Language.C;
				ExtensionLanguages[zz237z.zz1af4zz("J2E.")] = Language.CPlusPlus;
				ExtensionLanguages[zz237z.zz1af4zz("J1xpaQ..")] = Language.CPlusPlus;
				ExtensionLanguages[zz237z.zz1af4zz("J2FpaQ..")] = Language.CPlusPlus;
				ExtensionLanguages[zz237z.zz1af4zz("J1xxcQ..")] = Language.CPlusPlus;
				ExtensionLanguages[zz237z.zz1af4zz("J2FxcQ..")] = Language.CPlusPlus;
				ExtensionLanguages[zz237z.zz1af4zz("J1xs")] = Language.CSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J1xsbA..")] = Language.CSS;
				ExtensionLanguages[zz237z.zz1af4zz("J2FtZmU.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2FtZg..")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J1psaQ..")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J1psaXE.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2lhaQ..")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2lhbWZl")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2lhaSw.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2lhaS0.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2lhaS4.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2lhaTA.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2lhaWw.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J1psXHE.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J1psZnE.")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J2ZabG1eaw..")] = Language.HTML;
				ExtensionLanguages[zz237z.zz1af4zz("J1xoZ19iYA..")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J2xebW1iZ2Bs")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J2Ns")] = Language.JScript;
				ExtensionLanguages[zz237z.zz1af4zz("J2NsZQ..")] = Language.JSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J2Nab1o.")] = Language.JSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J29b")] = Language.VB;
				ExtensionLanguages[zz237z.zz1af4zz("J19rZg..")] = Language.VB;
				ExtensionLanguages[zz237z.zz1af4zz("J1tabA..")] = Language.VB;
				ExtensionLanguages[zz237z.zz1af4zz("J1xlbA..")] = Language.VB;
				ExtensionLanguages[zz237z.zz1af4zz("J29bbA..")] = Language.VBScript;
				ExtensionLanguages[zz237z.zz1af4zz("J3FmZQ..")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J3FsXQ..")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J3FsZW0.")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J29caWtoYw..")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J1xsaWtoYw..")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J29baWtoYw..")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J29jbGlraGM.")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J2tebHE.")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J2xlZw..")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J2ZaZ2JfXmxt")] = Language.XML;
				ExtensionLanguages[zz237z.zz1af4zz("J11c")] = Language.Naughty;
				ExtensionLanguages[zz237z.zz1af4zz("J19s")] = Language.FSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J19sYg..")] = Language.FSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J19scQ..")] = Language.FSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J19sbFxrYmlt")] = Language.FSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J2Zl")] = Language.FSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J2ZlYg..")] = Language.FSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J18c")] = Language.FSharp;
				ExtensionLanguages[zz237z.zz1af4zz("J2ly")] = Language.Python;
				ExtensionLanguages[zz237z.zz1af4zz("J2lycA..")] = Language.Python;
				ExtensionLanguages[zz237z.zz1af4zz("J2lycQ..")] = Language.Python;
				ExtensionLanguages[zz237z.zz1af4zz("J2tpcg..")] = Language.Python;
				ExtensionLanguages[zz237z.zz1af4zz("J2xqZQ..")] = Language.SQL;
				ExtensionLanguages[zz237z.zz1af4zz("J21samU.")] = Language.SQL;

				// Set only after both tables are complete.
				rulesInitialised = true;
			}

			// The stacks must exist before PushLanguage, which pushes the starting language
			// together with its initial state and colour.
			languageStack = new Stack<Language>();

			Language language;
			// extension.ToLower() throws if extension is null.
			if (!ExtensionLanguages.TryGetValue(extension.ToLower(), out language)) language = Language.None;

			stateStack = new Stack<zz48z>();
			colourStack = new Stack<Colour>();
			PushLanguage(language);

			// Tokenising comes last and rewinds the read positions.
			zzafz(code);
		}

		/// <summary>
		/// Replaces the token list with a fresh tokenisation of code and rewinds position,
		/// sectionStart and skippedTokens. The state, colour and language stacks are left as they
		/// are, so a second call continues from whatever state the previous text ended in.
		/// </summary>
		public void zzafz(string code)
		{
			// Appends the encoded text when it is absent, so the input ends with the same text
			// that zzb4z and RemoveTrailingEol test for when ending a line.
			if (!code.EndsWith(zz237z.zz1af4zz("Aw.."))) code += zz237z.zz1af4zz("Aw..");

			zz22cz tokeniser;
			tokeniser = new zz22cz(true, zz22cz.zz22dz.Tokens);
			// The tokeniser reads from a StringReader into a SlidingArray sized by
			// TokenBufferSize.
			codeTokens = tokeniser.zz231z(new StringReader(code), TokenBufferSize);

			position = 0;
			sectionStart = 0;
			skippedTokens = 0;
		}

		/// <summary>
		/// Returns the folded token stream and its colours as two SlidingArrays. The colours array
		/// has no source of its own and is filled by EnumerateTokens as tokens are pulled, so
		/// colour i exists only once token i has been read.
		/// </summary>
		public void zzb0z(out SlidingArray<string> tokens, out SlidingArray<Colour> colours)
		{
			colours = new SlidingArray<Colour>(null, TokenBufferSize);
			tokens = new SlidingArray<string>(EnumerateTokens(colours), TokenBufferSize);
		}

		/// <summary>
		/// Each yielded token is preceded by exactly one colours.Add, which keeps the two arrays
		/// aligned by index.
		/// </summary>
		protected IEnumerator<string> EnumerateTokens(SlidingArray<Colour> colours)
		{
			// Used only when the single language is None. Whitespace-only tokens are collected and
			// prefixed to the next other token, and all tokens are coloured PlainText: tokens "x",
			// " ", " ", "y" yield "x" and then "  y". Whitespace after the last other token is
			// never yielded.
			if (languageStack.Count == 1 && languageStack.Peek() == Language.None)
			{
				string prevWhitespace = "";

				using (IEnumerator<string> iter = codeTokens.GetEnumerator())
				{
					while (iter.MoveNext())
					{
						string token = iter.Current;
						if (TrimNET4.Trim(token).Length == 0)
							prevWhitespace += token;
						else
						{
							colours.Add(Colour.PlainText);
							yield return prevWhitespace + token;

							prevWhitespace = "";
						}
					}
				}
			}
			else
			{
				List<List<string>> sections;
				List<Colour> sectionColours;
				int lineStartPos;
				string eol;

				string lineWhitespace = "";
				// Each zzb4z call yields one line's sections. Whitespace tokens and the line's end
				// text are carried over and prepended to the next non-whitespace token, which may
				// lie on a later line.
				while (zzb4z(out sections, out sectionColours, out lineStartPos, out eol))
				{
					foreach (List<string> section in sections)
						using (List<string>.Enumerator iter = section.GetEnumerator())
						{
							while (iter.MoveNext())
							{
								string token = iter.Current;
								if (TrimNET4.Trim(token).Length == 0)
									lineWhitespace += token;
								else
								{
									// The colour is looked up by the section's index, because
									// sectionColours holds one entry per section in the same
									// order.
									colours.Add(sectionColours[sections.IndexOf(section)]);
									yield return lineWhitespace + token;

									lineWhitespace = "";
								}
							}
						}
					// The end text that zzb4z stripped from the line is restored here, so it
					// reappears as part of the prefix of the next yielded token.
					lineWhitespace += eol;
				}
				sections = null;
				sectionColours = null;
				eol = null;
			}
		}

		/// <summary>
		/// Pushes a language and makes its table current, then pushes that language's start state
		/// with the matching colour. CSS starts at CSSSelector and every other language at
		/// PlainText.
		/// </summary>
		private void PushLanguage(Language language)
		{
			languageStack.Push(language);

			currentRules = LanguageRules[language];

			if (language == Language.CSS)
			{
				stateStack.Push(zz48z.CSSSelector);
				colourStack.Push(Colour.CSSSelector);
			}
			else
			{
				stateStack.Push(zz48z.PlainText);
				colourStack.Push(Colour.PlainText);
			}
		}

		/// <summary>
		/// True once every raw token has been consumed.
		/// </summary>
		public bool zzb3z()
		{
			return (position == codeTokens.Count);
		}

		/// <summary>
		/// Consumes raw tokens up to the end of one line, or until the open run exceeds CHUNK_SIZE
		/// / 2 tokens, and returns the coloured sections found. Once input is exhausted it returns
		/// false with empty outputs. lineStartPosition is the line's first index in the folded
		/// stream that EnumerateTokens yields.
		/// </summary>
		public bool zzb4z
			(out List<List<string>> sections, out List<Colour> colours,
			out int lineStartPosition, out string eol)
		{
			sections = new List<List<string>>();
			colours = new List<Colour>();
			eol = "";
			// Subtracting skippedTokens converts a raw index to a folded one: at raw position 10
			// after 4 skipped tokens, the line starts at folded index 6.
			lineStartPosition = position - skippedTokens;

			if (zzb3z()) return false;

			atLineStart=true;
			while (position < codeTokens.Count)
			{
				bool foundMatch = false;
				zz7az lastMatch = null;

				// Rules of the top state are tried in array order, and the loop breaks after the
				// first one that matches.
				foreach (zz7az rule in currentRules[stateStack.Peek()])
				{
					// Skips a rule whose token count would run past the end of the list. With 10
					// tokens, a 3-token rule is tried only at positions up to 7.
					if (position > codeTokens.Count - rule.zz84z()) continue;
					if (rule.zz7bz && !atLineStart) continue;
					if (!rule.Matches(codeTokens, position, languageStack.Peek())) continue;

					lastMatch = rule;

					// The state before any change, kept so a script-open transition can be
					// recognised below.
					zz48z outerState = stateStack.Peek();

					// A rule whose target is the current state adds its tokens to the open section
					// without cutting it. The one exception is the encoded text used by the F#
					// BlockComment entry, which is cut and pushed so nesting is tracked.
					if (!(rule.zz7fz == stateStack.Peek()
						&& rule.zz7dz != zz237z.zz1af4zz("ISM.")))
					{
						// The section runs up to the matched tokens; a popping rule includes them
						// so the closer keeps the inner colour. With sectionStart 4, position 7
						// and a 1-token pop rule, tokens 4 to 7 form the section and sectionStart
						// becomes 8.
						int to = position - sectionStart;
						if (rule.zz7fz == zz48z.Pop) to+=rule.zz84z();
						// At position 0 nothing precedes the match, so no section is cut.
						if (position > 0)
						{
							List<string> s = codeTokens.GetRange(sectionStart, to);
							
							// A trailing line-end token is dropped from the section and counted as
							// skipped.
							skippedTokens += RemoveTrailingEol(s);
							
							// Empty sections are not reported, which keeps colours one-to-one with
							// sections.
							if (s.Count > 0)
							{
								sections.Add(s);
								colours.Add(colourStack.Peek());
							}
						}

						// zz7cz replaces the top state instead of nesting, so a later pop returns
						// to the state below the replaced one.
						if (rule.zz7cz)
						{
							stateStack.Pop();
							colourStack.Pop();
							stateStack.Push(rule.zz7fz);
							colourStack.Push(rule.zz80z);
						}
						else if (rule.zz7fz == zz48z.Pop)
						{
							stateStack.Pop();
							colourStack.Pop();
						}
						else
						{
							stateStack.Push(rule.zz7fz);
							colourStack.Push(rule.zz80z);
						}

						sectionStart += to;
					}

					// The tag name is taken, lowercased, from the token at position before it
					// advances. Its position is kept as the lower limit for the client-side
					// language scan.
					if (rule.zz7fz == zz48z.HTMLElementName && codeTokens[position-1] != zz237z.zz1af4zz("KA.."))
					{
						elementName = codeTokens[position].ToLower();
						elementNamePosition = position;
					}

					// Advances past the matched tokens. Because foundMatch is set, the one-token
					// no-match step below does not run for this match.
					position+=rule.zz84z();
					foundMatch = true;

					// If it was a script open tag, then we need to detect what language.
					if (outerState == zz48z.HTMLASPScriptOpen || outerState == zz48z.HTMLPHPScriptOpen || outerState == zz48z.HTMLASPDirectiveOpen)
					{
						// Looks at most 30 tokens past the open tag, stopping before Count - 1 so
						// that i + 1 is always a valid index. Whitespace and the two tokens the
						// HTML rules use to open attribute values are left out of the collected
						// text.
						StringBuilder sb = new StringBuilder();

						for (int i = position; i < Math.Min(codeTokens.Count-1, position+30); i++)
						{
							string token = codeTokens[i];
							if ((token == zz237z.zz1af4zz("Hg..") || token == zz237z.zz1af4zz("OA.."))
									&& codeTokens[i+1] == zz237z.zz1af4zz("Nw..") /* hacky */) break;
							if (TrimNET4.Trim(token)!="" && token!=zz237z.zz1af4zz("Gw..") && token!=zz237z.zz1af4zz("IA..")) sb.Append(token);
						}
						string tag = sb.ToString().ToLower();
						// The language name is read from 9 characters after the start of the
						// marker and matched by prefix. A marker at index 5 makes the name start
						// at index 14; if no known name matches, scriptLanguage keeps its previous
						// value.
						int runatPos = tag.IndexOf(zz237z.zz1af4zz("ZVpnYG5aYF42"));
						if (runatPos>=0) runatPos+=9;
						if (runatPos>=0)
						{
							string lang = tag.Substring(runatPos);
								if (lang.StartsWith(zz237z.zz1af4zz("b1s."))) scriptLanguage = Language.VBScript;
								else if (lang.StartsWith(zz237z.zz1af4zz("XBw."))) scriptLanguage = Language.CSharp;
							else if (lang.StartsWith(zz237z.zz1af4zz("Xxw."))) scriptLanguage = Language.FSharp;
								else if (lang.StartsWith(zz237z.zz1af4zz("aXJtYWhn"))) scriptLanguage = Language.Python;
								else if (lang.StartsWith(zz237z.zz1af4zz("aWFp"))) scriptLanguage = Language.PHP;
								else if (lang.StartsWith(zz237z.zz1af4zz("Y1pvWmxca2JpbQ..")) || lang.StartsWith(zz237z.zz1af4zz("Y2xca2JpbQ.."))) scriptLanguage = Language.JScript;
							// A directive that names a language also sets the default for later
							// server-side blocks.
							if (outerState == zz48z.HTMLASPDirectiveOpen) pageLanguage = scriptLanguage;
						}
						else if (outerState == zz48z.HTMLPHPScriptOpen) scriptLanguage = Language.PHP;
						else if (outerState == zz48z.HTMLASPScriptOpen) scriptLanguage = pageLanguage;

						// Directives only record the language, while script opens push it, which
						// switches currentRules and adds its start state above the open state.
						if (outerState != zz48z.HTMLASPDirectiveOpen) PushLanguage(scriptLanguage);
					}

					// If it closed a client-side script open tag, then we need to detect what language.
					if (rule.zz7fz == zz48z.HTMLTagDelimiterClose)
					{
						// On the close of a tag with the first encoded name, scriptLanguage
						// defaults to JScript and the tag text is searched for either of two
						// markers. The second encoded name selects CSS, and any other name pushes
						// nothing.
						Language l = Language.None;
						if (elementName==zz237z.zz1af4zz("bFxrYmlt"))
						{
							scriptLanguage = Language.JScript;
							StringBuilder sb = new StringBuilder();
							// The scan starts at the element name but never more than
							// TokenBufferSize / 4 tokens back from position.
							for (int i = Math.Max(elementNamePosition, position - TokenBufferSize / 4); i < position; i++)
							{
								string token = codeTokens[i];
								if (TrimNET4.Trim(token)!="" && token != zz237z.zz1af4zz("Gw..") && token != zz237z.zz1af4zz("IA..")) sb.Append(token);
							}

							string tag = sb.ToString().ToLowerInvariant();
							int runatPos = tag.IndexOf(zz237z.zz1af4zz("ZVpnYG5aYF42"));
							if (runatPos == -1) runatPos = tag.IndexOf(zz237z.zz1af4zz("cmleNm1ecW0o"));
							// Whichever marker is found, the language name is read 9 characters
							// after its start.
							if (runatPos >= 0)
							{
								runatPos += 9;
								string lang = tag.Substring(runatPos);
								if (lang.StartsWith(zz237z.zz1af4zz("b1s."))) scriptLanguage = Language.VBScript;
								else if (lang.StartsWith(zz237z.zz1af4zz("XBw."))) scriptLanguage = Language.CSharp;
								else if (lang.StartsWith(zz237z.zz1af4zz("Xxw."))) scriptLanguage = Language.FSharp;
									else if (lang.StartsWith(zz237z.zz1af4zz("aXJtYWhn"))) scriptLanguage = Language.Python;
									else if (lang.StartsWith(zz237z.zz1af4zz("aWFp"))) scriptLanguage = Language.PHP;
									else if (lang.StartsWith(zz237z.zz1af4zz("Y1pvWmxca2JpbQ..")) || lang.StartsWith(zz237z.zz1af4zz("Y2xca2JpbQ.."))) scriptLanguage = Language.JScript;
							}
							l = scriptLanguage;
						}
						else if (elementName==zz237z.zz1af4zz("bG1yZV4.")) l = Language.CSS;

							// The tag-close state on top is replaced by HTMLClientSideScript,
							// which marks where the later closing-tag check unwinds to, and the
							// language is pushed above it.
							if (l!=Language.None)
							{
								stateStack.Pop();
								colourStack.Pop();
								stateStack.Push(zz48z.HTMLClientSideScript);
								colourStack.Push(Colour.PlainText);
								PushLanguage(l);
							}
						// Cleared at every tag close so a later tag does not inherit the name.
						elementName="";
						}

					// Rules whose text equals either of the two script-close texts end an embedded
					// server-side block.
					if (rule.zz7dz == zz237z.zz1af4zz("Hjc.")
						|| rule.zz7dz == zz237z.zz1af4zz("ODc."))
					{
						// Inside a block, states and colours are popped down to and including the
						// nearest open state, the rule's target is pushed, and the script language
						// is popped to restore the outer table.
						if (stateStack.Contains(zz48z.HTMLASPScriptOpen) || stateStack.Contains(zz48z.HTMLPHPScriptOpen))
						{
							zz48z otherState;
							do
							{
								colourStack.Pop();
								otherState = stateStack.Pop();
							} while (otherState != zz48z.HTMLASPScriptOpen
									&& otherState != zz48z.HTMLPHPScriptOpen);
							stateStack.Push(rule.zz7fz);
							colourStack.Push(rule.zz80z);
							languageStack.Pop();
							currentRules = LanguageRules[languageStack.Peek()];
						}
						else
						{
							// With no open block on the stack, as when a plain script file
							// contains the close text, the top state is replaced by PlainText and
							// the language stays.
							stateStack.Pop();
							colourStack.Pop();
							stateStack.Push(zz48z.PlainText);
							colourStack.Push(Colour.PlainText);
						}
					}

					break;
				}

				// Runs after no rule matched, or after a rule whose zz7ez is non-empty. A match
				// with an empty zz7ez goes straight to the next rule search, keeping atLineStart
				// and skipping the line-end check.
				if (lastMatch == null || lastMatch.zz7ez.Length != 0)
				{
					// With no match, the current token stays in the open section and parsing moves
					// on by one.
					if (!foundMatch) position++;

					// A four-token closing pattern for the client-side element unwinds states to
					// HTMLClientSideScript and pops the language, so the closing tag is then
					// parsed by the HTML table. It checks the style name when CSS is current and
					// the script name otherwise, and position < Count - 4 keeps position + 3 in
					// range.
					if (position < codeTokens.Count-4 && codeTokens[position] == zz237z.zz1af4zz("NQ..") && codeTokens[position+1] == zz237z.zz1af4zz("KA..")
						&& ((languageStack.Peek() == Language.CSS && codeTokens[position+2].ToLower() == zz237z.zz1af4zz("bG1yZV4."))
						|| (languageStack.Peek() != Language.CSS && codeTokens[position+2].ToLower() == zz237z.zz1af4zz("bFxrYmlt")))
						&& codeTokens[position+3] == zz237z.zz1af4zz("Nw..") && stateStack.Contains(zz48z.HTMLClientSideScript))
					{
						// closing tag of client-side script -- end client-side script
						zz48z otherState;
						do
						{
							colourStack.Pop();
							otherState = stateStack.Pop();
						} while (otherState != zz48z.HTMLClientSideScript);
						languageStack.Pop();
						currentRules = LanguageRules[languageStack.Peek()];
					}
					// A line ends when the token just consumed ends with the line-end text. It is
					// also cut once more than CHUNK_SIZE / 2 tokens have built up since
					// sectionStart, so a single section cannot grow without bound.
					bool eolTerminated = (position > 0 && codeTokens[position - 1].EndsWith(zz237z.zz1af4zz("Aw..")));
					bool tooLong = (position - sectionStart > Index.CHUNK_SIZE / 2);
					
					if (eolTerminated || tooLong)
					{
						if (position > sectionStart)
						{
							List<string> s = codeTokens.GetRange(sectionStart, position - sectionStart);
							
							skippedTokens += RemoveTrailingEol(s);
							
							if (s.Count > 0)
							{
								sections.Add(s);
								colours.Add(colourStack.Peek());
							}
						}

						sectionStart = position;
						// eol is empty when the line was cut for length, so EnumerateTokens adds
						// nothing between the two parts.
						eol = (eolTerminated ? codeTokens[position - 1] : "");
						break;
					}
					atLineStart=false;
				}
			}

			if (sections.Count == 1 && sections[0].Count == 0) sections.Clear();
			
			// Whitespace-only tokens in reported sections are counted as skipped, because
			// EnumerateTokens folds them into the following token.
			foreach (List<string> section in sections)
				foreach (string token in section)
					if (TrimNET4.Trim(token) == "") skippedTokens++;

			// Still returns true when the line produced no sections, such as a line holding only
			// its end token.
			return true;
		}

		/// <summary>
		/// Removes the last token if it ends with the line-end text, and returns how many tokens
		/// were removed (1 or 0) so callers can add it to skippedTokens.
		/// </summary>
		private static int RemoveTrailingEol(List<string> strings)
		{
			if (strings.Count > 0 && strings[strings.Count-1].EndsWith(zz237z.zz1af4zz("Aw..")))
			{
				strings.RemoveAt(strings.Count - 1);
				return 1;
			}
			else return 0;
		}

		/// <summary>
		/// Shared across instances and ordered per state; several languages point at the same inner
		/// dictionary.
		/// </summary>
		static Dictionary<Language, Dictionary<zz48z, zz7az[]>> LanguageRules = new Dictionary<Language,Dictionary<zz48z,zz7az[]>>();
		/// <summary>
		/// Maps a lowercase extension to a language and is filled together with the rule tables.
		/// </summary>
		static Dictionary<string,Language> ExtensionLanguages = new Dictionary<string,Language>();
		/// <summary>
		/// Guards the one-time filling in the constructor.
		/// </summary>
		static bool rulesInitialised = false;
	}
}
