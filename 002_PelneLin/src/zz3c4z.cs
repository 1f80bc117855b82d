/*
 * Splits source text into tokens and walks them with per-language tables of rules, grouping the
 * tokens of each line into sections that each carry one colour. A context stack, a colour stack
 * kept in step with it, and a language stack hold the walk's state: each matched rule can push,
 * pop or replace a context. Inside HTML, the walk can switch into an embedded script or style
 * language and later return to the outer one. The constructor fills the shared static rule tables
 * on first use, picks a language from the file extension and tokenises the code. NextLine then
 * hands back one line of sections per call. Tokenise(out, out) wraps that walk in a lazy iterator
 * that folds whitespace into the next visible token and records one colour for each string it
 * yields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using SolmeriaCode;

namespace PelneLin
{
    internal class zz3c4z
    {
        /// <summary>
        /// Every SlidingArray built in this class uses this capacity. NextLine divides it by four,
        /// which gives back Index.CHUNK_SIZE, to limit how far back it reads a script tag's
        /// attributes.
        /// </summary>
        private readonly static int WindowSize = Index.CHUNK_SIZE*4; // At least twice the max chunk size
        private readonly static char[] WhitespaceChars = new char[] { ' ', '\t', '\r', '\n' };
        /// <summary>
        /// For each language, maps each context to the rules tried, in array order, while that
        /// context is on top of the stack. Several languages share one table instance. The tables
        /// are filled once and then used by every instance.
        /// </summary>
        private readonly static Dictionary<Language,Dictionary<zz36ez, zz3a0z[]>> RulesByLanguage = new Dictionary<Language, Dictionary<zz36ez, zz3a0z[]>>();
        /// <summary>
        /// The constructor lower-cases the extension before looking it up, so a key holding
        /// upper-case letters could never match. A miss falls back to Language.None.
        /// </summary>
        private readonly static Dictionary<string, Language> LanguagesByExtension = new Dictionary<string, Language>();
        /// <summary>
        /// Guards the one-time filling of both static tables. It is set only after the last
        /// extension entry has been added.
        /// </summary>
        private static bool Initialised = false;
        /// <summary>
        /// The language most recently chosen for an embedded script block. When a language
        /// attribute matches none of the recognised prefixes, it keeps its previous value.
        /// </summary>
        private Language scriptLanguage = Language.VBScript;
        /// <summary>
        /// The default for ASP script blocks that name no language. Only an ASP directive block
        /// that names a language changes it.
        /// </summary>
        private Language pageLanguage = Language.VBScript;
        /// <summary>
        /// The lower-cased name of the element whose opening tag is being read. It is cleared when
        /// that tag closes, so a later tag is not mistaken for a script or style element.
        /// </summary>
        private string elementName = "";

        /// <summary>
        /// Index of the first token of the section still being gathered. Every token from here up
        /// to position takes the colour on top of colourStack when the section is emitted.
        /// </summary>
        private int sectionStart;
        /// <summary>
        /// Index of the next token to examine. NextLine advances it by the length of the matched
        /// rule, or by one when nothing matches.
        /// </summary>
        private int position;
        /// <summary>
        /// Counts tokens left out of the whitespace-folded output: removed line-end tokens and
        /// whitespace-only tokens of emitted sections. Subtracting it from position gives
        /// lineStartPosition.
        /// </summary>
        private int skippedTokens;
        /// <summary>
        /// True from the start of a line until the first step that does not end the line. Rules
        /// whose zz3a1z flag is set may match only while it holds.
        /// </summary>
        private bool atLineStart;
        /// <summary>
        /// Pushed and popped together with colourStack, so the top colour always belongs to the top
        /// context. The contexts of an embedded language sit above those of the outer language.
        /// </summary>
        private Stack<zz36ez> contexts;
        private Stack<Colour> colourStack;
        /// <summary>
        /// The top entry selects the active rule table. SetLanguage pushes onto it, and the two
        /// script-closing paths in NextLine pop it to restore the outer language.
        /// </summary>
        private Stack<Language> languages;
        /// <summary>
        /// The token index of the recorded element name. The attribute scan for a script element
        /// starts no earlier than this index.
        /// </summary>
        private int elementNamePosition;
        private SlidingArray<string> tokens;
        /// <summary>
        /// Always the table of languages.Peek(). It must be reassigned whenever that stack changes,
        /// otherwise rules from the wrong language would be applied.
        /// </summary>
        private Dictionary<zz36ez, zz3a0z[]> rules;

        /// <summary>
        /// The order of the steps matters. The stacks must exist before SetLanguage pushes the
        /// starting language and context, and the language must be set before tokenising, because
        /// NextLine reads the rules of the top language.
        /// </summary>
        public zz3c4z(string code, string extension) {
            Language language;

            // This runs only on the first construction; later instances reuse the same static
            // tables.
            if (!Initialised) {
                Dictionary<zz36ez, zz3a0z[]> dict;

                // C, C++, C#, J# and JScript
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // These five keys share one dictionary, so changing any rule below changes it for
                // all five languages.
                RulesByLanguage[Language.C] = dict;
                RulesByLanguage[Language.CPlusPlus] = dict;
                RulesByLanguage[Language.CSharp] = dict;
                RulesByLanguage[Language.JSharp] = dict;
                RulesByLanguage[Language.JScript] = dict;
                // Rules are tried in array order and the first one that matches wins, because
                // every match path in NextLine ends with a break. A rule must therefore come
                // before any later rule that would also match at the same tokens.
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("ORs."), zz36ez.RawString),
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.Character),
                    new zz3a0z(zz556z.zz1af4zz("KCg."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.BlockComment),
                    new zz3abz(zz556z.zz1af4zz("HGt eYGJ oZw.."), zz36ez.RegionKeyword, 2),
                    new zz3abz(zz556z.zz1af4zz("HA.."), zz36ez.PreprocessorKeyword),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3adz(zz556z.zz1af4zz("Hjc."), zz36ez.HTMLASPScriptClose),
                    new zz3adz(zz556z.zz1af4zz("ODc."), zz36ez.HTMLPHPScriptClose)
                });
                // The Keyword context repeats the openers from PlainText, so a string or comment
                // can start straight after a keyword. Its last rule is built from an empty string
                // and is placed last, so every specific rule is tried before it.
                dict.Add(zz36ez.Keyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("ORs."), zz36ez.RawString),
                    new zz3a0z(zz556z.zz1af4zz("G w.."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.Character),
                    new zz3a0z(zz556z.zz1af4zz("KCg."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.BlockComment),
                    new zz3abz(zz556z.zz1af4zz("HGteYGJo Zw.."), zz36ez.RegionKeyword, 2),
                    new zz3abz(zz556z.zz1af4zz("HA.."), zz36ez.PreprocessorKeyword),
                    new zz3adz(zz556z.zz1af4zz("H jc."), zz36ez.HTMLASPScriptClose),
                    new zz3adz(zz556z.zz1af4zz("ODc."), zz36ez.HTMLPHPScriptClose),
                    new zz3a0z(zz556z.zz1af4zz("GQ.."), zz36ez.Keyword),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3acz("")
                });
                // Rules whose target is the context already on top, such as the first two here,
                // only consume their tokens inside the current section. NextLine neither splits
                // the section nor pushes for them, except for the one zz3a3z value it tests
                // separately.
                dict.Add(zz36ez.String, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VRs."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.String),
                    new zz3acz(zz556z.zz1af4zz("Aw..")),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                dict.Add(zz36ez.RawString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("Gxs."), zz36ez.RawString),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                dict.Add(zz36ez.Character, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.Character),
                    new zz3a0z(zz556z.zz1af4zz("VSA."), zz36ez.Character),
                    new zz3acz(zz556z.zz1af4zz("A w..")),
                    new zz3acz(zz556z.zz1af4zz("IA.."))
                });
                dict.Add(zz36ez.PreprocessorKeyword, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("GQ..")),
                    new zz3acz(zz556z.zz1af4zz("Ag..")),
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                dict.Add(zz36ez.RegionKeyword, new zz3a0z[] {
                    new zz3adz(zz556z.zz1af4zz("G Q.."), zz36ez.PlainTextLine),
                    new zz3adz(zz556z.zz1af4zz("Ag.."), zz36ez.PlainTextLine),
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                dict.Add(zz36ez.InlineComment, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VQM."), zz36ez.InlineComment),
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                dict.Add(zz36ez.PlainTextLine, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                // With a single rule, nothing else is recognised inside a block comment. Tokens
                // that would open strings or line comments elsewhere just advance one at a time.
                dict.Add(zz36ez.BlockComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Iyg."))});

                // Visual Basic
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // VB and VBScript share this table. VBScript is also the starting value of
                // scriptLanguage and pageLanguage.
                RulesByLanguage[Language.VB] = dict;
                RulesByLanguage[Language.VBScript] = dict;
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.String),
                     new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.InlineComment),
                    new zz3b5z(zz556z.zz1af4zz("a15m"), zz36ez.InlineComment, 1),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3adz(zz556z.zz1af4zz("Hjc."), zz36ez.HTMLASPScriptClose),
                    new zz3adz(zz556z.zz1af4zz("O Dc."), zz36ez.HTMLPHPScriptClose)
                });
                dict.Add(zz36ez.Keyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.InlineComment),
                    new zz3b5z(zz556z.zz1af4zz("a15m"), zz36ez.InlineComment, 1),
                    new zz3a0z(zz556z.zz1af4zz("GQ.."), zz36ez.Keyword),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3adz(zz556z.zz1af4zz("Hjc."), zz36ez.HTMLASPScriptClose),
                    new zz3adz(zz556z.zz1af4zz("O Dc."), zz36ez.HTMLPHPScriptClose),
                    new zz3acz("")
                });
                dict.Add(zz36ez.String, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("G xs."), zz36ez.String),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                dict.Add(zz36ez.InlineComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });

                // SQL
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                RulesByLanguage[Language.SQL] = dict;
                // SQL keeps its two quote kinds as separate contexts, each with its own rules,
                // rather than sharing the String context.
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("I A.."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.DoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("JiY."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.BlockComment),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword)
                });
                dict.Add(zz36ez.Keyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("G w.."), zz36ez.DoubleQuotedString),
                     new zz3a0z(zz556z.zz1af4zz("JiY."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.BlockComment),
                    new zz3a0z(zz556z.zz1af4zz("GQ.."), zz36ez.Keyword),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3acz("")
                });
                dict.Add(zz36ez.SingleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("ICA."), zz36ez.SingleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("IA.."))
                });
                dict.Add(zz36ez.DoubleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("Gxs."), zz36ez.DoubleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                dict.Add(zz36ez.InlineComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                // As in the C-family table, a block comment has one rule, so no other rule can
                // fire inside it.
                dict.Add(zz36ez.BlockComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Iyg."))});

                // HTML/XML
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // HTML and XML share this table. It is also the table restored when an embedded
                // ASP, PHP, script or style block ends inside an HTML or XML page.
                RulesByLanguage[Language.HTML] = dict;
                RulesByLanguage[Language.XML] = dict;
                // The first two rules target PlainText, the context already on top, so their
                // tokens stay in the current section. Both tag-opening rules come last, after the
                // comment, entity and ASP/PHP openers that are tried first.
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("NRk."), zz36ez.PlainText),
                    new zz3a0z(zz556z.zz1af4zz("Hxk."), zz36ez.PlainText),
                    new zz3a0z(zz556z.zz1af4zz("NRom Jg.."), zz36ez.HTMLComment),
                    new zz3a0z(zz556z.zz1af4zz("Hw.."), zz36ez.HTMLEntity),
                    new zz3a0z(zz556z.zz1af4zz("NR45"), zz36ez.HTMLASPDirectiveOpen),
                    new zz3a0z(zz556z.zz1af4zz("NR4."), zz36ez.HTMLASPScriptOpen),
                    new zz3a0z(zz556z.zz1af4zz("NTg."), zz36ez.HTMLPHPScriptOpen),
                    new zz3a0z(zz556z.zz1af4zz("NSg."), zz36ez.HTMLTagDelimiterOpen),
                    new zz3a0z(zz556z.zz1af4zz("NQ.."), zz36ez.HTMLTagDelimiterOpen)
                });
                dict.Add(zz36ez.HTMLComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("JiY3"))
                });
                dict.Add(zz36ez.HTMLEntity, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("NA..")),
                    new zz3acz(zz556z.zz1af4zz("GQ.."))
                });
                // Once this context is on top, the next rule that matches from it runs the
                // script-language detection in NextLine, because that check uses the context in
                // force before the match. The language switch happens at that point.
                dict.Add(zz36ez.HTMLASPScriptOpen, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Hjc.")),
                    new zz3a0z("", zz36ez.PlainText)
                });
                // Reached through a script-closing rule of the embedded language. Its only rule
                // moves back to PlainText.
                dict.Add(zz36ez.HTMLASPScriptClose, new zz3a0z[] {
                    new zz3adz("", zz36ez.PlainText)
                });
                // Detection also runs from this context, but a directive only records pageLanguage
                // and does not switch the active language.
                dict.Add(zz36ez.HTMLASPDirectiveOpen, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Hjc.")),
                        new zz3adz("", zz36ez.HTMLAttributeName)
                });
                dict.Add(zz36ez.HTMLASPDirectiveClose, new zz3a0z[] {
                    new zz3acz("")
                });
                dict.Add(zz36ez.HTMLPHPScriptOpen, new zz3a0z[]{
                    new zz3acz(zz556z.zz1af4zz("ODc.")),
                    new zz3a0z("", zz36ez.PlainText)
                });
                dict.Add(zz36ez.HTMLPHPScriptClose, new zz3a0z[] {
                    new zz3adz("", zz36ez.PlainText)
                });
                // A rule targeting HTMLElementName makes NextLine record the element name and its
                // position for the check made when the tag closes.
                dict.Add(zz36ez.HTMLTagDelimiterOpen, new zz3a0z[] {
                    new zz3adz("", zz36ez.HTMLElementName)
                });
                // Entering this context through a rule makes NextLine decide whether the element
                // just closed starts a script or style block.
                dict.Add(zz36ez.HTMLTagDelimiterClose, new zz3a0z[] {
                    new zz3acz("")
                });

                dict.Add(zz36ez.HTMLElementName, new zz3a0z[]{
                    new zz3adz(zz556z.zz1af4zz("K Dc."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("Nw.."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("GQ.."), zz36ez.HTMLAttributeName)
                });
                // Each rule moves sideways rather than nesting, so the tag's attribute contexts
                // replace one another instead of piling up.
                dict.Add(zz36ez.HTMLAttributeName, new zz3a0z[]{
                    new zz3adz(zz556z.zz1af4zz("Hjc."), zz36ez.HTMLASPDirectiveClose),
                    new zz3adz(zz556z.zz1af4zz("KDc."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("N w.."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("Ng.."), zz36ez.HTMLAttributeEquals)
                });
                // The quote openers are tried before the final empty-string rule, which leads to
                // HTMLAttributeValueNone when no quoted value follows.
                dict.Add(zz36ez.HTMLAttributeEquals, new zz3a0z[]{
                    new zz3adz(zz556z.zz1af4zz("K Dc."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("Nw.."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("Hjc."), zz36ez.HTMLASPDirectiveClose),
                    new zz3adz(zz556z.zz1af4zz("IA.."), zz36ez.HTMLAttributeValueSingle),
                    new zz3adz(zz556z.zz1af4zz("Gw.."), zz36ez.HTMLAttributeValueDouble),
                    new zz3adz(zz556z.zz1af4zz("G Q.."), zz36ez.HTMLAttributeEquals),
                    new zz3adz("", zz36ez.HTMLAttributeValueNone)
                });
                dict.Add(zz36ez.HTMLAttributeValueSingle, new zz3a0z[]{
                    new zz3adz(zz556z.zz1af4zz("IA.."), zz36ez.HTMLAttributeValueCloseQuote)
                });
                dict.Add(zz36ez.HTMLAttributeValueDouble, new zz3a0z[]{
                    new zz3adz(zz556z.zz1af4zz("G w.."), zz36ez.HTMLAttributeValueCloseQuote)
                });
                // After a quoted value, the next token is read as a further attribute name.
                dict.Add(zz36ez.HTMLAttributeValueCloseQuote, new zz3a0z[]{
                    new zz3adz("", zz36ez.HTMLAttributeName)
                });
                dict.Add(zz36ez.HTMLAttributeValueNone, new zz3a0z[]{
                    new zz3adz(zz556z.zz1af4zz("KDc."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("Nw.."), zz36ez.HTMLTagDelimiterClose),
                    new zz3adz(zz556z.zz1af4zz("Hjc."), zz36ez.HTMLASPDirectiveClose),
                    new zz3adz(zz556z.zz1af4zz("GQ.."), zz36ez.HTMLAttributeName)
                });

                // CSS
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // The CSS table has no PlainText key. SetLanguage pushes CSSSelector for CSS
                // instead, so that rules[contexts.Peek()] finds an entry.
                RulesByLanguage[Language.CSS] = dict;
                dict.Add(zz36ez.CSSSelector, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.CSSComment),
                    new zz3a0z(zz556z.zz1af4zz("dA.."), zz36ez.CSSRuleBody)
                });
                dict.Add(zz36ez.CSSComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Iyg."))
                });
                // The empty-string rule is listed last, so the comment and closing rules get their
                // chance first.
                dict.Add(zz36ez.CSSRuleBody, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.CSSComment),
                    new zz3acz(zz556z.zz1af4zz("d g..")),
                    new zz3adz("", zz36ez.CSSPropertyName)
                });
                dict.Add(zz36ez.CSSPropertyName, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.CSSComment),
                    new zz3adz(zz556z.zz1af4zz("M w.."), zz36ez.CSSColon),
                    new zz3adz(zz556z.zz1af4zz("dg.."), zz36ez.CSSClosingBrace)
                });
                dict.Add(zz36ez.CSSColon, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.CSSComment),
                    new zz3adz("", zz36ez.CSSPropertyValue),
                    new zz3adz(zz556z.zz1af4zz("dg.."), zz36ez.CSSClosingBrace)
                });
                // Quote openers push string contexts. The last two rules move to CSSRuleBody or
                // CSSClosingBrace.
                dict.Add(zz36ez.CSSPropertyValue, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.CSSComment),
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.CSSStringValueSingle),
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.CSSStringValueDouble),
                    new zz3adz(zz556z.zz1af4zz("NA.."), zz36ez.CSSRuleBody),
                    new zz3adz(zz556z.zz1af4zz("dg.."), zz36ez.CSSClosingBrace)
                });
                dict.Add(zz36ez.CSSClosingBrace, new zz3a0z[] {
                    new zz3acz("")
                });
                dict.Add(zz36ez.CSSStringValueSingle, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VQM."), zz36ez.CSSStringValueSingle),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.CSSStringValueSingle),
                    new zz3a0z(zz556z.zz1af4zz("VSA."), zz36ez.CSSStringValueSingle),
                    new zz3acz(zz556z.zz1af4zz("IA.."))
                });
                dict.Add(zz36ez.CSSStringValueDouble, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VQM."), zz36ez.CSSStringValueDouble),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.CSSStringValueDouble),
                    new zz3a0z(zz556z.zz1af4zz("VRs."), zz36ez.CSSStringValueDouble),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });

                // Naughty
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // The long run of multi-token keyword rules comes before the generic keyword rule
                // at the end, so they take precedence when both could match.
                RulesByLanguage[Language.Naughty] = dict;
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("G w.."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("NA.."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("HHU."), zz36ez.BlockComment),
                    new zz3a0z(zz556z.zz1af4zz("I A.."), zz36ez.NaughtySymbol),
                    new zz3a0z(zz556z.zz1af4zz("XV5fYmd eJm xyZ21acQ.."), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("bHJnb VpxJ lxabF4."), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("b HJnbVpxJmt uZV5s"), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("ZV5tIw.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("X2VuYl0mZ V5t"), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("bF5tGg.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("XV5f Ymde JmteXGhrXSZtcmle"), zz36ez.Keyword, 5),
                    new zz3a0z(zz556z.zz1af4zz("XV5fYm deJ l5 x aWhrbQ.."), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("XV5fYmdeJ lw mX25n XG1iaGc."), zz36ez.Keyword, 5),
                    new zz3a0z(zz556z.zz1af4zz("XV5f Y m deJl wm X25n XG1iaGcj"), zz36ez.Keyword, 5),
                    new zz3a0z(zz556z.zz1af4zz("M1plYmBn"), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M1tocQ.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M2 laa 15nbQ.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M2Z ubVpbZV4."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M2J nZWJnXg.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M11eX1 puZW0."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M2doZyZca GdsbQ.."), zz36ez.Keyword, 4),
                    new zz3a0z(zz556z.zz1af4zz("M21 yaV4."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HG0."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HF8."), zz36ez.Keyword, 2),
                    new zz3b5z(zz556z.zz1af4zz("J w.."), zz36ez.Keyword)
                });
                dict.Add(zz36ez.Keyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("G w.."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("NA.."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("H HU."), zz36ez.BlockComment),
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.NaughtySymbol),
                    new zz3a0z(zz556z.zz1af4zz("GQ.."), zz36ez.Keyword),
                    new zz3a0z(zz556z.zz1af4zz("XV5fYm deJmx y Z21acQ.."), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("bHJnbVp xJlxabF4."), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("bH Jn bV px J mtuZV5s"), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("Z V 5tIw.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("X2VuYl0mZV5t"), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("bF5tGg.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("XV5f Ym deJ mteXG h rXSZtcmle"), zz36ez.Keyword, 5),
                    new zz3a0z(zz556z.zz1af4zz("X V5fY mdeJl5xaWhrbQ.."), zz36ez.Keyword, 3),
                    new zz3a0z(zz556z.zz1af4zz("XV5 fY mdeJlwmX2 5n X G1iaGc."), zz36ez.Keyword, 5),
                    new zz3a0z(zz556z.zz1af4zz("XV5fY mdeJl wmX2 5 nX G1iaGcj"), zz36ez.Keyword, 5),
                    new zz3a0z(zz556z.zz1af4zz("M1plYmBn"), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M1 to cQ.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M2laa1 5 nbQ.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M2 ZubVpbZV4."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M2JnZW Jn Xg.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M11eX1 pu ZW0."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("M 2doZyZca Gd sbQ.."), zz36ez.Keyword, 4),
                    new zz3a0z(zz556z.zz1af4zz("M 21yaV4."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HG0."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HF8."), zz36ez.Keyword, 2),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3acz("")
                });
                // The zz3b4z rule takes only a target context; it sits between a self-targeting
                // rule and the empty-string rule.
                dict.Add(zz36ez.NaughtySymbol, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("Jg.."), zz36ez.NaughtySymbol),
                    new zz3b4z(zz36ez.NaughtySymbol),
                    new zz3acz("")
                });
                dict.Add(zz36ez.String, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VRs."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.String),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                dict.Add(zz36ez.InlineComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                dict.Add(zz36ez.BlockComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("d Rw."))});

                // F#
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // This F# BlockComment context includes a rule that targets BlockComment itself.
                // Whether such a rule nests or just consumes its tokens depends on the zz3a3z test
                // in NextLine.
                RulesByLanguage[Language.FSharp] = dict;
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("ORs."), zz36ez.RawString),
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("K Cg."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("I SM."), zz36ez.BlockComment),
                    new zz3a0z(zz556z.zz1af4zz("WVk."), zz36ez.BackprimeIdentifier),
                    new zz3a0z(zz556z.zz1af4zz("HGViYGFt"), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGJ nXV 5 nbQ.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGViZ 14."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGdocF prZw.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGJf"), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HF5l bF4."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HF5 nXWJf"), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGFe ZWk."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HEI."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGVoWl0."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HG puYm0."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("H Gs."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HG 1iZl4."), zz36ez.Keyword, 2),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword)
                });
                dict.Add(zz36ez.Keyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("O Rs."), zz36ez.RawString),
                    new zz3a0z(zz556z.zz1af4zz("G w.."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("KCg."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("I SM."), zz36ez.BlockComment),
                    new zz3a0z(zz556z.zz1af4zz("GQ.."), zz36ez.Keyword),
                    new zz3a0z(zz556z.zz1af4zz("HGVi YGFt"), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGJnXV5 nbQ.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("H GViZ14."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGdocFprZw.."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HGJf"), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("HF5 lbF4."), zz36ez.Keyword, 2),
                    new zz3a0z(zz556z.zz1af4zz("H F5nXWJf"), zz36ez.Keyword, 2),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3acz("")
                });
                dict.Add(zz36ez.RawString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("Gxs."), zz36ez.RawString),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                dict.Add(zz36ez.String, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VRs."), zz36ez.String),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.String),
                    new zz3acz(zz556z.zz1af4zz("G w.."))
                });
                // A single rule both opens this context from PlainText and ends it here.
                dict.Add(zz36ez.BackprimeIdentifier, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("WVk."))
                });
                dict.Add(zz36ez.InlineComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                dict.Add(zz36ez.BlockComment, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("ISM."), zz36ez.BlockComment),
                    new zz3acz(zz556z.zz1af4zz("IyI."))});

                // Python
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // The triple-quoted openers are listed before the single and double ones. Because
                // the first match wins, this order decides which opener applies when more than one
                // would match.
                RulesByLanguage[Language.Python] = dict;
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("ICAg"), zz36ez.TripleSingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("Gxsb"), zz36ez.TripleDoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("G w.."), zz36ez.DoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("HA.."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("XGV abGw."), zz36ez.DefinitionKeyword,1),
                    new zz3a0z(zz556z.zz1af4zz("XV5f"), zz36ez.DefinitionKeyword,1),
                    new zz3b5z(zz556z.zz1af4zz("J w.."), zz36ez.Keyword)
                });
                dict.Add(zz36ez.Keyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("ICAg"), zz36ez.TripleSingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("Gxsb"), zz36ez.TripleDoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.DoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("HA.."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("XGVabGw."), zz36ez.DefinitionKeyword, 1),
                    new zz3a0z(zz556z.zz1af4zz("XV5f"), zz36ez.DefinitionKeyword, 1),
                    new zz3a0z(zz556z.zz1af4zz("G Q.."), zz36ez.Keyword),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3acz("")
                });
                // The second rule here leads to Definition, whose only rule follows below.
                dict.Add(zz36ez.DefinitionKeyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("GQ.."), zz36ez.DefinitionKeyword),
                    new zz3adz("",zz36ez.Definition,1)
                });
                dict.Add(zz36ez.Definition, new zz3a0z[] {
                    new zz3acz("")
                });
                dict.Add(zz36ez.TripleSingleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VSA."), zz36ez.TripleSingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.TripleSingleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("ICAg"))
                });
                dict.Add(zz36ez.TripleDoubleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VRs."), zz36ez.TripleDoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.TripleDoubleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("G xsb"))
                });
                dict.Add(zz36ez.SingleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VSA."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.SingleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("IA.."))
                });
                dict.Add(zz36ez.DoubleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VRs."), zz36ez.DoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.DoubleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                dict.Add(zz36ez.InlineComment, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VQM."), zz36ez.InlineComment),
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });

                // PHP
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                RulesByLanguage[Language.PHP] = dict;
                // The heredoc openers are kept in locals because the same objects are handed to
                // the Heredoc context's rule at the end of this table. PlainText and Keyword each
                // get their own pair.
                zz3b0z phpHeredoc1 = new zz3b0z(zz36ez.Heredoc);
                zz3b1z phpExtendedHeredoc1 = new zz3b1z(zz36ez.Heredoc);
                dict.Add(zz36ez.PlainText, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("Gw.."), zz36ez.DoubleQuotedString),
                    phpHeredoc1,
                    phpExtendedHeredoc1,
                    new zz3a0z(zz556z.zz1af4zz("HA.."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("KCg."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.BlockComment),
                    new zz3b5z(zz556z.zz1af4zz("Jw.."), zz36ez.Keyword),
                    new zz3adz(zz556z.zz1af4zz("O Dc."), zz36ez.HTMLPHPScriptClose)
                });
                zz3b0z phpHeredoc2 = new zz3b0z(zz36ez.Heredoc);
                zz3b1z phpExtendedHeredoc2 = new zz3b1z(zz36ez.Heredoc);
                dict.Add(zz36ez.Keyword, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("IA.."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("G w.."), zz36ez.DoubleQuotedString),
                    phpHeredoc2,
                    phpExtendedHeredoc2,
                    new zz3a0z(zz556z.zz1af4zz("H A.."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("K Cg."), zz36ez.InlineComment),
                    new zz3a0z(zz556z.zz1af4zz("KCM."), zz36ez.BlockComment),
                    new zz3adz(zz556z.zz1af4zz("ODc."), zz36ez.HTMLPHPScriptClose),
                    new zz3a0z(zz556z.zz1af4zz("G Q.."), zz36ez.Keyword),
                    new zz3b5z(zz556z.zz1af4zz("J w.."), zz36ez.Keyword),
                    new zz3acz("")
                });
                dict.Add(zz36ez.SingleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VSA."), zz36ez.SingleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.SingleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("IA.."))
                });
                dict.Add(zz36ez.DoubleQuotedString, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VRs."), zz36ez.DoubleQuotedString),
                    new zz3a0z(zz556z.zz1af4zz("VVU."), zz36ez.DoubleQuotedString),
                    new zz3acz(zz556z.zz1af4zz("Gw.."))
                });
                // The Heredoc context's only rule receives all four opener objects, so it is built
                // from the same instances listed in PlainText and Keyword.
                dict.Add(zz36ez.Heredoc, new zz3a0z[] {
                    new zz3b2z(new zz3aez[] { phpHeredoc1, phpHeredoc2, phpExtendedHeredoc1, phpExtendedHeredoc2 })
                });
                dict.Add(zz36ez.InlineComment, new zz3a0z[] {
                    new zz3a0z(zz556z.zz1af4zz("VQM."), zz36ez.InlineComment),
                    new zz3acz(zz556z.zz1af4zz("Aw.."))
                });
                dict.Add(zz36ez.BlockComment, new zz3a0z[] {
                    new zz3acz(zz556z.zz1af4zz("I yg."))});

                // Unsupported language
                dict = new Dictionary<zz36ez, zz3a0z[]>();
                // Files of unknown type get an empty PlainText rule array. The Tokenise iterator
                // also bypasses NextLine entirely for this language.
                RulesByLanguage[Language.None] = dict;
                dict.Add(zz36ez.PlainText, new zz3a0z[] { });

                // File extensions
                LanguagesByExtension[zz556z.zz1af4zz("J1w.")] = Language.C;
                LanguagesByExtension[zz556z.zz1af4zz("J2tc")] = Language.C;
                LanguagesByExtension[zz556z.zz1af4zz("J2 t cKw..")] = Language.C;
                LanguagesByExtension[zz556z.zz1af4zz("J2E.")] = Language.CPlusPlus;
                LanguagesByExtension[zz556z.zz1af4zz("J1xpaQ..")] = Language.CPlusPlus;
                LanguagesByExtension[zz556z.zz1af4zz("J2F paQ..")] = Language.CPlusPlus;
                LanguagesByExtension[zz556z.zz1af4zz("J1x xcQ..")] = Language.CPlusPlus;
                LanguagesByExtension[zz556z.zz1af4zz("J2F x cQ..")] = Language.CPlusPlus;
                LanguagesByExtension[zz556z.zz1af4zz("J1xs")] = Language.CSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J1xsb A..")] = Language.CSS;
                LanguagesByExtension[zz556z.zz1af4zz("J2FtZmU.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2FtZg..")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J 1psaQ..")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J1psaXE.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2lhaQ..")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2lhbWZl")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2lhaSw.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2lhaS0.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2 lhaS4.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2 lhaTA.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2 lhaWw.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J 1p sXHE.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J 1p sZnE.")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J2ZabG1 eaw..")] = Language.HTML;
                LanguagesByExtension[zz556z.zz1af4zz("J1xoZ 19iYA..")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J2xeb W1iZ2Bs")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J2Ns")] = Language.JScript;
                LanguagesByExtension[zz556z.zz1af4zz("J2 Ns ZQ..")] = Language.JSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J2Nab1o.")] = Language.JSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J29b")] = Language.VB;
                LanguagesByExtension[zz556z.zz1af4zz("J 1 9rZg..")] = Language.VB;
                LanguagesByExtension[zz556z.zz1af4zz("J1tabA..")] = Language.VB;
                LanguagesByExtension[zz556z.zz1af4zz("J1xl bA..")] = Language.VB;
                LanguagesByExtension[zz556z.zz1af4zz("J 29bbA..")] = Language.VBScript;
                LanguagesByExtension[zz556z.zz1af4zz("J 3FmZQ..")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J3Fs XQ..")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J3FsZW0.")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J 29caWtoYw..")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J1x saWtoYw..")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J29 baWtoYw..")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J29 j b G lraGM.")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J2tebHE.")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J2x lZw..")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J 2Za Z2JfXmxt")] = Language.XML;
                LanguagesByExtension[zz556z.zz1af4zz("J11c")] = Language.Naughty;
                LanguagesByExtension[zz556z.zz1af4zz("J 19s")] = Language.FSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J1 9s Yg..")] = Language.FSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J1 9scQ..")] = Language.FSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J19s bFxrYmlt")] = Language.FSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J2Zl")] = Language.FSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J2ZlYg..")] = Language.FSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J18c")] = Language.FSharp;
                LanguagesByExtension[zz556z.zz1af4zz("J 2ly")] = Language.Python;
                LanguagesByExtension[zz556z.zz1af4zz("J2lycA..")] = Language.Python;
                LanguagesByExtension[zz556z.zz1af4zz("J2lycQ..")] = Language.Python;
                LanguagesByExtension[zz556z.zz1af4zz("J2t p cg..")] = Language.Python;
                LanguagesByExtension[zz556z.zz1af4zz("J2xqZQ..")] = Language.SQL;
                LanguagesByExtension[zz556z.zz1af4zz("J21samU.")] = Language.SQL;
                // Set last, so the tables are marked ready only after every entry above has been
                // added.
                Initialised = true;
            }

            // The languages stack must exist before SetLanguage is called below.
            languages = new Stack<Language>();

            // A miss gives Language.None, whose empty rules make the whole output plain text.
            if (!LanguagesByExtension.TryGetValue(extension.ToLower(), out language))
                language = Language.None;

            contexts = new Stack<zz36ez>();
            colourStack = new Stack<Colour>();
            SetLanguage(language);
            Tokenise(code);
        }

        /// <summary>
        /// Replaces the token stream and resets the walk counters. It leaves the context, colour
        /// and language stacks as they are, so a later call continues from whatever state the
        /// previous text left.
        /// </summary>
        public void Tokenise(string code)
        {
            // Makes sure the text ends with the same line-end marker NextLine tests for, so the
            // last line ends through the same path as every other line.
            if (!code.EndsWith(zz556z.zz1af4zz("Aw..")))
                code += zz556z.zz1af4zz("A w..");

            zz54bz tokeniser = new zz54bz(true, zz54bz.zz54cz.Tokens);
            // The tokens are held in a window of WindowSize entries, which is the same capacity
            // used for the output arrays.
            tokens = tokeniser.zz550z(new StringReader(code), WindowSize);
            position = 0;
            sectionStart = 0;
            skippedTokens = 0;
        }

        /// <summary>
        /// colours is created empty and is filled only as the iterator runs. Each string the
        /// iterator yields is preceded by exactly one Add to colours, so the nth string and the nth
        /// colour belong together.
        /// </summary>
        public void Tokenise(out SlidingArray<string> tokens, out SlidingArray<Colour> colours)
        {
            colours = new SlidingArray<Colour>(null, WindowSize);
            tokens = new SlidingArray<string>(Tokenise(colours), WindowSize);
        }

        /// <summary>
        /// Lazy iterator: its body, including each NextLine call, runs only as tokens are pulled
        /// from it.
        /// </summary>
        protected IEnumerator<string> Tokenise(SlidingArray<Colour> colours)
        {
            List<List<string>> strings;
            List<Colour> colour;
            int lineStartPosition;
            string eol;
            string toAdd;

            // Only the starting language is on the stack, and it is None. No rules apply, so
            // tokens pass through as plain text without going through NextLine.
            if (languages.Count == 1 && languages.Peek() == Language.None)
            {
                toAdd = "";

                // Whitespace-only tokens are held in toAdd and glued to the front of the next
                // visible token. For example, "a", " ", " ", "b" yields "a" and then "  b",
                // provided the two middle tokens trim to empty. Whitespace after the last visible
                // token is never yielded.
                foreach (string token in tokens)
                    if (TrimNET4.Trim(token).Length == 0)
                        toAdd += token;
                    else
                    {
                        colours.Add(Colour.PlainText);
                        yield return toAdd + token;
                        toAdd = "";
                    }
            }
            else
            {
                toAdd = "";

                // Each line is flattened section by section; colour[j] applies to every visible
                // token of strings[j].
                while (NextLine(out strings, out colour, out lineStartPosition, out eol))
                {
                    if (strings.Count > 0)
                        for (int j = 0; j < strings.Count; j++)
                            foreach (string str in strings[j])
                                if (TrimNET4.Trim(str).Length == 0)
                                    toAdd = toAdd + str;
                                else
                                {
                                    colours.Add(colour[j]);
                                    yield return toAdd + str;
                                    toAdd = "";
                                }

                    // NextLine removes the line-end token from the sections and returns it as eol.
                    // Adding it here keeps the line break in front of the next visible token
                    // instead of dropping it.
                    toAdd += eol;
                }
            }
        }

        /// <summary>
        /// Pushes a language together with its starting context and colour. The code that leaves an
        /// embedded language pops down past that context and then pops languages, so these pushes
        /// must stay paired with those pops.
        /// </summary>
        private void SetLanguage(Language language)
        {
            languages.Push(language);
            rules = RulesByLanguage[language];

            // This branch is required, because the CSS table has no PlainText entry for the lookup
            // in NextLine.
            if (language == Language.CSS)
            {
                // Pretend we're in a CSS selector at the start
                contexts.Push(zz36ez.CSSSelector);
                colourStack.Push(Colour.CSSSelector);
            }
            else
            {
                // Assume we're plain text at the start
                contexts.Push(zz36ez.PlainText);
                colourStack.Push(Colour.PlainText);
            }
        }

        /// <summary>
        /// True once every token has been consumed; NextLine returns false when called in this
        /// state.
        /// </summary>
        public bool AtEnd() => position == tokens.Count;

        /// <summary>
        /// Gathers the next line as sections of consecutive tokens, each with one colour, by
        /// applying the rules of the top context at each position. It returns false only when
        /// called at the end, and true otherwise, even if the tokens run out mid-line. eol receives
        /// the line-end token when the line stopped at one, or stays empty when the line was cut
        /// for length.
        /// </summary>
        public bool NextLine(out List<List<string>> sections, out List<Colour> colours, out int lineStartPosition, out string eol) {
            sections = new List<List<string>>();
            colours = new List<Colour>();
            eol = "";
            // This is the index, in the whitespace-folded stream, of the line's first visible
            // token. For example, if no rule matches and the blank token trims to empty, a first
            // line "x", " ", "y", line end leaves position 4 and skippedTokens 2. The second line
            // then starts at 2, which is the index the iterator gives its next visible token.
            lineStartPosition = position - skippedTokens;

            if (AtEnd())
                return false;

            // Rules flagged zz3a1z can match only from here until the first step of the line that
            // does not end it.
            atLineStart = true;

            while (position < tokens.Count)
            {
                bool matched = false;
                zz3a0z matchedRule = null;

                // The length guard keeps a rule's whole token span inside the stream. The walk
                // breaks out after the first rule that matches, so later rules in the array are
                // not tried at this position.
                foreach (zz3a0z rule in rules[contexts.Peek()])
                    if (position <= tokens.Count - rule.zz3aaz())
                        if (!rule.zz3a1z || atLineStart)
                            if (rule.Matches(tokens, position, languages.Peek()))
                            {
                                matchedRule = rule;
                                zz36ez context = contexts.Peek();

                                // A section boundary is made only when the rule changes the
                                // context, or for the one zz3a3z value singled out here. Other
                                // self-targeting rules just extend the current section.
                                if (rule.zz3a5z != contexts.Peek() || rule.zz3a3z == zz556z.zz1af4zz("I SM."))
                                {
                                    // i is the number of tokens in the current section before the
                                    // match. For a pop, the closing tokens are added, so they keep
                                    // the inner colour. For example, with sectionStart 10,
                                    // position 14 and a two-token pop, i is 6: tokens 10 to 15 go
                                    // out together, and sectionStart and position both become 16.
                                    int i = position - sectionStart;

                                    if (rule.zz3a5z == zz36ez.Pop)
                                        i += rule.zz3aaz();

                                    if (position > 0)
                                    {
                                        List<string> range = tokens.GetRange(sectionStart, i);
                                        // A trailing line-end token is dropped from the section
                                        // and counted as skipped.
                                        skippedTokens += RemoveLineEnd(range);

                                        if (range.Count > 0)
                                        {
                                            sections.Add(range);
                                            colours.Add(colourStack.Peek());
                                        }
                                    }

                                    // zz3a2z replaces the top context and keeps the depth, a
                                    // target of Pop removes one level, and any other target nests
                                    // a new level. Push and pop rules pass their opening tokens to
                                    // the new colour, because i excludes them.
                                    if (rule.zz3a2z)
                                    {
                                        contexts.Pop();
                                        colourStack.Pop();
                                        contexts.Push(rule.zz3a5z);
                                        colourStack.Push(rule.zz3a6z);
                                    }
                                    else if (rule.zz3a5z == zz36ez.Pop)
                                    {
                                        contexts.Pop();
                                        colourStack.Pop();
                                    }
                                    else
                                    {
                                        contexts.Push(rule.zz3a5z);
                                        colourStack.Push(rule.zz3a6z);
                                    }

                                    // The next section begins at the match for push and replace
                                    // rules, or just after the closing tokens for pops.
                                    sectionStart += i;
                                }

                                // Unless the preceding token is the one excluded here, the token
                                // at the match is remembered, lower-cased, as the element name
                                // along with its index.
                                if (rule.zz3a5z == zz36ez.HTMLElementName && tokens[position - 1] != zz556z.zz1af4zz("K A.."))
                                {
                                    elementName = tokens[position].ToLower();
                                    elementNamePosition = position;
                                }

                                // Consumes the rule's tokens. For a rule of length zero, position
                                // stays where it is and the same token is examined again under the
                                // new context.
                                position += rule.zz3aaz();
                                matched = true;

                                // Are we looking at a script that we may want to style in some way other than plain text?
                                if (context == zz36ez.HTMLASPScriptOpen || context == zz36ez.HTMLPHPScriptOpen || context == zz36ez.HTMLASPDirectiveOpen)
                                {
                                    // context holds the context from before this match, so the
                                    // detection runs on the first rule matched from inside an ASP
                                    // or PHP opener. The token just consumed is not part of the
                                    // scan.
                                    StringBuilder code = new StringBuilder();

                                    // Looks at most 30 tokens ahead, and stops one short of the
                                    // end so that tokens[i + 1] stays in range.
                                    for (int i = position; i < Math.Min(tokens.Count - 1, position + 30); i++)
                                    {
                                        string token = tokens[i];

                                        // A two-token sequence ends the scan early, so text beyond
                                        // the block's end is not searched.
                                        if ((token == zz556z.zz1af4zz("Hg..") || token == zz556z.zz1af4zz("OA..")) && tokens[i + 1] == zz556z.zz1af4zz("N w.."))
                                            break;

                                        // Whitespace and the two excluded tokens are dropped, so
                                        // the attribute name and value join into one string that
                                        // IndexOf can find.
                                        if (TrimNET4.Trim(token) != "" && token != zz556z.zz1af4zz("Gw..") && token != zz556z.zz1af4zz("I A.."))
                                            code.Append(token);
                                    }

                                    string lowerCaseCode = code.ToString().ToLower();
                                    int index = lowerCaseCode.IndexOf(zz556z.zz1af4zz("ZVpn YG5aYF42"));

                                    // Skips nine characters from the start of the match, so the
                                    // substring begins where the language name is read from.
                                    if (index >= 0)
                                        index += 9;

                                    if (index >= 0)
                                    {
                                        string language = lowerCaseCode.Substring(index);

                                        // Only the start of the name is compared, so anything
                                        // after a recognised prefix is ignored. A name that
                                        // matches no prefix leaves scriptLanguage unchanged.
                                        if (language.StartsWith(zz556z.zz1af4zz("b1s.")))
                                            scriptLanguage = Language.VBScript;
                                        else if (language.StartsWith(zz556z.zz1af4zz("XBw.")))
                                            scriptLanguage = Language.CSharp;
                                        else if (language.StartsWith(zz556z.zz1af4zz("Xxw.")))
                                            scriptLanguage = Language.FSharp;
                                        else if (language.StartsWith(zz556z.zz1af4zz("aXJ tYWhn")))
                                            scriptLanguage = Language.Python;
                                        else if (language.StartsWith(zz556z.zz1af4zz("a WFp")))
                                            scriptLanguage = Language.PHP;
                                        else if (language.StartsWith(zz556z.zz1af4zz("Y1pvW mx c a 2JpbQ..")) || language.StartsWith(zz556z.zz1af4zz("Y2xca2JpbQ..")))
                                            scriptLanguage = Language.JScript;
                                        // A directive that names a language sets the default for
                                        // later ASP script blocks that name none.
                                        if (context == zz36ez.HTMLASPDirectiveOpen)
                                            pageLanguage = scriptLanguage;
                                    }
                                    else if (context == zz36ez.HTMLPHPScriptOpen)
                                        scriptLanguage = Language.PHP;
                                    else if (context == zz36ez.HTMLASPScriptOpen)
                                        scriptLanguage = pageLanguage;

                                    // A directive only records its language; script openers switch
                                    // to it, pushing the language and its starting context above
                                    // the opener.
                                    if (context != zz36ez.HTMLASPDirectiveOpen)
                                        SetLanguage(scriptLanguage);
                                }

                                //  Are we closing the opening tag of an HTML element?
                                if (rule.zz3a5z == zz36ez.HTMLTagDelimiterClose)
                                {
                                    // None means the tag just closed starts neither a script nor a
                                    // style block, and the stacks are left alone.
                                    Language language = Language.None;

                                    // JScript is assigned first, so a script element with no
                                    // recognisable language attribute is still read as JScript.
                                    if (elementName == zz556z.zz1af4zz("bF xrYmlt"))
                                    {
                                        // Default to JScript unless a language is given
                                        scriptLanguage = Language.JScript;

                                        StringBuilder code = new StringBuilder();

                                        // The scan starts at the element name, but never more than
                                        // WindowSize / 4 (that is, Index.CHUNK_SIZE) tokens before
                                        // the end of the tag.
                                        for (int i = Math.Max(elementNamePosition, position - WindowSize / 4); i < position; i++)
                                        {
                                            string token = tokens[i];

                                            if (TrimNET4.Trim(token) != "" && token != zz556z.zz1af4zz("Gw..") && token != zz556z.zz1af4zz("IA.."))
                                                code.Append(token);
                                        }

                                        string lowerCaseCode = code.ToString().ToLowerInvariant();
                                        int index = lowerCaseCode.IndexOf(zz556z.zz1af4zz("Z V pnYG5aYF42"));

                                        // A second attribute keyword is searched only when the
                                        // first is absent. Both are skipped by the same nine
                                        // characters.
                                        if (index == -1)
                                            index = lowerCaseCode.IndexOf(zz556z.zz1af4zz("cml eN m1ecW0o"));

                                        if (index >= 0)
                                        {
                                            index += 9;
                                            string languageName = lowerCaseCode.Substring(index);

                                            if (languageName.StartsWith(zz556z.zz1af4zz("b 1s.")))
                                                scriptLanguage = Language.VBScript;
                                            else if (languageName.StartsWith(zz556z.zz1af4zz("XBw.")))
                                                scriptLanguage = Language.CSharp;
                                            else if (languageName.StartsWith(zz556z.zz1af4zz("X xw.")))
                                                scriptLanguage = Language.FSharp;
                                            else if (languageName.StartsWith(zz556z.zz1af4zz("aXJtYWhn")))
                                                scriptLanguage = Language.Python;
                                            else if (languageName.StartsWith(zz556z.zz1af4zz("aWFp")))
                                                scriptLanguage = Language.PHP;
                                            else if (languageName.StartsWith(zz556z.zz1af4zz("Y1pvWm xc a2JpbQ..")) || languageName.StartsWith(zz556z.zz1af4zz("Y2xca2Jp bQ..")))
                                                scriptLanguage = Language.JScript;
                                        }

                                        language = scriptLanguage;
                                    }
                                    else if (elementName == zz556z.zz1af4zz("bG1yZV4."))
                                        language = Language.CSS;

                                    // The top context is replaced by HTMLClientSideScript, and
                                    // then SetLanguage puts the embedded language's starting
                                    // context above it. The closing-tag check further down pops
                                    // back to that marker.
                                    if (language != Language.None)
                                    {
                                        contexts.Pop();
                                        colourStack.Pop();
                                        contexts.Push(zz36ez.HTMLClientSideScript);
                                        colourStack.Push(Colour.PlainText);
                                        SetLanguage(language);
                                    }

                                    // Cleared so that the next closing tag does not reuse this
                                    // element's name.
                                    elementName = "";
                                }

                                // Are we closing a ASP/PHP tag?
                                if (!(rule.zz3a3z == zz556z.zz1af4zz("Hjc.")) && !(rule.zz3a3z == zz556z.zz1af4zz("ODc.")))
                                    break;

                                // Only rules built with one of the two closing markers get here.
                                // When an ASP or PHP opener is on the stack, the do-while pops
                                // down to it, and the Contains check ensures it finds that opener
                                // before the stack empties.
                                if (contexts.Contains(zz36ez.HTMLASPScriptOpen) || contexts.Contains(zz36ez.HTMLPHPScriptOpen))
                                {
                                    zz36ez context2;

                                    do
                                    {
                                        colourStack.Pop();
                                        context2 = contexts.Pop();
                                    }
                                    while (context2 != zz36ez.HTMLASPScriptOpen && context2 != zz36ez.HTMLPHPScriptOpen);

                                    // The closing rule's target and colour take the opener's
                                    // place. The language pushed when the block opened is then
                                    // removed, so the outer table comes back.
                                    contexts.Push(rule.zz3a5z);
                                    colourStack.Push(rule.zz3a6z);
                                    languages.Pop();
                                    rules = RulesByLanguage[languages.Peek()]; // Peek at the old language
                                }
                                else
                                {
                                    // With no opener on the stack, the top context is simply
                                    // replaced by PlainText.
                                    contexts.Pop();
                                    colourStack.Pop();
                                    contexts.Push(zz36ez.PlainText);
                                    colourStack.Push(Colour.PlainText);
                                }

                                break;
                            }

                // When the matched rule's zz3a4z is empty, the step ends here. The loop then
                // examines the same position again under the new context, without checking for a
                // line end.
                if (matchedRule == null || matchedRule.zz3a4z.Length != 0)
                {
                    // An unmatched token stays in the current section and colour.
                    if (!matched)
                        position++;

                    // Looks for the four-token closing tag of the embedded block. The third token
                    // depends on whether CSS is active, and the bound keeps all four lookahead
                    // indices in range. The match pops through HTMLClientSideScript and restores
                    // the outer language, so the tag itself is read with the outer language's
                    // rules.
                    if (position < tokens.Count - 4 && tokens[position] == zz556z.zz1af4zz("NQ..") && tokens[position + 1] == zz556z.zz1af4zz("KA..") &&
                        (languages.Peek() == Language.CSS ? tokens[position + 2].ToLower() == zz556z.zz1af4zz("b G1 yZV4.") : tokens[position + 2].ToLower() == zz556z.zz1af4zz("bFx rYmlt")) &&
                        tokens[position + 3] == zz556z.zz1af4zz("Nw..") && contexts.Contains(zz36ez.HTMLClientSideScript))
                    {
                        zz36ez context;

                        do
                        {
                            colourStack.Pop();
                            context = contexts.Pop();
                        }
                        while (context != zz36ez.HTMLClientSideScript);

                        languages.Pop();
                        rules = RulesByLanguage[languages.Peek()]; // Peek at the old language
                    }

                    // A line ends when the token just consumed ends with the line-end marker, the
                    // same marker Tokenise appends to the text.
                    bool endOfLine = position > 0 && tokens[position - 1].EndsWith(zz556z.zz1af4zz("Aw.."));
                    // For example, with h equal to Index.CHUNK_SIZE/2, a section that grows past h
                    // tokens is cut here. The remainder comes back from the next call with an
                    // empty eol, so one very long line never forms a single section.
                    bool moreLinesThanThis = position - sectionStart > Index.CHUNK_SIZE/2;

                    if (endOfLine || moreLinesThanThis)
                    {
                        if (position > sectionStart)
                        {
                            List<string> range = tokens.GetRange(sectionStart, position - sectionStart);
                            skippedTokens += RemoveLineEnd(range);

                            if (range.Count > 0)
                            {
                                sections.Add(range);
                                colours.Add(colourStack.Peek());
                            }
                        }

                        // The next line's first section starts right after the line end or the
                        // cut.
                        sectionStart = position;
                        eol = endOfLine ? tokens[position - 1] : "";
                        break;
                    }
                    else
                        atLineStart = false;
                }
            }

            if (sections.Count == 1 && sections[0].Count == 0)
                sections.Clear();

            // Whitespace-only tokens are not yielded by the iterator, so they are counted here to
            // keep the next lineStartPosition aligned with its output.
            foreach (List<string> list in sections)
                foreach (string str in list)
                    if (TrimNET4.Trim(str) == "")
                        skippedTokens++;

            return true;
        }

        /// <summary>
        /// Removes at most one trailing line-end token and returns how many it removed, 1 or 0, so
        /// the caller can add the result straight to skippedTokens.
        /// </summary>
        private static int RemoveLineEnd(List<string> strings) {
            if (strings.Count > 0 && strings[strings.Count - 1].EndsWith(zz556z.zz1af4zz("Aw..")))
            {
                strings.RemoveAt(strings.Count - 1);
                return 1;
            }

            return 0;
        }
    }
}
