using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using zz370z = PelneLin.LexerState;
using zz3a2z = PelneLin.Token;
using zz3adz = PelneLin.StringStateRule;
using zz3aez = PelneLin.PopStringRule;
using zz3afz = PelneLin.SpecialStringStateRule;
using zz3b0z = PelneLin.IdentifierParserStateRule;
using zz3b2z = PelneLin.ModuleRule;
using zz3b3z = PelneLin.PropertyRule;
using zz3b4z = PelneLin.SingleParamEnd;
using zz3b6z = PelneLin.ValidTokenRule;
using zz3b7z = PelneLin.KeywordMatcher;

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
                Dictionary<zz370z, zz3a2z[]> styleLanguageC = new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.C] = styleLanguageC;
                languageStyles[Language.CPlusPlus] = styleLanguageC;
                languageStyles[Language.CSharp] = styleLanguageC;
                languageStyles[Language.JSharp] = styleLanguageC;
                languageStyles[Language.JScript] = styleLanguageC;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageC.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("ORs."), zz370z.RawString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.Character),
                        new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("K CM."), zz370z.BlockComment),
                        new zz3adz(
                            zz558z.zz1af4zz("H GteYGJoZw.."), 
                            zz370z.RegionKeyword, 2),
                        new zz3adz(
                            zz558z.zz1af4zz("HA.."), 
                            zz370z.PreprocessorKeyword),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."),      // Keyword char set
                            zz370z.Keyword), 
                        new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPScriptClose),
                        new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose)
                    });

                // This style is used in the keyword state
                styleLanguageC.Add(
                    zz370z.Keyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("ORs."), zz370z.RawString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.Character),
                        new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
                        new zz3adz(
                            zz558z.zz1af4zz("HGteY GJoZw.."), 
                            zz370z.RegionKeyword, 2),
                        new zz3adz(
                            zz558z.zz1af4zz("HA.."), 
                            zz370z.PreprocessorKeyword),
                        new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPScriptClose),
                        new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose),
                        new zz3a2z(
                            zz558z.zz1af4zz("GQ.."), 
                            zz370z.Keyword),
                        new zz3b7z(
                            zz558z.zz1af4zz("J w.."), 
                            zz370z.Keyword),
                        new zz3aez("")      // No-op
                    });

                // This style is used in the string state
                styleLanguageC.Add(
                    zz370z.String,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.String), 
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.String),
                        new zz3aez(zz558z.zz1af4zz("Aw..")),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the raw-string state
                styleLanguageC.Add(
                    zz370z.RawString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("Gxs."), zz370z.RawString),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the character state
                styleLanguageC.Add(
                    zz370z.Character,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.Character),
                        new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.Character),
                        new zz3aez(zz558z.zz1af4zz("Aw..")),
                        new zz3aez(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the preprocessor-keyword state
                styleLanguageC.Add(
                    zz370z.PreprocessorKeyword,
                    new zz3a2z[]
                    {
                        new zz3aez(zz558z.zz1af4zz("G Q..")),
                        new zz3aez(zz558z.zz1af4zz("Ag..")),
                        new zz3aez(zz558z.zz1af4zz("Aw.."))
                    });

                // This style is used in the region-keyword state
                styleLanguageC.Add(
                    zz370z.RegionKeyword,
                    new zz3a2z[]
                    {
                        new zz3afz(zz558z.zz1af4zz("GQ.."), zz370z.PlainTextLine),
                        new zz3afz(zz558z.zz1af4zz("Ag.."), zz370z.PlainTextLine),
                        new zz3aez(zz558z.zz1af4zz("A w.."))
                    });

                // This style is used in the inline-comment state
                styleLanguageC.Add(
                    zz370z.InlineComment,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("V QM."), zz370z.InlineComment),
                        new zz3aez(zz558z.zz1af4zz("Aw.."))
                    });

                // This style is used in the plain-text-line state
                styleLanguageC.Add(
                    zz370z.PlainTextLine,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Aw.."))});

                // This style is used in the block-comment state
                styleLanguageC.Add(
                    zz370z.BlockComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Iyg."))});

                // VB language style
                Dictionary<zz370z, zz3a2z[]> styleLanguageVB = 
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.VB] = styleLanguageVB;
                languageStyles[Language.VBScript] = styleLanguageVB;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageVB.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.InlineComment),          // Really!
                        new zz3b7z(zz558z.zz1af4zz("a15m"), 
                            zz370z.InlineComment, 
                            1),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword),
                        new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPScriptClose),
                        new zz3afz(zz558z.zz1af4zz("O Dc."), zz370z.HTMLPHPScriptClose)
                    });

                // This style is used in the keyword state
                styleLanguageVB.Add(
                    zz370z.Keyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("G w.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("I A.."), zz370z.InlineComment),          // Really!
                        new zz3b7z(zz558z.zz1af4zz("a15m"), 
                            zz370z.InlineComment, 
                            1),
                        new zz3a2z(
                            zz558z.zz1af4zz("GQ.."), 
                            zz370z.Keyword),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword),
                        new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPScriptClose),
                        new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose),
                        new zz3aez("")      // No-op
                    });

                // This style is used in the string state
                styleLanguageVB.Add(
                    zz370z.String,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("Gxs."), zz370z.String),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the inline comment.
                styleLanguageVB.Add(
                    zz370z.InlineComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Aw.."))});

                // SQL language style
                Dictionary<zz370z, zz3a2z[]> styleLanguageSQL =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.SQL] = styleLanguageSQL;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageSQL.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("JiY."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguageSQL.Add(
                    zz370z.Keyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("JiY."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
                        new zz3a2z(
                            zz558z.zz1af4zz("GQ.."), 
                            zz370z.Keyword), 
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword),
                        new zz3aez("")      // No-op
                    });

                // This style is used in the single-quoted-string state
                styleLanguageSQL.Add(
                    zz370z.SingleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("ICA."), zz370z.SingleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the double-quoted-string state
                styleLanguageSQL.Add(
                    zz370z.DoubleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("Gxs."), zz370z.DoubleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // These styles are used for comments
                styleLanguageSQL.Add(
                    zz370z.InlineComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Aw.."))});
                styleLanguageSQL.Add(
                    zz370z.BlockComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Iyg."))});

                // HTML language style, also used for XML
                Dictionary<zz370z, zz3a2z[]> stylesLanguageHTML =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.HTML] = stylesLanguageHTML;
                languageStyles[Language.XML] = stylesLanguageHTML;

                // This style is used in the plain-text state (which is also the
                // initial state)
                stylesLanguageHTML.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("NRk."), zz370z.PlainText),
                        new zz3a2z(zz558z.zz1af4zz("Hxk."), zz370z.PlainText),
                        new zz3a2z(zz558z.zz1af4zz("N Rom Jg.."), zz370z.HTMLComment),
                        new zz3a2z(zz558z.zz1af4zz("Hw.."), zz370z.HTMLEntity),
                        new zz3a2z(zz558z.zz1af4zz("NR45"), zz370z.HTMLASPDirectiveOpen),
                        new zz3a2z(zz558z.zz1af4zz("NR4."), zz370z.HTMLASPScriptOpen),
                        new zz3a2z(zz558z.zz1af4zz("NTg."), zz370z.HTMLPHPScriptOpen),
                        new zz3a2z(zz558z.zz1af4zz("NSg."), zz370z.HTMLTagDelimiterOpen),
                        new zz3a2z(zz558z.zz1af4zz("NQ.."), zz370z.HTMLTagDelimiterOpen)
                    });

                // This style is used in the html-comment state
                stylesLanguageHTML.Add(
                    zz370z.HTMLComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("JiY3"))});

                // This style is used in the html-entity state
                stylesLanguageHTML.Add(
                    zz370z.HTMLEntity,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("NA..")), new zz3aez(zz558z.zz1af4zz("GQ.."))});

                // This style is used in the html-asp-script-open state
                stylesLanguageHTML.Add(
                    zz370z.HTMLASPScriptOpen,
                    new zz3a2z[]
                    {
                        new zz3aez(zz558z.zz1af4zz("Hjc.")),
                        new zz3a2z("", zz370z.PlainText)
                    });

                // This style is used in the html-asp-script-close state
                stylesLanguageHTML.Add(
                    zz370z.HTMLASPScriptClose,
                    new zz3a2z[] {new zz3afz("", zz370z.PlainText)});

                // This style is used in the html-asp-directive-open state
                stylesLanguageHTML.Add(
                    zz370z.HTMLASPDirectiveOpen,
                    new zz3a2z[]
                    {
                        new zz3aez(zz558z.zz1af4zz("Hjc.")),
                        new zz3afz("", zz370z.HTMLAttributeName)
                    });

                // This style is used in the html-asp-directive-close state
                stylesLanguageHTML.Add(
                    zz370z.HTMLASPDirectiveClose,
                    new zz3a2z[] {new zz3aez("")});   // No-op

                // This style is used in the html-php-script-open state
                stylesLanguageHTML.Add(
                    zz370z.HTMLPHPScriptOpen,
                    new zz3a2z[]
                    {
                        new zz3aez(zz558z.zz1af4zz("ODc.")),
                        new zz3a2z("", zz370z.PlainText)
                    });

                // This style is used in the html-php-script-close state
                stylesLanguageHTML.Add(
                    zz370z.HTMLPHPScriptClose,
                    new zz3a2z[] {new zz3afz("", zz370z.PlainText)});

                // This style is used in the html-tag-delimiter-open state
                stylesLanguageHTML.Add(
                    zz370z.HTMLTagDelimiterOpen,
                    new zz3a2z[] {new zz3afz("", zz370z.HTMLElementName)});

                // This style is used in the html-tag-delimiter-close state
                stylesLanguageHTML.Add(
                    zz370z.HTMLTagDelimiterClose,
                    new zz3a2z[] {new zz3aez("")});   // No-op

                // This style is used in the html-element-name state
                stylesLanguageHTML.Add(
                    zz370z.HTMLElementName,
                    new zz3a2z[]
                    {
                        new zz3afz(zz558z.zz1af4zz("K Dc."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("Nw.."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("GQ.."), zz370z.HTMLAttributeName)
                    });

                // This style is used in the html-attribute-name state
                stylesLanguageHTML.Add(
                    zz370z.HTMLAttributeName,
                    new zz3a2z[]
                    {
                        new zz3afz(zz558z.zz1af4zz("H jc."), zz370z.HTMLASPDirectiveClose),
                        new zz3afz(zz558z.zz1af4zz("KDc."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("Nw.."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("Ng.."), zz370z.HTMLAttributeEquals)
                    });

                // This style is used in the html-attribute-equals state
                stylesLanguageHTML.Add(
                    zz370z.HTMLAttributeEquals,
                    new zz3a2z[]
                    {
                        new zz3afz(zz558z.zz1af4zz("K Dc."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("Nw.."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPDirectiveClose),
                        new zz3afz(zz558z.zz1af4zz("IA.."), zz370z.HTMLAttributeValueSingle),
                        new zz3afz(zz558z.zz1af4zz("G w.."), zz370z.HTMLAttributeValueDouble),
                        new zz3afz(zz558z.zz1af4zz("GQ.."), zz370z.HTMLAttributeEquals),
                        new zz3afz("", zz370z.HTMLAttributeValueNone)
                    });

                // This style is used in the html-attribute-value-single state
                stylesLanguageHTML.Add(
                    zz370z.HTMLAttributeValueSingle,
                    new zz3a2z[] {new zz3afz(zz558z.zz1af4zz("IA.."), zz370z.HTMLAttributeValueCloseQuote)});

                // This style is used in the html-attribute-value-double state
                stylesLanguageHTML.Add(
                    zz370z.HTMLAttributeValueDouble,
                    new zz3a2z[] {new zz3afz(zz558z.zz1af4zz("Gw.."), zz370z.HTMLAttributeValueCloseQuote)});

                // This style is used in the html-attribute-value-close-quote state
                stylesLanguageHTML.Add(
                    zz370z.HTMLAttributeValueCloseQuote,
                    new zz3a2z[] {new zz3afz("", zz370z.HTMLAttributeName)});

                // This style is used in the html-attribute-value-none state
                stylesLanguageHTML.Add(
                    zz370z.HTMLAttributeValueNone,
                    new zz3a2z[]
                    {
                        new zz3afz(zz558z.zz1af4zz("KDc."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("Nw.."), zz370z.HTMLTagDelimiterClose),
                        new zz3afz(zz558z.zz1af4zz("H jc."), zz370z.HTMLASPDirectiveClose),
                        new zz3afz(zz558z.zz1af4zz("GQ.."), zz370z.HTMLAttributeName)
                    });

                // CSS language style
                Dictionary<zz370z, zz3a2z[]> stylesLanguageCSS =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.CSS] = stylesLanguageCSS;

                // This style is used in the css-selector state
                stylesLanguageCSS.Add(
                    zz370z.CSSSelector,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
                        new zz3a2z(zz558z.zz1af4zz("dA.."), zz370z.CSSRuleBody)
                    });

                // This style is used in the css-comment state
                stylesLanguageCSS.Add(
                    zz370z.CSSComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Iyg."))});

                // This style is used in the css-rule-body state
                stylesLanguageCSS.Add(
                    zz370z.CSSRuleBody,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
                        new zz3aez(zz558z.zz1af4zz("dg..")),
                        new zz3afz("", zz370z.CSSPropertyName)
                    });

                // This style is used in the css-property-name state
                stylesLanguageCSS.Add(
                    zz370z.CSSPropertyName,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
                        new zz3afz(zz558z.zz1af4zz("Mw.."), zz370z.CSSColon),
                        new zz3afz(zz558z.zz1af4zz("dg.."), zz370z.CSSClosingBrace)
                    });

                // This style is used in the css-colon state
                stylesLanguageCSS.Add(
                    zz370z.CSSColon,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
                        new zz3afz("", zz370z.CSSPropertyValue),
                        new zz3afz(zz558z.zz1af4zz("dg.."), zz370z.CSSClosingBrace)
                    });

                // This style is used in the css-property-value state
                stylesLanguageCSS.Add(
                    zz370z.CSSPropertyValue,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.CSSStringValueSingle),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.CSSStringValueDouble),
                        new zz3afz(zz558z.zz1af4zz("NA.."), zz370z.CSSRuleBody),
                        new zz3afz(zz558z.zz1af4zz("dg.."), zz370z.CSSClosingBrace)
                    });

                // This style is used in the css-closing-brace state
                stylesLanguageCSS.Add(
                    zz370z.CSSClosingBrace,
                    new zz3a2z[] {new zz3aez("")}); // No-op

                // This style is used in the css-string-value-single state
                stylesLanguageCSS.Add(
                    zz370z.CSSStringValueSingle,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VQM."), zz370z.CSSStringValueSingle),
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.CSSStringValueSingle),
                        new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.CSSStringValueSingle),
                        new zz3aez(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the css-string-value-double state
                stylesLanguageCSS.Add(
                    zz370z.CSSStringValueDouble,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("V QM."), zz370z.CSSStringValueDouble),
                        new zz3a2z(zz558z.zz1af4zz("V VU."), zz370z.CSSStringValueDouble),
                        new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.CSSStringValueDouble),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // Naughty language style!
                Dictionary<zz370z, zz3a2z[]> styleLanguageNaughty =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.Naughty] = styleLanguageNaughty;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageNaughty.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("NA.."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("HHU."), zz370z.BlockComment),
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.NaughtySymbol), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5fYmde Jmx yZ21acQ.."), 
                            zz370z.Keyword, 3), 
                        new zz3a2z(
                             zz558z.zz1af4zz("bHJnbVpxJlxabF4."), 
                             zz370z.Keyword, 3), 
                        new zz3a2z(
                             zz558z.zz1af4zz("b HJnbVp xJmtuZV5s"), 
                             zz370z.Keyword, 3), 
                        new zz3a2z(
                            zz558z.zz1af4zz("ZV5tIw.."), 
                            zz370z.Keyword, 2), 
                        new zz3a2z(
                            zz558z.zz1af4zz("X2 VuYl0 mZV5t"), 
                            zz370z.Keyword, 3), 
                        new zz3a2z(
                            zz558z.zz1af4zz("bF 5tGg.."), 
                            zz370z.Keyword, 2), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5f Ymde JmteX GhrXSZtcmle"), 
                            zz370z.Keyword, 5), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5 fYmdeJl5xa WhrbQ.."), 
                            zz370z.Keyword, 3), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5fYmdeJlwmX2 5nXG1iaGc."), 
                            zz370z.Keyword, 5), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5 fY m d eJlwmX 25nXG1iaGcj"), 
                            zz370z.Keyword, 5),
                        new zz3a2z(
                            zz558z.zz1af4zz("M1plYmBn"), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M1 to cQ.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M 2laa 1 5nbQ.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M2ZubVpbZV4."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M 2JnZWJnXg.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M11eX1puZW0."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M2 doZ yZcaGdsbQ.."), 
                            zz370z.Keyword, 4),
                        new zz3a2z(
                            zz558z.zz1af4zz("M21yaV4."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("H G0."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HF8."), 
                            zz370z.Keyword, 2),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguageNaughty.Add(
                    zz370z.Keyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("G w.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("NA.."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("HHU."), zz370z.BlockComment),
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.NaughtySymbol),
                        new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.Keyword),
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5fYmdeJm xyZ 21acQ.."), 
                            zz370z.Keyword, 3), 
                        new zz3a2z(
                             zz558z.zz1af4zz("bHJnbVpxJ lxa bF4."), 
                             zz370z.Keyword, 3), 
                        new zz3a2z(
                             zz558z.zz1af4zz("b HJn bVp xJmtuZV5s"), 
                             zz370z.Keyword, 3), 
                        new zz3a2z(
                            zz558z.zz1af4zz("ZV5tIw.."), 
                            zz370z.Keyword, 2), 
                        new zz3a2z(
                            zz558z.zz1af4zz("X2V u Yl0mZV5t"), 
                            zz370z.Keyword, 3), 
                        new zz3a2z(
                            zz558z.zz1af4zz("b F5t Gg.."), 
                            zz370z.Keyword, 2), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5fY m d eJ mt e X G hrXSZtcmle"), 
                            zz370z.Keyword, 5), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5fYm deJl5xaWh rbQ.."), 
                            zz370z.Keyword, 3), 
                        new zz3a2z(
                            zz558z.zz1af4zz("X V5fYmdeJlwmX25nXG1iaGc."), 
                            zz370z.Keyword, 5), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV 5fY m d eJlwmX 25nXG1iaGcj"), 
                            zz370z.Keyword, 5),
                        new zz3a2z(
                            zz558z.zz1af4zz("M1plYmBn"), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M1to cQ.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M2 laa 15nbQ.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M2ZubV pbZV4."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M2 JnZWJnXg.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M11eX1 puZW0."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("M 2doZyZc aGdsbQ.."), 
                            zz370z.Keyword, 4),
                        new zz3a2z(
                            zz558z.zz1af4zz("M21yaV4."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HG0."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("H F8."), 
                            zz370z.Keyword, 2),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
                        new zz3aez("")                                  // No-op
                    });

                // This style is used in the naughty-symbol state
                styleLanguageNaughty.Add(
                    zz370z.NaughtySymbol,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("Jg.."), zz370z.NaughtySymbol),
                        new zz3b6z(zz370z.NaughtySymbol),
                        new zz3aez("")      // No-op
                    });

                // This style is used in the string state
                styleLanguageNaughty.Add(
                    zz370z.String,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.String),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the inline comment state
                styleLanguageNaughty.Add(
                    zz370z.InlineComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Aw.."))}
                );

                // This style is used in the block-comment state
                styleLanguageNaughty.Add(
                    zz370z.BlockComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("dRw."))}
                );

                // F# language style
                Dictionary<zz370z, zz3a2z[]> styleLanguageFSharp =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.FSharp] = styleLanguageFSharp;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageFSharp.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("ORs."), zz370z.RawString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("I SM."), zz370z.BlockComment),
                        new zz3a2z(zz558z.zz1af4zz("WVk."), zz370z.BackprimeIdentifier),   // F# like.
                        new zz3a2z(
                            zz558z.zz1af4zz("HGViYGFt"), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGJ nX V5nbQ.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HG ViZ14."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGdocF prZw.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGJf"), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("H F 5 lbF4."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HF5nXWJf"), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGFeZWk."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HEI."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HG Vo Wl0."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGp uYm0."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGs."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("H G1i Zl4."), 
                            zz370z.Keyword, 2),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguageFSharp.Add(
                    zz370z.Keyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("O Rs."), zz370z.RawString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("ISM."), zz370z.BlockComment),
                        new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.Keyword),
                        new zz3a2z(
                            zz558z.zz1af4zz("H GViYGFt"), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGJnXV5nbQ.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGViZ 14."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGdocFprZw.."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HGJf"), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HF 5lbF4."), 
                            zz370z.Keyword, 2),
                        new zz3a2z(
                            zz558z.zz1af4zz("HF5nXWJf"), 
                            zz370z.Keyword, 2),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword),
                        new zz3aez("")                  // No-op
                    });

                // This style is used in the raw-string state
                styleLanguageFSharp.Add(
                    zz370z.RawString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("Gxs."), zz370z.RawString),
                        new zz3aez(zz558z.zz1af4zz("G w.."))
                    });

                // This style is used in the string state
                styleLanguageFSharp.Add(
                    zz370z.String,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.String),
                        new zz3a2z(zz558z.zz1af4zz("V VU."), zz370z.String),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the backprime identifier
                styleLanguageFSharp.Add(
                    zz370z.BackprimeIdentifier,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("WVk."))}
                );

                // This style is used in the inline comment state
                styleLanguageFSharp.Add(
                    zz370z.InlineComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Aw.."))}
                );

                // This style is used in the block-comment state
                styleLanguageFSharp.Add(
                    zz370z.BlockComment,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("ISM."), zz370z.BlockComment),
                        new zz3aez(zz558z.zz1af4zz("IyI."))
                    });

                // Python!
                Dictionary<zz370z, zz3a2z[]> styleLanguagePython =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.Python] = styleLanguagePython;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguagePython.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("I CAg"), zz370z.TripleSingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gxsb"), zz370z.TripleDoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("I A.."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
                        new zz3a2z(
                            zz558z.zz1af4zz("XGVabGw."), 
                            zz370z.DefinitionKeyword, 1), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5f"), 
                            zz370z.DefinitionKeyword, 1), 
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword)
                    });

                // This style is used in the keyword state
                styleLanguagePython.Add(
                    zz370z.Keyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("ICAg"), zz370z.TripleSingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gxsb"), zz370z.TripleDoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
                        new zz3a2z(
                            zz558z.zz1af4zz("XG VabGw."), 
                            zz370z.DefinitionKeyword, 1), 
                        new zz3a2z(
                            zz558z.zz1af4zz("XV5f"), 
                            zz370z.DefinitionKeyword, 1), 
                        new zz3a2z(
                            zz558z.zz1af4zz("GQ.."), 
                            zz370z.Keyword),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword),
                        new zz3aez("")                  // No-op
                    });

                // This style is used in the definition-keyword state
                styleLanguagePython.Add(
                    zz370z.DefinitionKeyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(
                            zz558z.zz1af4zz("G Q.."), 
                            zz370z.DefinitionKeyword),
                        new zz3afz("", zz370z.Definition, 1)
                    });

                // This style is used in the definition state
                styleLanguagePython.Add(
                    zz370z.Definition,
                    new zz3a2z[] {new zz3aez("")} // No-op
                );

                // This style is used in the triple-single-quoted state
                styleLanguagePython.Add(
                    zz370z.TripleSingleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.TripleSingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("V VU."), zz370z.TripleSingleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("I CAg"))
                    });

                // This style is used in the triple-double-quoted state
                styleLanguagePython.Add(
                    zz370z.TripleDoubleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("V Rs."), zz370z.TripleDoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("V VU."), zz370z.TripleDoubleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("G xsb"))
                    });

                // This style is used in the single-quoted state
                styleLanguagePython.Add(
                    zz370z.SingleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.SingleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the double-quoted state
                styleLanguagePython.Add(
                    zz370z.DoubleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.DoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.DoubleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("Gw.."))
                    });

                // This style is used in the inline-comment state
                styleLanguagePython.Add(
                    zz370z.InlineComment,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VQM."), zz370z.InlineComment),
                        new zz3aez(zz558z.zz1af4zz("Aw.."))
                    });

                // PHP language style
                Dictionary<zz370z, zz3a2z[]> styleLanguagePHP =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.PHP] = styleLanguagePHP;

                // Heredoc doesn't fit nicely into a static structure, so we'll
                // have to do a bit more fancy stuff...
                zz3b2z heredocText = new zz3b2z(zz370z.Heredoc);
                zz3b3z heredocEnd = new zz3b3z(zz370z.Heredoc);

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguagePHP.Add(
                    zz370z.PlainText,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
                        heredocText,
                        heredocEnd,
                        new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("K Cg."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
                        new zz3b7z(
                            zz558z.zz1af4zz("J w.."), 
                            zz370z.Keyword),
                        new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose)
                    });

                // Another one for the keyword state...
                zz3b2z heredocText2 = new zz3b2z(zz370z.Heredoc);
                zz3b3z heredocEnd2 = new zz3b3z(zz370z.Heredoc);

                // This style is used in the keyword state
                styleLanguagePHP.Add(
                    zz370z.Keyword,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
                        heredocText2,
                        heredocEnd2,
                        new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
                        new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
                        new zz3afz(zz558z.zz1af4zz("O Dc."), zz370z.HTMLPHPScriptClose),
                        new zz3a2z(
                            zz558z.zz1af4zz("GQ.."), 
                            zz370z.Keyword),
                        new zz3b7z(
                            zz558z.zz1af4zz("Jw.."), 
                            zz370z.Keyword),
                        new zz3aez("")      // No-op
                    });

                // This style is used in the single-quoted-string state
                styleLanguagePHP.Add(
                    zz370z.SingleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.SingleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.SingleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("IA.."))
                    });

                // This style is used in the double-quoted-string state
                styleLanguagePHP.Add(
                    zz370z.DoubleQuotedString,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.DoubleQuotedString),
                        new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.DoubleQuotedString),
                        new zz3aez(zz558z.zz1af4zz("G w.."))
                    });

                // This style is used in the heredoc state
                styleLanguagePHP.Add(
                    zz370z.Heredoc,
                    new zz3a2z[]
                    {
                        new zz3b4z(new zz3b0z[] {heredocText, heredocText2, heredocEnd, heredocEnd2})
                    });

                // This style is used in the inline-comment state
                styleLanguagePHP.Add(
                    zz370z.InlineComment,
                    new zz3a2z[]
                    {
                        new zz3a2z(zz558z.zz1af4zz("VQM."), zz370z.InlineComment),
                        new zz3aez(zz558z.zz1af4zz("Aw.."))
                    });

                // This style is used in the block-comment state
                styleLanguagePHP.Add(
                    zz370z.BlockComment,
                    new zz3a2z[] {new zz3aez(zz558z.zz1af4zz("Iyg."))}
                );

                // None (?!)
                Dictionary<zz370z, zz3a2z[]> styleLanguageNone =
                    new Dictionary<zz370z, zz3a2z[]>();
                languageStyles[Language.None] = styleLanguageNone;

                // This style is used in the plain-text state (which is also the
                // initial state)
                styleLanguageNone.Add(
                    zz370z.PlainText,
                    new zz3a2z[0]
                );

                //-------------------------------------------------------------
                // Extension to language lookup
                //-------------------------------------------------------------

                extensionLanguages[zz558z.zz1af4zz("J1w.")] = Language.C;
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

            if (!extensionLanguages.TryGetValue(extension.ToLower(), out lang))
                lang = Language.None;

            // Initialise our states
            states = new Stack<zz370z>();
            stateColours = new Stack<Colour>();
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
            tokenList = tokeniser.getTokenArray(
                new StringReader(code),
                maxTokens);

            // Reset our position in the token stream
            tokenIndex = 0;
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
                while (ExtractSymbols(out sections, out sectionColours, out lineStart, out eol))
                {
                    for (int i = 0; i < sections.Count; i++)
                    {
                        foreach (string token in sections[i])
                        {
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
            currentStyles = languageStyles[language];

            // Set initial state
            if (language == Language.CSS)
            {
                states.Push(zz370z.CSSSelector);
                stateColours.Push(Colour.CSSSelector);
            }
            else
            {
                states.Push(zz370z.PlainText);
                stateColours.Push(Colour.PlainText);
            }
        }

        /// <summary>
        /// Check to see whether there are any more sections left to parse
        /// </summary>
        /// <returns></returns>
        public bool AtEnd()
        {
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
            colours = new List<Colour>();
            eol = "";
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
                zz3a2z current = null;

                // Loop over all our states
                foreach (zz3a2z state in currentStyles[states.Peek()])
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
                        zz370z oldState = states.Peek();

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
                            if (state.state == zz370z.Pop)
                                extractSize += state.getStateChangeTokenCount();

                            // Add the section of text from the last state change until
                            // now.
                            if (tokenIndex > 0)
                            {
                                List<string> section = tokenList.GetRange(
                                    sectionStart,
                                    extractSize);
                                lineOffset += RemoveTrailingEol(section);
                                if (section.Count > 0)
                                {
                                    sections.Add(section);
                                    colours.Add(stateColours.Peek());
                                }
                            }

                            // Do the state change
                            if (state.isBlockEnd)
                            {
                                // If we're replacing the top stack item, pop it out first
                                states.Pop();
                                stateColours.Pop();
                                states.Push(state.state);
                                stateColours.Push(state.defaultColour);
                            }
                            else if (state.state == zz370z.Pop)
                            {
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
                        if (state.state == zz370z.HTMLElementName &&
                            tokenList[tokenIndex - 1] != zz558z.zz1af4zz("K A.."))
                        {
                            elementName = tokenList[tokenIndex].ToLower();
                            elementStart = tokenIndex;
                        }

                        // Finally, we can alter the token counter
                        tokenIndex += state.getStateChangeTokenCount();
                        foundSomething = true;

                        // Now we've done the state change and update our positions, we have to tweak
                        // the language if we've got a nested language.
                        if (oldState == zz370z.HTMLASPScriptOpen ||
                            oldState == zz370z.HTMLPHPScriptOpen ||
                            oldState == zz370z.HTMLASPDirectiveOpen)
                        {
                            // Get the text of the chunk
                            // Grab the next 30 tokens to parse
                            StringBuilder oChunk = new StringBuilder();
                            for (int i = tokenIndex; i < Math.Min(tokenList.Count - 1, tokenIndex + 30); i++)
                            {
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
                            if (iLang >= 0) iLang += 9;

                            if (iLang >= 0)
                            {
                                // Work out how much we'll need to skip to.  Now do the
                                // conversion...
                                string sRight = sChunk.Substring(iLang);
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
                                if (oldState == zz370z.HTMLASPDirectiveOpen)
                                    pageLanguage = nestedLanguage;
                            }
                            else
                            {
                                // No language specified, so use default 
                                if (oldState == zz370z.HTMLPHPScriptOpen)
                                    nestedLanguage = Language.PHP;
                                else if (oldState == zz370z.HTMLASPScriptOpen)
                                    nestedLanguage = pageLanguage;
                            }

                            // Now paserse it
                            if (oldState != zz370z.HTMLASPDirectiveOpen)
                                PushLanguage(nestedLanguage);
                        }

                        // Tag name...
                        if (state.state == zz370z.HTMLTagDelimiterClose)
                        {
                            // Get the text of the node.
                            Language tagLang = Language.None;
                            if (elementName == zz558z.zz1af4zz("b FxrYmlt"))
                            {
                                // Although we'll occasionally get language information from the
                                // tag itself, so check that.
                                nestedLanguage = Language.JScript;

                                StringBuilder oChunk = new StringBuilder();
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

                                tagLang = nestedLanguage;

                            }
                            else if (elementName == zz558z.zz1af4zz("bG1yZ V4."))
                            {
                                tagLang = Language.CSS;
                            }

                            if (tagLang != Language.None)
                            {
                                // Start up the language
                                states.Pop();
                                stateColours.Pop();
                                states.Push(zz370z.HTMLClientSideScript);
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
                        if (states.Contains(zz370z.HTMLASPScriptOpen) ||
                            states.Contains(zz370z.HTMLPHPScriptOpen))
                        {
                            // Unstack from the closing state to the opening state
                            zz370z newState;
                            do
                            {
                                stateColours.Pop();
                                newState = states.Pop();
                            }
                            while (newState != zz370z.HTMLASPScriptOpen &&
                                   newState != zz370z.HTMLPHPScriptOpen);

                            // Now push back again to restore to the end of the HTML stuff
                            states.Push(state.state);
                            stateColours.Push(state.defaultColour);

                            // Pop back the language
                            languages.Pop();
                            currentStyles = languageStyles[languages.Peek()];
                        }
                        else
                        {
                            // Unnecessary close tags get ignored so we don't end up in a bad state
                            states.Pop();
                            stateColours.Pop();
                            states.Push(zz370z.PlainText);
                            stateColours.Push(Colour.PlainText);
                        }

                        break;
                    }
                }

                // If it didn't match, move on to the next token.
                if ((current == null) || (current.tokens.Length != 0))
                {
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
                        && states.Contains(zz370z.HTMLClientSideScript))
                    {
                        // Unstack from the closing state to the opening state
                        zz370z newClosing;
                        do
                        {
                            stateColours.Pop();
                            newClosing = states.Pop();
                        }
                        while (newClosing != zz370z.HTMLClientSideScript);

                        // Pop back the language as well
                        languages.Pop();
                        currentStyles = languageStyles[languages.Peek()];
                    }

                    // It's a little more complicated for line-ends, either
                    // "\n" or "\r", depending on the OS.
                    bool isLastToken = ((tokenIndex > 0)
                        && tokenList[tokenIndex - 1].EndsWith(zz558z.zz1af4zz("Aw..")));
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
                                colours.Add(stateColours.Peek());
                            }
                        }

                        // Start going again from the next token
                        sectionStart = tokenIndex;

                        // Return the line-ending token
                        eol = isLastToken ? tokenList[tokenIndex - 1] : "";

                        break;
                    }

                    // Mark the fact that it's no longer the start of the line
                    atLineStart = false;
                }
            }
            if (sections.Count == 1 && sections[0].Count == 0) sections.Clear();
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
        static Dictionary<Language, Dictionary<zz370z, zz3a2z[]>> languageStyles =
            new Dictionary<Language, Dictionary<zz370z, zz3a2z[]>>();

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
        private Stack<zz370z> states;

        // Colours associated with each state
        private Stack<Colour> stateColours;

        // Current language
        private Stack<Language> languages;
        
        // The actual languages for a nested HTML nodes
        private Language nestedLanguage = Language.VBScript;
        private Language pageLanguage = Language.VBScript;

        // If we're processing HTML markup, keep track of the current element
        // name so we know when we have to stop the embedded script
        private string elementName = "";

        // Token position at the start of this element
        private int elementStart;

        // The list of parsed tokens
        private SlidingArray<string> tokenList;

        // General state lookup table
        private Dictionary<zz370z, zz3a2z[]> currentStyles;
        #endregion
    }
}
