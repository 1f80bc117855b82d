namespace PelneLin {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class CommandBarNames {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CommandBarNames() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(zz558z.zz1af4zz("Pm d ta2J aZ 0xob m t c XkxeWmt cYSc8aGZmWmddO1pr"), typeof(CommandBarNames).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string deAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV46XG 1iaGc."), resourceCulture);
            }
        }
        
        internal static string deAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV46XV 1iZ2w."), resourceCulture);
            }
        }
        
        internal static string deBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV47b m JlXQ.."), resourceCulture);
            }
        }
        
        internal static string deClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV48ZVps bBk9Y l pga1pm"), resourceCulture);
            }
        }
        
        internal static string deCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV48aGZmbmdibXI."), resourceCulture);
            }
        }
        
        internal static string deData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X V4 9Wm1a"), resourceCulture);
            }
        }
        
        internal static string deDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV49Wm1 aW1 psXg.."), resourceCulture);
            }
        }
        
        internal static string deDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV49Wm1 aW1psX hk9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string deDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV 49XltuYA.."), resourceCulture);
            }
        }
        
        internal static string deDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X V49 Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string deEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV4,XWJt"), resourceCulture);
            }
        }
        
        internal static string deFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV4-Y mVe"), resourceCulture);
            }
        }
        
        internal static string deFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV4 -a GtmWm0."), resourceCulture);
            }
        }
        
        internal static string deFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV4- a1pm Xmw."), resourceCulture);
            }
        }
        
        internal static string deHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5B XmVp"), resourceCulture);
            }
        }
        
        internal static string deImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5C ZlpgXg.."), resourceCulture);
            }
        }
        
        internal static string deLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5FWnJobm0."), resourceCulture);
            }
        }
        
        internal static string deMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5GW lxraGw."), resourceCulture);
            }
        }
        
        internal static string deProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV 5J a 2hjXlxt"), resourceCulture);
            }
        }
        
        internal static string deQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5Kbl5r cg.."), resourceCulture);
            }
        }
        
        internal static string deQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5K bl5rchk9X m xi YGdeaw.."), resourceCulture);
            }
        }
        
        internal static string deRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X V5LXl9a XG1oaw.."), resourceCulture);
            }
        }
        
        internal static string deResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5LXmxobm tcXmw."), resourceCulture);
            }
        }
        
        internal static string deSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV 5MXGFeZlo."), resourceCulture);
            }
        }
        
        internal static string deStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV 5MbXJl Xmw."), resourceCulture);
            }
        }
        
        internal static string deTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV 5NW ltlXg.."), resourceCulture);
            }
        }
        
        internal static string deTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5NW ltlXhk 9XmxiYGdeaw.."), resourceCulture);
            }
        }
        
        internal static string deTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5 N Xlpm"), resourceCulture);
            }
        }
        
        internal static string deTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X V5NXmxt"), resourceCulture);
            }
        }
        
        internal static string deTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5NaGh lbA.."), resourceCulture);
            }
        }
        
        internal static string deView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5PYl5w"), resourceCulture);
            }
        }
        
        internal static string deWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5QYmddaHA."), resourceCulture);
            }
        }
        
        internal static string deXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XV5RRkU."), resourceCulture);
            }
        }
        
        internal static string enAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc6XG1iaGc."), resourceCulture);
            }
        }
        
        internal static string enAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mc6XV1iZ2w."), resourceCulture);
            }
        }
        
        internal static string enBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mc7 bmJlXQ.."), resourceCulture);
            }
        }
        
        internal static string enClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc8ZVpsbBk9Y lpga1pm"), resourceCulture);
            }
        }
        
        internal static string enCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X m c8aGZmbmdibXI."), resourceCulture);
            }
        }
        
        internal static string enData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc 9Wm1a"), resourceCulture);
            }
        }
        
        internal static string enDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc9Wm1 aW1 psXg.."), resourceCulture);
            }
        }
        
        internal static string enDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc 9Wm1aW1psXhk9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string enDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X m c 9XltuYA.."), resourceCulture);
            }
        }
        
        internal static string enDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc9Ylpg a1pm"), resourceCulture);
            }
        }
        
        internal static string enEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc,XWJt"), resourceCulture);
            }
        }
        
        internal static string enFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc-YmVe"), resourceCulture);
            }
        }
        
        internal static string enFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm c-aGtm Wm0."), resourceCulture);
            }
        }
        
        internal static string enFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmc- a1 pmXmw."), resourceCulture);
            }
        }
        
        internal static string enHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdBX mVp"), resourceCulture);
            }
        }
        
        internal static string enImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdCZ l pgXg.."), resourceCulture);
            }
        }
        
        internal static string enLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mdF Wn Jobm0."), resourceCulture);
            }
        }
        
        internal static string enMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdGWlxraGw."), resourceCulture);
            }
        }
        
        internal static string enProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdJa2hjXlxt"), resourceCulture);
            }
        }
        
        internal static string enQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdKbl5r cg.."), resourceCulture);
            }
        }
        
        internal static string enQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdKb l5r chk9XmxiY G deaw.."), resourceCulture);
            }
        }
        
        internal static string enRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmd LXl9aXG1oaw.."), resourceCulture);
            }
        }
        
        internal static string enResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmd LXmxo bmtcXmw."), resourceCulture);
            }
        }
        
        internal static string enSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdMXGFeZlo."), resourceCulture);
            }
        }
        
        internal static string enStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdMbXJlXmw."), resourceCulture);
            }
        }
        
        internal static string enTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X m dNWltlXg.."), resourceCulture);
            }
        }
        
        internal static string enTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdNWlt lX hk9XmxiYGdeaw.."), resourceCulture);
            }
        }
        
        internal static string enTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdNXlpm"), resourceCulture);
            }
        }
        
        internal static string enTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdNXmxt"), resourceCulture);
            }
        }
        
        internal static string enTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdN aGhlbA.."), resourceCulture);
            }
        }
        
        internal static string enView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmd PYl5w"), resourceCulture);
            }
        }
        
        internal static string enWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmdQ YmddaHA."), resourceCulture);
            }
        }
        
        internal static string enXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm dR RkU."), resourceCulture);
            }
        }
        
        internal static string esAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mw6XG 1iaGc."), resourceCulture);
            }
        }
        
        internal static string esAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw6 XV1iZ2w."), resourceCulture);
            }
        }
        
        internal static string esBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw7 bmJlXQ.."), resourceCulture);
            }
        }
        
        internal static string esClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw8ZV ps bBk 9Yl pga1pm"), resourceCulture);
            }
        }
        
        internal static string esCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mw8aGZ m bmdibXI."), resourceCulture);
            }
        }
        
        internal static string esData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw9Wm1a"), resourceCulture);
            }
        }
        
        internal static string esDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw9Wm 1aW 1psXg.."), resourceCulture);
            }
        }
        
        internal static string esDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw 9Wm1 aW1psXhk9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string esDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm w9X ltuYA.."), resourceCulture);
            }
        }
        
        internal static string esDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm w 9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string esEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw , XWJt"), resourceCulture);
            }
        }
        
        internal static string esFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm w-YmVe"), resourceCulture);
            }
        }
        
        internal static string esFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mw- aGtmWm0."), resourceCulture);
            }
        }
        
        internal static string esFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmw-a1pmX mw."), resourceCulture);
            }
        }
        
        internal static string esHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mx BXmVp"), resourceCulture);
            }
        }
        
        internal static string esImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mxCZlpgXg.."), resourceCulture);
            }
        }
        
        internal static string esLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxFWn Jobm0."), resourceCulture);
            }
        }
        
        internal static string esMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxGWlxraGw."), resourceCulture);
            }
        }
        
        internal static string esProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mx Ja2hjXlxt"), resourceCulture);
            }
        }
        
        internal static string esQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mxKbl 5rcg.."), resourceCulture);
            }
        }
        
        internal static string esQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxK bl5rch k9X mxi YGdeaw.."), resourceCulture);
            }
        }
        
        internal static string esRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X mxLX l9 aXG1oaw.."), resourceCulture);
            }
        }
        
        internal static string esResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxLXmx obm t cXmw."), resourceCulture);
            }
        }
        
        internal static string esSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm xMXG FeZlo."), resourceCulture);
            }
        }
        
        internal static string esStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmx MbXJlXmw."), resourceCulture);
            }
        }
        
        internal static string esTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxNWltlXg.."), resourceCulture);
            }
        }
        
        internal static string esTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm xNWl t lXhk9 XmxiYGdeaw.."), resourceCulture);
            }
        }
        
        internal static string esTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxNXlpm"), resourceCulture);
            }
        }
        
        internal static string esTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxNXmxt"), resourceCulture);
            }
        }
        
        internal static string esTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xm xNaGhlbA.."), resourceCulture);
            }
        }
        
        internal static string esView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmx PYl5w"), resourceCulture);
            }
        }
        
        internal static string esWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Xmx QYmddaHA."), resourceCulture);
            }
        }
        
        internal static string esXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("XmxRRkU."), resourceCulture);
            }
        }
        
        internal static string frAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s6XG1iaGc."), resourceCulture);
            }
        }
        
        internal static string frAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2s6 XV 1iZ2w."), resourceCulture);
            }
        }
        
        internal static string frBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s7 b mJlXQ.."), resourceCulture);
            }
        }
        
        internal static string frClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s8 ZVp s bBk9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string frCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s8aGZmbmdibXI."), resourceCulture);
            }
        }
        
        internal static string frData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s9Wm1a"), resourceCulture);
            }
        }
        
        internal static string frDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2 s9Wm1aW1psXg.."), resourceCulture);
            }
        }
        
        internal static string frDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2s 9Wm 1 aW1ps Xhk9 Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string frDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2s9Xlt uYA.."), resourceCulture);
            }
        }
        
        internal static string frDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s9 Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string frEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s,XWJt"), resourceCulture);
            }
        }
        
        internal static string frFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s-YmVe"), resourceCulture);
            }
        }
        
        internal static string frFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2 s- aGtmWm0."), resourceCulture);
            }
        }
        
        internal static string frFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2s-a1p mXmw."), resourceCulture);
            }
        }
        
        internal static string frHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2t BXmVp"), resourceCulture);
            }
        }
        
        internal static string frImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tCZlp gXg.."), resourceCulture);
            }
        }
        
        internal static string frLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2 tFWnJ obm0."), resourceCulture);
            }
        }
        
        internal static string frMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tG WlxraGw."), resourceCulture);
            }
        }
        
        internal static string frProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tJa2hjXlxt"), resourceCulture);
            }
        }
        
        internal static string frQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tK b l5 rcg.."), resourceCulture);
            }
        }
        
        internal static string frQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tKbl5rchk9XmxiY Gdeaw.."), resourceCulture);
            }
        }
        
        internal static string frRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2tLXl9a X G1oaw.."), resourceCulture);
            }
        }
        
        internal static string frResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2t LXmxobmtcXmw."), resourceCulture);
            }
        }
        
        internal static string frSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tMXGF eZlo."), resourceCulture);
            }
        }
        
        internal static string frStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tMbXJlXmw."), resourceCulture);
            }
        }
        
        internal static string frTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tNWl tlXg.."), resourceCulture);
            }
        }
        
        internal static string frTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tNWlt lXh k9Xmxi YGdeaw.."), resourceCulture);
            }
        }
        
        internal static string frTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2tNXlpm"), resourceCulture);
            }
        }
        
        internal static string frTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X 2t NXmxt"), resourceCulture);
            }
        }
        
        internal static string frTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tNaGhlbA.."), resourceCulture);
            }
        }
        
        internal static string frView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2t PYl5w"), resourceCulture);
            }
        }
        
        internal static string frWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2tQYm ddaHA."), resourceCulture);
            }
        }
        
        internal static string frXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("X2t RRkU."), resourceCulture);
            }
        }
        
        internal static string itAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym 06XG1iaGc."), resourceCulture);
            }
        }
        
        internal static string itAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym06X V1iZ2w."), resourceCulture);
            }
        }
        
        internal static string itBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym07 bmJlXQ.."), resourceCulture);
            }
        }
        
        internal static string itClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym08ZV p sbBk 9 Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string itCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym08aGZ mbm dibXI."), resourceCulture);
            }
        }
        
        internal static string itData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym0 9 Wm1a"), resourceCulture);
            }
        }
        
        internal static string itDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y m09W m1aW1p sXg.."), resourceCulture);
            }
        }
        
        internal static string itDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym 09Wm 1aW1psXhk 9 Y lpga1pm"), resourceCulture);
            }
        }
        
        internal static string itDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym 0 9XltuYA.."), resourceCulture);
            }
        }
        
        internal static string itDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym09Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string itEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym0 ,XWJt"), resourceCulture);
            }
        }
        
        internal static string itFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym0-YmVe"), resourceCulture);
            }
        }
        
        internal static string itFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym 0-aGtm Wm0."), resourceCulture);
            }
        }
        
        internal static string itFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym0-a1pmXmw."), resourceCulture);
            }
        }
        
        internal static string itHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1B XmVp"), resourceCulture);
            }
        }
        
        internal static string itImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y m1CZ lpgXg.."), resourceCulture);
            }
        }
        
        internal static string itLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1FWnJobm0."), resourceCulture);
            }
        }
        
        internal static string itMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1 GWlx raGw."), resourceCulture);
            }
        }
        
        internal static string itProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1Ja2hjXlxt"), resourceCulture);
            }
        }
        
        internal static string itQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1Kbl5 r cg.."), resourceCulture);
            }
        }
        
        internal static string itQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym 1 Kb l5 rchk 9XmxiYGdeaw.."), resourceCulture);
            }
        }
        
        internal static string itRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y m 1 LXl9a XG1oaw.."), resourceCulture);
            }
        }
        
        internal static string itResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1LXmxobmtcX mw."), resourceCulture);
            }
        }
        
        internal static string itSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1MX GF eZlo."), resourceCulture);
            }
        }
        
        internal static string itStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym 1 MbXJlXmw."), resourceCulture);
            }
        }
        
        internal static string itTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym 1NWlt lXg.."), resourceCulture);
            }
        }
        
        internal static string itTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1NWltlXhk9Xmx iYGde aw.."), resourceCulture);
            }
        }
        
        internal static string itTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y m1NXlpm"), resourceCulture);
            }
        }
        
        internal static string itTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1NX mxt"), resourceCulture);
            }
        }
        
        internal static string itTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1NaGhlbA.."), resourceCulture);
            }
        }
        
        internal static string itView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1PY l5w"), resourceCulture);
            }
        }
        
        internal static string itWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y m1Q Ym ddaHA."), resourceCulture);
            }
        }
        
        internal static string itXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Ym1RRkU."), resourceCulture);
            }
        }
        
        internal static string jaAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o6XG1 iaGc."), resourceCulture);
            }
        }
        
        internal static string jaAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o6XV1iZ2w."), resourceCulture);
            }
        }
        
        internal static string jaBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o7bmJlXQ.."), resourceCulture);
            }
        }
        
        internal static string jaClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1 o8ZVpsbB k9 Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string jaCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1 o8 aGZmb mdibXI."), resourceCulture);
            }
        }
        
        internal static string jaData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1o9Wm1a"), resourceCulture);
            }
        }
        
        internal static string jaDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o9Wm1aW1 ps Xg.."), resourceCulture);
            }
        }
        
        internal static string jaDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1 o 9Wm1aW 1psXhk9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string jaDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o9XltuYA.."), resourceCulture);
            }
        }
        
        internal static string jaDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string jaEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1o,XWJt"), resourceCulture);
            }
        }
        
        internal static string jaFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o-YmVe"), resourceCulture);
            }
        }
        
        internal static string jaFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o-aGtm Wm0."), resourceCulture);
            }
        }
        
        internal static string jaFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1o -a1pmXmw."), resourceCulture);
            }
        }
        
        internal static string jaHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1p B XmVp"), resourceCulture);
            }
        }
        
        internal static string jaImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1pC Zlp gXg.."), resourceCulture);
            }
        }
        
        internal static string jaLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1 p FWnJobm0."), resourceCulture);
            }
        }
        
        internal static string jaMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1 pGWlxraGw."), resourceCulture);
            }
        }
        
        internal static string jaProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pJa2hjX lxt"), resourceCulture);
            }
        }
        
        internal static string jaQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1 pKbl5rcg.."), resourceCulture);
            }
        }
        
        internal static string jaQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pKbl5r c h k 9XmxiY Gdeaw.."), resourceCulture);
            }
        }
        
        internal static string jaRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1 pLXl9aX G1oaw.."), resourceCulture);
            }
        }
        
        internal static string jaResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pLXmxobmtcX mw."), resourceCulture);
            }
        }
        
        internal static string jaSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1 pMXGF eZlo."), resourceCulture);
            }
        }
        
        internal static string jaStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1pMbXJlXmw."), resourceCulture);
            }
        }
        
        internal static string jaTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pNWltlXg.."), resourceCulture);
            }
        }
        
        internal static string jaTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pN WltlXhk9 XmxiYGdeaw.."), resourceCulture);
            }
        }
        
        internal static string jaTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1p NXlpm"), resourceCulture);
            }
        }
        
        internal static string jaTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pNX mxt"), resourceCulture);
            }
        }
        
        internal static string jaTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pNaGhlbA.."), resourceCulture);
            }
        }
        
        internal static string jaView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y1pPY l5w"), resourceCulture);
            }
        }
        
        internal static string jaWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1pQ Ymd daHA."), resourceCulture);
            }
        }
        
        internal static string jaXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Y 1pRRkU."), resourceCulture);
            }
        }
        
        internal static string koAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg6XG1i aGc."), resourceCulture);
            }
        }
        
        internal static string koAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg6XV1iZ2w."), resourceCulture);
            }
        }
        
        internal static string koBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg 7bmJlXQ.."), resourceCulture);
            }
        }
        
        internal static string koClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZG g8ZVpsbBk9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string koCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Z Gg8aGZmbmdibXI."), resourceCulture);
            }
        }
        
        internal static string koData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZG g9Wm1a"), resourceCulture);
            }
        }
        
        internal static string koDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg9Wm1aW1psXg.."), resourceCulture);
            }
        }
        
        internal static string koDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg9Wm1aW1psXhk9Y l pga1pm"), resourceCulture);
            }
        }
        
        internal static string koDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg 9 XltuYA.."), resourceCulture);
            }
        }
        
        internal static string koDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZG g9Ylpga1pm"), resourceCulture);
            }
        }
        
        internal static string koEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Z Gg,XWJt"), resourceCulture);
            }
        }
        
        internal static string koFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg - YmVe"), resourceCulture);
            }
        }
        
        internal static string koFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Z Gg- aGtmWm0."), resourceCulture);
            }
        }
        
        internal static string koFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGg- a 1 pmXmw."), resourceCulture);
            }
        }
        
        internal static string koHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGh B XmVp"), resourceCulture);
            }
        }
        
        internal static string koImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhCZ lpgXg.."), resourceCulture);
            }
        }
        
        internal static string koLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhF WnJobm0."), resourceCulture);
            }
        }
        
        internal static string koMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGh GWlxraGw."), resourceCulture);
            }
        }
        
        internal static string koProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhJa2hj Xlxt"), resourceCulture);
            }
        }
        
        internal static string koQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZG hK b l5rcg.."), resourceCulture);
            }
        }
        
        internal static string koQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhKbl5rchk9XmxiYGdeaw.."), resourceCulture);
            }
        }
        
        internal static string koRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhLXl9aXG1o aw.."), resourceCulture);
            }
        }
        
        internal static string koResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Z GhLXmxo bmt cXmw."), resourceCulture);
            }
        }
        
        internal static string koSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhM XGFeZlo."), resourceCulture);
            }
        }
        
        internal static string koStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhMbXJlXmw."), resourceCulture);
            }
        }
        
        internal static string koTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhNW l tlXg.."), resourceCulture);
            }
        }
        
        internal static string koTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhNWltlXhk9X m xiYGdeaw.."), resourceCulture);
            }
        }
        
        internal static string koTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZG hNXlpm"), resourceCulture);
            }
        }
        
        internal static string koTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("Z GhNXmxt"), resourceCulture);
            }
        }
        
        internal static string koTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZG h NaG hlbA.."), resourceCulture);
            }
        }
        
        internal static string koView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhPYl5w"), resourceCulture);
            }
        }
        
        internal static string koWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGh QY mddaHA."), resourceCulture);
            }
        }
        
        internal static string koXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("ZGhRR kU."), resourceCulture);
            }
        }
        
        internal static string zh_CHSAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2 EmPEFMOlxtYmhn"), resourceCulture);
            }
        }
        
        internal static string zh_CHSAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFMOl 1dYmds"), resourceCulture);
            }
        }
        
        internal static string zh_CHSBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPE FMO25iZV0."), resourceCulture);
            }
        }
        
        internal static string zh_CHSClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2 E mPEFMPGVab GwZPW JaYGtaZg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPEFM PG h mZm5nYm1y"), resourceCulture);
            }
        }
        
        internal static string zh_CHSData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPEFMPVptWg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmP EF MPVptWl tabF4."), resourceCulture);
            }
        }
        
        internal static string zh_CHSDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E m PE FMPVp tWltabF4ZPWJ aYGtaZg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPE F MPV 5bbmA."), resourceCulture);
            }
        }
        
        internal static string zh_CHSDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFMPWJaYGta Zg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFMPl1ibQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em PEFMP2JlXg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPE FMP2hr Zlpt"), resourceCulture);
            }
        }
        
        internal static string zh_CHSFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2EmPE FMP2taZl5s"), resourceCulture);
            }
        }
        
        internal static string zh_CHSHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2 EmP E FMQV5laQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2 EmPEFMQmZaYF4."), resourceCulture);
            }
        }
        
        internal static string zh_CHSLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFMRVp yaG5t"), resourceCulture);
            }
        }
        
        internal static string zh_CHSMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em PEFMRlpca2hs"), resourceCulture);
            }
        }
        
        internal static string zh_CHSProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mP EFMSWtoY15cbQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPEFMSm5e a3I."), resourceCulture);
            }
        }
        
        internal static string zh_CHSQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em P EF MSm5ea3IZP V 5s YmBnXms."), resourceCulture);
            }
        }
        
        internal static string zh_CHSRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em PEFM S1 5f WlxtaGs."), resourceCulture);
            }
        }
        
        internal static string zh_CHSResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEF MS1 5 saG5rXF5s"), resourceCulture);
            }
        }
        
        internal static string zh_CHSSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmP EFMTF xhXmZa"), resourceCulture);
            }
        }
        
        internal static string zh_CHSStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2 EmPEF MTG1yZV5s"), resourceCulture);
            }
        }
        
        internal static string zh_CHSTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFM TVpbZV4."), resourceCulture);
            }
        }
        
        internal static string zh_CHSTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFM TVpbZV4Z PV5sYmBnXms."), resourceCulture);
            }
        }
        
        internal static string zh_CHSTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2 E mPEFMTV5aZg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2EmP EFM TV5sbQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFMTW ho ZWw."), resourceCulture);
            }
        }
        
        internal static string zh_CHSView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em P EFMT 2JecA.."), resourceCulture);
            }
        }
        
        internal static string zh_CHSWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEF MUGJnXWhw"), resourceCulture);
            }
        }
        
        internal static string zh_CHSXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFMUUZF"), resourceCulture);
            }
        }
        
        internal static string zh_CHTAction {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2EmPEFNOlxtYmhn"), resourceCulture);
            }
        }
        
        internal static string zh_CHTAddins {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNOl1dYmds"), resourceCulture);
            }
        }
        
        internal static string zh_CHTBuild {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNO2 5 iZV0."), resourceCulture);
            }
        }
        
        internal static string zh_CHTClass_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2 EmPEFN PGV abG wZPWJaYGtaZg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTCommunity {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2 EmPEFN P GhmZm5nYm1y"), resourceCulture);
            }
        }
        
        internal static string zh_CHTData {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E m PE FNPVptWg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTDatabase {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPEFNPVptWltabF4."), resourceCulture);
            }
        }
        
        internal static string zh_CHTDatabase_Diagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFN PVp t WltabF4 ZPWJaYGtaZg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTDebug {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em PE FNPV5bbmA."), resourceCulture);
            }
        }
        
        internal static string zh_CHTDiagram {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2EmPEFNPWJ a YGtaZg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTEdit {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em P EFN Pl1ibQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTFile {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2EmPE F NP 2JlXg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTFormat {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2EmPEFNP2hrZlpt"), resourceCulture);
            }
        }
        
        internal static string zh_CHTFrames {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmP EFNP2taZl5s"), resourceCulture);
            }
        }
        
        internal static string zh_CHTHelp {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmP EFNQV5 laQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTImage {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2 E mPEFNQmZaYF4."), resourceCulture);
            }
        }
        
        internal static string zh_CHTLayout {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPEFNRVpyaG5t"), resourceCulture);
            }
        }
        
        internal static string zh_CHTMacros {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em PEF NRlpca2hs"), resourceCulture);
            }
        }
        
        internal static string zh_CHTProject {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNSWtoY1 5c bQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTQuery {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em PE FN Sm5ea3I."), resourceCulture);
            }
        }
        
        internal static string zh_CHTQuery_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNSm5ea3I ZPV5s YmBnXms."), resourceCulture);
            }
        }
        
        internal static string zh_CHTRefactor {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNS15fWlxtaGs."), resourceCulture);
            }
        }
        
        internal static string zh_CHTResources {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEF NS1 5saG5rXF5s"), resourceCulture);
            }
        }
        
        internal static string zh_CHTSchema {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNTFxhXmZa"), resourceCulture);
            }
        }
        
        internal static string zh_CHTStyles {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNTG1 yZV5s"), resourceCulture);
            }
        }
        
        internal static string zh_CHTTable {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2EmPEFNTVpbZV4."), resourceCulture);
            }
        }
        
        internal static string zh_CHTTable_Designer {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmP EFNT VpbZV 4 ZPV5 sYmBnXms."), resourceCulture);
            }
        }
        
        internal static string zh_CHTTeam {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2Em PEFNTV5aZg.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTTest {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2Em PEFNTV5s bQ.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTTools {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2EmPEFNTWhoZ Ww."), resourceCulture);
            }
        }
        
        internal static string zh_CHTView {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPEFNT2JecA.."), resourceCulture);
            }
        }
        
        internal static string zh_CHTWindow {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c 2E mPEFNU GJnXWhw"), resourceCulture);
            }
        }
        
        internal static string zh_CHTXML {
            get {
                return ResourceManager.GetString(zz558z.zz1af4zz("c2E mPEFNUUZF"), resourceCulture);
            }
        }
    }
}
