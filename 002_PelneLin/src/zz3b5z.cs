/*
 * Matches one token either against a keyword set chosen by source language or against one fixed
 * string. Each language's keyword text is a static string produced by zz556z.zz1af4zz when the
 * type is initialised. The first constructor call copies these texts into a static dictionary
 * keyed by Language, lowercasing the VB and VBScript texts on the way. Matches reads the token at
 * firstToken and lowercases it unless the language is in a case-sensitive group. Depending on the
 * value of zz3a3z, it then either searches that language's whole keyword text for the token or
 * compares the token with zz3a3z directly. All instances share the one dictionary, so the table is
 * built only once.
 */
namespace PelneLin
{
/// <summary>
/// Subclass of zz3a0z that inherits the token count and zz3a3z from the base, and overrides Matches
/// with a keyword-aware test that looks at one token only.
/// </summary>
internal class zz3b5z : zz3a0z
{
    /// <summary>
    /// Keyword texts for each language, one string per language, each the return value of
    /// zz556z.zz1af4zz on its literal. Static field initialisers run before any constructor, so
    /// these are ready when the dictionary is first filled. Matches searches each text as one
    /// string rather than splitting it into separate entries.
    /// </summary>
    static string CKeywords = zz556z.zz1af4zz("GV pubWgZXWhu W2VeG WJ nbRlsbWtuXG0ZW2 t eWmQ ZX mVs XhllaGdgGWx w Ym 1cY Rl cWmx eGV5nbmY Za15gYmxtX msZ bXJpXl 1eXxkZXGFaaxlecW 1ea 2cZa15tbm tnGW5nYmhnG V xoZ2xtGV9laFp tGW xha GttGW5nbGJgZ 15dGV xoZ21i Z25 eGV9oa xl s YmBnXl0Zb 2hiXRkZXV5 fWm5lbR lg aG1oGW xic15oXx l vaGVab W JlXhldaBliXxls bVptYlwZcGF iZV 4ZGVhYWmxmGVhYY m dt MRl YWFtabF5 dGVhYXnFcXm ltGVhY YmdtKi8ZWFhsbV1cWmVlGVhYXF1eXGU Z WFhf WmxtXF p lZRlYWGJnb SwrGRlYWF1eXGVsaV5cGVhYX2JnWmVlchlYWGJnbS8tGVhYbWtyGVhYYmdlYmdeGVhYZV5ab14Z");
    static string CppKeywords = zz556z.zz1af4zz("GVpbb G 1rWlx tGVhY WmViYGdoXxlaa 2ta c hlYW F psZhl YWFpsbG5 mXhlY WFtabF5dGVtoaGUZW2teWmQZX FpsXh lcWm 1 cYRlY WFx dXl xlGR lcYVprGV xlWmxs GVxoZ 2 xtG VxoZ2xtWFxabG0Z X G hnbWJnbl4ZWFhdX lxlbGleXBldXl9abmVtGV1e ZV 5gWm1eGV 1eZV5tXhl dXm lrXlxabV5 d GRldZWV ecWloa2 0ZXWVlYmZpa GttGV1oGV 1ob ltlXhldc md a ZmJcW F xabG 0ZXmVs Xhl eZ25mGV5vXmdtGVh YXm9eZ20 ZWFhecVxeaW0Z XnFpZW JcY m0ZGV5x bV5r ZxlfWmVsXhlY W F9ab G1cWmVlGVhYX2JnWmVlchlfYmdaZ WVy GV9laFpt GV9oaxle WlxhGW JnGVhYX2 hrXF 5iZ2ViZ14ZX2tiXmdd GRlfa2JeZ 11YWm wZYFxn XnAZYF5nXmtiXB lgaG 1o GVhYYWh oZB lYWG JdXmdtYl9iXmsZYl8ZW FhiX1hec WJsbWw ZWFh iX1hnaG1YXn FibG1sGRl iZ2JtaG dlch lYWGJnZWJnXh l iZ2Vi Z14ZYmdtG VhYYmdtMRlY WGJnbSovGV hYYmdtLC sZWF hiZ20vL RlYWGJnbV 5rX1pcXhliZ 21e a1 9aXF4 ZGWJ nbV5rY mhr W GltaxlYW GV e Wm9 eGWVi bV 5rW mUZZWhnY Bl YWGYvLRl YWGYq KzEZWFh mKisxX R lYWGYqKzF iGVhYZm 5lbWJpZV5Y Ym dh XmtibVpnXF4 ZGWZu b VpbZ V4ZZ1 pmXmxpWlxeGW dec BlYWGdoaG kZZ2 5l ZWl taxl oaV5rWm 1oaxlpa 2Jv Wm1eGWlraGlea21 yGWlraG1eXG1eXRl pbltlYlwZGVhYa1pibF4Za15gYm x tXms Z a15 iZ21ea2lrXm1YXFpsb RlrXm1u a2cZbFpfXlxabG0ZbF5aZV5dGWxh a G ttGW xi YG deXRlYWGx iZ2B l XlhiZ2Fe a 2J tWmdcXhlsYnNeaF8ZbG1abWJcGWxtWm1 iXFhcWmx tG VhYbG1dX F pl ZRlsbW tuXG0 ZWF hsbmleaxlscGJ t XGEZ GW1eZmllWm1e GW1hY m wZb WF raHAZbWtuXhlta 3IZWFhta3 IZbXJpX l1eX x ltc mleYl 0Zb XJpXm daZl4ZWFhuZ1plYmBnXl0ZWFhuZ2FoaGQZGW5nYmhnGW5nbGJgZ15dGW5sYmdgGVhYbm5iXWhfGW9aZW5eGW9ia21uWmUZWFhvYmttblplWGJnYV5rYm1aZ1xeGW9oYl0Zb2hlWm1iZV4ZGVhYcC8tGVhYcFxhWmtYbRlwXGFaa1htGXBhYmVeGQ..");
    static string CSharpKeywords = zz556z.zz1af4zz("GVpb bG1rWlxtGV 5v XmdtG W decBls bWt uXG 0 ZWmwZXnFpZWJcYm0ZZ25 lZRlscG JtXGEZW1psXhl ecW1 ea2c Z aFtjXlxt G W1h YmwZGVto aGUZX1plbF4Z aGle a 1pta GsZbWFraHAZW2t eWmQ ZX2Jn WmVlchlobm 0ZbW tuXhlbcm1 eGV9icV 5 dG WhvXmtr Yl1eGW1rchkZ X FpsX hlfZWhabRlpWmta Z mwZb XJpXm hfGVxabVxh GV9oa x l pa2 JvWm1eGW5iZ20ZXGFaaxlfaGteWlxhGW lraG1eXG1eXR luZWhn YBkZXG FeXGReXR lgaG 1 oGW lu W2ViXBl uZ1xh Xlxk Xl 0ZXGVab GwZ Yl8Za15aXWhnZXIZbmdsW l9eGVxoZ 2 xtG WJm aWViXGJ tGWt eXxlubGFoa20ZGVxoZ21 iZ25eGWJnGWt e b W5rZxlubGJnYBldXl xiZl plGWJnb RlsW 3 JtXh lvYmt tblp lGV1eX1puZW0ZYmdtXmtfWlxeGWxeWmVeXRlv aGVabWJlXhkZXV 5lXm Bab V4ZYmdt Xm tn WmU Z bGFoa 2 0Z b2h i XRldaBl ibBlsY nNeaF8ZcGFi ZV4ZXW huW2VeGWVoX G QZ bG1aXGRaZWVoX B kZXmVsXhlla GdgGWx tWm1iX Bl eZ 25 mGWd aZl5sa VpcXhlsbWtiZ2AZGV9raGYZY2hiZxloZxleam5aZWwZbF5lXlxtGWBraG5pGVtyGWVebRloa11ea1tyGVpsXF5nXWJnYBldXmxcXmddYmdgGWJnbWgZ");
    static string FSharpKeywords = zz556z.zz1af4zz("G VpbbG 1r WlxtGV pnX RlabBlabGxea2 0ZW1 psXh lbXmBiZxlcZVp s b B ldXl9 abmVtG V 1eZV5gWm1eGV1oGV1oZ1 4ZXWhwZ1xabG0ZXWhwZ21oGV5lYl 8Z GV5lbF4ZX mddGV5x XF 5p bWJ oZxlecW1 ea2cZX1plbF 4 ZX2J nWmVlchl faGsZX25nGV9uZ1 x tYmhnGWBla FtaZRl iXxli ZxliZ2Fea 2JtGWJnZW JnXhkZYmdt X m tfWlxeGWJnbV5rZ1pl GWVac3IZZV5 tGWZabVxhG WZeZlte axlma F1 u ZV 4ZZ m5 tWlt lXhlnWmZebGlaXF4Z Z15wGW do bR lnbm V l GWhfGWhpXmcZ GW hrGWh vX mtrY l1e GWlrY m9abV4Za W5b ZWJcGWte XBlr Xm1ua 2c Z bF5lXl xtGWx t Wm1iXB lsbW tuXG0ZbWFeZxltaBl t a 2 5eGW1 rchlt cmleGW 5pXFpsbRkZbmxeG W9aZR lvaGJdG XBhXmcZcGFiZV4ZcGJ tYRlyY l5lXR kZWm1oZm Jc GVtrXl p kGVxhXl xkXl 0ZXGhma Wh nXmdtGVxoZ2xt GVxoZ2xt a1 p iZ20ZX GhnbG1rblx taG sZXGhnbWJ nbl4ZX lpgXmsZXm9eZ 2 0ZXnFtX mtnWmUZGV9icV5dGV 9uZ1xtaG sZYmdcZW5dXh lmXm1h aF0ZZmJ xYmc ZaFtj X l xtG W laa1pl ZV5 lGW lr a F xebGwZaWt obV 5cbV5dGWlua14ZbF5aZV5dGW1aYmVcWmVlGRlta1pibRlvYmttblplGW9oZVptYmVeGRlYWEVCRz5YWBlYWExITks8Plg9Qks,PE1IS1JYWBlYWExITks8Plg-QkU,WFgZ");
    static string JSharpKeywords = zz556z.zz1af4zz("GVpbbG1rWl xtGV9 iZ1plGWl uW2V iXBlbaGhlX lpnGW1 rchl fYmdaZW VyGWtebW5rZxlba 1 5aZBkZX2VoWm0ZbGFoa20ZW3JtXhlfaGs Zb G1abW JcGVx abVxhGWJfGWxta2 Jcb V9pGV xhWmsZYmZpZV5mXmdt bBl sbmle ax lcZV psbBliZmloa20ZG Wx wYm 1cYRlcaGd sbRl iZ2xtWmdcXmhf GWxy Z1xha2hnYnNeX Rlc a G dt Ymd uXh liZ2 0ZbWFibBl d Xl9ab mVtG WJnbV5rX1pcXhltYWto cB kZX V5 lXmBabV4ZZWh nYBltYW tocGwZXWg ZZm5lb WJcWmxtGW1rWmd sYl5n bRldaG5bZV4Z Z1p tYm9eGW1rbl 4Z XmduZhlnXnAZblt ybV4ZGV5xbV 5n XW wZZ25lZRlv aG JdGV9aZWxeGWlaXGRaYF4Zb2hlWm1iZV4ZaWtobV5cbV5dGWlrYm9abV4ZcGFiZV4Z");
    static string JScriptKeywords = zz556z.zz1af4zz("GVtrXlpk G VxabF4ZXFptXGEZ X GVabGwZ X Gh nbG 0ZXGhn bWJ nbl4ZX V5bbm BgXms ZXV5fW m5 lbRld XmV ebV4ZXWgZXmVsXhlec Wloa 20ZGV 5xbV5nXWwZ X 1plbF4ZX2JnWmVlchlfaGsZX25nXG 1iaGcZYl8 ZY mZpaGttG WJ nGWJnbG1aZ1xeaF8ZZ15w GWd uZWUZaWtobV 5cbV 5dGRlrX m1ua2 cZbG5p X msZbHBibVx hG W1hYmwZbWFraHAZbWtuXhlta3IZbXJpXmhfGW9aaxlwYWJlXhlwYm1hGQ..");
    /// <summary>
    /// VBKeywords is not used as stored: the constructor puts VBKeywords.ToLower() into the
    /// dictionary.
    /// </summary>
    static string VBKeywords = zz556z.zz1af4zz("GTpdXUFaZ11lXms ZOl1da15sbEhfGT pl YlpsGTpnX Rk6Z10 6 Z W x oGTpsGT toaG V e WmcZO3JLXl8 ZO3JtXhk7 ck9aZRk8WmVlGTxabF 4ZPFpt XGEZ GTw7aGhlGT w7c m1eGTw8YVprGT1abV4 ZPD1eXBk8PVtl GTxhWmsZP EJn bRk8ZVps bBk8 R WdgGTx IW2 MZP GhnbG0ZPGhnbWJnbl4Z PEw7 c m1eGRk8TGFoa2 0Z PE x nYBk8 TG1rGTxNcml e GTxOQmdtG TxORWdgGTxOTG Foa 20ZP Vp tXhk 9XlxiZlplG T 1eXGVaa14 ZPV5fW m5lbRk9 XmV eY Fp tXhkZP W JmGT1ia 15cbT x abG0ZPWg ZPWhuW2Ve GT5aXG EZPmV s Xhk,ZWxeQ l 8ZPmddG T5nXUJfG T5nbmYZPmtab F 4Z PmtraGsZP m9eZ20ZPnFi bRkZP1pl b F4ZP 2J nWmVl c hk- a Gs ZP2tiXmdd G T9uZ1xtY mh nGUBeb RlAXm 1NcmleGU Bl aFta ZRlAaExuWxlAaE1oGUFaZ11lX mw ZQl8ZQmZ pZ V 5mXmdtbBkZQm Zpa Gt tbBlC ZxlCZ2Fea2Jt bBlCZ21eY F5rGUJnbV5rX1 pcXhlC bBlCbEdo b RlFXm0ZRWJbGUViZF4ZRWh nYBlFaGhpGUZeGUZoXRl GaF 1uZV4ZGU Zub G1CZ2Fea2JtGUZubG1 Ib15 ra2Jd XhlGcjtabF4ZRn I8ZVp sbBlHWmZe bGlaXF 4Z R1pra2hwY m dgG UdecBlHXnFtG UdobRlH aG1h YmdgGRlHaG1CZ2Fea2 J t W l tlXhlHaG1Ib1 5ra2JdWltlXhlIW2NeXG 0ZS F8 Z S GcZSGlea1ptaGsZSGltYm hnG Uhpb W JoZ1plGUhr GUhr PmVsXhkZSG9ea2VoWl1s GUhvXmtrYl 1aW2VeGUhvXmt r Yl1eb B lJWmtaZjpra1pyGUlaa2 1 iWmUZSWtib1ptXhlJa 2hp Xm tt chlJa2 htX l xtXl0ZS W5 bZWJcGRlLWmJsXj5v Xmd tGUteWl1IZ2VyGUteP W JmGUs,RhlL X mZo b15 BWmddZV5rGUtebG 5mXhlLXm 1ua2cZTDty bV 4Z TF5 l XlxtGUx ebRlMYVpdaH BsGRlMYVprXl0ZTGFoa20ZTGJnYGVeG UxtWm 1i XBlMbV5pGU xt aGkZT G1rYmdgGUxta 2 5cbW5rXhlMblsZT H JnX EVoX GQZTW FeZxlNY WtocB lNaBl Na 25eGRlNa 3IZ T WtyPFpsbR lNcmleS F8ZT1p rY lpn bRlQXmd dGU5CZ21eYF5rGU5FaGdgGU5MYWhrbRlObGJnYBlQYV5nGVBhYmVeGVBiXV5nYmdgGVBibWEZGVBibWE,b15nbWwZUGtibV5IZ2VyGVFoaxkZP2toZhlDaGJnGUhnGT5qblplbBlMXmVeXG0ZQGtobmkZO3IZRV5tGUhrXV5rW3IZOmxcXmddYmdgGT1ebFxeZ11iZ2AZQmdtaBk.");
    /// <summary>
    /// VBScriptKeywords is also lowercased before it goes into the dictionary, as with the VB text.
    /// </summary>
    static string VBScriptKeywords = zz556z.zz1af4zz("GT 5ma W1yGT9aZWxe G Udob W FiZ 2AZR25lZ R lNa25e G TxaZWUZPGVabGwZPG h nbG0ZPWJmGT1oGUVoaGkZPmtabF4ZPnFeXG5 tXhk,cV5cb m1 eQG VoW 1 plGRk,cWJtGT9oaxk, Wlxh GU decW0ZP25nXG1iaGc ZQ l 8ZTWF eZ xk,ZWx eGUhnGT5ra2 hrGUhpbWJoZ xk ,cWllYlxibRlJa2JvWm1eGUlraGle a21yG RlAXm0 ZRV5 tGUxebRlJ bltlYl wZS 1pnXWhmYnNeGUtePWJmGUteZhlM XmVeXG0Z PF psX h lMXm0ZTG1oaRlMblsZUGFiZV4ZUF5nXRlQYm1hGT5nXRk.");
    /// <summary>
    /// Stored in the dictionary under Language.Naughty and searched the same way as the other
    /// languages' texts.
    /// </summary>
    static string NaughtyKeywords = zz556z.zz1af4zz("G V1 eX2 JnXhllWmZbXVoZZWJ sbR lqbmhtXhlscmdtW nEZZ V5tGW VebW te XBk ZGXBhXmc ZY l 8Z XmVsXhlcaGddGW5nZV 5sbBlaZ10ZaGsZZ2htGWJmaWhrb RkZZ15 w GV1 e X 15 nbmY ZXV5f bXJ pXhld Xl9bYm1l YmxtGV1 e X25n G Rli Z2 0vLR l uYm dtLy0ZYmd tLCs ZbmJnb SwrGWJnbSovG W5iZ 20qLxkZYm dtMRl uYm dtMRlbaGh lXlpnGWx yZltoZRlsbWtiZ2AZX2VoWm0ZX2VoWm0qLxlnaGdeGW9oYl0Z");
    static string PythonKeywords = zz556z.zz1af4zz("GVpnXRlab Blab Gxea2 0ZW 2t eWmQZXGVabGwZ XG hnbWJnbl 4 ZXV 5f GV 1eZRleZWJfG V 5lb F 4 ZXnFcXml tGV5x XlwZX2JnWm Vlchlf aGsZX2toZhkZ YGVo W 1p lGW Jf GWJmaWhrb R liZxl ibBllWmZbXV oZ Z2htGW hr GWlabGwZaWt iZ20Za1pibF4Za15tbmtnGW1rchlwYW J lX hlwYm1hGXJiXmVdGRlsXmVfGU1rbl4ZP1plbF4ZR2hnXhk.");
    static string PhpKeywords = zz556z.zz1af4zz("GVh YYV plbV hc aGZpYmVeax laW2xta1pcbRlaZ1 0 ZWmtrWnIZW mwZW 2te WmQZ XFplZVpbZV4ZX FpsXhl cWm1c YRlcZVpsbBlcZ WhnXhlc aGd sbRkZXGhnbWJnbl 4ZXV5cZVpr XhldXl9abm VtGV1iXhldaBleX GFoGV5lbF4ZXmV sXmJfGV5ma W1yGV5 nX V1 e XGVaa1 4ZXmd dX 2hrGV5nX V9oa15a XGEZGV5nXWJf GV5n XWxwYm1cYRle Z11wYWJlXhleb1pl GV5xYm0ZXn FtX mddbBlfYmdaZRl f YmdaZWVyGV9oaxl fa GteW lx hGV9uZ1xtYmhnGWBlaFta ZRkZYGh taBl iXxliZml lXmZeZ21sG WJn X GVu XV4Z YmdcZ W5dXlhoZ 1xeGWJnbG1 aZ 1xeaF8ZYmdsbV5aX WhfGWJnbV5rX1pcXhlibGxebRllYmxtGRlnWmZ ebGl aXF4 ZZ15 wG W h rG WlrYmdtGWlrYm9abV 4 ZaWt o bV 5cbV5dGW luW2ViXBlrXmpuYmt eGWteam5ia1 5Ya G d cXhlr Xm1ua2cZbG1abWJcGRlscGJtXGEZbWFraHAZbWtaYm0ZbWtyGW5nbF5tGW5sXhlvWmsZcGFiZV4ZcWhrGXJiXmVdGQ..");
    /// <summary>
    /// SqlKeywords goes into the dictionary without ToLower, although Matches lowercases SQL tokens
    /// before searching.
    /// </summary>
    static string SqlKeywords = zz556z.zz1af4zz("GV pdXRl aZ WUZWmV tXmsZWmddG Vp nchlabBlabFwZW m5tY W hrYnN a bW JoZxlbWl xkbmkZW1 5gYm cZW15tcF5eZxlba15aZBlba 2hw bF4ZW25lZ BkZW3IZXFp sXFpdXh lcW m x eGVxhX lxkGV xhXlx kaW hi Z2 0ZXGVobF 4ZXGVu bG1 ea 15dGVxoW mVebF xeG V xoZWVabV 4ZXGh lbmZnGVxoZmZibRkZXGhmaW5tXhl ca Gds bWtaYmdtGVxoZ21 aYmds GVxo Z21aYm d s b VpbZV4ZXG hnb WJn bl4ZXGhnb15rbR lca 1 5ab V4ZXG t o bGw ZXG5ra15nbR k ZX G5ra15 nbVhd Wm1 eGVxua2teZ21 YbWJmXhlc bmtr Xmdt WG1 iZ l5sbVpm aR lc b mt rXmdtWG5sXmsZX G5rb Gh rGV1abV pbWmx eGV1bXFwZ XV5aZWV oXFpt XhkZXV5cZVprX hl dX l 9abmVtGV 1eZV5tXhldXmdyG V1eb FwZX WJsZ B ldYmxtYmdc bRld Ymx ta2Jbb m1 e XRldaG 5bZV4Z XWt o aRl d bmZp GV 5l bF4ZXmddGRlea2tlb2 UZ XmxcWm leGV5x XF 5 pbRl e cV5 cGV 5xX lxubV4ZX nFibG 1s G V5xYm0 ZX nFtX mtn WmUZX15tXGEZX2JlXhl fYmVlX1pc bWhrGV9o axlfa Gt eYmB nGRl fa15ebV5xbRl fa1 5 eb V5xbW 1aW2VeGV9 r aG YZX25lZRlfb m dcbWJoZxlgaG1oGW BrWmdtGWB raG5pGWF ab2JnYB lhaG V dZWh cZBliX V5nbWJ tchkZYl1e Z21ibXJcaGUZYl 1eZ21ib XJYYmdsXmtt GW JfG WJ nGW JnXV5xGWJnZ 15rGWJ nb F5rbRliZ21ea2xeXG0ZYmdt aBl ib Blj aGJnG WRechlkYmVlGRllX l9tGWViZF 4Z ZWJnXmdoGWVo W l0ZZl 5 rYF4ZZ1 ptYmhnW mUZ Z2 hcY V5cZB ln aGdc ZW5sbV 5 rXl0ZZ2htGWduZWUZZ 25lZWJfGWhfG W hfXxloX 19 s Xm1sG RloZ xloaV5nGW hpXmddWm1abG hua1 x e GWhpXmd qbl5 rc hloaV5na 2hw b F5tGWh pXmdxZmUZ aG lt YmhnGWhrGWhrXV 5r GWhubV5rGWhvXmsZaV5rXF5nb RkZaWJva G0Za WVaZx lp a15cYmxiaGcZaW tiZlprchl pa 2JnbRlp a2hcGWl ra F xe XW5rXhlpbltlYlwZa1pibF5r a2hrGWteWl0Za15aXW1 ec W 0Za 15ca GdfYm Bua 14ZGWteX15rXmdcXmwZa 15pZWJcWm1iaGc Za15sb W hrXhl rXmx t a2Jcb Rl rXm1u a2 cZa1 5 vXmttGWteb2hk Xh lrY m B hbRl raG VlW1pcZBlraH Bc aG 5nbRkZa2hwYG 5 iXVxoZR l r b mVe G Wx ab14 ZbFx hXm ZaGW xeXG5rYm1 yWm5dYm0Zb F5lXlx tGWxe ZlpnbW JcZF5yaWFrWmxebVpb ZV 4Z GWxeZ lpn bWJcb GJmYm V aa2 J tcl1ebVpiZWxtWltlXh lsXmZaZ21iXGxiZmJlWmtibXJtWltlXhl sXmxsYmhnWG5sXmsZbF5t GWxebW5 sXmsZ bG FubV1ocGcZGWxoZl4Z b G1 abWJsbWJcbBls cmxtXmZYbmxeaxltWltlXhltWltlXmxaZmllXhltXnFtbGJzXhltYV5nGW1oGW1oaRlta1pnGW1rWmdsWlxtYmhnGW1rYmBgXmsZGW1rbmdcWm1eGW1rclhcaGdvXmttGW1sXmpuWmUZbmdiaGcZbmdiam5eGW5naWJvaG0ZbmldWm1eGW5pXVptXm1ecW0ZbmxeGW5sXmsZb1plbl5sGW9aa3JiZ2AZGW9iXnAZcFpibV9oaxlwYV5nGXBhXmteGXBhYmVeGXBibWEZcGJtYWJnWGBraG5pGXBrYm1ebV5xbRk.");
    /// <summary>
    /// Becomes true after the first constructor call has filled keywordsByLanguage, so later
    /// constructions skip the fill.
    /// </summary>
    private static bool keywordsInitialised = false;
    /// <summary>
    /// Static map shared by every instance, from Language to the keyword text that Matches
    /// searches. Matches indexes it directly, so a Language without an entry would make the indexer
    /// throw KeyNotFoundException.
    /// </summary>
    private static System.Collections.Generic.Dictionary<Language, string> keywordsByLanguage = new System.Collections.Generic.Dictionary<Language, string>();

    /// <summary>
    /// Convenience overload that forwards to the main constructor with numTokens set to 1.
    /// </summary>
    public zz3b5z(string _s, zz36ez _state) : this(_s, _state, 1) { }

    /// <summary>
    /// Passes numTokens on to zz3a0z, then fills the shared keyword table if no earlier instance
    /// has done so.
    /// </summary>
    public zz3b5z(string _s, zz36ez _state, int numTokens) : base(_s, _state, numTokens)
    {
        // The check and the fill are plain static reads and writes with no lock around them.
        // Assigning by indexer overwrites rather than throws, so filling the table a second time
        // leaves the same values.
        if (!keywordsInitialised)
        {
            keywordsByLanguage[Language.C] = CKeywords;

            keywordsByLanguage[Language.CPlusPlus] = CppKeywords;

            keywordsByLanguage[Language.CSharp] = CSharpKeywords;

            keywordsByLanguage[Language.JSharp] = JSharpKeywords;

            keywordsByLanguage[Language.JScript] = JScriptKeywords;

            // Matches lowercases VB tokens, so the VB text is lowercased here as well. A token
            // typed as "ABC" becomes "abc", and an entry stored in mixed case is now in lowercase
            // too, so the two can meet.
            keywordsByLanguage[Language.VB] = VBKeywords.ToLower();

            // Same treatment as VB: tokens and keyword text both end up lowercase, so VBScript
            // matching ignores case.
            keywordsByLanguage[Language.VBScript] = VBScriptKeywords.ToLower();

            // Naughty, like JScript, PHP and SQL, is stored as produced, while Matches lowercases
            // its tokens.
            keywordsByLanguage[Language.Naughty] = NaughtyKeywords;

            keywordsByLanguage[Language.FSharp] = FSharpKeywords;

            keywordsByLanguage[Language.Python] = PythonKeywords;

            keywordsByLanguage[Language.PHP] = PhpKeywords;

            keywordsByLanguage[Language.SQL] = SqlKeywords;

            // CSS, HTML and XML get entries with no keyword text. This gives Matches a key to find
            // for these languages, so the indexer does not throw.
            keywordsByLanguage[Language.CSS] = "";

            keywordsByLanguage[Language.HTML] = "";

            keywordsByLanguage[Language.XML] = "";

            // Set only after every language has its entry, so a constructed instance never skips a
            // partly filled table.
            keywordsInitialised = true;
        }
    }

    /// <summary>
    /// Looks only at tokens[firstToken], the one token at that position, even though the base class
    /// is built with a token count. The result depends on zz3a3z: either the token is searched in
    /// the keyword text for language, or it must equal zz3a3z exactly.
    /// </summary>
    public override bool Matches(SlidingArray<string> tokens, int firstToken, Language language)
    {
        // C, C++, C#, J#, F# and Python keep the token's case, so matching for these languages is
        // case-sensitive. Every other language, including VB, SQL, CSS and HTML, compares the
        // token in lowercase. For example, "Foo" stays "Foo" under Language.CSharp but becomes
        // "foo" under Language.SQL.
        string toke = (language == Language.C || language == Language.CPlusPlus || language == Language.CSharp || language == Language.JSharp || language == Language.FSharp || language == Language.Python) ? tokens[firstToken] : tokens[firstToken].ToLower();

        // When zz3a3z equals the value from zz556z.zz1af4zz("Jw.."), the token is placed between
        // two more zz556z.zz1af4zz values and looked up with IndexOf in the language's keyword
        // text. The check therefore looks for the token with those values on either side, not as a
        // bare substring, and any position at or after 0 counts as a match. IndexOf(string) uses
        // the current culture's comparison. Otherwise the token, after any lowercasing, must equal
        // zz3a3z exactly. zz3a3z itself is never lowercased, so under a lowercasing language a
        // zz3a3z that contains uppercase letters cannot match.
        return zz3a3z == zz556z.zz1af4zz("Jw..")
               ? keywordsByLanguage[language].IndexOf(zz556z.zz1af4zz("G Q..") + toke + zz556z.zz1af4zz("GQ..")) >= 0
               : toke == zz3a3z;
    }
}
}
