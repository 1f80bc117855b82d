namespace PelneLin {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Resources;

    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class LocalizedMenuNames {
        private static ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal LocalizedMenuNames() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    ResourceManager manager = new ResourceManager(StringDecoder.Decode("Pmd ta2JaZ0 xobmtcXk xeWmtcYSc8aG ZmWmddO1pr"), typeof(LocalizedMenuNames).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string deAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV46XG1iaGc."), resourceCulture); }
        }

        internal static string deAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("X V4 6X V1iZ2w."), resourceCulture); }
        }

        internal static string deBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV47bmJlX Q.."), resourceCulture); }
        }

        internal static string deClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV48ZVpsbBk9Ylpga 1pm"), resourceCulture); }
        }

        internal static string deCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV48aGZmbm dibXI."), resourceCulture); }
        }

        internal static string deData {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV4 9Wm1a"), resourceCulture); }
        }

        internal static string deDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV49Wm1aW1p sXg.."), resourceCulture); }
        }

        internal static string deDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("X V49Wm 1 aW1psXhk9Ylpga1pm"), resourceCulture); }
        }

        internal static string deDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV49Xl tuYA.."), resourceCulture); }
        }

        internal static string deDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV49Y lp ga1pm"), resourceCulture); }
        }

        internal static string deEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("X V4,XWJt"), resourceCulture); }
        }

        internal static string deFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV4-Y mVe"), resourceCulture); }
        }

        internal static string deFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV4-aGtmWm0."), resourceCulture); }
        }

        internal static string deFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV 4- a1p mXmw."), resourceCulture); }
        }

        internal static string deHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5BXmVp"), resourceCulture); }
        }

        internal static string deImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5CZlpgXg.."), resourceCulture); }
        }

        internal static string deLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5FWnJobm0."), resourceCulture); }
        }

        internal static string deMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5GWlxraGw."), resourceCulture); }
        }

        internal static string deProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("X V 5Ja2hjXlxt"), resourceCulture); }
        }

        internal static string deQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("X V5Kbl 5rcg.."), resourceCulture); }
        }

        internal static string deQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5 Kbl5rchk9XmxiYG deaw.."), resourceCulture); }
        }

        internal static string deRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5LXl 9aXG1oaw.."), resourceCulture); }
        }

        internal static string deResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5LXmxobm tcXmw."), resourceCulture); }
        }

        internal static string deSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5MXGF e Zlo."), resourceCulture); }
        }

        internal static string deStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV 5MbX J lXmw."), resourceCulture); }
        }

        internal static string deTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5NWl tlXg.."), resourceCulture); }
        }

        internal static string deTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5 NWltl Xhk 9 XmxiYGdeaw.."), resourceCulture); }
        }

        internal static string deTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5NXlpm"), resourceCulture); }
        }

        internal static string deTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5NXmxt"), resourceCulture); }
        }

        internal static string deTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5NaGhlb A.."), resourceCulture); }
        }

        internal static string deView {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5PYl5w"), resourceCulture); }
        }

        internal static string deWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5Q YmddaHA."), resourceCulture); }
        }

        internal static string deXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("XV5 RRkU."), resourceCulture); }
        }

        internal static string enAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mc6 XG 1iaGc."), resourceCulture); }
        }

        internal static string enAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc6XV1iZ2w."), resourceCulture); }
        }

        internal static string enBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc 7bmJl XQ.."), resourceCulture); }
        }

        internal static string enClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc8ZVpsbBk 9Ylpga1pm"), resourceCulture); }
        }

        internal static string enCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc8aGZmb mdibXI."), resourceCulture); }
        }

        internal static string enData {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mc9Wm1a"), resourceCulture); }
        }

        internal static string enDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mc9Wm1aW1psXg.."), resourceCulture); }
        }

        internal static string enDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc 9W m1aW1psXhk 9Yl pga1pm"), resourceCulture); }
        }

        internal static string enDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc9Xlt uYA.."), resourceCulture); }
        }

        internal static string enDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc9Y lpga1pm"), resourceCulture); }
        }

        internal static string enEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc, XWJt"), resourceCulture); }
        }

        internal static string enFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc-YmVe"), resourceCulture); }
        }

        internal static string enFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc-aGt m Wm0."), resourceCulture); }
        }

        internal static string enFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmc-a1 pmXmw."), resourceCulture); }
        }

        internal static string enHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmd BXmVp"), resourceCulture); }
        }

        internal static string enImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdCZ lp gXg.."), resourceCulture); }
        }

        internal static string enLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm dFWnJobm0."), resourceCulture); }
        }

        internal static string enMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdGWl x raGw."), resourceCulture); }
        }

        internal static string enProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdJa2hjXlxt"), resourceCulture); }
        }

        internal static string enQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("X m d Kbl5rcg.."), resourceCulture); }
        }

        internal static string enQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm dKbl5rchk9 XmxiYGdeaw.."), resourceCulture); }
        }

        internal static string enRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdLXl9a XG1oaw.."), resourceCulture); }
        }

        internal static string enResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdLXmxobmtcXmw."), resourceCulture); }
        }

        internal static string enSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmd MX GF eZlo."), resourceCulture); }
        }

        internal static string enStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdMb XJlXmw."), resourceCulture); }
        }

        internal static string enTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdNWltlXg.."), resourceCulture); }
        }

        internal static string enTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmd N WltlXhk9 Xmx iYGdeaw.."), resourceCulture); }
        }

        internal static string enTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mdNXlpm"), resourceCulture); }
        }

        internal static string enTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdNX mxt"), resourceCulture); }
        }

        internal static string enTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mdNaGhl bA.."), resourceCulture); }
        }

        internal static string enView {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmdPYl5w"), resourceCulture); }
        }

        internal static string enWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmd Q YmddaHA."), resourceCulture); }
        }

        internal static string enXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm dR RkU."), resourceCulture); }
        }

        internal static string esAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mw6XG1iaGc."), resourceCulture); }
        }

        internal static string esAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw6XV1iZ2w."), resourceCulture); }
        }

        internal static string esBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mw7 bmJlXQ.."), resourceCulture); }
        }

        internal static string esClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw8ZV p sbBk9 Ylpga1pm"), resourceCulture); }
        }

        internal static string esCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw8aGZm bmdi bXI."), resourceCulture); }
        }

        internal static string esData {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw9Wm1a"), resourceCulture); }
        }

        internal static string esDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw 9Wm1aW1psXg.."), resourceCulture); }
        }

        internal static string esDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw9Wm1a W1ps Xhk 9Ylpga1pm"), resourceCulture); }
        }

        internal static string esDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm w9Xltu YA.."), resourceCulture); }
        }

        internal static string esDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mw9Yl pga1pm"), resourceCulture); }
        }

        internal static string esEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw ,XWJt"), resourceCulture); }
        }

        internal static string esFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw- YmVe"), resourceCulture); }
        }

        internal static string esFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmw-aG tmWm0."), resourceCulture); }
        }

        internal static string esFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm w-a1pmXmw."), resourceCulture); }
        }

        internal static string esHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm xBXmVp"), resourceCulture); }
        }

        internal static string esImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mxCZlpgXg.."), resourceCulture); }
        }

        internal static string esLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxFWnJobm0."), resourceCulture); }
        }

        internal static string esMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxGWlx r aGw."), resourceCulture); }
        }

        internal static string esProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxJa2 hjXlxt"), resourceCulture); }
        }

        internal static string esQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxKbl5rc g.."), resourceCulture); }
        }

        internal static string esQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmx K bl5rchk9Xmx iYGdeaw.."), resourceCulture); }
        }

        internal static string esRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm x LXl9aX G1oaw.."), resourceCulture); }
        }

        internal static string esResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxLXmxobm tcXmw."), resourceCulture); }
        }

        internal static string esSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("X m xMXGF eZlo."), resourceCulture); }
        }

        internal static string esStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxM bXJlXmw."), resourceCulture); }
        }

        internal static string esTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxNWltl Xg.."), resourceCulture); }
        }

        internal static string esTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxNWltl Xhk9XmxiYGd eaw.."), resourceCulture); }
        }

        internal static string esTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("X mxN Xlpm"), resourceCulture); }
        }

        internal static string esTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxN Xmxt"), resourceCulture); }
        }

        internal static string esTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmx NaGhl bA.."), resourceCulture); }
        }

        internal static string esView {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xm xPYl5w"), resourceCulture); }
        }

        internal static string esWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("XmxQY mddaHA."), resourceCulture); }
        }

        internal static string esXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("Xmx R RkU."), resourceCulture); }
        }

        internal static string frAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("X 2s 6XG 1iaGc."), resourceCulture); }
        }

        internal static string frAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s 6XV1iZ2w."), resourceCulture); }
        }

        internal static string frBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s7bmJ lXQ.."), resourceCulture); }
        }

        internal static string frClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s8ZV ps bBk9Ylpga1pm"), resourceCulture); }
        }

        internal static string frCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s 8a GZ mbmdibXI."), resourceCulture); }
        }

        internal static string frData {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s9Wm1a"), resourceCulture); }
        }

        internal static string frDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s9W m 1 aW1psXg.."), resourceCulture); }
        }

        internal static string frDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("X 2s9W m1aW 1 psXhk9Y lpga1pm"), resourceCulture); }
        }

        internal static string frDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s9XltuYA.."), resourceCulture); }
        }

        internal static string frDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s9Ylpg a1pm"), resourceCulture); }
        }

        internal static string frEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("X 2s, XWJt"), resourceCulture); }
        }

        internal static string frFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s-YmVe"), resourceCulture); }
        }

        internal static string frFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2s-aGtmWm0."), resourceCulture); }
        }

        internal static string frFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2 s-a1pmXmw."), resourceCulture); }
        }

        internal static string frHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tBXmVp"), resourceCulture); }
        }

        internal static string frImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tCZ lpgXg.."), resourceCulture); }
        }

        internal static string frLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tF W nJ obm0."), resourceCulture); }
        }

        internal static string frMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tGWl xr aGw."), resourceCulture); }
        }

        internal static string frProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tJ a2 hjXlxt"), resourceCulture); }
        }

        internal static string frQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tKbl5 rcg.."), resourceCulture); }
        }

        internal static string frQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tKbl5rchk9 X mx i YGdeaw.."), resourceCulture); }
        }

        internal static string frRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tLXl9aXG1o aw.."), resourceCulture); }
        }

        internal static string frResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tLXmxobmt cXmw."), resourceCulture); }
        }

        internal static string frSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2t MXGFeZlo."), resourceCulture); }
        }

        internal static string frStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("X 2tMbXJlXmw."), resourceCulture); }
        }

        internal static string frTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tNWltlXg.."), resourceCulture); }
        }

        internal static string frTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("X 2tNW ltlXhk9Xmx i YGdeaw.."), resourceCulture); }
        }

        internal static string frTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tNXlpm"), resourceCulture); }
        }

        internal static string frTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tNX mxt"), resourceCulture); }
        }

        internal static string frTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2 t N aGhlbA.."), resourceCulture); }
        }

        internal static string frView {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tPY l5w"), resourceCulture); }
        }

        internal static string frWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2t QYmddaHA."), resourceCulture); }
        }

        internal static string frXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("X2tRRkU."), resourceCulture); }
        }

        internal static string itAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym06XG1iaGc."), resourceCulture); }
        }

        internal static string itAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym06XV 1iZ2w."), resourceCulture); }
        }

        internal static string itBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym07bmJlX Q.."), resourceCulture); }
        }

        internal static string itClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym08ZVpsbB k 9Ylp ga1pm"), resourceCulture); }
        }

        internal static string itCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym0 8 aG Zm bmdibXI."), resourceCulture); }
        }

        internal static string itData {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym 0 9Wm1a"), resourceCulture); }
        }

        internal static string itDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym 09 Wm1aW 1psXg.."), resourceCulture); }
        }

        internal static string itDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym09W m1aW 1p sXhk9 Ylpga1pm"), resourceCulture); }
        }

        internal static string itDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym 09XltuYA.."), resourceCulture); }
        }

        internal static string itDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym0 9Y lpga1pm"), resourceCulture); }
        }

        internal static string itEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym0,X WJt"), resourceCulture); }
        }

        internal static string itFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym0-YmVe"), resourceCulture); }
        }

        internal static string itFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym0-a G tmWm0."), resourceCulture); }
        }

        internal static string itFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym 0 -a 1 pmXmw."), resourceCulture); }
        }

        internal static string itHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1BXmVp"), resourceCulture); }
        }

        internal static string itImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1CZlpgX g.."), resourceCulture); }
        }

        internal static string itLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y m 1FWn Jobm0."), resourceCulture); }
        }

        internal static string itMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y m1G W lxraGw."), resourceCulture); }
        }

        internal static string itProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1 Ja2hjXlxt"), resourceCulture); }
        }

        internal static string itQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym 1K bl 5rcg.."), resourceCulture); }
        }

        internal static string itQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1Kb l 5rc h k9 X mxiYGdeaw.."), resourceCulture); }
        }

        internal static string itRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y m1LXl 9aXG1oaw.."), resourceCulture); }
        }

        internal static string itResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1LXmxobm tcXmw."), resourceCulture); }
        }

        internal static string itSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1MXGFeZlo."), resourceCulture); }
        }

        internal static string itStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1 MbXJlXmw."), resourceCulture); }
        }

        internal static string itTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1 NWlt lXg.."), resourceCulture); }
        }

        internal static string itTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1N WltlXhk 9XmxiYGdeaw.."), resourceCulture); }
        }

        internal static string itTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1 NXlpm"), resourceCulture); }
        }

        internal static string itTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1NXmxt"), resourceCulture); }
        }

        internal static string itTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1 Na GhlbA.."), resourceCulture); }
        }

        internal static string itView {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1PY l5w"), resourceCulture); }
        }

        internal static string itWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1QY mdd aHA."), resourceCulture); }
        }

        internal static string itXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("Ym1RRkU."), resourceCulture); }
        }

        internal static string jaAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o 6XG1iaGc."), resourceCulture); }
        }

        internal static string jaAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o6XV1 iZ2w."), resourceCulture); }
        }

        internal static string jaBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o7bmJlXQ.."), resourceCulture); }
        }

        internal static string jaClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o8Z VpsbBk9Ylpga1pm"), resourceCulture); }
        }

        internal static string jaCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y 1o8aGZmbmdibXI."), resourceCulture); }
        }

        internal static string jaData {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y 1o9Wm1a"), resourceCulture); }
        }

        internal static string jaDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o9Wm1 aW 1psXg.."), resourceCulture); }
        }

        internal static string jaDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o9Wm1aW1p sXhk 9Ylpga1pm"), resourceCulture); }
        }

        internal static string jaDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o 9X ltuYA.."), resourceCulture); }
        }

        internal static string jaDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1 o 9Ylpga1pm"), resourceCulture); }
        }

        internal static string jaEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y 1 o,XWJt"), resourceCulture); }
        }

        internal static string jaFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o-YmVe"), resourceCulture); }
        }

        internal static string jaFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o-aGtmW m0."), resourceCulture); }
        }

        internal static string jaFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1o -a1pmXmw."), resourceCulture); }
        }

        internal static string jaHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pB XmVp"), resourceCulture); }
        }

        internal static string jaImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pC Zlp gXg.."), resourceCulture); }
        }

        internal static string jaLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1 pFW nJ obm0."), resourceCulture); }
        }

        internal static string jaMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pGWlxr aGw."), resourceCulture); }
        }

        internal static string jaProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pJa2 hjXlxt"), resourceCulture); }
        }

        internal static string jaQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pKbl5r cg.."), resourceCulture); }
        }

        internal static string jaQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pKbl5rchk9XmxiY Gdeaw.."), resourceCulture); }
        }

        internal static string jaRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pLXl9a XG1oaw.."), resourceCulture); }
        }

        internal static string jaResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pLXmx obm tcXmw."), resourceCulture); }
        }

        internal static string jaSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pMXGFeZlo."), resourceCulture); }
        }

        internal static string jaStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1p MbXJlXmw."), resourceCulture); }
        }

        internal static string jaTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y 1p NWltlXg.."), resourceCulture); }
        }

        internal static string jaTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1 pNWl t lXhk9X mxiYGdeaw.."), resourceCulture); }
        }

        internal static string jaTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pNXlpm"), resourceCulture); }
        }

        internal static string jaTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pNXmxt"), resourceCulture); }
        }

        internal static string jaTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pNaGhlbA.."), resourceCulture); }
        }

        internal static string jaView {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pP Yl5w"), resourceCulture); }
        }

        internal static string jaWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1pQYmdda HA."), resourceCulture); }
        }

        internal static string jaXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("Y1 pRRkU."), resourceCulture); }
        }

        internal static string koAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZG g6XG 1iaGc."), resourceCulture); }
        }

        internal static string koAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGg6X V 1iZ2w."), resourceCulture); }
        }

        internal static string koBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("Z Gg7 bmJlXQ.."), resourceCulture); }
        }

        internal static string koClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("Z G g 8ZVpsbB k9 Ylpga1pm"), resourceCulture); }
        }

        internal static string koCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZG g8 aGZmb mdibXI."), resourceCulture); }
        }

        internal static string koData {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGg9W m1a"), resourceCulture); }
        }

        internal static string koDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZG g9W m1aW1psXg.."), resourceCulture); }
        }

        internal static string koDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGg9Wm1aW1psXhk9Ylpg a1pm"), resourceCulture); }
        }

        internal static string koDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("Z Gg9X l tuYA.."), resourceCulture); }
        }

        internal static string koDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGg9 Yl p ga1pm"), resourceCulture); }
        }

        internal static string koEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("Z G g,XWJt"), resourceCulture); }
        }

        internal static string koFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGg-YmVe"), resourceCulture); }
        }

        internal static string koFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZG g-aG tmWm0."), resourceCulture); }
        }

        internal static string koFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGg-a1pmX mw."), resourceCulture); }
        }

        internal static string koHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGh BXmVp"), resourceCulture); }
        }

        internal static string koImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZG hCZlpgXg.."), resourceCulture); }
        }

        internal static string koLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhFWnJob m0."), resourceCulture); }
        }

        internal static string koMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhGW lxraGw."), resourceCulture); }
        }

        internal static string koProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhJa2 hjXlxt"), resourceCulture); }
        }

        internal static string koQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("Z GhKbl5rcg.."), resourceCulture); }
        }

        internal static string koQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("Z GhKb l 5rch k 9Xm xiYGdeaw.."), resourceCulture); }
        }

        internal static string koRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZG hLXl 9aXG1oaw.."), resourceCulture); }
        }

        internal static string koResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhLXmxobm t cXmw."), resourceCulture); }
        }

        internal static string koSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhMXGFeZlo."), resourceCulture); }
        }

        internal static string koStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhMb XJl Xmw."), resourceCulture); }
        }

        internal static string koTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZG hNWltlXg.."), resourceCulture); }
        }

        internal static string koTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhN Wltl X hk9Xmxi Y Gdeaw.."), resourceCulture); }
        }

        internal static string koTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhNXlpm"), resourceCulture); }
        }

        internal static string koTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhNXmxt"), resourceCulture); }
        }

        internal static string koTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhNaGhlbA.."), resourceCulture); }
        }

        internal static string koView {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhPYl5w"), resourceCulture); }
        }

        internal static string koWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhQYmddaHA."), resourceCulture); }
        }

        internal static string koXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("ZGhRRkU."), resourceCulture); }
        }

        internal static string zh_CHSAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2Em PEFM OlxtYmhn"), resourceCulture); }
        }

        internal static string zh_CHSAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 EmPEFMOl1dYmds"), resourceCulture); }
        }

        internal static string zh_CHSBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 E mPEFMO25iZV0."), resourceCulture); }
        }

        internal static string zh_CHSClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPE FMP GVab GwZPWJ a YGtaZg.."), resourceCulture); }
        }

        internal static string zh_CHSCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2 EmPE FMP GhmZm5nYm1y"), resourceCulture); }
        }

        internal static string zh_CHSData {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEF M PVp tWg.."), resourceCulture); }
        }

        internal static string zh_CHSDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPEFMPVptWltabF4."), resourceCulture); }
        }

        internal static string zh_CHSDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPEFM PV ptWltabF4ZPWJaYG taZg.."), resourceCulture); }
        }

        internal static string zh_CHSDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmP EFM PV5bbmA."), resourceCulture); }
        }

        internal static string zh_CHSDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFM PWJaYGtaZg.."), resourceCulture); }
        }

        internal static string zh_CHSEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPEFMPl1 ibQ.."), resourceCulture); }
        }

        internal static string zh_CHSFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEF M P2JlXg.."), resourceCulture); }
        }

        internal static string zh_CHSFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPEFMP2hrZlpt"), resourceCulture); }
        }

        internal static string zh_CHSFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmP EFM P2taZl5s"), resourceCulture); }
        }

        internal static string zh_CHSHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 EmP EFMQV5laQ.."), resourceCulture); }
        }

        internal static string zh_CHSImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFMQm ZaYF4."), resourceCulture); }
        }

        internal static string zh_CHSLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2Em PEFMRVpyaG5t"), resourceCulture); }
        }

        internal static string zh_CHSMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmPEFMRlpc a2hs"), resourceCulture); }
        }

        internal static string zh_CHSProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 EmPEFMSWtoY15c bQ.."), resourceCulture); }
        }

        internal static string zh_CHSQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E m PEF MS m5ea3I."), resourceCulture); }
        }

        internal static string zh_CHSQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFMSm5ea3I ZPV 5sYm BnXms."), resourceCulture); }
        }

        internal static string zh_CHSRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFMS15fWl xtaGs."), resourceCulture); }
        }

        internal static string zh_CHSResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFMS 15sa G5rXF5s"), resourceCulture); }
        }

        internal static string zh_CHSSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFMTFxhXmZa"), resourceCulture); }
        }

        internal static string zh_CHSStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPE FM TG1yZV5s"), resourceCulture); }
        }

        internal static string zh_CHSTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmPEFMTVpbZV4."), resourceCulture); }
        }

        internal static string zh_CHSTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2Em PEFMTV pbZV4 ZP V 5sYmBnXms."), resourceCulture); }
        }

        internal static string zh_CHSTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2Em PEFMTV5aZg.."), resourceCulture); }
        }

        internal static string zh_CHSTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFMTV5s bQ.."), resourceCulture); }
        }

        internal static string zh_CHSTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmPEFMTWho ZWw."), resourceCulture); }
        }

        internal static string zh_CHSView {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPE F MT2JecA.."), resourceCulture); }
        }

        internal static string zh_CHSWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPEFMUGJ nXWhw"), resourceCulture); }
        }

        internal static string zh_CHSXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mP EFMUUZF"), resourceCulture); }
        }

        internal static string zh_CHTAction {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPEFNOlxtYmhn"), resourceCulture); }
        }

        internal static string zh_CHTAddins {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFNOl1dYmds"), resourceCulture); }
        }

        internal static string zh_CHTBuild {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 E m PEFN O 25iZV0."), resourceCulture); }
        }

        internal static string zh_CHTClass_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFN PGVabGwZ PWJ aY GtaZg.."), resourceCulture); }
        }

        internal static string zh_CHTCommunity {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmP EFNPGhmZm 5nYm1y"), resourceCulture); }
        }

        internal static string zh_CHTData {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmPEFNP VptWg.."), resourceCulture); }
        }

        internal static string zh_CHTDatabase {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2 EmPEFNP VptW ltabF4."), resourceCulture); }
        }

        internal static string zh_CHTDatabase_Diagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmP EFNPVptWltabF4ZPWJaYG taZg.."), resourceCulture); }
        }

        internal static string zh_CHTDebug {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmPEFNPV 5bbmA."), resourceCulture); }
        }

        internal static string zh_CHTDiagram {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFNPWJa YG taZg.."), resourceCulture); }
        }

        internal static string zh_CHTEdit {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2Em PEFNPl1ibQ.."), resourceCulture); }
        }

        internal static string zh_CHTFile {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFNP 2JlXg.."), resourceCulture); }
        }

        internal static string zh_CHTFormat {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2Em P EFNP2hrZlpt"), resourceCulture); }
        }

        internal static string zh_CHTFrames {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEF NP2taZl5s"), resourceCulture); }
        }

        internal static string zh_CHTHelp {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmPEF N Q V5laQ.."), resourceCulture); }
        }

        internal static string zh_CHTImage {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFN QmZa YF4."), resourceCulture); }
        }

        internal static string zh_CHTLayout {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 EmPEFN R VpyaG5t"), resourceCulture); }
        }

        internal static string zh_CHTMacros {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEF N Rlpca2hs"), resourceCulture); }
        }

        internal static string zh_CHTProject {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEF NSW toY15cbQ.."), resourceCulture); }
        }

        internal static string zh_CHTQuery {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E m PE FNSm5ea3I."), resourceCulture); }
        }

        internal static string zh_CHTQuery_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFNSm5ea3IZPV5s YmBnXms."), resourceCulture); }
        }

        internal static string zh_CHTRefactor {
            get { return ResourceManager.GetString(StringDecoder.Decode("c 2EmPEFNS 15fWl xtaGs."), resourceCulture); }
        }

        internal static string zh_CHTResources {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmP EFNS1 5saG5rXF5s"), resourceCulture); }
        }

        internal static string zh_CHTSchema {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFNTFxhX mZa"), resourceCulture); }
        }

        internal static string zh_CHTStyles {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2E mPEFNTG1yZV5s"), resourceCulture); }
        }

        internal static string zh_CHTTable {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFNTVpbZV4."), resourceCulture); }
        }

        internal static string zh_CHTTable_Designer {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEFNTVp bZV4ZPV5s YmBnXms."), resourceCulture); }
        }

        internal static string zh_CHTTeam {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 E mPEFNT V5aZg.."), resourceCulture); }
        }

        internal static string zh_CHTTest {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEF N TV5sbQ.."), resourceCulture); }
        }

        internal static string zh_CHTTools {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 EmPEFNTWhoZWw."), resourceCulture); }
        }

        internal static string zh_CHTView {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 EmPEFNT 2JecA.."), resourceCulture); }
        }

        internal static string zh_CHTWindow {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2 EmPEFNUG J nXWhw"), resourceCulture); }
        }

        internal static string zh_CHTXML {
            get { return ResourceManager.GetString(StringDecoder.Decode("c2EmPEF NUUZF"), resourceCulture); }
        }
    }
}
