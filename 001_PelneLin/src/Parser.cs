using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PelneLin
{
	internal class Parser
	{
		private static int slidingArraySize = Index.CHUNK_SIZE * 4;
		private static char[] whitespaceChars = new char[] { ' ', '\t', '\r', '\n' };
		private static Dictionary<Language, Dictionary<zz370z, zz3a2z[]>> languagePatterns = new Dictionary<Language, Dictionary<zz370z, zz3a2z[]>>();
		private static Dictionary<string, Language> extensionLanguages = new Dictionary<string, Language>();
		private static bool initialised = false;
		private int sectionStart;
		private int position;
		private int lineCount;
		private bool atLineStart;
		private Language scriptLanguage = Language.VBScript;
		private Language pageLanguage = Language.VBScript;
		private Stack<zz370z> states;
		private Stack<Colour> colourStack;
		private Stack<Language> languages;
		private string elementName = "";
		private int elementStart;
		private SlidingArray<string> tokenStream;
		private Dictionary<zz370z, zz3a2z[]> patterns;

		/// <summary>
		/// Instantiates a code colouriser for the specified extension using the specified code
		/// </summary>
		/// <param name="code"></param>
		/// <param name="extension"></param>
		public Parser(string code, string extension)
		{
			Language lang;
			if (!initialised)
			{
				#region C-style languages

				Dictionary<zz370z, zz3a2z[]> c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.C] = c;
				languagePatterns[Language.CPlusPlus] = c;
				languagePatterns[Language.CSharp] = c;
				languagePatterns[Language.JSharp] = c;
				languagePatterns[Language.JScript] = c;

				//PlainText
				c.Add(zz370z.PlainText,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("ORs."), zz370z.RawString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.Character),
						new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
						new zz3adz(zz558z.zz1af4zz("HGteYGJ oZw.."), zz370z.RegionKeyword, 2),
						new zz3adz(zz558z.zz1af4zz("HA.."), zz370z.PreprocessorKeyword),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPScriptClose),
						new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose),
					}
				);


				//Keyword
				c.Add(zz370z.Keyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("ORs."), zz370z.RawString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.Character),
						new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
						new zz3adz(zz558z.zz1af4zz("HGteYGJoZw.."), zz370z.RegionKeyword, 2),
						new zz3adz(zz558z.zz1af4zz("HA.."), zz370z.PreprocessorKeyword),
						new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPScriptClose),
						new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose),
						new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.Keyword),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3aez(""),
					}
				);

				//String
				c.Add(zz370z.String,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.String),
						new zz3aez(zz558z.zz1af4zz("Aw..")),
						new zz3aez(zz558z.zz1af4zz("Gw..")),
					}
				);

				//RawString
				c.Add(zz370z.RawString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Gxs."), zz370z.RawString),
						new zz3aez(zz558z.zz1af4zz("Gw..")),
					}
				);

				//Character
				c.Add(zz370z.Character,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.Character),
						new zz3a2z(zz558z.zz1af4zz("V SA."), zz370z.Character),
						new zz3aez(zz558z.zz1af4zz("Aw..")),
						new zz3aez(zz558z.zz1af4zz("I A..")),
					}
				);

				//PreprocessorKeyword
				c.Add(zz370z.PreprocessorKeyword,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("GQ..")),
						new zz3aez(zz558z.zz1af4zz("Ag..")),
						new zz3aez(zz558z.zz1af4zz("A w..")),
					}
				);

				//RegionKeyword
				c.Add(zz370z.RegionKeyword,
					new zz3a2z[]
					{
						new zz3afz(zz558z.zz1af4zz("G Q.."), zz370z.PlainTextLine),
						new zz3afz(zz558z.zz1af4zz("Ag.."), zz370z.PlainTextLine),
						new zz3aez(zz558z.zz1af4zz("Aw..")),
					}
				);

				//InlineComment
				c.Add(zz370z.InlineComment,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VQM."), zz370z.InlineComment),
						new zz3aez(zz558z.zz1af4zz("Aw..")),
					}
				);

				//PlainTextLine
				c.Add(zz370z.PlainTextLine,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("A w..")),
					}
				);

				//BlockComment
				c.Add(zz370z.BlockComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("Iyg.")),
					}
				);

				#endregion

				#region VB and VBScript

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.VB] = c;
				languagePatterns[Language.VBScript] = c;

				//PlainText 
				c.Add(zz370z.PlainText, 
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.InlineComment),
						new zz3b7z(zz558z.zz1af4zz("a 15m"), zz370z.InlineComment, 1),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPScriptClose),
						new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose),
					}
				);

				//Keyword
				c.Add(zz370z.Keyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.InlineComment),
						new zz3b7z(zz558z.zz1af4zz("a 15m"), zz370z.InlineComment, 1),
						new zz3a2z(zz558z.zz1af4zz("G Q.."), zz370z.Keyword),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3afz(zz558z.zz1af4zz("H jc."), zz370z.HTMLASPScriptClose),
						new zz3afz(zz558z.zz1af4zz("O Dc."), zz370z.HTMLPHPScriptClose),
						new zz3aez(""),
					}
				);

				//String
				c.Add(zz370z.String,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Gxs."), zz370z.String),
						new zz3aez(zz558z.zz1af4zz("Gw..")),
					}
				);
				//InlineComment
				c.Add(zz370z.InlineComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("Aw..")),
					}
				);

				#endregion

				#region SQL

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.SQL] = c;

				//PlainText
				c.Add(zz370z.PlainText,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("I A.."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("G w.."), zz370z.DoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("JiY."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
					}
				);

				//Keyword
				c.Add(zz370z.Keyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("JiY."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("K CM."), zz370z.BlockComment),
						new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.Keyword),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3aez(""),
					}
				);

				//SingleQuotedString
				c.Add(zz370z.SingleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("ICA."), zz370z.SingleQuotedString),
						new zz3aez(zz558z.zz1af4zz("IA..")),
					}
				);

				//DoubleQuotedString
				c.Add(zz370z.DoubleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("G xs."), zz370z.DoubleQuotedString),
						new zz3aez(zz558z.zz1af4zz("Gw..")),
					}
				);

				//InlineComment
				c.Add(zz370z.InlineComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("A w..")),
					}
				);

				//BlockComment
				c.Add(zz370z.BlockComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("Iyg.")),
					}
				);

				#endregion

				#region HTML and XML

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.HTML] = c;
				languagePatterns[Language.XML] = c;

				//PlainText
				c.Add(zz370z.PlainText,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("NRk."), zz370z.PlainText),
						new zz3a2z(zz558z.zz1af4zz("H xk."), zz370z.PlainText),
						new zz3a2z(zz558z.zz1af4zz("NR omJg.."), zz370z.HTMLComment),
						new zz3a2z(zz558z.zz1af4zz("Hw.."), zz370z.HTMLEntity),
						new zz3a2z(zz558z.zz1af4zz("NR45"), zz370z.HTMLASPDirectiveOpen),
						new zz3a2z(zz558z.zz1af4zz("NR4."), zz370z.HTMLASPScriptOpen),
						new zz3a2z(zz558z.zz1af4zz("NTg."), zz370z.HTMLPHPScriptOpen),
						new zz3a2z(zz558z.zz1af4zz("NSg."), zz370z.HTMLTagDelimiterOpen),
						new zz3a2z(zz558z.zz1af4zz("NQ.."), zz370z.HTMLTagDelimiterOpen),
					}
				);

				//HTMLComment
				c.Add(zz370z.HTMLComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("JiY3")),
					}
				);

				//HTMLEntity
				c.Add(zz370z.HTMLEntity,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("NA..")),
						new zz3aez(zz558z.zz1af4zz("GQ..")),
					}
				);

				//HTMLASPScriptOpen - the script language is sniffed separately
				c.Add(zz370z.HTMLASPScriptOpen,
					new zz3a2z[] 
					{
						new zz3aez(zz558z.zz1af4zz("Hjc.")),
						new zz3a2z("", zz370z.PlainText),
					}
				);

				//HTMLASPScriptClose
				c.Add(zz370z.HTMLASPScriptClose,
					new zz3a2z[]
					{
						new zz3afz("", zz370z.PlainText),
					}
				);

				//HTMLASPDirectiveOpen
				c.Add(zz370z.HTMLASPDirectiveOpen,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("Hjc.")),
						new zz3afz("", zz370z.HTMLAttributeName),
					}
				);

				//HTMLASPDirectiveClose
				c.Add(zz370z.HTMLASPDirectiveClose,
					new zz3a2z[]
					{
						new zz3aez(""),
					}
				);

				//HTMLPHPScriptOpen
				c.Add(zz370z.HTMLPHPScriptOpen, 
					new zz3a2z[] 
					{
						new zz3aez(zz558z.zz1af4zz("O Dc.")),
						new zz3a2z("", zz370z.PlainText),
					}
				);

				//HTMLPHPScriptClose
				c.Add(zz370z.HTMLPHPScriptClose,
					new zz3a2z[]
					{
						new zz3afz("", zz370z.PlainText),
					}
				);

				//HTMLTagDelimiterOpen
				c.Add(zz370z.HTMLTagDelimiterOpen,
					new zz3a2z[]
					{
						new zz3afz("", zz370z.HTMLElementName),
					}
				);

				//HTMLTagDelimiterClose
				c.Add(zz370z.HTMLTagDelimiterClose,
					new zz3a2z[]
					{
						new zz3aez(""),
					}
				);

				//HTMLElementName
				c.Add(zz370z.HTMLElementName,
					new zz3a2z[]
					{
						new zz3afz(zz558z.zz1af4zz("KDc."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("N w.."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("G Q.."), zz370z.HTMLAttributeName),
					}
				);

				//HTMLAttributeName
				c.Add(zz370z.HTMLAttributeName,
					new zz3a2z[]
					{
						new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPDirectiveClose),
						new zz3afz(zz558z.zz1af4zz("KDc."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("Nw.."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("Ng.."), zz370z.HTMLAttributeEquals),
					}
				);

				//HTMLAttributeEquals
				c.Add(zz370z.HTMLAttributeEquals,
					new zz3a2z[]
					{
						new zz3afz(zz558z.zz1af4zz("K Dc."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("Nw.."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPDirectiveClose),
						new zz3afz(zz558z.zz1af4zz("IA.."), zz370z.HTMLAttributeValueSingle),
						new zz3afz(zz558z.zz1af4zz("Gw.."), zz370z.HTMLAttributeValueDouble),
						new zz3afz(zz558z.zz1af4zz("GQ.."), zz370z.HTMLAttributeEquals),
						new zz3afz("", zz370z.HTMLAttributeValueNone),
					}
				);


				//HTMLAttributeValueSingle
				c.Add(zz370z.HTMLAttributeValueSingle,
					new zz3a2z[]
					{
						new zz3afz(zz558z.zz1af4zz("IA.."), zz370z.HTMLAttributeValueCloseQuote),
					}
				);

				//HTMLAttributeValueDouble
				c.Add(zz370z.HTMLAttributeValueDouble,
					new zz3a2z[]
					{
						new zz3afz(zz558z.zz1af4zz("Gw.."), zz370z.HTMLAttributeValueCloseQuote),
					}
				);

				//HTMLAttributeValueCloseQuote
				c.Add(zz370z.HTMLAttributeValueCloseQuote,
					new zz3a2z[]
					{
						new zz3afz("", zz370z.HTMLAttributeName),
					}
				);

				//HTMLAttributeValueNone
				c.Add(zz370z.HTMLAttributeValueNone,
					new zz3a2z[]
					{
						new zz3afz(zz558z.zz1af4zz("KDc."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("Nw.."), zz370z.HTMLTagDelimiterClose),
						new zz3afz(zz558z.zz1af4zz("Hjc."), zz370z.HTMLASPDirectiveClose),
						new zz3afz(zz558z.zz1af4zz("GQ.."), zz370z.HTMLAttributeName),
					}
				);

				#endregion

				#region CSS

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.CSS] = c;

				//CSSSelector
				c.Add(zz370z.CSSSelector,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
						new zz3a2z(zz558z.zz1af4zz("dA.."), zz370z.CSSRuleBody),
					}
				);


				//CSSComment
				c.Add(zz370z.CSSComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("Iyg.")),
					}
				);

				//CSSRuleBody
				c.Add(zz370z.CSSRuleBody,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
						new zz3aez(zz558z.zz1af4zz("dg..")),
						new zz3afz("", zz370z.CSSPropertyName),
					}
				);

				//CSSPropertyName
				c.Add(zz370z.CSSPropertyName,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
						new zz3afz(zz558z.zz1af4zz("M w.."), zz370z.CSSColon),
						new zz3afz(zz558z.zz1af4zz("dg.."), zz370z.CSSClosingBrace),
					}
				);

				//CSSColon
				c.Add(zz370z.CSSColon,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
						new zz3afz("", zz370z.CSSPropertyValue),
						new zz3afz(zz558z.zz1af4zz("dg.."), zz370z.CSSClosingBrace),
					}
				);

				//CSSPropertyValue
				c.Add(zz370z.CSSPropertyValue,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.CSSComment),
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.CSSStringValueSingle),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.CSSStringValueDouble),
						new zz3afz(zz558z.zz1af4zz("NA.."), zz370z.CSSRuleBody),
						new zz3afz(zz558z.zz1af4zz("dg.."), zz370z.CSSClosingBrace),
					}
				);

				//CSSClosingBrace
				c.Add(zz370z.CSSClosingBrace,
					new zz3a2z[]
					{
						new zz3aez(""),
					}
				);

				//CSSStringValueSingle
				c.Add(zz370z.CSSStringValueSingle,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VQM."), zz370z.CSSStringValueSingle),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.CSSStringValueSingle),
						new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.CSSStringValueSingle),
						new zz3aez(zz558z.zz1af4zz("IA..")),
					}
				);

				//CSSStringValueDouble
				c.Add(zz370z.CSSStringValueDouble,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("V QM."), zz370z.CSSStringValueDouble),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.CSSStringValueDouble),
						new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.CSSStringValueDouble),
						new zz3aez(zz558z.zz1af4zz("Gw..")),
					}
				);

				#endregion

				#region Naughty

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.Naughty] = c;

				//PlainText
				c.Add(zz370z.PlainText,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("NA.."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("HHU."), zz370z.BlockComment),
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.NaughtySymbol),
						new zz3a2z(zz558z.zz1af4zz("X V5 f Ym deJmxyZ21acQ.."), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("bH Jn bVpxJ lxabF4."), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("bHJnbVpxJmt uZV5s"), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("Z V5t Iw.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("X 2 VuYl0 mZV5t"), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("bF5tGg.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("XV5fYmdeJm t eX G h r XSZtcmle"), zz370z.Keyword, 5),
						new zz3a2z(zz558z.zz1af4zz("XV5 fYmdeJ l5xaWhrbQ.."), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("XV 5fYmdeJlw mX25nXG1iaGc."), zz370z.Keyword, 5),
						new zz3a2z(zz558z.zz1af4zz("XV5 f Ym d e JlwmX25nXG1iaGcj"), zz370z.Keyword, 5),
						new zz3a2z(zz558z.zz1af4zz("M1plYmBn"), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M1tocQ.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M 2laa15nbQ.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M2 Z u bVpbZV4."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M2JnZW JnXg.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M11eX1p uZW0."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M2do ZyZcaGdsbQ.."), zz370z.Keyword, 4),
						new zz3a2z(zz558z.zz1af4zz("M21y aV4."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HG0."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HF8."), zz370z.Keyword, 2),
						new zz3b7z(zz558z.zz1af4zz("J w.."), zz370z.Keyword),
					}
				);

				//Keyword
				c.Add(zz370z.Keyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("NA.."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("H HU."), zz370z.BlockComment),
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.NaughtySymbol),
						new zz3a2z(zz558z.zz1af4zz("G Q.."), zz370z.Keyword),
						new zz3a2z(zz558z.zz1af4zz("XV 5fYmde Jmx y Z21acQ.."), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("bHJnbVpx JlxabF4."), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("bHJnb VpxJmtuZV5s"), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("ZV5tIw.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("X2VuYl0mZV5t"), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("bF5t Gg.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("XV5fYmd e JmteXGhrXSZtcmle"), zz370z.Keyword, 5),
						new zz3a2z(zz558z.zz1af4zz("XV5fYmdeJl5xa WhrbQ.."), zz370z.Keyword, 3),
						new zz3a2z(zz558z.zz1af4zz("XV5 fY mde Jlw mX25nXG1iaGc."), zz370z.Keyword, 5),
						new zz3a2z(zz558z.zz1af4zz("XV 5fYmdeJl wm X25nXG1iaGcj"), zz370z.Keyword, 5),
						new zz3a2z(zz558z.zz1af4zz("M1plYmBn"), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M 1tocQ.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M2la a1 5nbQ.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M2Zu bVpbZV4."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M2JnZWJnXg.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M11eX1puZW0."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("M2doZyZc aGdsbQ.."), zz370z.Keyword, 4),
						new zz3a2z(zz558z.zz1af4zz("M21yaV4."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HG0."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HF8."), zz370z.Keyword, 2),
						new zz3b7z(zz558z.zz1af4zz("J w.."), zz370z.Keyword),
						new zz3aez(""),
					}
				);

				//NaughtySymbol
				c.Add(zz370z.NaughtySymbol,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Jg.."), zz370z.NaughtySymbol),
						new zz3b6z(zz370z.NaughtySymbol),
						new zz3aez(""),
					}
				);

				//String
				c.Add(zz370z.String,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.String),
						new zz3aez(zz558z.zz1af4zz("G w..")),
					}
				);

				//InlineComment
				c.Add(zz370z.InlineComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("Aw..")),
					}
				);

				//BlockComment
				c.Add(zz370z.BlockComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("dRw.")),
					}
				);

				#endregion

				#region FSharp

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.FSharp] = c;

				//PlainText
				c.Add(zz370z.PlainText,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("ORs."), zz370z.RawString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("K Cg."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("ISM."), zz370z.BlockComment),
						new zz3a2z(zz558z.zz1af4zz("WVk."), zz370z.BackprimeIdentifier),
						new zz3a2z(zz558z.zz1af4zz("HGViYGFt"), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGJ nXV5nbQ.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGViZ14."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGdocFp rZw.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGJf"), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HF 5lbF4."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HF 5nXWJf"), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("H GFeZWk."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("H EI."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGVoW l0."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGpuYm0."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("H Gs."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HG1 iZl4."), zz370z.Keyword, 2),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
					}
				);

				//Keyword
				c.Add(zz370z.Keyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("ORs."), zz370z.RawString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("ISM."), zz370z.BlockComment),
						new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.Keyword),
						new zz3a2z(zz558z.zz1af4zz("H G ViYGFt"), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGJnX V5nbQ.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("H G ViZ14."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGdocFprZw.."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HGJf"), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HF5lb F4."), zz370z.Keyword, 2),
						new zz3a2z(zz558z.zz1af4zz("HF5nXWJf"), zz370z.Keyword, 2),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3aez(""),
					}
				);

				//RawString
				c.Add(zz370z.RawString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("Gxs."), zz370z.RawString),
						new zz3aez(zz558z.zz1af4zz("G w..")),
					}
				);

				//String
				c.Add(zz370z.String,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.String),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.String),
						new zz3aez(zz558z.zz1af4zz("Gw..")),
					}
				);

				//BackprimeIdentifier
				c.Add(zz370z.BackprimeIdentifier,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("WVk.")),
					}
				);

				//InlineComment
				c.Add(zz370z.InlineComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("A w..")),
					}
				);

				//BlockComment
				c.Add(zz370z.BlockComment,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("ISM."), zz370z.BlockComment),
						new zz3aez(zz558z.zz1af4zz("IyI.")),
					}
				);

				#endregion

				#region Python

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.Python] = c;

				//PlainText
				c.Add(zz370z.PlainText,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("ICAg"), zz370z.TripleSingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("Gxsb"), zz370z.TripleDoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("I A.."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("XGVabGw."), zz370z.DefinitionKeyword, 1),
						new zz3a2z(zz558z.zz1af4zz("XV5f"), zz370z.DefinitionKeyword, 1),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
					}
				);

				//Keyword
				c.Add(zz370z.Keyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("I CAg"), zz370z.TripleSingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("Gxsb"), zz370z.TripleDoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("I A.."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("G w.."), zz370z.DoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("XGVabGw."), zz370z.DefinitionKeyword, 1),
						new zz3a2z(zz558z.zz1af4zz("XV5f"), zz370z.DefinitionKeyword, 1),
						new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.Keyword),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3aez(""),
					}
				);

				//DefinitionKeyword
				c.Add(zz370z.DefinitionKeyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.DefinitionKeyword),
						new zz3afz("", zz370z.Definition, 1),
					}
				);

				//Definition
				c.Add(zz370z.Definition,
					new zz3a2z[]
					{
						new zz3aez(""),
					}
				);

				//TripleSingleQuotedString
				c.Add(zz370z.TripleSingleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.TripleSingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.TripleSingleQuotedString),
						new zz3aez(zz558z.zz1af4zz("ICAg")),
					}
				);

				//TripleDoubleQuotedString
				c.Add(zz370z.TripleDoubleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("V Rs."), zz370z.TripleDoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.TripleDoubleQuotedString),
						new zz3aez(zz558z.zz1af4zz("Gxsb")),
					}
				);

				//SingleQuotedString
				c.Add(zz370z.SingleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.SingleQuotedString),
						new zz3aez(zz558z.zz1af4zz("IA..")),
					}
				);

				//DoubleQuotedString
				c.Add(zz370z.DoubleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("V Rs."), zz370z.DoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.DoubleQuotedString),
						new zz3aez(zz558z.zz1af4zz("Gw..")),
					}
				);

				//InlineComment
				c.Add(zz370z.InlineComment,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VQM."), zz370z.InlineComment),
						new zz3aez(zz558z.zz1af4zz("Aw..")),
					}
				);

				#endregion

				#region PHP

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.PHP] = c;

				// Different types of PHP heredocs
				zz3b2z heredoc = new zz3b2z(zz370z.Heredoc);
				zz3b3z endOfdoc = new zz3b3z(zz370z.Heredoc);

				//PlainText
				c.Add(zz370z.PlainText,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
						heredoc,
						endOfdoc,
						new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("KCM."), zz370z.BlockComment),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose),
					}
				);

				// Different types of PHP heredocs
				zz3b2z endheredoc = new zz3b2z(zz370z.Heredoc);
				zz3b3z endend = new zz3b3z(zz370z.Heredoc);

				//Keyword
				c.Add(zz370z.Keyword,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("IA.."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("Gw.."), zz370z.DoubleQuotedString),
						endheredoc,
						endend,
						new zz3a2z(zz558z.zz1af4zz("HA.."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("KCg."), zz370z.InlineComment),
						new zz3a2z(zz558z.zz1af4zz("K CM."), zz370z.BlockComment),
						new zz3afz(zz558z.zz1af4zz("ODc."), zz370z.HTMLPHPScriptClose),
						new zz3a2z(zz558z.zz1af4zz("GQ.."), zz370z.Keyword),
						new zz3b7z(zz558z.zz1af4zz("Jw.."), zz370z.Keyword),
						new zz3aez(""),
					}
				);

				//SingleQuotedString
				c.Add(zz370z.SingleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VSA."), zz370z.SingleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.SingleQuotedString),
						new zz3aez(zz558z.zz1af4zz("IA..")),
					}
				);

				//DoubleQuotedString
				c.Add(zz370z.DoubleQuotedString,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VRs."), zz370z.DoubleQuotedString),
						new zz3a2z(zz558z.zz1af4zz("VVU."), zz370z.DoubleQuotedString),
						new zz3aez(zz558z.zz1af4zz("G w..")),
					}
				);

				//Heredoc
				c.Add(zz370z.Heredoc,
					new zz3a2z[]
					{
						new zz3b4z(new zz3b0z[] {heredoc, endheredoc, endOfdoc, endend}),
					}
				);

				//InlineComment
				c.Add(zz370z.InlineComment,
					new zz3a2z[]
					{
						new zz3a2z(zz558z.zz1af4zz("VQM."), zz370z.InlineComment),
						new zz3aez(zz558z.zz1af4zz("Aw..")),
					}
				);

				//BlockComment
				c.Add(zz370z.BlockComment,
					new zz3a2z[]
					{
						new zz3aez(zz558z.zz1af4zz("Iyg.")),
					}
				);

				#endregion

				#region No language

				c = new Dictionary<zz370z, zz3a2z[]>();
				languagePatterns[Language.None] = c;

				c.Add(zz370z.PlainText,
					new zz3a2z[0]
				);

				#endregion

				//Associate known file extensions with languages
				extensionLanguages[zz558z.zz1af4zz("J 1w.")] = Language.C;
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

				initialised = true;
			}

			//Initialise the parsing
			languages = new Stack<Language>();

			//See which language it is
			if (!extensionLanguages.TryGetValue(extension.ToLower(), out lang)) lang = Language.None;

			//Set the current state
			states = new Stack<zz370z>();
			colourStack = new Stack<Colour>();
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
			zz54dz tokeniser = new zz54dz(true, zz54dz.zz54ez.Tokens);
			tokenStream = tokeniser.zz552z(new StringReader(code), slidingArraySize);

			//Reset indices
			position = 0; //Position in the token stream
			sectionStart = 0; //Position in the token stream for the start of a section
			lineCount = 0; //Code lines we've entered
		}

        /// <summary>
        /// Parses the colouring information
        /// </summary>
        public void ExtractSymbols(out SlidingArray<string> tokens, out SlidingArray<Colour> colours)
		{
			colours = new SlidingArray<Colour>(null, slidingArraySize);
			tokens = new SlidingArray<string>(ExtractSymbolsEnumerator(colours), slidingArraySize);
		}

		protected IEnumerator<string> ExtractSymbolsEnumerator(SlidingArray<Colour> colours)
		{
			//Add while there are still sections to add
			while (true)
			{
				if (languages.Count == 1 && languages.Peek() == Language.None)
				{
					//We don't need any colouring information
					string eol = "";

					//Write tokens
					foreach (string token in tokenStream)
					{
						if (TrimNET4.Trim(token).Length == 0)
						{
							eol += token;
						}
						else
						{
							colours.Add(Colour.PlainText);
							yield return eol + token;
							eol = "";
						}
					}
				}
				else
				{
					int sectionIndex = 1;

					int lineStartPosition;
					List<List<string>> sections;
					List<Colour> c;
					string eol;
					string eolQueue = "";

					while (ExtractSymbols(out sections, out c, out lineStartPosition, out eol))
					{
						for (int i = 0; i < sections.Count; i++)
							foreach (string line in sections[i])
							{
								if (TrimNET4.Trim(line).Length == 0) eolQueue += line;
								else
								{
									colours.Add(c[i]);
									yield return eolQueue + line;
									eolQueue = "";
								}
							}
						eolQueue += eol;
						sectionIndex++;
					}

					sections = null; c = null; eol = null;
				}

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
			patterns = languagePatterns[language];

			//Push the starting state
			if (language == Language.CSS)
			{
				states.Push(zz370z.CSSSelector);
				colourStack.Push(Colour.CSSSelector);
			}
			else
			{
				states.Push(zz370z.PlainText);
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
			return position == tokenStream.Count;
		}

		/// <summary>
		/// Gets the next section, or returns false if we're at the end
		/// </summary>
		/// <returns></returns>
		public bool ExtractSymbols(out List<List<string>> sections, out List<Colour> colours, out int lineStartPosition, out string eol)
		{
			sections = new List<List<string>>();
			colours = new List<Colour>();
			eol = "";
			lineStartPosition = position - lineCount;

			//Get the next section
			if (AtEnd())
				return false;

			atLineStart = true;
			while (position < tokenStream.Count)
			{
				//Check for any language sections that we need to deal with
				bool processed = false;
				zz3a2z item = null;

				foreach (zz3a2z pair in patterns[states.Peek()])
					if (position <= tokenStream.Count - pair.zz3acz())
						if (!pair.zz3a3z || atLineStart)
							if (pair.Matches(tokenStream, position, languages.Peek()))
							{
								item = pair;

								zz370z preState = states.Peek();

								//Find any new segments
								if (pair.zz3a7z != states.Peek() || pair.zz3a5z == zz558z.zz1af4zz("I SM."))
								{
									int length = position - sectionStart;
									if (pair.zz3a7z == zz370z.Pop) length += pair.zz3acz();

									if (position > 0)
									{
										List<string> s = tokenStream.GetRange(sectionStart, length);
										lineCount += RemoveTrailingEol(s);
										if (s.Count > 0)
										{
											sections.Add(s);
											colours.Add(colourStack.Peek());
										}
									}

									if (pair.zz3a4z)
									{
										//Replace this state with a different state
										states.Pop();
										colourStack.Pop();
										states.Push(pair.zz3a7z);
										colourStack.Push(pair.zz3a8z);
									}
									else if (pair.zz3a7z == zz370z.Pop)
									{
										//Just pop the state
										states.Pop();
										colourStack.Pop();
									}
									else
									{
										//Add a different state
										states.Push(pair.zz3a7z);
										colourStack.Push(pair.zz3a8z);
									}

									sectionStart += length;
								}

								//Store HTML states
								if (pair.zz3a7z == zz370z.HTMLElementName && tokenStream[position - 1] != zz558z.zz1af4zz("KA.."))
								{
									elementName = tokenStream[position].ToLower();
									elementStart = position;
								}

								//Skip past the current delimiter
								position += pair.zz3acz();
								processed = true;

								//Sniff for the language of the script block
								switch (preState)
								{
									case zz370z.HTMLASPScriptOpen:
									case zz370z.HTMLPHPScriptOpen:
									case zz370z.HTMLASPDirectiveOpen:
										StringBuilder sb = new StringBuilder();

										for (int i = position; i < Math.Min(tokenStream.Count - 1, position + 30); i++)
										{
											string token = tokenStream[i];
											if ((token == zz558z.zz1af4zz("Hg..") || token == zz558z.zz1af4zz("OA..")) && tokenStream[i + 1] == zz558z.zz1af4zz("Nw.."))
												break;
											if (TrimNET4.Trim(token) != "" && token != zz558z.zz1af4zz("Gw..") && token != zz558z.zz1af4zz("IA.."))
												sb.Append(token);
										}

										string code = sb.ToString().ToLower();

										int langIndex = code.IndexOf(zz558z.zz1af4zz("ZVpnYG5 aYF42"));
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
											if (preState == zz370z.HTMLASPDirectiveOpen) pageLanguage = scriptLanguage;
										}
										else
										{
											//Perhaps its the default language for something?
											if (preState == zz370z.HTMLPHPScriptOpen) scriptLanguage = Language.PHP;
											else if (preState == zz370z.HTMLASPScriptOpen) scriptLanguage = pageLanguage;
										}

										//Change language - directives don't change it
										if (preState != zz370z.HTMLASPDirectiveOpen)
										{
											SetLanguage(scriptLanguage);
										}

										break;
								}

								//Tag could be their end, or an inline script
								if (pair.zz3a7z == zz370z.HTMLTagDelimiterClose)
								{
									Language lang = Language.None;

									if (elementName == zz558z.zz1af4zz("bFx r Ymlt"))
									{
										//Default to JScript
										scriptLanguage = Language.JScript;

										//Sniff to see if it has a language attribute
										//Build up sample text
										StringBuilder sb = new StringBuilder();

										for (int i = Math.Max(elementStart, position - slidingArraySize / 4); i < position; i++)
										{
											string token = tokenStream[i];
											if (TrimNET4.Trim(token) != "" && token != zz558z.zz1af4zz("Gw..") && token != zz558z.zz1af4zz("IA.."))
												sb.Append(token);
										}

										//Normalise and look for a language attribute
										string code = sb.ToString().ToLowerInvariant();
										int langIndex = code.IndexOf(zz558z.zz1af4zz("Z VpnYG5aYF42"));
										if (langIndex == -1) langIndex = code.IndexOf(zz558z.zz1af4zz("cmle Nm1ecW0o"));

										if (langIndex >= 0)
										{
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

									if (lang != Language.None)
									{
										states.Pop();
										colourStack.Pop();
										states.Push(zz370z.HTMLClientSideScript);
										colourStack.Push(Colour.PlainText);
										SetLanguage(lang);
									}
									elementName = "";
								}

								//If we're the end of a script block, switch back to the previous language
								if (pair.zz3a5z == zz558z.zz1af4zz("Hjc.") || pair.zz3a5z == zz558z.zz1af4zz("ODc."))
								{
									if (states.Contains(zz370z.HTMLASPScriptOpen) || states.Contains(zz370z.HTMLPHPScriptOpen))
									{
										zz370z state;

										//Pop these states and ourselves
										do
										{
											colourStack.Pop();
											state = states.Pop();
										} while (state != zz370z.HTMLASPScriptOpen && state != zz370z.HTMLPHPScriptOpen);

										//Push the closing tag state onto the stack
										states.Push(pair.zz3a7z);
										colourStack.Push(pair.zz3a8z);

										//Back to the PREVIOUS language
										languages.Pop();
										patterns = languagePatterns[languages.Peek()];
									}
									else
									{
										//Replace this state with plain text
										states.Pop();
										colourStack.Pop();
										states.Push(zz370z.PlainText);
										colourStack.Push(Colour.PlainText);
									}
								}

								break;
							}

				//Time for a new section?
				if (item == null || item.zz3a6z.Length != 0)
				{
					if (!processed) position++;

					//Have we reached the end of a client-side script block?
					if (position < tokenStream.Count - 4 && tokenStream[position] == zz558z.zz1af4zz("N Q..") &&
					    tokenStream[position + 1] == zz558z.zz1af4zz("KA.."))
						if (languages.Peek() == Language.CSS && tokenStream[position + 2].ToLower() == zz558z.zz1af4zz("bG1yZV4.") ||
						    languages.Peek() != Language.CSS && tokenStream[position + 2].ToLower() == zz558z.zz1af4zz("bFx rYmlt"))
							if (tokenStream[position + 3] == zz558z.zz1af4zz("Nw..") && states.Contains(zz370z.HTMLClientSideScript))
							{
								zz370z state;

								//Pop these states off
								do
								{
									colourStack.Pop();
									state = states.Pop();
								} while (state != zz370z.HTMLClientSideScript);

								//Back to the PREVIOUS language
								languages.Pop();
								patterns = languagePatterns[languages.Peek()];
							}

					bool endsInEol = position > 0 && tokenStream[position - 1].EndsWith(zz558z.zz1af4zz("Aw.."));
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
						eol = endsInEol ? tokenStream[position - 1] : "";

						break;
					}

					atLineStart = false;
				}
			}

			//If the last section is empty then it will confuse the later processing
			if (sections.Count == 1 && sections[0].Count == 0) sections.Clear();

			//Count the blank tokens as lines
			foreach (List<string> s in sections) foreach (string str in s) if (TrimNET4.Trim(str) == "") lineCount++;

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
				strings.RemoveAt(strings.Count - 1);
				return 1;
			}
			return 0;
		}
		#endregion
	}
}
