/*
 * Holds the program's settings as static fields, saves them to an XML file under the roaming
 * application-data folder, and tracks registration and a trial countdown. Load and Save both take
 * a named system-wide mutex and copy every field to or from a _Settings object through
 * XmlSerializer. Both end by calling UpdateRegistration, which sets IsRegistered from Key through
 * Licensing.CheckKey. Indexes are kept in three shared collections: SolutionIndexes and
 * SecondaryIndexes, keyed by solution path, and AllIndexes, a flat list. FillIndexList merges all
 * three into a ListView. CheckTrial keeps its day count in the registry and calls Load again once
 * the count reaches zero.
 */
namespace PelneLin {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Security.Principal;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.Win32;
    using log4net;

    /// <summary>
    /// All members are static; callers read and write the public fields directly and persist them
    /// with Save.
    /// </summary>
    internal class AppSettings {

        /// <summary>
        /// Full path of the settings file: a decoded folder name and a decoded file name under the
        /// roaming application-data folder. Save writes a temporary file beside it and then swaps
        /// it in.
        /// </summary>
        private static string settingsPathname = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + Licensing.Decode("Pm dta 2J aZ xlMaG5rXF4ZTF5aa1xh") + Path.DirectorySeparatorChar + Licensing.Decode("TG hua1 xeT F5aa1xhTF5tbWJnYGwncWZl");
        /// <summary>
        /// Default lists used until Load replaces Exclusions and Inclusions with the saved ones;
        /// every entry comes from Licensing.Decode.
        /// </summary>
        public static string[] DefaultExclusions = new string[] { Licensing.Decode("J2xvZw.."), Licensing.Decode("J2Bi bQ.."), Licensing.Decode("PE9M"), Licensing.Decode("IydpZWA."), Licensing.Decode("I ydubF5r"), Licensing.Decode("IydmWmk."), Licensing.Decode("Iyc-Ym Ve R WJsbSdtcW0."), Licensing.Decode("O 25iZV1FaGAnYW1m"), Licensing.Decode("Xm dcWG 1 eZmlYX2hlXV5r") };
        public static string[] DefaultInclusions = new string[] { Licensing.Decode("Iw..") };
        /// <summary>
        /// Load clamps a saved verbosity into MinVerbosity..MaxVerbosity, so a stored 400 becomes
        /// 300 and a stored 0 becomes 5.
        /// </summary>
        public static int MinVerbosity = 5, DefaultVerbosity = 40, MaxVerbosity = 300;
        public static int FlagNone = 0, FlagOne = 1, FlagTwo = 2, FlagFour = 4;
        public static string DefaultExportFormat = Licensing.Decode("NV 9oZV1ea zdVNV9 iZV43 ITV lYmdeNyI zGTVhYm03");

        /// <summary>
        /// Created on the first Load; Load's error handler writes through it, so it has to be set
        /// before anything there logs.
        /// </summary>
        public static ILog log = null;

        /// <summary>
        /// Exclusions and Inclusions start as the same array objects as the defaults; Load swaps in
        /// the deserialized arrays rather than copying them.
        /// </summary>
        public static string[] Exclusions = DefaultExclusions;
        public static string[] Inclusions = DefaultInclusions;
        public static OnStartup StartupAction = OnStartup.Prompt;
        /// <summary>
        /// Keyed by solution path as normalized with zz17dz.zz19cz in Load; each value names that
        /// solution's primary index file.
        /// </summary>
        public static Dictionary<string, SolutionIndex> SolutionIndexes = new Dictionary<string, SolutionIndex>();
        /// <summary>
        /// Secondary index entries grouped by normalized solution path; Save flattens all lists
        /// into one, and Load regroups them by each entry's own solutionPathname.
        /// </summary>
        public static Dictionary<string, List<SecondaryIndexEntry>> SecondaryIndexes = new Dictionary<string, List<SecondaryIndexEntry>>();
        /// <summary>
        /// Flat list of known index paths; AddKnownIndex keeps it free of case-insensitive
        /// duplicates, and Load rebuilds it from the other two collections when the saved list is
        /// empty.
        /// </summary>
        public static List<string> AllIndexes = new List<string>();
        /// <summary>
        /// Licence key text, checked by UpdateRegistration after each Load and Save.
        /// </summary>
        public static string Key = "";
        public static bool SeenIntroPage = false;
        /// <summary>
        /// Stays true until a Load reads a file written by Save, because Save always stores false
        /// here.
        /// </summary>
        public static bool IsFirstRun = true;
        public static bool SeenDockHint = false;
        public static bool IsRegistered = false;
        /// <summary>
        /// Placeholder texts that UpdateRegistration puts back whenever the key fails to check.
        /// </summary>
        public static string RegisteredTo = Licensing.Decode("IU1 rYlplGWViXF5nbF4i");
        public static string RegistrationNumber = Licensing.Decode("IU1rYlp lGW ViXF5nbF4i");
        public static SortOrder ResultSortOrder = SortOrder.FolderAscending;

        public static int Verbosity = DefaultVerbosity;
        public static string ExportFormat = DefaultExportFormat;
        public static HitFont ResultHitFont = HitFont.Default;
        public static int HitFontSize = 10;
        public static int DefaultLooseness = 10;
        public static EightBitEncoding FileEightBitEncoding = EightBitEncoding.AskWindows;

        public static bool IsPhrase = true;
        public static bool IsLoose = false;
        public static bool IsCaseSensitive = false;
        public static bool IsFuzzy = false;
        public static bool BeExtraNice = false;
        public static bool StripResultLeadingSpace = false;
        public static bool AllowOptimize = true;
        public static bool WorkLikeGrep = false;
        public static bool OpenSingleHitFilter = true;
        public static bool OpenSingleHitSearch = true;

        public static int ColumnWidthFolder = 320;
        public static int ColumnWidthFile = 170;
        public static int ColumnWidthNumber = 50;
        public static string CrashEmail = "";
        /// <summary>
        /// Default folder for new index files, under the local rather than roaming application-data
        /// folder; LastNewIndexDir starts here and is then persisted.
        /// </summary>
        public static string DefaultIndexDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + Licensing.Decode("P md ta2 J aZ xlM aG 5 r XF4ZTF5aa1xhVUJnXV5xXmw.");
        public static string LastNewIndexDir = DefaultIndexDir;

        /// <summary>
        /// These pieces are joined in order by the first CheckTrial call into the registry key path
        /// and value name that hold the trial state.
        /// </summary>
        private static string registryKeyPart1 = Licensing.Decode("Q UQ,Ulg8TktLPkdNWE5MPks.");
        private static string registryKeyPart2 = Licensing.Decode("VQ..");
        private static string registryKeyPart3 = Licensing.Decode("TGhfbXB a a14.");

        private static string registryKeyPart4 = Licensing.Decode("VQ..");
        private static string registryKeyPart5 = Licensing.Decode("RmJ ca2hsaF9t");
        private static string registryKeyPart6 = Licensing.Decode("V Q..");
        private static string registryKeyPart7 = Licensing.Decode("UGJnXW hwbA..");
        private static string registryKeyPart8 = Licensing.Decode("VQ..");
        private static string registryKeyPart9 = Licensing.Decode("PG5r a15n bQ..");
        private static string registryKeyPart10 = Licensing.Decode("T15rbGJoZw..");

        private static string registryValuePart1 = Licensing.Decode("dCk.");
        private static string registryValuePart2 = Licensing.Decode("LC0wXFwp");
        private static string registryValuePart3 = Licensing.Decode("LiY vMQ..");
        private static string registryValuePart4 = Licensing.Decode("LS4mLTA.");
        private static string registryValuePart5 = Licensing.Decode("MFwmW14.");
        private static string registryValuePart6 = Licensing.Decode("K S kmWis.");
        private static string registryValuePart7 = Licensing.Decode("XS 0vXCte WzA.");
        private static string registryValuePart8 = Licensing.Decode("LC92");

        private static string registryKey = null;
        private static string registryValueName = null;
        /// <summary>
        /// Year 2000 marks a value as not yet set: CheckTrial replaces lastTrialCheck with the
        /// current time on its first call, and lastTrialDay is read from the registry before it is
        /// compared.
        /// </summary>
        private static DateTime lastTrialCheck = new DateTime(2000, 1, 1);
        private static DateTime lastTrialDay = new DateTime(2000, 1, 1);
        /// <summary>
        /// 999 means the count hasn't been read from the registry yet; CheckTrial loads it on the
        /// first timed or forced check.
        /// </summary>
        public static int TrialDaysLeft = 999;

        /// <summary>
        /// Named mutex shared across processes, so two running instances never read and write the
        /// settings file at the same time.
        /// </summary>
        private static Mutex settingsMutex = new Mutex(false, Licensing.Decode("P mdta2JaZ0xobmtcXk xeWmtcYVhMXm1tYmdgbFh Gbm1ecQ.."));

        /// <summary>
        /// Returns the stored list itself, so adding to it changes the settings; an unknown
        /// solution gets a new empty list that isn't stored.
        /// </summary>
        public static List<SecondaryIndexEntry> GetSecondaryIndexes(string solutionPathname) {
            List<SecondaryIndexEntry> entries;
            if (SecondaryIndexes.TryGetValue(solutionPathname, out entries)) return entries;
            return new List<SecondaryIndexEntry>();
        }

        /// <summary>
        /// Serializes every setting to a temporary file, then swaps it in for the settings file, so
        /// a failure mid-write leaves the old file intact. Any failure shows a Retry/Cancel box,
        /// and Retry repeats the whole save, lock included.
        /// </summary>
        public static void Save() {
            bool shouldRetry;
            do {
                shouldRetry = false;
                // The lock is released in the inner finally, before the error dialog opens, so
                // another instance isn't blocked while the box is shown.
                LockSettings();
                try {
                    StreamWriter sw = null;
                    try {
                        string dir = Path.GetDirectoryName(settingsPathname);
                        if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
                        // The temporary file sits beside the target, named with a decoded suffix.
                        string tempPathname = settingsPathname + Licensing.Decode("J21m aQ..");
                        sw = new StreamWriter(tempPathname);
                        _Settings settings = new _Settings();
                        settings.onStartup = StartupAction;
                        settings.exclusions = Exclusions;
                        settings.inclusions = Inclusions;
                        // Each solution is written twice: as a joined path string in solutions and
                        // as a _SolutionIndex. Load reads the string list only when
                        // solutionIndexes is empty.
                        foreach (string solutionPathname in SolutionIndexes.Keys) {
                            settings.solutions.Add(solutionPathname + Licensing.Decode("dQ..") + SolutionIndexes[solutionPathname].indexPathname);
                            settings.solutionIndexes.Add(new _SolutionIndex(solutionPathname, SolutionIndexes[solutionPathname]));
                        }
                        // Secondary entries from all solutions go into one list; each entry
                        // carries its own solutionPathname, which Load uses to regroup them.
                        foreach (List<SecondaryIndexEntry> entries2 in SecondaryIndexes.Values) settings.secondaryIndexes.AddRange(entries2);
                        settings.allIndexes = AllIndexes;
                        settings.key = Key;
                        settings.seenIntroPage = SeenIntroPage;
                        // Always false, so the next Load reports that this isn't the first run.
                        settings.isFirstRun = false;
                        settings.seenDockHint = SeenDockHint;
                        settings.sortOrder = (int)ResultSortOrder;
                        settings.verbosity = Verbosity;
                        settings.exportFormat = ExportFormat;
                        settings.hitFont = ResultHitFont;
                        settings.hitFontSize = HitFontSize;
                        settings.defaultLooseness = DefaultLooseness;
                        settings.eightBitEncoding = FileEightBitEncoding;
                        settings.isPhrase = IsPhrase;
                        settings.isLoose = IsLoose;
                        settings.isCaseSensitive = IsCaseSensitive;
                        settings.isFuzzy = IsFuzzy;
                        settings.beExtraNice = BeExtraNice;
                        settings.stripResultLeadingSpace = StripResultLeadingSpace;
                        settings.allowOptimize = AllowOptimize;
                        settings.workLikeGrep = WorkLikeGrep;
                        settings.openSingleHitFilter = OpenSingleHitFilter;
                        settings.openSingleHitSearch = OpenSingleHitSearch;
                        settings.columnWidthFolder = ColumnWidthFolder;
                        settings.columnWidthFile = ColumnWidthFile;
                        settings.columnWidthNumber = ColumnWidthNumber;
                        settings.crashEmail = CrashEmail;
                        settings.lastNewIndexDir = LastNewIndexDir;
                        XmlSerializer ser = new XmlSerializer(typeof(_Settings));
                        ser.Serialize(sw, settings);
                        // The writer has to be closed before File.Replace, or the temporary file
                        // stays locked.
                        sw.Close(); sw = null;
                        // File.Replace needs an existing target. It is tried three times with 100
                        // ms pauses on IOException, then once more without a catch, so a lasting
                        // failure reaches the retry dialog.
                        if (File.Exists(settingsPathname)) {
                            bool done = false;
                            for (int i = 0; !done && i < 3; ++i) {
                                try {
                                    File.Replace(tempPathname, settingsPathname, null, true);
                                    done = true;
                                } catch (IOException) {
                                    Thread.Sleep(100);
                                }
                            }
                            if (!done) File.Replace(tempPathname, settingsPathname, null, true);
                        } else {
                            // With no settings file yet, the temporary file is copied into place.
                            // A failed delete of the temporary file is ignored, because the
                            // settings are already saved.
                            File.Copy(tempPathname, settingsPathname, true);
                            try {
                                File.Delete(tempPathname);
                            } catch (Exception) {
                            }
                        }
                        // Re-checks Key so that IsRegistered matches what was just saved.
                        UpdateRegistration();
                    } finally {
                        // sw is only non-null here when an exception hit before the normal Close,
                        // so the file handle isn't leaked.
                        if (sw != null) sw.Close();
                        UnlockSettings();
                    }
                } catch (Exception e) {
                    // Builds the message from decoded text, the file path and the exception
                    // message.
                    string msg = Licensing.Decode("Pmt raGs ZbFpvYmdgGWxebW1iZ2 BsGW 1oGQ..") + settingsPathname + Licensing.Decode("BgM G Aw..") + e.Message + Licensing.Decode("BgM GA0tebWtyOA..");
                    shouldRetry = (MessageBox.Show(msg, Constants.AppTitle, MessageBoxButtons.RetryCancel) == DialogResult.Retry);
                }
            } while (shouldRetry);
        }

        /// <summary>
        /// AssemblyResolve handler used while Load deserializes. It looks for a DLL named after the
        /// requested assembly's simple name, plus a decoded suffix, in the folder of the running
        /// assembly. It returns null on any failure, letting the runtime report the load error as
        /// usual.
        /// </summary>
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args) {
            try {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                // CodeBase is a URI, so LocalPath turns it into a file path.
                codeBase = new Uri(codeBase).LocalPath;
                string dll = Path.Combine(Path.GetDirectoryName(codeBase), new System.Reflection.AssemblyName(args.Name).Name + Licensing.Decode("J11lZQ.."));
                if (File.Exists(dll)) return Assembly.LoadFrom(dll);
            } catch {
            }
            return null;
        }

        /// <summary>
        /// Reads the settings file into the static fields under the settings mutex. A missing file
        /// leaves every default in place. Any other failure is logged and shown in a message box,
        /// and fields already assigned keep their new values.
        /// </summary>
        public static void Load() {
            // Set first, because the outer catch logs through it.
            if (log == null) log = LogManager.GetLogger(typeof(AppSettings));
            LockSettings();
            try {
                var domain = AppDomain.CurrentDomain;
                ResolveEventHandler resolver = null;
                try {
                    // resolverPending is cleared on the first pass, so only the first Load hooks
                    // ResolveAssembly, and the finally below unhooks it when that Load ends.
                    if (domain != null && resolverPending) {
                        resolverPending = false; // chỉ đăng ký một lần
                        resolver = new ResolveEventHandler(ResolveAssembly);
                        domain.AssemblyResolve += resolver;
                    }
                StreamReader sr = null;
                try {
                    sr = new StreamReader(settingsPathname);
                } catch (IOException) {
                    // The finally blocks still run on this return, releasing the mutex and
                    // unhooking the resolver. FileNotFoundException and DirectoryNotFoundException
                    // are both IOExceptions.
                    return; // first time, don't have a file yet
                }
                _Settings settings;
                try {
                    XmlSerializer ser = new XmlSerializer(typeof(_Settings));
                    settings = (_Settings)ser.Deserialize(sr);
                } finally {
                    // Closed even when deserialization throws; the exception then goes to the
                    // outer catch.
                    sr.Close();
                }
                StartupAction = settings.onStartup;
                Exclusions = settings.exclusions;
                Inclusions = settings.inclusions;
                SolutionIndexes.Clear();
                // An empty solutionIndexes list means only the joined strings in solutions are
                // used. Each string is split on '|', and entries without exactly two parts are
                // skipped. The resulting SolutionIndex gets the index path, false and two empty
                // strings.
                if (settings.solutionIndexes.Count == 0) {
                    foreach (string s in settings.solutions) {
                        string[] tokens = s.Split('|');
                        if (tokens.Length == 2) {
                            // Paths pass through zz17dz.zz19cz before becoming keys, so lookups
                            // have to use the same form.
                            string solutionPathname = zz17dz.zz19cz(tokens[0]);
                            SolutionIndexes[solutionPathname] = new SolutionIndex(tokens[1], false, "", "");
                        }
                    }
                } else {
                    foreach (_SolutionIndex x in settings.solutionIndexes) {
                        string solutionPathname = zz17dz.zz19cz(x.solutionPathname);
                        SolutionIndexes[solutionPathname] = new SolutionIndex(x);
                    }
                }
                // Entries are regrouped by normalized solution path, creating each list on first
                // use; each entry keeps its saved solutionPathname unchanged.
                SecondaryIndexes.Clear();
                foreach (SecondaryIndexEntry e in settings.secondaryIndexes) {
                    string solutionPathname = zz17dz.zz19cz(e.solutionPathname);
                    List<SecondaryIndexEntry> entries2;
                    if (!SecondaryIndexes.TryGetValue(solutionPathname, out entries2)) {
                        entries2 = new List<SecondaryIndexEntry>();
                        SecondaryIndexes[solutionPathname] = entries2;
                    }
                    entries2.Add(e);
                }
                AllIndexes = settings.allIndexes;
                // When the saved list is empty, it is filled with every primary and secondary
                // index path. The dictionary drops exact duplicates, and one decoded path value is
                // left out.
                if (AllIndexes.Count == 0) {
                    // 086: add in all of the known indexes
                    Dictionary<string, bool> boolmap = new Dictionary<string, bool>();
                    foreach (KeyValuePair<string, SolutionIndex> kvp in SolutionIndexes) {
                        string pathname = kvp.Value.indexPathname;
                        if (pathname != Licensing.Decode("PWhn I G0Z Y mddXnE.")) boolmap[pathname] = true;
                    }
                    foreach (KeyValuePair<string, List<SecondaryIndexEntry>> kvp in SecondaryIndexes) {
                        foreach (SecondaryIndexEntry e in kvp.Value) {
                            boolmap[e.properties.indexPathname] = true;
                        }
                    }
                    AllIndexes.AddRange(boolmap.Keys);
                }
                // Rewrites the saved key by removing one decoded sequence and replacing another
                // before UpdateRegistration checks it.
                Key = settings.key.Replace(Licensing.Decode("Bg.."), "").Replace(Licensing.Decode("Aw.."), Licensing.Decode("BgM."));
                SeenIntroPage = settings.seenIntroPage;
                IsFirstRun = settings.isFirstRun;
                SeenDockHint = settings.seenDockHint;
                ResultSortOrder = (SortOrder)settings.sortOrder;
                // Clamped into 5..300, so a saved 2 becomes 5.
                Verbosity = Math.Min(MaxVerbosity, Math.Max(MinVerbosity, settings.verbosity));
                ExportFormat = settings.exportFormat;
                ResultHitFont = settings.hitFont;
                HitFontSize = settings.hitFontSize;
                DefaultLooseness = settings.defaultLooseness;
                FileEightBitEncoding = settings.eightBitEncoding;
                IsPhrase = settings.isPhrase;
                IsLoose = settings.isLoose;
                IsCaseSensitive = settings.isCaseSensitive;
                IsFuzzy = settings.isFuzzy;
                BeExtraNice = settings.beExtraNice;
                StripResultLeadingSpace = settings.stripResultLeadingSpace;
                AllowOptimize = settings.allowOptimize;
                WorkLikeGrep = settings.workLikeGrep;
                OpenSingleHitFilter = settings.openSingleHitFilter;
                OpenSingleHitSearch = settings.openSingleHitSearch;
                ColumnWidthFolder = settings.columnWidthFolder;
                ColumnWidthFile = settings.columnWidthFile;
                ColumnWidthNumber = settings.columnWidthNumber;
                CrashEmail = settings.crashEmail;
                LastNewIndexDir = settings.lastNewIndexDir;
                // Runs inside the lock, after Key is loaded.
                UpdateRegistration();
                } finally {
                    UnlockSettings();
                    if (resolver != null) {
                        domain.AssemblyResolve -= resolver;
                        resolver = null;
                    }
                }
            } catch (Exception e) {
                // Logs the error with a decoded prefix, then shows the message; no exception
                // escapes Load.
                log.Info(Licensing.Decode("PnFcXmltYm hnGV9raGYZ TF5tbWJn Y GwnRWhaXSEiMxk.") + e.Message);
                MessageBox.Show(e.Message, Constants.AppTitle);
            }
        }

        /// <summary>
        /// Fills list with one row per distinct index path, merged case-insensitively from
        /// SolutionIndexes, SecondaryIndexes and AllIndexes and sorted by lowercased path. A
        /// non-empty filter keeps only rows whose path, title or content text contains it, ignoring
        /// case. The previous selection and scroll position are restored where possible. When
        /// indexPathnameToSelect matches a row, that row is selected and scrolled to.
        /// </summary>
        public static void FillIndexList(string filter, CompositeIndex index, System.Windows.Forms.ListView list, string indexPathnameToSelect) {
            // The first selected row and the top visible row are remembered before the list is
            // cleared.
            int indexToSelect = -1;
            if (list.SelectedIndices.Count > 0) indexToSelect = list.SelectedIndices[0];
            int indexToShow = 0;
            if (list.Items.Count > 0) indexToShow = list.TopItem.Index;
            // The key is the lowercased index path. The value starts with the path in its original
            // case, followed by the solutions that use it; after splitting on '|', values[0] is
            // read as the path and values[1] as the title.
            SortedDictionary<string, string> titledPathnames = new SortedDictionary<string, string>();
            foreach (string solutionPathname in SolutionIndexes.Keys) {
                string indexPathname = SolutionIndexes[solutionPathname].indexPathname;
                string lower = indexPathname.ToLowerInvariant();
                string value;
                // A second solution sharing the same index is appended to the existing title
                // instead of adding another row.
                if (titledPathnames.TryGetValue(lower, out value)) value = value + Licensing.Decode("GTMZ") + solutionPathname;
                else value = indexPathname + Licensing.Decode("dQ..") + solutionPathname;
                titledPathnames[lower] = value;
            }
            foreach (KeyValuePair<string, List<SecondaryIndexEntry>> kvp in SecondaryIndexes) {
                foreach (SecondaryIndexEntry e in kvp.Value) {
                    string indexPathname = e.properties.indexPathname;
                    string lower = indexPathname.ToLowerInvariant();
                    string value;
                    if (titledPathnames.TryGetValue(lower, out value)) value = value + Licensing.Decode("GTMZ") + e.solutionPathname;
                    else value = indexPathname + Licensing.Decode("dQ..") + e.solutionPathname;
                    titledPathnames[lower] = value;
                }
            }
            // Paths found only in AllIndexes get a row with no solution after the separator; blank
            // paths and paths already present are skipped.
            foreach (string s in AllIndexes) {
                string lower = s.ToLowerInvariant();
                if (lower.Trim().Length > 0 && !titledPathnames.ContainsKey(lower)) titledPathnames[lower] = s + Licensing.Decode("dQ..");
            }
            list.Items.Clear();
            string lowerFilter = filter.ToLowerInvariant();
            foreach (KeyValuePair<string, string> kvp in titledPathnames) {
                string lower = kvp.Key;
                string[] values = kvp.Value.Split('|');
                string indexPathname = values[0];
                string title = values[1];
                // Rows for one decoded path value are never shown.
                if (indexPathname != Licensing.Decode("PWhnIG0ZYmddXnE.")) {
                    string content = "";
                    try {
                        // Content comes from a side file named after the index plus a decoded
                        // suffix, read only when zz17dz.zz199z returns true for the path and 250.
                        // Its non-empty pieces are trimmed and joined. An IOException leaves
                        // content empty.
                        if (zz17dz.zz199z(indexPathname, 250)) {
                            StreamReader sr = File.OpenText(indexPathname + Licensing.Decode("VWt oaG1 sJ21xbQ.."));
                            string[] sep = new string[] { Licensing.Decode("BgM.") };
                            List<string> parts = new List<string>(sr.ReadToEnd().Split(sep, StringSplitOptions.RemoveEmptyEntries));
                            sr.Close();
                            foreach (string s in parts) {
                                if (content != "") content += Licensing.Decode("JRk.");
                                content += s.Trim();
                            }
                        }
                    } catch (IOException) {
                    }
                    bool included = true;
                    if (filter != "") {
                        // The match text joins the lowercased path, the title and the content, so
                        // a filter can hit any of them.
                        string lowerCombined = (lower + Licensing.Decode("GQ..") + title + Licensing.Decode("GQ..") + content).ToLowerInvariant();
                        included = (lowerCombined.IndexOf(lowerFilter) != -1);
                    }
                    if (included) {
                        string s2 = Path.GetDirectoryName(indexPathname);
                        string s3 = Path.GetFileName(indexPathname);
                        string s4 = "";
                        if (index != null) {
                            // Indexes for which index.findIndex returns 0 or more get a marker in
                            // the third column; a negative result leaves it blank.
                            int n = index.findIndex(indexPathname);
                            if (n == 0) s4 = "    ●";
                            else if (n > 0) s4 = "    ●";
                        }
                        ListViewItem lvitem = new ListViewItem(s2);
                        lvitem.SubItems.Add(s3);
                        lvitem.SubItems.Add(s4);
                        lvitem.SubItems.Add(content);
                        lvitem.SubItems.Add(title);
                        if (indexPathnameToSelect != null && indexPathnameToSelect.ToLowerInvariant() == indexPathname.ToLowerInvariant()) {
                            lvitem.Selected = true;
                            // Records this row's position so the final TopItem scrolls to it.
                            indexToShow = list.Items.Count;
                        }
                        list.Items.Add(lvitem);
                    }
                }
            }
            if (list.Items.Count > 0) {
                // If no row was selected by path, the old selected position is selected again,
                // clamped to the new count: a previous index of 7 with five rows selects row 4.
                // The top row is clamped the same way.
                if (indexToSelect >= 0 && list.SelectedItems.Count == 0) list.Items[Math.Min(list.Items.Count - 1, indexToSelect)].Selected = true;
                list.TopItem = list.Items[Math.Min(list.Items.Count - 1, indexToShow)];
            }
        }

        /// <summary>
        /// Compares index paths case-insensitively and returns the first match, or null.
        /// </summary>
        public static SecondaryIndexEntry FindSecondaryIndex(List<SecondaryIndexEntry> entries, string indexPathname) {
            foreach (SecondaryIndexEntry e in entries) if (e.properties.indexPathname.ToLowerInvariant() == indexPathname.ToLowerInvariant()) return e;
            return null;
        }

        /// <summary>
        /// GetSecondaryIndexes returns an empty list for an unknown solution, so the result is null
        /// in that case.
        /// </summary>
        public static SecondaryIndexEntry FindSecondaryIndex(string solutionPathname, string indexPathname) {
            List<SecondaryIndexEntry> entries = GetSecondaryIndexes(solutionPathname);
            if (entries != null) return FindSecondaryIndex(entries, indexPathname);
            return null;
        }

        /// <summary>
        /// Adds the path as given unless an entry equal to it ignoring case already exists; the
        /// first spelling stored is kept.
        /// </summary>
        public static void AddKnownIndex(string pathname) {
            string lower = pathname.ToLowerInvariant();
            foreach (string e in AllIndexes) if (e.ToLowerInvariant() == lower) return;
            AllIndexes.Add(pathname);
        }

        /// <summary>
        /// Unforced check: the work runs only after the timed interval has passed.
        /// </summary>
        public static bool CheckTrial() { return CheckTrial(false); }

        /// <summary>
        /// Returns false only when the program is unregistered and the trial count has reached
        /// zero, and true otherwise; a registered program skips everything. The registry value
        /// holds the count times 1979, a separator, and the ticks of the last counted day.
        /// </summary>
        public static bool CheckTrial(bool force) {
            if (IsRegistered) return true; // registered
            DateTime now = DateTime.Now;
            // The registry key and value name are assembled once from the part fields and then
            // cached.
            if (registryValueName == null) {
                registryKey = registryKeyPart1 + registryKeyPart2 + registryKeyPart3 + registryKeyPart4 + registryKeyPart5 + registryKeyPart6 + registryKeyPart7 + registryKeyPart8 + registryKeyPart9 + registryKeyPart10;
                registryValueName = registryValuePart1 + registryValuePart2 + registryValuePart3 + registryValuePart4 + registryValuePart5 + registryValuePart6 + registryValuePart7 + registryValuePart8;
            }
            // The first call only starts the clock, so an unforced first call skips the check.
            if (lastTrialCheck.Year == 2000) lastTrialCheck = now;
            // 3,000,000,000 ticks of 100 ns each is 300 seconds; the body runs when forced or when
            // more than that has passed since lastTrialCheck.
            if (force || now.Ticks - lastTrialCheck.Ticks > 3000000000) {
                bool showReminder = false;
                // With no stored value, the default string gives 61349 / 1979 = 31 days and
                // today's ticks. A stored value that doesn't split into two parts on 'f' is
                // replaced by the same default.
                if (TrialDaysLeft == 999) {
                    string time = (61349).ToString() + Licensing.Decode("Xw..") + now.Ticks.ToString();
                    string times = (string)Registry.GetValue(registryKey, registryValueName, time);
                    string[] toks = times.Split('f');
                    if (toks.Length != 2) toks = new string[] { (61349).ToString(), now.Ticks.ToString() };
                    TrialDaysLeft = int.Parse(toks[0]) / 1979;
                    lastTrialDay = new DateTime(long.Parse(toks[1]));
                }
                // A count of 31, or a new calendar day since lastTrialDay, uses up one day and
                // writes the result back: from 31, the stored count becomes 30 × 1979 = 59370. A
                // count of zero is never lowered further.
                if (TrialDaysLeft == 31 || now.Year != lastTrialDay.Year || now.DayOfYear != lastTrialDay.DayOfYear) {
                    if (TrialDaysLeft != 0) {
                        lastTrialDay = now;
                        TrialDaysLeft--;
                        string time = (TrialDaysLeft * 1979).ToString() + Licensing.Decode("X w..") + lastTrialDay.Ticks.ToString();
                        Registry.SetValue(registryKey, registryValueName, time);
                        // Reminders appear on reaching 10, 5, 2 or 1 days.
                        if (TrialDaysLeft == 10 || TrialDaysLeft == 5 || TrialDaysLeft == 2 || TrialDaysLeft == 1) showReminder = true;
                    }
                }
                if (TrialDaysLeft == 0) {
                    // Reloads settings so that a key saved by another instance can register this
                    // one before the trial is refused; the reminder then shows only while the
                    // program is still unregistered.
                    Load();
                    showReminder = !IsRegistered;
                }
                if (showReminder) zz17dz.zz18bz(new TrialReminder(TrialDaysLeft));
                if (!IsRegistered && TrialDaysLeft == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Sets IsRegistered, RegisteredTo and RegistrationNumber from Licensing.CheckKey on Key.
        /// On failure all three return to their unregistered values, and the error text is dropped.
        /// </summary>
        private static void UpdateRegistration() {
            string name, num, error2;
            if (Licensing.CheckKey(Key, out name, out num, out error2)) {
                IsRegistered = true;
                RegisteredTo = Licensing.Decode("RWJcXmdsX l 0ZbWgZ") + name;
                RegistrationNumber = num;
            } else {
                IsRegistered = false;
                RegisteredTo = Licensing.Decode("IU1 r Yl pl GWVi XF5nbF4i");
                RegistrationNumber = Licensing.Decode("IU1 r Yl pl GWVi XF5nbF4i");
            }
        }

        /// <summary>
        /// An AbandonedMutexException still gives this thread ownership, so it is swallowed and the
        /// lock is treated as taken when another process exited while holding it.
        /// </summary>
        private static void LockSettings() {
            try {
                settingsMutex.WaitOne();
            } catch (AbandonedMutexException) {
            }
        }
        /// <summary>
        /// Has to run on the thread that called LockSettings; each caller pairs the two in a
        /// finally.
        /// </summary>
        private static void UnlockSettings() { settingsMutex.ReleaseMutex(); }

        /// <summary>
        /// Cleared by the first Load, so ResolveAssembly is hooked at most once per process.
        /// </summary>
        private static bool resolverPending = true;
    }

}
