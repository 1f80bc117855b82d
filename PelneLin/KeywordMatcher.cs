/*
 * Matches one source token either against a fixed search text or, when that text equals a decoded
 * sentinel string, against a keyword list for the source language. The keyword lists are stored as
 * encoded static strings and decoded by the static field initializers. The first constructor call
 * copies them into a shared static dictionary, and later instances reuse that table. Matches
 * decides case handling by language, lowercasing the token outside a fixed case-sensitive set. It
 * then either searches the language's list for the token wrapped in a decoded delimiter or
 * compares the token directly with the text. Only the token at firstToken is read, whatever token
 * count the constructor passed to the base class.
 */
using System;
using System.Collections.Generic;

using TokenMatcher = PelneLin.Token;
using MatchState = PelneLin.LexerState;

namespace PelneLin
{
    /// <summary>
    /// Matches a single token against the search term, or against the
    /// keywords of the source language when the term asks for any keyword.
    /// </summary>
    class KeywordMatcher:TokenMatcher
    {
        #region Public methods
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_s">Search term.</param>
        /// <param name="_state">Matching state.</param>
        public KeywordMatcher(string _s, MatchState _state)
            : this(_s, _state, 1)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_s">Search term.</param>
        /// <param name="_state">Matching state.</param>
        /// <param name="numTokens">Number of tokens covered by the term.</param>
        public KeywordMatcher(string _s, MatchState _state, int numTokens)
            : base(_s, _state, numTokens)
        {
            // The table is shared by all instances, so it is filled only by the first constructor
            // that runs. Static field initializers complete before any instance constructor body,
            // so the list fields read here already hold decoded text. The flag is set after every
            // entry is assigned, so later constructors skip the block. Running it twice would only
            // overwrite the same keys, because the dictionary indexer replaces existing entries
            // instead of throwing.
            if (!keywordsInitialized)
            {
                // Every Language value that Matches may receive needs a key here. Otherwise the
                // indexer on the any-keyword path throws KeyNotFoundException for that language.
                keywords[Language.C] = cKeywords;
                keywords[Language.CPlusPlus] = cppKeywords;
                keywords[Language.CSharp] = csharpKeywords;
                keywords[Language.JSharp] = jsharpKeywords;
                keywords[Language.JScript] = jscriptKeywords;
                // VB and VBScript fall into the lowercasing branch of Matches, so their lists are
                // lowercased here too. That lets a token written as "Dim" in the source, lowered
                // to "dim", be compared with list text that is entirely lowercase as well.
                keywords[Language.VB] = vbKeywords.ToLower();
                keywords[Language.VBScript] = vbscriptKeywords.ToLower();
                keywords[Language.Naughty] = naughtyKeywords;
                keywords[Language.FSharp] = fsharpKeywords;
                keywords[Language.Python] = pythonKeywords;
                keywords[Language.PHP] = phpKeywords;
                keywords[Language.SQL] = sqlKeywords;
                // CSS, HTML and XML get an empty list rather than no entry. A keyword lookup for
                // them therefore reaches IndexOf on an empty string instead of failing with a
                // missing-key exception.
                keywords[Language.CSS] = "";
                keywords[Language.HTML] = "";
                keywords[Language.XML] = "";
                // The flag is set only after the whole table is populated. A constructor that sees
                // it true can rely on every language above having an entry.
                keywordsInitialized = true;
            }
        }

        /// <summary>
        /// Checks whether the token at the given position matches.
        /// </summary>
        /// <param name="tokens">Tokens of the source.</param>
        /// <param name="firstToken">Index of the token to check.</param>
        /// <param name="language">Language of the source; decides whether case matters.</param>
        /// <returns>True if the token matches.</returns>
        public override bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
        {
            // The token is chosen once, up front, so both the keyword search and the plain
            // comparison below see the same case-adjusted value.
            string token;
            switch (language)
            {
                // These six languages are treated as case-sensitive, so the token is used exactly
                // as it appears in the source. "Class" and "class" therefore differ for C#.
                case Language.C:
                case Language.CPlusPlus:
                case Language.CSharp:
                case Language.JSharp:
                case Language.FSharp:
                case Language.Python:
                    token = tokens[firstToken];
                    break;
                // Every other language, including VB, VBScript, JScript, PHP, SQL, CSS, HTML, XML
                // and Naughty, gets the token lowercased with the current culture before
                // comparison. Matching is then case-insensitive on the token side only.
                default:
                    token = tokens[firstToken].ToLower();
                    break;
            }
            // The inherited text is compared with a decoded sentinel. When they are equal, the
            // matcher ignores the literal text and instead asks whether the token occurs in the
            // language's keyword list.
            if (text == StringProtection.Decode("Jw.."))
            {
                // The token is wrapped on both sides with the same decoded delimiter before the
                // ordinal-free IndexOf search of the language's list string. A non-negative index
                // means the delimited token was found somewhere in the list. The language must
                // have a key in the dictionary, so the constructor must have run at least once
                // before this call.
                return keywords[language].IndexOf(StringProtection.Decode("GQ..") + token + StringProtection.Decode("GQ..")) >= 0;
            }
            // Plain string equality, which is ordinal and case-sensitive. For a lowercasing
            // language, a token can match only when text already equals its lowercase form. For
            // example, source token "SELECT" becomes "select" and fails against a text of
            // "SELECT".
            return token == text;
        }
        #endregion

        #region Keyword lists
        /// <summary>
        /// Each list below is stored encoded and decoded once, when the class's static fields are
        /// initialized. After that the constructor is their only reader, copying each into the
        /// keywords dictionary under its Language key.
        /// </summary>
        private static string cKeywords = StringProtection.Decode("GVpu bWgZXWhuW2VeGWJnbRlsbW tuXG0 ZW2te W mQZ Xm V s Xhlla GdgGWxw Ym1cYRlcWmxe GV5nbmYZa15gYmx tXmsZb XJpXl1eXxk ZXGFaax lecW1ea2 c Za15tbm tnGW5nYmh nGVxoZ2xt GV9laFpt GWxhaGt t GW 5nbGJ gZ 15 dGVxo Z21i Z25e GV9o axlsY mB nX l0Zb2h iXRkZXV5 fWm5lb RlgaG1oG Wxic15oXxlvaGVabWJ lX h ldaBliX xl sbV ptYlwZ cG FiZV4ZG V hYWmx mGVhYYmdtMRl YW FtabF 5dG V hYXnFcXm l tG Vh YYmdtKi8Z WFhsbV1cWmV lGVhYXF1eXGUZW FhfWmx tXFplZRlYWGJnbSwrGRlYWF1eXGVsaV5cGVhYX2JnWmVlchlYWGJnbS8tGVhYbWtyGVhYYmdlYmdeGVhYZV5ab14Z");
        /// <summary>
        /// Decoded list for Language.CPlusPlus, stored in the table unchanged. It is searched
        /// case-sensitively because C++ is in the case-sensitive set of Matches.
        /// </summary>
        private static string cppKeywords = StringProtection.Decode("GVpbbG1rWlx tGVhYWmViYGdoXx laa2tachlY WFpsZh lYWFpsbG 5mXhlY WFtabF5dGVtoa GUZW2te W mQZXFpsXh lcWm1cYRlYWFxdXlxlGR lcY VprG Vx l WmxsGVxoZ2xtGV xoZ2xtWFx abG0 ZXGhn bW Jn bl4ZWFhdXlxlbGle XBld X l9 abmVtGV1eZV5gWm1eGV1eZ V 5tXhld XmlrXlxa bV5dGR l dZW VecW loa20ZXWVlYmZp aGttGV1oGV1ob ltlXhl dcmdaZ mJ cWFxabG0 ZXmVs XhleZ 25mGV5vXm dtGV hYX m9eZ 20ZWF hecVxea W0ZXnFpZWJ c Ym0 ZGV5 xbV 5rZxlfW mVsXhlYWF9ab G1cWmVlG VhYX2JnWmVlchl fYmda ZW Vy GV9laFp tG V9oaxleW lxhGWJn GVhYX2hr XF5 iZ2Vi Z 1 4ZX2tiX mdd GRlfa2JeZ11YWm w Z YFxnXn AZYF5nXmti XB lgaG1oGVhYYWhoZBlY W GJdXmdtYl9iXmsZYl8ZWFhiX1hec W JsbW wZWFhiX1hn aG1YXnF ibG1s GRliZ2J taGdlchlY WG JnZW JnX hliZ2Vi Z14Z Ymd tG Vh YYmdtMRlYW GJnbSovGV hY YmdtLCs ZWF h iZ 2 0vLRlYWGJnbV5 rX1pcX hliZ21e a19aXF4ZGWJnbV5rYmhrWGltaxlYW GVeWm9eGWVibV 5rWmUZZWhnYBlYWGYvLRlYWGYqKzEZWF hmKi sxX RlYWGY qKzFi GVhYZ m5 lbWJ pZV5YYmdhXmti b VpnXF4ZGWZ ubVpbZ V4ZZ1pm Xmx pWlxeGWdec Bl YWGd oaGkZZ 25lZWltaxl oaV 5 rWm1oaxlpa2Jv W m 1 e G WlraGlea21y GWlr aG1eXG1eXRl pb ltlYlw ZGVhYa1pi bF4Za15gYmxtXm sZa1 5iZ 21e a2lr Xm1YXFpsbRlrXm 1u a2cZ bFpfXlx a bG0 Z bF5a ZV 5dGWxha GttGWx iYGdeX RlYWG xiZ2Bl X lhiZ2Fe a2JtWmdcXhlsYnNeaF8 Zb G1 abWJ c GWxtWm1iXFhcW mxtG VhYbG1dXFplZRlsb WtuXG 0ZWFhsbmleaxlscGJ tXGEZGW1eZmllWm1eGW 1hYmwZbWFraHAZbWtuXhlt a3IZWFh ta3I ZbXJpXl1eXxlt cmleYl0ZbXJpXmdaZl4ZWFhuZ1plYmBnXl0ZWFhuZ2FoaGQZGW5nYmhnGW5nbGJgZ15dGW5sYmdgGVhYbm5iXWhfGW9aZW5eGW9ia21uWmUZWFhvYmttblplWGJnYV5rYm1aZ1xeGW9oYl0Zb2hlWm1iZV4ZGVhYcC8tGVhYcFxhWmtYbRlwXGFaa1htGXBhYmVeGQ..");
        /// <summary>
        /// Decoded list for Language.CSharp, stored unchanged and searched with the token in its
        /// original case.
        /// </summary>
        private static string csharpKeywords = StringProtection.Decode("GV p bbG1rWlxtGV5 vXmdtG WdecBl sbWtuXG 0ZW mwZX nFp ZWJcYm 0ZZ 25 lZRlscGJt XGEZW1psXhl ecW 1ea2cZaFt jX l xtGW1hYm wZGVt oaGU Z X1p lbF4Za G l ea1pt aGsZbWFra HAZW2te WmQZX2Jn WmVlchlo bm0ZbWtuX hlbc m1e GV 9icV5dGWh vXmtrYl1 eG W1rchkZXFpsXhlfZW hab R lpWmtaZm wZbXJp Xm hfGVxabVxh GV9o axlpa 2JvWm1eGW5iZ2 0Z XG Faaxl f aG teW lxhGW lraG 1eXG 1eXRluZWhnYBkZXGFeXGReXRl gaG1oGWl uW 2ViXBl u Z1xhXlxk Xl 0ZXGV abG wZ Yl8Za15aXW h nZ XIZbmd sW l9 eGVxoZ2xtG WJma W ViXGJtGWt eXxlubGFoa 20ZGVxo Z21iZ2 5eGW JnGW tebW 5 rZxlu bG JnYBldX l xiZlplGWJnbRlsW 3J tXhlvYm ttblplGV1e X 1pu ZW 0ZYmdtXmtfWlxeGWxeWm Ve X RlvaGVab W J lX hkZXV5lXmBab V4ZYmdtXmtnWmUZbGFoa 20Zb2hiX Rld aBli bBlsYnNe aF8Z cGF i ZV 4ZXWhu W2 VeGWVoXGQZbG1aXGRaZWVoXBkZXmVsXh llaGdgGWxtW m1iXBle Z25mGWdaZl5saVpcXhlsbWtiZ2AZGV9raGYZY2hiZxloZxleam5aZWwZbF5lXlxtGWBraG5pGVtyGWVebRloa11ea1tyGVpsXF5nXWJnYBldXmxcXmddYmdgGWJnbWgZ");
        /// <summary>
        /// Decoded list for Language.FSharp, stored unchanged. F# is one of the case-sensitive
        /// languages, so the token is not lowered before searching it.
        /// </summary>
        private static string fsharpKeywords = StringProtection.Decode("G Vpbb G 1rWlxt GVp nXRl abBlabG xea20ZW1psXhlbXm B iZxlcZVp sbBldXl9ab mVtGV 1eZ V5gWm 1e GV1oGV1 oZ1 4ZXWhwZ1xa bG0ZXWhw Z21oGV5lYl8ZGV5lbF4ZXm ddGV5xX F 5pbWJoZxlecW1 ea2cZX 1pl bF4Z X2JnWmVlchlfaGs Z X2 5nGV 9uZ 1xtYmhnGWBl aFtaZRliXxli ZxliZ2Fea2JtGWJ nZ WJn Xhk ZYmdtXm tfWlx e GWJnb V5rZ1p l GWVa c3IZZ V5tG WZabVxhGWZeZlteax lm aF1uZ V4 ZZm5 tWl t l Xhln WmZebG laXF4ZZ15wGWdobR lnbmVlGWhfGWhpX mc Z GWhrGWhv Xm t rY l1eGWlrYm9 abV4Za W5 bZW JcGWte XB lrXm 1ua2 cZb F 5lXlxtGWxtWm1 iXBlsbWtuXG0 Z b WFeZxlt a Bl ta 25eGW1 rchlt c mleGW 5pX F psbRkZbmxeGW9a ZRlvaGJdGXBhXmcZcG FiZV4Zc GJtYRlyYl5l XRkZWm1oZmJcGVtrXlpkGVx h XlxkXl0Z XGhm a Wh nXmdtGVxoZ 2x t GVxoZ2xta1piZ20 Z XGhnbG1 rblxtaGs ZX Ghnb WJnbl4ZX lpgXmsZXm9 eZ20ZXnFtX mtn W mUZ GV9 icV5dGV9uZ1x t aG sZYmdc ZW5d XhlmX m1haF0ZZmJxYmcZaFtjXlxtGWlaa1 pl ZV5 lGWl raFxebGwZa WtobV5 cbV5dGW1aYmVcWmVlGRlta1pibRlvYmttblplGW9oZVptYmVeGRlYWEVCRz5YWBlYWExITks8Plg9Qks,PE1IS1JYWBlYWExITks8Plg-QkU,WFgZ");
        /// <summary>
        /// Decoded list for Language.JSharp, stored unchanged and searched case-sensitively.
        /// </summary>
        private static string jsharpKeywords = StringProtection.Decode("GVpbbG 1rWlxtGV9iZ1plGWluW2ViXBlb aGhlXl pnGW1rchlfYmdaZWVyGWtebW5rZx lba1 5a ZBk Z X 2Vo Wm0Z bG Foa20ZW3JtXhlfaGsZbG 1abWJcGVxa b Vxh GWJf GWx ta2JcbV9pGVxhWmsZYm ZpZ V5mXmdtbB lsbmleaxlc ZVp sbBli Zmloa20ZG WxwYm1cYRlcaGd s bRliZ2xtWmdcXmhfGWx yZ 1xha2hn Yn NeX RlcaG dtYmduXhli Z20ZbWFibBl dXl 9abmV tGWJnbV5 rX1p cXh lt YW to cBkZ XV5lXm BabV4Z Z W hnYB lt YWtocGwZXWgZZm5lbWJc W m xtG W1rWmdsYl 5nbRldaG5b Z V 4ZZ1ptYm9eGW1rbl4ZXm du Zhl nXnAZ bltyb V4ZGV5x bV5nXWwZ Z25l ZRlvaGJdGV9aZWxeGWlaXGRaYF4Zb2hlWm1iZV4ZaWtobV5cbV5dGWlrYm9abV4ZcGFiZV4Z");
        /// <summary>
        /// Decoded list for Language.JScript. It is stored without lowercasing, while Matches
        /// lowercases JScript tokens before searching it.
        /// </summary>
        private static string jscriptKeywords = StringProtection.Decode("GVtr Xl pkGV xabF4ZXF p tXG EZXGVab Gw ZX GhnbG0Z XGh nb WJnbl4 ZXV5bbmBgXms ZXV5fWm5lbRldXmVebV4ZXWgZ XmVsXhlecWloa 20Z GV5xbV5nXWwZX1p l bF4Z X2JnWmV lch lfaGsZX25nX G1 iaGcZYl8ZY mZpa G ttGWJnGWJnbG1aZ1xea F8ZZ15wGWduZWUZaWtobV5c b V5dGRl rXm 1 u a2cZbG 5 pX msZbHB ibV xhG W1h YmwZbWFraHAZbWtuXhlta3IZbXJpXmhfGW9aaxlwYWJlXhlwYm1hGQ..");
        /// <summary>
        /// Decoded list for Language.VB. Unlike most lists, the constructor lowercases it before
        /// storing, to line up with the lowered tokens.
        /// </summary>
        private static string vbKeywords = StringProtection.Decode("GTp dXUFaZ11lXmsZOl1da15sbEh fGTplYlpsG TpnXRk 6Z106ZWxo GT p sGT toaG VeWmcZO3 J LXl8ZO3J tXhk7ck9aZRk8WmVlGTxabF4 ZPFpt XGEZGTw7aGhlGTw7cm1eGTw 8YVpr GT1abV4Z P D1 eXB k8PVtlGTx hWm s ZPEJnbRk8ZVps bB k8RWd gGTxIW2M ZP G hnbG0ZPGhnbWJnbl4Z PEw7cm 1eGRk8TG Foa20Z PE xn Y Bk8TG 1rGTxNcmle GT x OQmdtGTxORWdgGTxO TGFoa20 ZPVpt Xhk9Xlxi Zlp l GT1eXGV aa14 ZPV 5fWm5 lbR k 9X m VeYFptXh k Z PWJmGT1ia15cb TxabG0 ZPWgZPWhu W2VeG T5aXGEZPmVs Xhk,ZWxeQl8ZPm ddGT5nX UJfGT 5nbmYZPmtabF4 ZPm t ra GsZPm9eZ20ZPnFibRkZP1 pl bF4ZP2 JnW mVl chk- aG s ZP2t iX mdd G T9u Z1xtYmhnGUBebRlAX m1Ncmle G UBlaFtaZRlA aE x uWxlA a E1oGUF aZ11l XmwZQ l 8ZQmZpZ V5mX mdt bBkZQmZpaGttbBlCZxl CZ2Fea2JtbBlCZ 21eY F5 rG UJnbV5rX1pc Xh lCb Bl CbEdobR lF Xm0ZR WJbGUViZF4ZR WhnYBlFaGh pGU Z eGUZoXRlGa F1uZV4ZGUZu bG1 CZ2Fe a2JtGUZu b G1 Ib15ra2JdX hlGcjt abF4 ZRnI 8ZVpsbBlHWmZebGlaX F4Z R1pra2hwYmdgGUdecB l HX n F tGUdobRlH aG 1hYmdgGRlHaG1C Z2Fea2JtWltlXhlH aG 1Ib15r a2JdWltlXhlIW 2NeXG0ZSF8 ZSGcZSGle a 1ptaGs ZSGltYmh nGUhpbWJoZ1plG Uh rGUhrPmVsXh kZSG9 ea2V oW l1 sGU hvX m trYl1aW2Ve GUhvX mtrYl 1ebBlJWmtaZjpra1pyGUlaa21i W mUZSWt ib1ptXhlJa 2 h pXmttchlJa2htXlxtXl0ZSW5bZW Jc GRlLWmJsXj5vXmdtGUt e Wl1I Z2VyGUte PWJmGUs,RhlL XmZob15BWmddZV5rGUtebG5m XhlL Xm1ua2cZ TDtybV4ZT F5lXl x tG U xeb R lM YV pdaHBsGRlMYVprXl0ZTGFoa 20ZTGJnYGVeG UxtW m1iXBlMbV5p GUxtaGkZT G 1rYmdg GUxta25cbW 5rXhlMb ls Z T HJn XEVoX GQZTWF eZxlNYWtocBlN aBlNa25eGRlN a3IZTWtyPFpsbRlNcml eSF 8ZT1prYlpnbRlQXmddGU5CZ 21eYF5rGU5FaGdgGU5MYWhrbRlObGJnYBlQYV5nGVBhYmVeGVBiXV5nYmdgGVBibWEZGVBibWE,b15nbWwZUGtibV5IZ2VyGVFoaxkZP2toZhlDaGJnGUhnGT5qblplbBlMXmVeXG0ZQGtobmkZO3IZRV5tGUhrXV5rW3IZOmxcXmddYmdgGT1ebFxeZ11iZ2AZQmdtaBk.");
        /// <summary>
        /// Decoded list for Language.VBScript, which the constructor also lowercases before
        /// storing.
        /// </summary>
        private static string vbscriptKeywords = StringProtection.Decode("GT5ma W 1yGT9aZWx eGUdobWF iZ2AZR25lZR l Na2 5 eGTxaZWUZPG VabGwZPGhnbG0Z P WJmGT1oG UVoaGkZPmt abF4 ZPnF eXG5 tXhk,cV5cbm1eQG VoW 1plGRk,cWJtGT9o axk,WlxhGUde cW0 ZP 25nX G1 iaGcZ Q l8 Z T WFeZ xk,ZWxeGUh nGT 5r a 2h rGUhp b W JoZxk,cWll Ylxi bR l Ja2JvWm1e GUlraGl ea 21yGRlAX m0Z RV5tGUxe bRlJbltlYlw ZS1pnXWhmYnNeGUtePWJmG UteZhl MXmV eXG0ZPFpsXhlMXm0ZTG1oaRlMblsZUGFiZV4ZUF5nXRlQYm1hGT5nXRk.");
        /// <summary>
        /// Decoded list for Language.Naughty, stored unchanged. Tokens for this language are
        /// lowercased before the search.
        /// </summary>
        private static string naughtyKeywords = StringProtection.Decode("GV1eX 2JnXh llW mZb XV o ZZWJ sbRlqbm h tXhlscmd t WnEZZV5tGW VebW teXBkZGXBhXm cZYl 8ZXmVsXh lc aGddGW5nZV5sbBlaZ 10ZaGsZZ2htGWJmaW hrb RkZZ1 5wGV1 eX15nb m YZXV5f bXJpXhld Xl9bYm1lYmx tGV1eX25 nGRliZ2 0vLRl uY mdtLy0ZYmd tLC sZ bmJnbSwr GWJnbSovGW 5iZ20qLxkZYmdtMRluY mdtM Rlb aGh lXlpnG Wxy ZltoZRlsbWtiZ2AZX2VoWm0ZX2VoWm0qLxlnaGdeGW9oYl0Z");
        /// <summary>
        /// Decoded list for Language.Python, stored unchanged and searched case-sensitively.
        /// </summary>
        private static string pythonKeywords = StringProtection.Decode("GV pnXR labBlabGxea20ZW2teW m Q ZXGVabGwZXGhnbW Jnbl4ZXV5 fGV1eZR leZWJ f G V5lbF4 ZXnFcXmltG V5xXlw ZX2JnWm V lch l faG sZX2toZ h kZYGVoW1 plG W JfG W JmaWhrbRliZxli bBllWm ZbXV oZZ2htGWhrGW lab GwZaW t iZ2 0Za1pibF4Za15tbmtnGW1rchl wY WJlXhlwYm1hGXJiXmVdGRlsXmVfGU1rbl4ZP1plbF4ZR2hnXhk.");
        /// <summary>
        /// Decoded list for Language.PHP, stored unchanged while PHP tokens are lowercased before
        /// searching it.
        /// </summary>
        private static string phpKeywords = StringProtection.Decode("G V hYYVplbVhcaGZpYmV eaxla W2xt a1pcbRlaZ10Z WmtrWnIZW m wZW2te WmQZXFplZVpbZV4ZXFpsXhlc Wm1cYRlcZ VpsbBlcZW hnXhl caGds bRkZXGhnbWJ nbl4ZXV5cZVpr X hldXl 9 abmVtGV1 iXhld aBleXGF oG V5lbF4ZXmVsXm JfGV5m a W1yGV5n XV1eXGVaa 14ZXmddX2hrGV 5nX V9oa15a XG EZGV5nXWJfGV5 nX WxwYm1cYRl eZ 11wYWJlXh leb1plGV 5xY m0ZXnF tXmddbBlfYmdaZRl fYmdaZW Vy G V9oax lfaG teWlxhGV9u Z1xtYmhnGWBlaFtaZR kZY GhtaBliXx liZml lXm ZeZ 21sGWJnXGVuX V4ZYmdcZW5d XlhoZ1xeGWJnbG1aZ 1xeaF8ZYmdsbV5aXWh fGW JnbV5rX1pcX hli bGxeb Rll YmxtG RlnWmZebGla XF4ZZ15wGWh rGW lrY mdtGWlrYm9ab V4 Z aWtobV5cbV 5dGWluW 2ViX B lrXmpu YmteGWt eam 5ia15Y aGdcX hlrXm1ua2cZ bG1abWJcGRlscGJtXGEZbWFraHAZbWtaYm0ZbWtyGW5nbF5tGW5sXhlvWmsZcGFiZV4ZcWhrGXJiXmVdGQ..");
        /// <summary>
        /// Decoded list for Language.SQL, stored unchanged. SQL tokens are lowercased before they
        /// are searched for in it.
        /// </summary>
        private static string sqlKeywords = StringProtection.Decode("GVpdXRla ZWUZ W mV tXmsZWmddGVpnchl abB labFwZWm5t YWhrYnNabWJo ZxlbWlxkbmkZW15gYm cZW15 tcF5eZxlba15aZBlba2hwb F4ZW25lZ BkZW3IZXF p sXFp dXhlcWmxe GVxhX lxkG V xhXlxk aWhiZ20 ZXG VobF4ZXGVubG1e a1 5dGVxoWmVebFxeGVxoZWVabV4 ZXGhlbmZnGVxoZmZibRkZXGhm a W5tXhlcaGds bWtaYmdtGVxoZ21aY mdsGVxoZ2 1aYmds b Vp bZV 4ZX G hnbWJnbl4 Z XG hnb1 5rbRlc a15a bV4ZXGt obGwZXG5r a15nbRkZXG5 ra15 nbVhdWm1eGVxua2teZ2 1Y b WJm Xhl c bm trXmdtWG1 iZl5sbVpmaRlcb mtrX md tWG 5sX m sZXG 5 rbG h rGV1abVpbWmxeGV 1bXFwZXV5aZ WVoX Fpt XhkZ XV5cZ VprX hldXl9 a bmVtGV1eZV5tXh ldXmdy GV 1e bFwZXWJsZB ld Y mxt YmdcbRldYmxta 2 Jbb m1eXRl d aG5bZV4 ZXWtoaRl dbmZpGV5lbF4ZXmddGRlea2t lb2UZXmxcWmleGV5xXF5pbRl ecV5cGV5xXlx ubV4ZXn FibG1sGV5x Ym0ZXnFtXmtnWmUZX15tXGEZX2 Jl X hlfYmV lX1pcbWhrGV9oaxlfaGteYmBnGRlf a15ebV5x bRlfa15ebV5xbW1aW2VeGV 9raGYZX 25lZRlfbmdcbWJoZxlg aG1 oGWB rW mdt GWBra G5pGWF a b2J n YBlhaGVdZWhcZB liXV 5n bWJtc hk Z Yl1e Z 21ibXJcaGUZYl1 e Z 2 1i bX JYYmdsXmttGWJf GW JnGWJnXV5xGWJnZ15 r GWJnbF 5rbRliZ21ea 2xeXG0Z Ymdt aBlibBljaGJnGWRe c hlkYmVlGRllXl9tGWViZF4ZZWJn Xm doGWV o Wl 0ZZl5rYF 4ZZ1p tYmhnW mUZZ 2h c Y V5cZBln aGdcZ W5sbV5rXl0Z Z2htGWduZ WUZZ2 5 lZWJf GWhfGW hf XxloX19sXm1s GR loZx loa V5nGWhpXmd dWm 1a bG hua 1xeGW hpXmd qbl5r chloa V5 n a2hwbF5tGWhp XmdxZmUZaGltYm hnGWhrGW h rXV5rGWh ub V 5rGWhvXmsZaV 5rXF 5nbR k Z aWJvaG0ZaWVaZxlp a15c Ym xi aG cZaW tiZlprchlpa2JnbRlpa2h cGWlraFxeXW5r Xh lpbltlYlwZa1 pibF 5ra2hrGWteWl0Za 15aX W1ecW0 Z a15caGdfYmBua14 ZGWteX15rXmdcXmwZa15pZ WJc W m 1ia GcZa 15sbWhrXh lrX mxta2JcbR lrXm1ua 2cZa 15v Xm ttGWteb 2hkXhl rYmBhbRlraGV lW1 pc Z Blr aH BcaG5nbRkZa 2 hwYG5iXV xoZ RlrbmVeGWxab14ZbFxhXm ZaGWxe XG5 r Ym1y Wm5d Ym0ZbF5lXlxtGW xe Z lpnbWJc ZF5yaW FrW mxebVp bZV 4ZG WxeZ lpnb WJc bGJm Ym V aa2Jt cl1ebVpiZWx tW ltlXhlsX mZ aZ 21i XG x iZmJl W mtibXJ t Wl tlXhlsX mxsYmhnWG5sX msZbF5tGWxebW5sXm sZb GF u bV1ocGcZGWxoZl4ZbG1abWJs bWJ cbBlscmxtX mZYbm xeax l tWltl X hlt Wl tlXmxaZmllXhltXnFtbGJzXhltYV5nGW1oGW1oaRlta1pnGW1rWmdsWlxtYmhnGW1rYmBgXmsZGW1rbmdcWm1eGW1rclhcaGdvXmttGW1sXmpuWmUZbmdiaGcZbmdiam5eGW5naWJvaG0ZbmldWm1eGW5pXVptXm1ecW0ZbmxeGW5sXmsZb1plbl5sGW9aa3JiZ2AZGW9iXnAZcFpibV9oaxlwYV5nGXBhXmteGXBhYmVeGXBibWEZcGJtYWJnWGBraG5pGXBrYm1ebV5xbRk.");

        /// <summary>
        /// Static, so the one-time fill of keywords is shared across all KeywordMatcher instances
        /// rather than repeated for each one.
        /// </summary>
        private static bool keywordsInitialized = false;
        /// <summary>
        /// Maps each language to its full keyword list as a single string. Matches searches that
        /// string with IndexOf instead of looking words up in a set.
        /// </summary>
        private static Dictionary<Language, string> keywords = new Dictionary<Language, string>();
        #endregion
    }
}
