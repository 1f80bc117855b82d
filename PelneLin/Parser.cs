using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PelneLin
{
    /// <summary>
    /// Tokeniser class
    /// </summary>
    class Parser
    {
        //------------------------------------------------------------
        // Constructor
        //------------------------------------------------------------

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="code"></param>
        /// <param name="extension"></param>
        public Parser(string code, string extension)
        {
            // First, do the static initialisation, but only once.
            if (!staticsInitialised)
            {
                // C language style
                Dictionary<LexerState, Token[]> styleLanguageC = new Dictionary<LexerState, Token[]>();
                // Every table is built once, on the first construction, and shared by all Parser
                // instances. staticsInitialised is only set after the last extension entry. C,
                // C++, C#, J# and JScript all map to this one dictionary instance, so editing a
                // rule here changes all five. Each Keyword array repeats the openers from
                // PlainText so that strings and comments are recognised right after a keyword too.
                languageStyles[Language.C] = styleLanguageC;
                languageStyles[Language.CPlusPlus] = styleLanguageC;
                languageStyles[Language.CSharp] = styleLanguageC;
                languageStyles[Language.JSharp] = styleLanguageC;
                languageStyles[Language.JScript] = styleLanguageC;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageC.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("ORs."), LexerState.RawString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.Character),
                        new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("K CM."), LexerState.BlockComment),
                        new StringStateRule(
                            zz558z.zz1af4zz("H GteYGJoZw.."), 
                            LexerState.RegionKeyword, 2),
                        new StringStateRule(
                            zz558z.zz1af4zz("HA.."), 
                            LexerState.PreprocessorKeyword),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."),      // Keyword char set
                            LexerState.Keyword), 
                        new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPScriptClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose)
                    });

                // This style is used in the keyword state
                styleLanguageC.Add(
                    LexerState.Keyword,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("ORs."), LexerState.RawString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.Character),
                        new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
                        new StringStateRule(
                            zz558z.zz1af4zz("HGteY GJoZw.."), 
                            LexerState.RegionKeyword, 2),
                        new StringStateRule(
                            zz558z.zz1af4zz("HA.."), 
                            LexerState.PreprocessorKeyword),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPScriptClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose),
                        new Token(
                            zz558z.zz1af4zz("GQ.."), 
                            LexerState.Keyword),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("J w.."), 
                            LexerState.Keyword),
                        new PopStringRule("")      // No-op
                    });

                // This style is used in the string state
                styleLanguageC.Add(
                    LexerState.String,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VRs."), LexerState.String), 
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.String),
                        new PopStringRule(zz558z.zz1af4zz("Aw..")),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the raw-string state
                styleLanguageC.Add(
                    LexerState.RawString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("Gxs."), LexerState.RawString),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the character state
                styleLanguageC.Add(
                    LexerState.Character,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.Character),
                        new Token(zz558z.zz1af4zz("VSA."), LexerState.Character),
                        new PopStringRule(zz558z.zz1af4zz("Aw..")),
                        new PopStringRule(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the preprocessor-keyword state
                styleLanguageC.Add(
                    LexerState.PreprocessorKeyword,
                    new Token[]
                    {
                        new PopStringRule(zz558z.zz1af4zz("G Q..")),
                        new PopStringRule(zz558z.zz1af4zz("Ag..")),
                        new PopStringRule(zz558z.zz1af4zz("Aw.."))
                    });

                // This style is used in the region-keyword state
                styleLanguageC.Add(
                    LexerState.RegionKeyword,
                    new Token[]
                    {
                        new SpecialStringStateRule(zz558z.zz1af4zz("GQ.."), LexerState.PlainTextLine),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Ag.."), LexerState.PlainTextLine),
                        new PopStringRule(zz558z.zz1af4zz("A w.."))
                    });

                // This style is used in the inline-comment state
                styleLanguageC.Add(
                    LexerState.InlineComment,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("V QM."), LexerState.InlineComment),
                        new PopStringRule(zz558z.zz1af4zz("Aw.."))
                    });

                // This style is used in the plain-text-line state
                styleLanguageC.Add(
                    LexerState.PlainTextLine,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Aw.."))});

                // This style is used in the block-comment state
                styleLanguageC.Add(
                    LexerState.BlockComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Iyg."))});

                // VB language style
                Dictionary<LexerState, Token[]> styleLanguageVB = 
                    new Dictionary<LexerState, Token[]>();
                // VB and VBScript share this dictionary, so a change here applies to both.
                languageStyles[Language.VB] = styleLanguageVB;
                languageStyles[Language.VBScript] = styleLanguageVB;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageVB.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.InlineComment),          // Really!
                        new KeywordMatcher(zz558z.zz1af4zz("a15m"), 
                            LexerState.InlineComment, 
                            1),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPScriptClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("O Dc."), LexerState.HTMLPHPScriptClose)
                    });

                // This style is used in the keyword state
                styleLanguageVB.Add(
                    LexerState.Keyword,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("G w.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("I A.."), LexerState.InlineComment),          // Really!
                        new KeywordMatcher(zz558z.zz1af4zz("a15m"), 
                            LexerState.InlineComment, 
                            1),
                        new Token(
                            zz558z.zz1af4zz("GQ.."), 
                            LexerState.Keyword),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPScriptClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose),
                        new PopStringRule("")      // No-op
                    });

                // This style is used in the string state
                styleLanguageVB.Add(
                    LexerState.String,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("Gxs."), LexerState.String),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the inline comment.
                styleLanguageVB.Add(
                    LexerState.InlineComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Aw.."))});

                // SQL language style
                Dictionary<LexerState, Token[]> styleLanguageSQL =
                    new Dictionary<LexerState, Token[]>();
                // SQL keeps single- and double-quoted strings as separate states, and each is
                // closed only by the PopStringRule in its own array.
                languageStyles[Language.SQL] = styleLanguageSQL;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageSQL.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
                        new Token(zz558z.zz1af4zz("JiY."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguageSQL.Add(
                    LexerState.Keyword,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
                        new Token(zz558z.zz1af4zz("JiY."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
                        new Token(
                            zz558z.zz1af4zz("GQ.."), 
                            LexerState.Keyword), 
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword),
                        new PopStringRule("")      // No-op
                    });

                // This style is used in the single-quoted-string state
                styleLanguageSQL.Add(
                    LexerState.SingleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("ICA."), LexerState.SingleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the double-quoted-string state
                styleLanguageSQL.Add(
                    LexerState.DoubleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("Gxs."), LexerState.DoubleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // These styles are used for comments
                styleLanguageSQL.Add(
                    LexerState.InlineComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Aw.."))});
                // Both comment states hold nothing but a closing PopStringRule, so no other state
                // can open inside a comment.
                styleLanguageSQL.Add(
                    LexerState.BlockComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Iyg."))});

                // HTML language style, also used for XML
                Dictionary<LexerState, Token[]> stylesLanguageHTML =
                    new Dictionary<LexerState, Token[]>();
                // HTML and XML share this dictionary. The embedded language for script and
                // directive blocks is chosen in ExtractSymbols when the parser leaves their open
                // states, not by rules in this table.
                languageStyles[Language.HTML] = stylesLanguageHTML;
                languageStyles[Language.XML] = stylesLanguageHTML;

                // This style is used in the plain-text state (which is also the
                // initial state)
                stylesLanguageHTML.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("NRk."), LexerState.PlainText),
                        new Token(zz558z.zz1af4zz("Hxk."), LexerState.PlainText),
                        new Token(zz558z.zz1af4zz("N Rom Jg.."), LexerState.HTMLComment),
                        new Token(zz558z.zz1af4zz("Hw.."), LexerState.HTMLEntity),
                        new Token(zz558z.zz1af4zz("NR45"), LexerState.HTMLASPDirectiveOpen),
                        new Token(zz558z.zz1af4zz("NR4."), LexerState.HTMLASPScriptOpen),
                        new Token(zz558z.zz1af4zz("NTg."), LexerState.HTMLPHPScriptOpen),
                        new Token(zz558z.zz1af4zz("NSg."), LexerState.HTMLTagDelimiterOpen),
                        new Token(zz558z.zz1af4zz("NQ.."), LexerState.HTMLTagDelimiterOpen)
                    });

                // This style is used in the html-comment state
                stylesLanguageHTML.Add(
                    LexerState.HTMLComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("JiY3"))});

                // This style is used in the html-entity state
                stylesLanguageHTML.Add(
                    LexerState.HTMLEntity,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("NA..")), new PopStringRule(zz558z.zz1af4zz("GQ.."))});

                // This style is used in the html-asp-script-open state
                stylesLanguageHTML.Add(
                    LexerState.HTMLASPScriptOpen,
                    new Token[]
                    {
                        new PopStringRule(zz558z.zz1af4zz("Hjc.")),
                        new Token("", LexerState.PlainText)
                    });

                // This style is used in the html-asp-script-close state
                stylesLanguageHTML.Add(
                    LexerState.HTMLASPScriptClose,
                    new Token[] {new SpecialStringStateRule("", LexerState.PlainText)});

                // This style is used in the html-asp-directive-open state
                stylesLanguageHTML.Add(
                    LexerState.HTMLASPDirectiveOpen,
                    new Token[]
                    {
                        new PopStringRule(zz558z.zz1af4zz("Hjc.")),
                        new SpecialStringStateRule("", LexerState.HTMLAttributeName)
                    });

                // This style is used in the html-asp-directive-close state
                stylesLanguageHTML.Add(
                    LexerState.HTMLASPDirectiveClose,
                    new Token[] {new PopStringRule("")});   // No-op

                // This style is used in the html-php-script-open state
                stylesLanguageHTML.Add(
                    LexerState.HTMLPHPScriptOpen,
                    new Token[]
                    {
                        new PopStringRule(zz558z.zz1af4zz("ODc.")),
                        new Token("", LexerState.PlainText)
                    });

                // This style is used in the html-php-script-close state
                stylesLanguageHTML.Add(
                    LexerState.HTMLPHPScriptClose,
                    new Token[] {new SpecialStringStateRule("", LexerState.PlainText)});

                // This style is used in the html-tag-delimiter-open state
                stylesLanguageHTML.Add(
                    LexerState.HTMLTagDelimiterOpen,
                    new Token[] {new SpecialStringStateRule("", LexerState.HTMLElementName)});

                // This style is used in the html-tag-delimiter-close state
                stylesLanguageHTML.Add(
                    LexerState.HTMLTagDelimiterClose,
                    new Token[] {new PopStringRule("")});   // No-op

                // This style is used in the html-element-name state
                stylesLanguageHTML.Add(
                    LexerState.HTMLElementName,
                    new Token[]
                    {
                        new SpecialStringStateRule(zz558z.zz1af4zz("K Dc."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Nw.."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("GQ.."), LexerState.HTMLAttributeName)
                    });

                // This style is used in the html-attribute-name state
                stylesLanguageHTML.Add(
                    LexerState.HTMLAttributeName,
                    new Token[]
                    {
                        new SpecialStringStateRule(zz558z.zz1af4zz("H jc."), LexerState.HTMLASPDirectiveClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("KDc."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Nw.."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Ng.."), LexerState.HTMLAttributeEquals)
                    });

                // This style is used in the html-attribute-equals state
                stylesLanguageHTML.Add(
                    LexerState.HTMLAttributeEquals,
                    new Token[]
                    {
                        new SpecialStringStateRule(zz558z.zz1af4zz("K Dc."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Nw.."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Hjc."), LexerState.HTMLASPDirectiveClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("IA.."), LexerState.HTMLAttributeValueSingle),
                        new SpecialStringStateRule(zz558z.zz1af4zz("G w.."), LexerState.HTMLAttributeValueDouble),
                        new SpecialStringStateRule(zz558z.zz1af4zz("GQ.."), LexerState.HTMLAttributeEquals),
                        new SpecialStringStateRule("", LexerState.HTMLAttributeValueNone)
                    });

                // This style is used in the html-attribute-value-single state
                stylesLanguageHTML.Add(
                    LexerState.HTMLAttributeValueSingle,
                    new Token[] {new SpecialStringStateRule(zz558z.zz1af4zz("IA.."), LexerState.HTMLAttributeValueCloseQuote)});

                // This style is used in the html-attribute-value-double state
                stylesLanguageHTML.Add(
                    LexerState.HTMLAttributeValueDouble,
                    new Token[] {new SpecialStringStateRule(zz558z.zz1af4zz("Gw.."), LexerState.HTMLAttributeValueCloseQuote)});

                // This style is used in the html-attribute-value-close-quote state
                stylesLanguageHTML.Add(
                    LexerState.HTMLAttributeValueCloseQuote,
                    new Token[] {new SpecialStringStateRule("", LexerState.HTMLAttributeName)});

                // This style is used in the html-attribute-value-none state
                stylesLanguageHTML.Add(
                    LexerState.HTMLAttributeValueNone,
                    new Token[]
                    {
                        new SpecialStringStateRule(zz558z.zz1af4zz("KDc."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Nw.."), LexerState.HTMLTagDelimiterClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("H jc."), LexerState.HTMLASPDirectiveClose),
                        new SpecialStringStateRule(zz558z.zz1af4zz("GQ.."), LexerState.HTMLAttributeName)
                    });

                // CSS language style
                Dictionary<LexerState, Token[]> stylesLanguageCSS =
                    new Dictionary<LexerState, Token[]>();
                // CSS has no PlainText entry, which is why PushLanguage starts CSS in CSSSelector.
                // A state missing from this table would fail the currentStyles lookup.
                languageStyles[Language.CSS] = stylesLanguageCSS;

                // This style is used in the css-selector state
                stylesLanguageCSS.Add(
                    LexerState.CSSSelector,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
                        new Token(zz558z.zz1af4zz("dA.."), LexerState.CSSRuleBody)
                    });

                // This style is used in the css-comment state
                stylesLanguageCSS.Add(
                    LexerState.CSSComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Iyg."))});

                // This style is used in the css-rule-body state
                stylesLanguageCSS.Add(
                    LexerState.CSSRuleBody,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
                        new PopStringRule(zz558z.zz1af4zz("dg..")),
                        new SpecialStringStateRule("", LexerState.CSSPropertyName)
                    });

                // This style is used in the css-property-name state
                stylesLanguageCSS.Add(
                    LexerState.CSSPropertyName,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
                        new SpecialStringStateRule(zz558z.zz1af4zz("Mw.."), LexerState.CSSColon),
                        new SpecialStringStateRule(zz558z.zz1af4zz("dg.."), LexerState.CSSClosingBrace)
                    });

                // This style is used in the css-colon state
                stylesLanguageCSS.Add(
                    LexerState.CSSColon,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
                        new SpecialStringStateRule("", LexerState.CSSPropertyValue),
                        new SpecialStringStateRule(zz558z.zz1af4zz("dg.."), LexerState.CSSClosingBrace)
                    });

                // This style is used in the css-property-value state
                stylesLanguageCSS.Add(
                    LexerState.CSSPropertyValue,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.CSSComment),
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.CSSStringValueSingle),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.CSSStringValueDouble),
                        new SpecialStringStateRule(zz558z.zz1af4zz("NA.."), LexerState.CSSRuleBody),
                        new SpecialStringStateRule(zz558z.zz1af4zz("dg.."), LexerState.CSSClosingBrace)
                    });

                // This style is used in the css-closing-brace state
                stylesLanguageCSS.Add(
                    LexerState.CSSClosingBrace,
                    new Token[] {new PopStringRule("")}); // No-op

                // This style is used in the css-string-value-single state
                stylesLanguageCSS.Add(
                    LexerState.CSSStringValueSingle,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VQM."), LexerState.CSSStringValueSingle),
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.CSSStringValueSingle),
                        new Token(zz558z.zz1af4zz("VSA."), LexerState.CSSStringValueSingle),
                        new PopStringRule(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the css-string-value-double state
                stylesLanguageCSS.Add(
                    LexerState.CSSStringValueDouble,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("V QM."), LexerState.CSSStringValueDouble),
                        new Token(zz558z.zz1af4zz("V VU."), LexerState.CSSStringValueDouble),
                        new Token(zz558z.zz1af4zz("VRs."), LexerState.CSSStringValueDouble),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // Naughty language style!
                Dictionary<LexerState, Token[]> styleLanguageNaughty =
                    new Dictionary<LexerState, Token[]>();
                // The specific Token entries come before the KeywordMatcher, so they are tried
                // first.
                languageStyles[Language.Naughty] = styleLanguageNaughty;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageNaughty.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("NA.."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("HHU."), LexerState.BlockComment),
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.NaughtySymbol), 
                        new Token(
                            zz558z.zz1af4zz("XV5fYmde Jmx yZ21acQ.."), 
                            LexerState.Keyword, 3), 
                        new Token(
                             zz558z.zz1af4zz("bHJnbVpxJlxabF4."), 
                             LexerState.Keyword, 3), 
                        new Token(
                             zz558z.zz1af4zz("b HJnbVp xJmtuZV5s"), 
                             LexerState.Keyword, 3), 
                        new Token(
                            zz558z.zz1af4zz("ZV5tIw.."), 
                            LexerState.Keyword, 2), 
                        new Token(
                            zz558z.zz1af4zz("X2 VuYl0 mZV5t"), 
                            LexerState.Keyword, 3), 
                        new Token(
                            zz558z.zz1af4zz("bF 5tGg.."), 
                            LexerState.Keyword, 2), 
                        new Token(
                            zz558z.zz1af4zz("XV5f Ymde JmteX GhrXSZtcmle"), 
                            LexerState.Keyword, 5), 
                        new Token(
                            zz558z.zz1af4zz("XV5 fYmdeJl5xa WhrbQ.."), 
                            LexerState.Keyword, 3), 
                        new Token(
                            zz558z.zz1af4zz("XV5fYmdeJlwmX2 5nXG1iaGc."), 
                            LexerState.Keyword, 5), 
                        new Token(
                            zz558z.zz1af4zz("XV5 fY m d eJlwmX 25nXG1iaGcj"), 
                            LexerState.Keyword, 5),
                        new Token(
                            zz558z.zz1af4zz("M1plYmBn"), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M1 to cQ.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M 2laa 1 5nbQ.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M2ZubVpbZV4."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M 2JnZWJnXg.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M11eX1puZW0."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M2 doZ yZcaGdsbQ.."), 
                            LexerState.Keyword, 4),
                        new Token(
                            zz558z.zz1af4zz("M21yaV4."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("H G0."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HF8."), 
                            LexerState.Keyword, 2),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguageNaughty.Add(
                    LexerState.Keyword,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("G w.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("NA.."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("HHU."), LexerState.BlockComment),
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.NaughtySymbol),
                        new Token(zz558z.zz1af4zz("GQ.."), LexerState.Keyword),
                        new Token(
                            zz558z.zz1af4zz("XV5fYmdeJm xyZ 21acQ.."), 
                            LexerState.Keyword, 3), 
                        new Token(
                             zz558z.zz1af4zz("bHJnbVpxJ lxa bF4."), 
                             LexerState.Keyword, 3), 
                        new Token(
                             zz558z.zz1af4zz("b HJn bVp xJmtuZV5s"), 
                             LexerState.Keyword, 3), 
                        new Token(
                            zz558z.zz1af4zz("ZV5tIw.."), 
                            LexerState.Keyword, 2), 
                        new Token(
                            zz558z.zz1af4zz("X2V u Yl0mZV5t"), 
                            LexerState.Keyword, 3), 
                        new Token(
                            zz558z.zz1af4zz("b F5t Gg.."), 
                            LexerState.Keyword, 2), 
                        new Token(
                            zz558z.zz1af4zz("XV5fY m d eJ mt e X G hrXSZtcmle"), 
                            LexerState.Keyword, 5), 
                        new Token(
                            zz558z.zz1af4zz("XV5fYm deJl5xaWh rbQ.."), 
                            LexerState.Keyword, 3), 
                        new Token(
                            zz558z.zz1af4zz("X V5fYmdeJlwmX25nXG1iaGc."), 
                            LexerState.Keyword, 5), 
                        new Token(
                            zz558z.zz1af4zz("XV 5fY m d eJlwmX 25nXG1iaGcj"), 
                            LexerState.Keyword, 5),
                        new Token(
                            zz558z.zz1af4zz("M1plYmBn"), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M1to cQ.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M2 laa 15nbQ.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M2ZubV pbZV4."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M2 JnZWJnXg.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M11eX1 puZW0."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("M 2doZyZc aGdsbQ.."), 
                            LexerState.Keyword, 4),
                        new Token(
                            zz558z.zz1af4zz("M21yaV4."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HG0."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("H F8."), 
                            LexerState.Keyword, 2),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), LexerState.Keyword),
                        new PopStringRule("")                                  // No-op
                    });

                // This style is used in the naughty-symbol state
                styleLanguageNaughty.Add(
                    LexerState.NaughtySymbol,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("Jg.."), LexerState.NaughtySymbol),
                        new ValidTokenRule(LexerState.NaughtySymbol),
                        new PopStringRule("")      // No-op
                    });

                // This style is used in the string state
                styleLanguageNaughty.Add(
                    LexerState.String,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VRs."), LexerState.String),
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.String),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the inline comment state
                styleLanguageNaughty.Add(
                    LexerState.InlineComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Aw.."))}
                );

                // This style is used in the block-comment state
                styleLanguageNaughty.Add(
                    LexerState.BlockComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("dRw."))}
                );

                // F# language style
                Dictionary<LexerState, Token[]> styleLanguageFSharp =
                    new Dictionary<LexerState, Token[]>();
                // The F# BlockComment array has a rule leading back into BlockComment. Together
                // with the text check in ExtractSymbols, this pushes one more level per opener, so
                // each opener needs its own closer.
                languageStyles[Language.FSharp] = styleLanguageFSharp;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageFSharp.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("ORs."), LexerState.RawString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("I SM."), LexerState.BlockComment),
                        new Token(zz558z.zz1af4zz("WVk."), LexerState.BackprimeIdentifier),   // F# like.
                        new Token(
                            zz558z.zz1af4zz("HGViYGFt"), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGJ nX V5nbQ.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HG ViZ14."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGdocF prZw.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGJf"), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("H F 5 lbF4."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HF5nXWJf"), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGFeZWk."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HEI."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HG Vo Wl0."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGp uYm0."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGs."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("H G1i Zl4."), 
                            LexerState.Keyword, 2),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguageFSharp.Add(
                    LexerState.Keyword,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("O Rs."), LexerState.RawString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.String),
                        new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("ISM."), LexerState.BlockComment),
                        new Token(zz558z.zz1af4zz("GQ.."), LexerState.Keyword),
                        new Token(
                            zz558z.zz1af4zz("H GViYGFt"), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGJnXV5nbQ.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGViZ 14."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGdocFprZw.."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HGJf"), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HF 5lbF4."), 
                            LexerState.Keyword, 2),
                        new Token(
                            zz558z.zz1af4zz("HF5nXWJf"), 
                            LexerState.Keyword, 2),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword),
                        new PopStringRule("")                  // No-op
                    });

                // This style is used in the raw-string state
                styleLanguageFSharp.Add(
                    LexerState.RawString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("Gxs."), LexerState.RawString),
                        new PopStringRule(zz558z.zz1af4zz("G w.."))
                    });

                // This style is used in the string state
                styleLanguageFSharp.Add(
                    LexerState.String,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VRs."), LexerState.String),
                        new Token(zz558z.zz1af4zz("V VU."), LexerState.String),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the backprime identifier
                styleLanguageFSharp.Add(
                    LexerState.BackprimeIdentifier,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("WVk."))}
                );

                // This style is used in the inline comment state
                styleLanguageFSharp.Add(
                    LexerState.InlineComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Aw.."))}
                );

                // This style is used in the block-comment state
                styleLanguageFSharp.Add(
                    LexerState.BlockComment,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("ISM."), LexerState.BlockComment),
                        new PopStringRule(zz558z.zz1af4zz("IyI."))
                    });

                // Python!
                Dictionary<LexerState, Token[]> styleLanguagePython =
                    new Dictionary<LexerState, Token[]>();
                // The triple-quoted rules are listed ahead of the single-quoted ones in both
                // PlainText and Keyword. Because the first match wins, they keep priority over the
                // single-quoted rules.
                languageStyles[Language.Python] = styleLanguagePython;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguagePython.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("I CAg"), LexerState.TripleSingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gxsb"), LexerState.TripleDoubleQuotedString),
                        new Token(zz558z.zz1af4zz("I A.."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
                        new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
                        new Token(
                            zz558z.zz1af4zz("XGVabGw."), 
                            LexerState.DefinitionKeyword, 1), 
                        new Token(
                            zz558z.zz1af4zz("XV5f"), 
                            LexerState.DefinitionKeyword, 1), 
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguagePython.Add(
                    LexerState.Keyword,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("ICAg"), LexerState.TripleSingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gxsb"), LexerState.TripleDoubleQuotedString),
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
                        new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
                        new Token(
                            zz558z.zz1af4zz("XG VabGw."), 
                            LexerState.DefinitionKeyword, 1), 
                        new Token(
                            zz558z.zz1af4zz("XV5f"), 
                            LexerState.DefinitionKeyword, 1), 
                        new Token(
                            zz558z.zz1af4zz("GQ.."), 
                            LexerState.Keyword),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword),
                        new PopStringRule("")                  // No-op
                    });

                // This style is used in the definition-keyword state
                styleLanguagePython.Add(
                    LexerState.DefinitionKeyword,
                    new Token[]
                    {
                        new Token(
                            zz558z.zz1af4zz("G Q.."), 
                            LexerState.DefinitionKeyword),
                        new SpecialStringStateRule("", LexerState.Definition, 1)
                    });

                // This style is used in the definition state
                styleLanguagePython.Add(
                    LexerState.Definition,
                    new Token[] {new PopStringRule("")} // No-op
                );

                // This style is used in the triple-single-quoted state
                styleLanguagePython.Add(
                    LexerState.TripleSingleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VSA."), LexerState.TripleSingleQuotedString),
                        new Token(zz558z.zz1af4zz("V VU."), LexerState.TripleSingleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("I CAg"))
                    });

                // This style is used in the triple-double-quoted state
                styleLanguagePython.Add(
                    LexerState.TripleDoubleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("V Rs."), LexerState.TripleDoubleQuotedString),
                        new Token(zz558z.zz1af4zz("V VU."), LexerState.TripleDoubleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("G xsb"))
                    });

                // This style is used in the single-quoted state
                styleLanguagePython.Add(
                    LexerState.SingleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VSA."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.SingleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the double-quoted state
                styleLanguagePython.Add(
                    LexerState.DoubleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VRs."), LexerState.DoubleQuotedString),
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.DoubleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the inline-comment state
                styleLanguagePython.Add(
                    LexerState.InlineComment,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VQM."), LexerState.InlineComment),
                        new PopStringRule(zz558z.zz1af4zz("Aw.."))
                    });

                // PHP language style
                Dictionary<LexerState, Token[]> styleLanguagePHP =
                    new Dictionary<LexerState, Token[]>();
                languageStyles[Language.PHP] = styleLanguagePHP;

                // Heredoc doesn't fit nicely into a static structure, so we'll
                // have to do a bit more fancy stuff...
                ModuleRule heredocText = new ModuleRule(LexerState.Heredoc);
                // The heredoc rules are named objects because the Heredoc state's SingleParamEnd
                // is given these exact instances. They must be the same objects that are placed in
                // the PlainText and Keyword arrays.
                PropertyRule heredocEnd = new PropertyRule(LexerState.Heredoc);

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguagePHP.Add(
                    LexerState.PlainText,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
                        heredocText,
                        heredocEnd,
                        new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("K Cg."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("J w.."), 
                            LexerState.Keyword),
                        new SpecialStringStateRule(zz558z.zz1af4zz("ODc."), LexerState.HTMLPHPScriptClose)
                    });

                // Another one for the keyword state...
                ModuleRule heredocText2 = new ModuleRule(LexerState.Heredoc);
                // The Keyword array gets its own pair, and SingleParamEnd receives both pairs.
                PropertyRule heredocEnd2 = new PropertyRule(LexerState.Heredoc);

                // This style is used in the keyword state
                styleLanguagePHP.Add(
                    LexerState.Keyword,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("IA.."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("Gw.."), LexerState.DoubleQuotedString),
                        heredocText2,
                        heredocEnd2,
                        new Token(zz558z.zz1af4zz("HA.."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("KCg."), LexerState.InlineComment),
                        new Token(zz558z.zz1af4zz("KCM."), LexerState.BlockComment),
                        new SpecialStringStateRule(zz558z.zz1af4zz("O Dc."), LexerState.HTMLPHPScriptClose),
                        new Token(
                            zz558z.zz1af4zz("GQ.."), 
                            LexerState.Keyword),
                        new KeywordMatcher(
                            zz558z.zz1af4zz("Jw.."), 
                            LexerState.Keyword),
                        new PopStringRule("")      // No-op
                    });

                // This style is used in the single-quoted-string state
                styleLanguagePHP.Add(
                    LexerState.SingleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VSA."), LexerState.SingleQuotedString),
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.SingleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the double-quoted-string state
                styleLanguagePHP.Add(
                    LexerState.DoubleQuotedString,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VRs."), LexerState.DoubleQuotedString),
                        new Token(zz558z.zz1af4zz("VVU."), LexerState.DoubleQuotedString),
                        new PopStringRule(zz558z.zz1af4zz("G w.."))
                    });

                // This style is used in the heredoc state
                styleLanguagePHP.Add(
                    LexerState.Heredoc,
                    new Token[]
                    {
                        new SingleParamEnd(new IdentifierParserStateRule[] {heredocText, heredocText2, heredocEnd, heredocEnd2})
                    });

                // This style is used in the inline-comment state
                styleLanguagePHP.Add(
                    LexerState.InlineComment,
                    new Token[]
                    {
                        new Token(zz558z.zz1af4zz("VQM."), LexerState.InlineComment),
                        new PopStringRule(zz558z.zz1af4zz("Aw.."))
                    });

                // This style is used in the block-comment state
                styleLanguagePHP.Add(
                    LexerState.BlockComment,
                    new Token[] {new PopStringRule(zz558z.zz1af4zz("Iyg."))}
                );

                // None (?!)
                Dictionary<LexerState, Token[]> styleLanguageNone =
                    new Dictionary<LexerState, Token[]>();
                // Language.None has an empty PlainText array, so no rule ever matches. When None
                // is the only language, ExtractSymbolsEnumerator skips the state machine entirely.
                languageStyles[Language.None] = styleLanguageNone;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageNone.Add(
                    LexerState.PlainText,
                    new Token[0]
                );

                //-------------------------------------------------------------
                // Extension to language lookup
                //-------------------------------------------------------------

                extensionLanguages[zz558z.zz1af4zz("J1w.")] = Language.C;
                // The lookup lowercases the extension first, so only lowercase keys can ever
                // match. Assigning through the indexer means a repeated key keeps the last
                // language given.
                extensionLanguages[zz558z.zz1af4zz("J2tc")] = Language.C;
                extensionLanguages[zz558z.zz1af4zz("J2 tcKw..")] = Language.C;
                extensionLanguages[zz558z.zz1af4zz("J2E.")] = Language.CPlusPlus;
                extensionLanguages[zz558z.zz1af4zz("J1xpaQ..")] = Language.CPlusPlus;
                extensionLanguages[zz558z.zz1af4zz("J2F paQ..")] = Language.CPlusPlus;
                extensionLanguages[zz558z.zz1af4zz("J1xx cQ..")] = Language.CPlusPlus;
                extensionLanguages[zz558z.zz1af4zz("J2FxcQ..")] = Language.CPlusPlus;
                extensionLanguages[zz558z.zz1af4zz("J1xs")] = Language.CSharp;
                extensionLanguages[zz558z.zz1af4zz("J1xs bA..")] = Language.CSS;
                extensionLanguages[zz558z.zz1af4zz("J2F tZmU.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2FtZ g..")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J1psaQ..")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J 1p saXE.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2lhaQ..")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2lhbWZl")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2lhaSw.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2l haS0.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2lhaS4.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J 2lhaTA.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2l haWw.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J1 psXHE.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J1psZ nE.")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J2Zab G1 eaw..")] = Language.HTML;
                extensionLanguages[zz558z.zz1af4zz("J1xoZ19iYA..")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J2xebW1iZ2Bs")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J2Ns")] = Language.JScript;
                extensionLanguages[zz558z.zz1af4zz("J2NsZQ..")] = Language.JSharp;
                extensionLanguages[zz558z.zz1af4zz("J2Nab1o.")] = Language.JSharp;
                extensionLanguages[zz558z.zz1af4zz("J29b")] = Language.VB;
                extensionLanguages[zz558z.zz1af4zz("J19rZg..")] = Language.VB;
                extensionLanguages[zz558z.zz1af4zz("J1tabA..")] = Language.VB;
                extensionLanguages[zz558z.zz1af4zz("J1xlb A..")] = Language.VB;
                extensionLanguages[zz558z.zz1af4zz("J29 bbA..")] = Language.VBScript;
                extensionLanguages[zz558z.zz1af4zz("J3 FmZQ..")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J3 FsXQ..")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J3FsZ W0.")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J29caWt oYw..")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J 1xsaW toYw..")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J29baWt oYw..")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J29jbGlraGM.")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J2te bHE.")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J2x lZw..")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J 2ZaZ2 JfXmxt")] = Language.XML;
                extensionLanguages[zz558z.zz1af4zz("J11c")] = Language.Naughty;
                extensionLanguages[zz558z.zz1af4zz("J19s")] = Language.FSharp;
                extensionLanguages[zz558z.zz1af4zz("J19 sYg..")] = Language.FSharp;
                extensionLanguages[zz558z.zz1af4zz("J 19s cQ..")] = Language.FSharp;
                extensionLanguages[zz558z.zz1af4zz("J19sbFxrYmlt")] = Language.FSharp;
                extensionLanguages[zz558z.zz1af4zz("J2Zl")] = Language.FSharp;
                extensionLanguages[zz558z.zz1af4zz("J2ZlYg..")] = Language.FSharp;
                extensionLanguages[zz558z.zz1af4zz("J 18c")] = Language.FSharp;
                extensionLanguages[zz558z.zz1af4zz("J2ly")] = Language.Python;
                extensionLanguages[zz558z.zz1af4zz("J2 lycA..")] = Language.Python;
                extensionLanguages[zz558z.zz1af4zz("J2lyc Q..")] = Language.Python;
                extensionLanguages[zz558z.zz1af4zz("J2tpcg..")] = Language.Python;
                extensionLanguages[zz558z.zz1af4zz("J2xqZQ..")] = Language.SQL;
                extensionLanguages[zz558z.zz1af4zz("J21samU.")] = Language.SQL;

                // Successfully set up statics now.
                staticsInitialised = true;
            }

            // Initialise our language states
            languages = new Stack<Language>();
            Language lang;

            // ToLower uses the current culture. A null extension throws before the lookup, and an
            // extension not in the table falls back to Language.None.
            if (!extensionLanguages.TryGetValue(extension.ToLower(), out lang))
                lang = Language.None;

            // Initialise our states
            states = new Stack<LexerState>();
            // states and stateColours are always pushed and popped in pairs, so the colour on top
            // belongs to the state on top.
            stateColours = new Stack<Colour>();
            // The language chosen here stays at the bottom of the languages stack, and embedded
            // scripts push and pop above it.
            PushLanguage(lang);

            // Can't forget to call the tokenise function.
            Show(code);
        }
        //------------------------------------------------------------
        // Public methods
        //------------------------------------------------------------
        #region Public Methods

        /// <summary>
        /// Set the code to be tokenised
        /// </summary>
        /// <param name="code">Code to be tokenised</param>
        public void Show(string code)
        {
            // Ensure it ends in an eol-type character
            if (!code.EndsWith(zz558z.zz1af4zz("Aw..")))
                code += zz558z.zz1af4zz("Aw..");

            // Pump it through the simple-tokeniser.
            TokenIDAnalyzer tokeniser =
                new TokenIDAnalyzer(true, TokenIDAnalyzer.TokenStyle.Tokens);
            // maxTokens (CHUNK_SIZE * 4) is passed as the token limit. The same value sizes the
            // arrays built in ExtractSymbols and bounds the backward tag scan. A null code throws
            // at the EndsWith check above.
            tokenList = tokeniser.getTokenArray(
                new StringReader(code),
                maxTokens);

            // Reset our position in the token stream
            tokenIndex = 0;
            // Only the positions are reset; the state and language stacks are left as they are. A
            // later call to Show therefore starts in whatever state the previous code ended in.
            sectionStart = 0;
            lineOffset = 0;
        }

        /// <summary>
        /// Sometimes we need to know the tokens as a single pass.
        /// </summary>
        public void ExtractSymbols(
            out SlidingArray<string> tokens,
            out SlidingArray<Colour> colours)
        {
            // Build up the coloured tokens
            colours = new SlidingArray<Colour>(null, maxTokens);
            // Each yield in ExtractSymbolsEnumerator is preceded by exactly one colours.Add, so
            // colours[i] is the colour of tokens[i]. colours has no source of its own and is
            // filled only as tokens are produced.
            tokens = new SlidingArray<string>(
                ExtractSymbolsEnumerator(colours),
                maxTokens);
        }

        /// <summary>
        /// Take all the tokens until the end and rebuild them in as
        /// coloured tokens.
        /// </summary>
        /// <returns></returns>
        protected IEnumerator<string> ExtractSymbolsEnumerator(SlidingArray<Colour> colours)
        {
            // Each string yielded here is one non-whitespace token with all whitespace before it
            // prepended. For example, the tokens " ", "a", " ", "b" yield " a" and " b".
            if (languages.Count == 1 && languages.Peek() == Language.None)
            {
                string str = "";
                foreach (string token in tokenList)
                {
                    // Are we starting a new colour?
                    bool isWhitespace = TrimNET4.Trim(token).Length == 0;

                    // Either way, add the whitespace or return
                    if (isWhitespace)
                    {
                        str += token;
                    }
                    else
                    {
                        // Add the defualt colour
                        colours.Add(Colour.PlainText);

                        // Return the coloured token
                        yield return (str + token);

                        // New coloured token
                        str = "";
                    }
                }

                // And if we've got any remaining whitespace, return that
                if (str.Length > 0)
                {
                    // Whitespace after the last non-whitespace token is yielded on its own in
                    // PlainText, so no input text is dropped.
                    colours.Add(Colour.PlainText);
                    yield return str;
                }
            }
            else
            {
                // Walk the coloured sections line by line
                string str = "";
                List<List<string>> sections;
                List<Colour> sectionColours;
                int lineStart;
                string eol;
                // Each call returns one line, and sectionColours[i] belongs to sections[i]. The
                // line-end token that RemoveTrailingEol took out is added back after the loop as a
                // prefix of the next token. It is empty when a line was cut for length.
                while (ExtractSymbols(out sections, out sectionColours, out lineStart, out eol))
                {
                    for (int i = 0; i < sections.Count; i++)
                    {
                        foreach (string token in sections[i])
                        {
                            // A whitespace-only token gets no colour of its own; it joins the next
                            // visible token and takes that section's colour.
                            if (TrimNET4.Trim(token).Length == 0)
                            {
                                str += token;
                            }
                            else
                            {
                                colours.Add(sectionColours[i]);
                                yield return (str + token);
                                str = "";
                            }
                        }
                    }

                    // The line ending goes in front of the next token
                    str += eol;
                }
            }
        }
        #endregion

        //------------------------------------------------------------
        // Private methods.
        //------------------------------------------------------------
        #region Private methods

        /// <summary>
        /// Performs language initialisation.
        /// </summary>
        private void PushLanguage(Language language)
        {
            // Add all the states
            languages.Push(language);
            // currentStyles always follows the top of languages, and every place that pops
            // languages reloads it from the new top.
            currentStyles = languageStyles[language];

            // Set initial state
            if (language == Language.CSS)
            {
                // CSS starts in CSSSelector because its table has no PlainText entry; every other
                // table starts in PlainText.
                states.Push(LexerState.CSSSelector);
                stateColours.Push(Colour.CSSSelector);
            }
            else
            {
                states.Push(LexerState.PlainText);
                stateColours.Push(Colour.PlainText);
            }
        }

        /// <summary>
        /// Check to see whether there are any more sections left to parse
        /// </summary>
        /// <returns></returns>
        public bool AtEnd()
        {
            // tokenIndex never passes tokenList.Count, because every advance is guarded by the
            // remaining-token check or the loop bound. Equality therefore marks the end.
            return (tokenIndex == tokenList.Count);
        }

        // Lines can themselves be split into multiple coloured sections, so
        // we return a list of sections and their associated colours.  This
        // method will also parse HTML which is embedded with other languages
        // and such.
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sections"></param>
        /// <param name="colours"></param>
        /// <param name="lineStartPosition"></param>
        /// <param name="eol"></param>
        /// <returns></returns>
        public bool ExtractSymbols(
            out List<List<string>> sections,
            out List<Colour> colours,
            out int lineStartPosition,
            out string eol)
        {
            // Set up out params.
            sections = new List<List<string>>();
            // The method returns false only when no tokens remain at entry. Otherwise it returns
            // true, even for a line that produced no sections.
            colours = new List<Colour>();
            eol = "";
            // lineOffset holds the line-end tokens removed by RemoveTrailingEol and the whitespace
            // tokens already returned in sections. This position therefore counts only the other
            // tokens before this line.
            lineStartPosition = tokenIndex - lineOffset;

            // No more tokens to parse
            if (AtEnd())
                return false;

            // Reset on the new line
            atLineStart = true;

            // Now parse the tokens
            while (tokenIndex < tokenList.Count)
            {
                // Check each state in turn.  We need to store here whether we
                // found any match, because it'll slow down the loop if we have
                // to exhaustively look at different states not finding anything.
                bool foundSomething = false;

                // Also remember the state we're currently in, in case we have to
                // get the next state and repeat the loop.
                Token current = null;

                // Loop over all our states
                foreach (Token state in currentStyles[states.Peek()])
                {
                    // Check there's enough tokens left
                    if (tokenIndex > (tokenList.Count - state.getStateChangeTokenCount()))
                        continue;

                    // Check if it only matches at the start of the line and if we're at the start
                    if (state.isBlockStart && (!atLineStart))
                        continue;

                    // Now check if the state matches
                    if (state.Matches(tokenList, tokenIndex, languages.Peek()))
                    {
                        // Keep track of which state performed the match.
                        current = state;
                        // The first rule in array order that matches wins, because every path
                        // below ends in break. A rule must therefore come before any later rule
                        // that would match the same tokens. oldState is captured before the stack
                        // changes because the nested-language check below tests the state being
                        // left. A match whose target equals the current state only consumes its
                        // tokens. The one exception is the text tested in the next check, which
                        // the F# block-comment table uses to open BlockComment again inside
                        // itself.
                        LexerState oldState = states.Peek();

                        // Check there _is_ a state change
                        if (state.state != states.Peek() ||
                            state.text == zz558z.zz1af4zz("ISM."))
                        {
                            // We need to determine how much of the array to
                            // extract, according to whether we store the token
                            // at the front or the back of the tokens.
                            int extractSize = tokenIndex - sectionStart;

                            // Only pop _after_ the test for the end of the token
                            // has been performed.
                            if (state.state == LexerState.Pop)
                                extractSize += state.getStateChangeTokenCount();

                            // Add the section of text from the last state change until
                            // now.
                            if (tokenIndex > 0)
                            {
                                // For a Pop, the matched tokens close the current section. For any
                                // other change, they begin the next section in the new colour. For
                                // example, with sectionStart 4, tokenIndex 7 and a 2-token Pop,
                                // tokens 4 to 8 go out and sectionStart becomes 9. A push with the
                                // same numbers emits 4 to 6 and leaves 7 and 8 for the new state.
                                List<string> section = tokenList.GetRange(
                                    sectionStart,
                                    extractSize);
                                // A section ending in a line-end token loses it here, and
                                // lineOffset counts the removal.
                                lineOffset += RemoveTrailingEol(section);
                                // Empty sections are never added, so sections and colours always
                                // have the same length.
                                if (section.Count > 0)
                                {
                                    sections.Add(section);
                                    // The colour is read before the stack changes, so the section
                                    // keeps the colour of the state it was written in.
                                    colours.Add(stateColours.Peek());
                                }
                            }

                            // Do the state change
                            if (state.isBlockEnd)
                            {
                                // If we're replacing the top stack item, pop it out first
                                states.Pop();
                                // isBlockEnd replaces the top state instead of stacking a new one.
                                // Depth stays the same, so a later Pop returns to the state
                                // beneath.
                                stateColours.Pop();
                                states.Push(state.state);
                                stateColours.Push(state.defaultColour);
                            }
                            else if (state.state == LexerState.Pop)
                            {
                                // A Pop removes one level, and the colour stack moves in step.
                                states.Pop();
                                stateColours.Pop();
                            }
                            else
                            {
                                // Otherwise push the new state.
                                states.Push(state.state);
                                stateColours.Push(state.defaultColour);
                            }

                            // Important to do this *before* we update the current token position
                            sectionStart += extractSize;
                        }

                        // Grab the element name if we're looking at one
                        if (state.state == LexerState.HTMLElementName &&
                            tokenList[tokenIndex - 1] != zz558z.zz1af4zz("K A.."))
                        {
                            // tokenIndex has not advanced yet, so this is the first token at the
                            // matched position. elementStart later bounds the backward scan for a
                            // language marker.
                            elementName = tokenList[tokenIndex].ToLower();
                            elementStart = tokenIndex;
                        }

                        // Finally, we can alter the token counter
                        tokenIndex += state.getStateChangeTokenCount();
                        // A rule is only tried if tokenIndex is at most Count minus its token
                        // count, so this advance never passes tokenList.Count. For example, with
                        // 10 tokens a 3-token rule can match at index 7 at most, leaving
                        // tokenIndex at 10.
                        foundSomething = true;

                        // Now we've done the state change and update our positions, we have to tweak
                        // the language if we've got a nested language.
                        if (oldState == LexerState.HTMLASPScriptOpen ||
                            oldState == LexerState.HTMLPHPScriptOpen ||
                            oldState == LexerState.HTMLASPDirectiveOpen)
                        {
                            // Get the text of the chunk
                            // Grab the next 30 tokens to parse
                            StringBuilder oChunk = new StringBuilder();
                            // At most 30 tokens after the opener are read. The bound stops at
                            // Count - 1 so tokenList[i + 1] below stays in range. For example,
                            // with 100 tokens and tokenIndex 90, i runs from 90 to 98.
                            for (int i = tokenIndex; i < Math.Min(tokenList.Count - 1, tokenIndex + 30); i++)
                            {
                                // Whitespace and the two excluded tokens are left out, so the
                                // marker and its value are searched as one run of characters.
                                string sParse = tokenList[i];
                                if ((sParse == zz558z.zz1af4zz("Hg..") || sParse == zz558z.zz1af4zz("OA..")) &&
                                    tokenList[i + 1] == zz558z.zz1af4zz("Nw.."))
                                {
                                    break;
                                }

                                // We ignore all whitespace nwo
                                if (TrimNET4.Trim(sParse) != "" && sParse != zz558z.zz1af4zz("Gw..") &&
                                    sParse != zz558z.zz1af4zz("IA.."))
                                    oChunk.Append(sParse);
                            }

                            // Now, lowercase and -. 
                            string sChunk = oChunk.ToString().ToLower();
                            int iLang = sChunk.IndexOf(zz558z.zz1af4zz("Z VpnYG5aYF42"));
                            // IndexOf finds the first occurrence only. Adding 9 moves past the
                            // marker so sRight starts at its value, so the offset and the marker
                            // text must change together.
                            if (iLang >= 0) iLang += 9;

                            if (iLang >= 0)
                            {
                                // Work out how much we'll need to skip to.  Now do the
                                // conversion...
                                string sRight = sChunk.Substring(iLang);
                                // StartsWith tests a prefix, so any value beginning with one of
                                // these strings selects that language. If none matches,
                                // nestedLanguage keeps whatever value it had before.
                                if (sRight.StartsWith(zz558z.zz1af4zz("b1s.")))
                                    nestedLanguage = Language.VBScript;
                                else if (sRight.StartsWith(zz558z.zz1af4zz("XBw.")))
                                    nestedLanguage = Language.CSharp;
                                else if (sRight.StartsWith(zz558z.zz1af4zz("Xxw.")))
                                    nestedLanguage = Language.FSharp;
                                else if (sRight.StartsWith(zz558z.zz1af4zz("aXJt YWhn")))
                                    nestedLanguage = Language.Python;
                                else if (sRight.StartsWith(zz558z.zz1af4zz("aWFp")))
                                    nestedLanguage = Language.PHP;
                                else if (sRight.StartsWith(zz558z.zz1af4zz("Y 1pvWmxc a2JpbQ..")) ||
                                         sRight.StartsWith(zz558z.zz1af4zz("Y2xca2Jp bQ..")))
                                    nestedLanguage = Language.JScript;
                                // Only a directive sets pageLanguage, and it never pushes a
                                // language itself. A later script block without a marker falls
                                // back to pageLanguage, which is VBScript until a directive sets
                                // it.
                                if (oldState == LexerState.HTMLASPDirectiveOpen)
                                    pageLanguage = nestedLanguage;
                            }
                            else
                            {
                                // No language specified, so use default 
                                if (oldState == LexerState.HTMLPHPScriptOpen)
                                    nestedLanguage = Language.PHP;
                                else if (oldState == LexerState.HTMLASPScriptOpen)
                                    nestedLanguage = pageLanguage;
                            }

                            // Now paserse it
                            if (oldState != LexerState.HTMLASPDirectiveOpen)
                                PushLanguage(nestedLanguage);
                        }

                        // Tag name...
                        if (state.state == LexerState.HTMLTagDelimiterClose)
                        {
                            // Get the text of the node.
                            Language tagLang = Language.None;
                            // elementName was lowercased when recorded, so it is compared against
                            // lowercase names. JScript is the default here when the tag carries no
                            // recognised marker.
                            if (elementName == zz558z.zz1af4zz("b FxrYmlt"))
                            {
                                // Although we'll occasionally get language information from the
                                // tag itself, so check that.
                                nestedLanguage = Language.JScript;

                                StringBuilder oChunk = new StringBuilder();
                                // The scan reads backwards from the tag end, but not before
                                // elementStart and not more than maxTokens / 4 tokens back. For
                                // example, with elementStart 40 and tokenIndex 70, tokens 40 to 69
                                // are read whenever maxTokens / 4 is at least 30.
                                for (int i = Math.Max(elementStart, tokenIndex - maxTokens / 4); i < tokenIndex; i++)
                                {
                                    string sParse = tokenList[i];
                                    if (TrimNET4.Trim(sParse) != "" && sParse != zz558z.zz1af4zz("G w..") && sParse != zz558z.zz1af4zz("IA.."))
                                        oChunk.Append(sParse);
                                }

                                // Parse it
                                string sChunk = oChunk.ToString().ToLowerInvariant();
                                int iLang = sChunk.IndexOf(
                                    zz558z.zz1af4zz("ZV pnYG5aYF42"));
                                // A second marker is tried only when the first is absent. Both are
                                // skipped by the same 9 characters below.
                                if (iLang == -1)
                                    iLang = sChunk.IndexOf(
                                        zz558z.zz1af4zz("cml eNm1ecW0o"));

                                if (iLang >= 0)
                                {
                                    iLang += 9;

                                    // Work out how much we'll need to skip to.  Now do the
                                    // conversion...
                                    string sRight = sChunk.Substring(iLang);
                                    if (sRight.StartsWith(zz558z.zz1af4zz("b 1s.")))
                                        nestedLanguage = Language.VBScript;
                                    else if (sRight.StartsWith(zz558z.zz1af4zz("XBw.")))
                                        nestedLanguage = Language.CSharp;
                                    else if (sRight.StartsWith(zz558z.zz1af4zz("Xxw.")))
                                        nestedLanguage = Language.FSharp;
                                    else if (sRight.StartsWith(zz558z.zz1af4zz("aXJtYWhn")))
                                        nestedLanguage = Language.Python;
                                    else if (sRight.StartsWith(zz558z.zz1af4zz("aWFp")))
                                        nestedLanguage = Language.PHP;
                                    else if (sRight.StartsWith(zz558z.zz1af4zz("Y1pvWmxca2JpbQ..")) ||
                                             sRight.StartsWith(zz558z.zz1af4zz("Y2xca2JpbQ..")))
                                        nestedLanguage = Language.JScript;
                                }

                                // tagLang takes nestedLanguage even when nothing after the marker
                                // matched, so the JScript default set above still applies.
                                tagLang = nestedLanguage;

                            }
                            else if (elementName == zz558z.zz1af4zz("bG1yZ V4."))
                            {
                                // For any other element tagLang stays None, so no language is
                                // pushed and the tag is handled as plain HTML.
                                tagLang = Language.CSS;
                            }

                            // The top state is replaced by HTMLClientSideScript and the element's
                            // language is pushed above it. The closing-tag check after the rule
                            // loop unwinds down to this state.
                            if (tagLang != Language.None)
                            {
                                // Start up the language
                                states.Pop();
                                stateColours.Pop();
                                states.Push(LexerState.HTMLClientSideScript);
                                stateColours.Push(Colour.PlainText);
                                PushLanguage(tagLang);
                            }

                            // Don't need this any more
                            elementName = "";
                        }

                        // All done here
                        if (state.text != zz558z.zz1af4zz("Hjc.") &&
                            state.text != zz558z.zz1af4zz("ODc."))
                            break;

                        // If we've ended any component language then wind it back.  We don't
                        // care about the unmatched < % or < ? cases.  Or the unmatched script tags
                        // because they'll be popped by the other closing tags anyway.
                        if (states.Contains(LexerState.HTMLASPScriptOpen) ||
                            states.Contains(LexerState.HTMLPHPScriptOpen))
                        {
                            // Unstack from the closing state to the opening state
                            LexerState newState;
                            // This pops down to and including the nearest script-open state. The
                            // Contains test above guarantees one exists, so the loop cannot run
                            // the stack empty.
                            do
                            {
                                stateColours.Pop();
                                newState = states.Pop();
                            }
                            while (newState != LexerState.HTMLASPScriptOpen &&
                                   newState != LexerState.HTMLPHPScriptOpen);

                            // Now push back again to restore to the end of the HTML stuff
                            states.Push(state.state);
                            // The matched close state goes back on top so that its own table
                            // handles the next token.
                            stateColours.Push(state.defaultColour);

                            // Pop back the language
                            languages.Pop();
                            // The script's language is dropped, and currentStyles follows the
                            // language now on top.
                            currentStyles = languageStyles[languages.Peek()];
                        }
                        else
                        {
                            // Unnecessary close tags get ignored so we don't end up in a bad state
                            states.Pop();
                            // With no open script state, the close rule is absorbed by replacing
                            // the top state with PlainText, and nothing further is popped.
                            stateColours.Pop();
                            states.Push(LexerState.PlainText);
                            stateColours.Push(Colour.PlainText);
                        }

                        // Only the two rules whose text is tested before the Contains check reach
                        // this point. Every other match has already left the rule loop.
                        break;
                    }
                }

                // If it didn't match, move on to the next token.
                if ((current == null) || (current.tokens.Length != 0))
                {
                    // This block is skipped when the matched rule has an empty tokens array. The
                    // rule loop then runs again at the same tokenIndex in the new state, without
                    // the closing-tag and line-end checks, and atLineStart is kept. foundSomething
                    // means the match already advanced tokenIndex, so a step happens here only
                    // when nothing matched. atLineStart is cleared at the end of this block, so
                    // rules with isBlockStart get their chance only before the first token of a
                    // line is passed.
                    if (!foundSomething)
                    {
                        // Move to the next token
                        tokenIndex++;
                    }

                    // If we're processing CSS in HTML and we hit the closing
                    // </style> tag, we need to pop out to the main HTML language
                    // again.  To do that, we need 5 elements on the stack, of which
                    // we only popped off 4 before.  Wooo!
                    if ((tokenIndex < (tokenList.Count - 4))
                        && tokenList[tokenIndex] == zz558z.zz1af4zz("NQ..")
                        && tokenList[tokenIndex + 1] == zz558z.zz1af4zz("KA..")
                        && ((languages.Peek() == Language.CSS && tokenList[tokenIndex + 2].ToLower() == zz558z.zz1af4zz("bG1y ZV4.")) ||
                            (languages.Peek() != Language.CSS && tokenList[tokenIndex + 2].ToLower() == zz558z.zz1af4zz("bFxrYmlt")))
                        && tokenList[tokenIndex + 3] == zz558z.zz1af4zz("Nw..")
                        && states.Contains(LexerState.HTMLClientSideScript))
                    {
                        // Unstack from the closing state to the opening state
                        LexerState newClosing;
                        // The tag test needs tokenIndex < Count - 4 so that tokenIndex + 3 is in
                        // range; with 20 tokens the last index tested is 15. Everything down to
                        // and including HTMLClientSideScript is popped. tokenIndex is not moved,
                        // so the closing tag itself is read by the outer language's rules.
                        do
                        {
                            stateColours.Pop();
                            newClosing = states.Pop();
                        }
                        while (newClosing != LexerState.HTMLClientSideScript);

                        // Pop back the language as well
                        languages.Pop();
                        // currentStyles must follow the language now on top, or the next rule
                        // lookup would use the popped language's table.
                        currentStyles = languageStyles[languages.Peek()];
                    }

                    // It's a little more complicated for line-ends, either
                    // "\n" or "\r", depending on the OS.
                    bool isLastToken = ((tokenIndex > 0)
                        && tokenList[tokenIndex - 1].EndsWith(zz558z.zz1af4zz("Aw..")));
                    // A run of more than CHUNK_SIZE / 2 tokens without a line end is handed out as
                    // a line of its own with an empty eol. For example, CHUNK_SIZE 100 cuts after
                    // 51 tokens.
                    bool tokensTooLong = ((tokenIndex - sectionStart) > (Index.CHUNK_SIZE / 2));

                    if (isLastToken || tokensTooLong)
                    {
                        // Grab the token according to the type of state.
                        if (tokenIndex > sectionStart)
                        {
                            List<string> section = tokenList.GetRange(
                                sectionStart,
                                tokenIndex - sectionStart);
                            lineOffset += RemoveTrailingEol(section);
                            if (section.Count > 0)
                            {
                                sections.Add(section);
                                // The colour comes from the state on top at the moment of the
                                // break, so a line cut inside a string or comment keeps that
                                // state's colour.
                                colours.Add(stateColours.Peek());
                            }
                        }

                        // Start going again from the next token
                        sectionStart = tokenIndex;

                        // Return the line-ending token
                        eol = isLastToken ? tokenList[tokenIndex - 1] : "";

                        // Returning leaves the state, colour and language stacks untouched, so the
                        // next call continues in the same state. Only atLineStart is reset there.
                        break;
                    }

                    // Mark the fact that it's no longer the start of the line
                    atLineStart = false;
                }
            }
            if (sections.Count == 1 && sections[0].Count == 0) sections.Clear();
            // Whitespace tokens handed out in sections are counted into lineOffset only after the
            // line is complete, so the next call's lineStartPosition leaves them out.
            foreach (List<string> section in sections)
            {
                foreach (string str in section)
                    if (TrimNET4.Trim(str) == "") lineOffset++;
            }
            return true;
        }

        /// <summary>
        /// Check for the last token in the list being an eol type charcater
        /// and remove it if it is (so it can be shown as coloured whitespace)
        /// </summary>
        /// <param name="strings"></param>
        /// <returns></returns>
        private static int RemoveTrailingEol(List<string> strings)
        {
            // Only the last token is checked, and at most one is removed. The return value goes
            // into lineOffset so that positions skip the removed token.
            if (strings.Count > 0 &&
                strings[strings.Count - 1].EndsWith(zz558z.zz1af4zz("Aw..")))
            {
                strings.RemoveAt(strings.Count - 1);
                return 1;
            }
            return 0;
        }

        #endregion
        
        //------------------------------------------------------------
        // Member variables
        //------------------------------------------------------------
        #region Variables

        // Statics first...
        static private int maxTokens = Index.CHUNK_SIZE * 4;
        static private char[] whitespaceChars = new char[]{' ', '\t', '\r', '\n'};

        // Token matching lookup table for each language
        static Dictionary<Language, Dictionary<LexerState, Token[]>> languageStyles =
            new Dictionary<Language, Dictionary<LexerState, Token[]>>();

        // Language translation for extensions
        static Dictionary<string, Language> extensionLanguages =
            new Dictionary<string, Language>();

        // Statics for states have been set up
        static private bool staticsInitialised = false;

        // The token at which the current section starts
        private int sectionStart = 0;
        
        // The current token we're looking at
        private int tokenIndex = 0;
        
        // Offset subtracted from the token position to give the line start position
        private int lineOffset = 0;

        // Whether we're looking at the start of the line or not
        private bool atLineStart = false;

        // All the current states for the tokens
        private Stack<LexerState> states;

        // Colours associated with each state
        private Stack<Colour> stateColours;

        // Current language
        private Stack<Language> languages;
        
        // The actual languages for a nested HTML nodes
        private Language nestedLanguage = Language.VBScript;
        /// <summary>
        /// Both fields start as VBScript. A script block with no marker and no earlier directive
        /// uses pageLanguage. nestedLanguage keeps its last value when a marker names nothing
        /// recognised.
        /// </summary>
        private Language pageLanguage = Language.VBScript;

        // If we're processing HTML markup, keep track of the current element
        // name so we know when we have to stop the embedded script
        private string elementName = "";

        // Token position at the start of this element
        private int elementStart;

        // The list of parsed tokens
        private SlidingArray<string> tokenList;

        // General state lookup table
        private Dictionary<LexerState, Token[]> currentStyles;
        #endregion
    }
}
