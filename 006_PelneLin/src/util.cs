/*
 * Keeps the program's settings in static fields, saves them as XML in a per-user file, runs the
 * trial countdown and licence check, and supplies a capped in-memory log appender. Load reads the
 * XML under a named mutex, rebuilds the solution and secondary-index maps keyed by canonical
 * paths, clamps values and then calls CheckKey. Save does the reverse through a temporary file and
 * also ends in CheckKey, so isLicensed follows whatever key was last read or written. CheckTrial
 * keeps a day counter in the registry and calls Load once the counter reaches zero. FillIndexList
 * turns the three index collections into rows of a ListView.
 */
using System;
using System.Security.Principal;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Reflection;
using System.Collections.Generic;
using System.Security;

using log4net;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using log4net.Core;
using log4net.Appender;
using log4net.Layout;



namespace PelneLin
{
    /// <summary>
    /// Every setting is a static field, so all callers in the process share one copy; Load
    /// overwrites the fields from disk and Save writes them back.
    /// </summary>
    class Options
    {
        /// <summary>
        /// Settings file path under the roaming application-data folder, one subfolder deep; Save
        /// creates that folder when missing and writes a temporary file beside the settings file.
        /// </summary>
        private static string settingsPathname = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + Crypto.Unscramble("Pmdta2Ja ZxlMaG5rX F4ZTF5aa1xh") + Path.DirectorySeparatorChar + Crypto.Unscramble("TGhua1xeTF 5aa 1 xhTF 5tbWJnYGwncWZl");

        /// <summary>
        /// exclusions and inclusions below start out referring to these same arrays, so changing an
        /// element in place also changes the defaults; Load replaces the references with the
        /// deserialized arrays.
        /// </summary>
        public static string[] defaultExclusions = new string[] { Crypto.Unscramble("J2xvZ w.."), Crypto.Unscramble("J2B ibQ.."), Crypto.Unscramble("P E9M"), Crypto.Unscramble("IydpZWA."), Crypto.Unscramble("IydubF5r"), Crypto.Unscramble("Iydm Wmk."), Crypto.Unscramble("Iyc-YmVeR W Jsb SdtcW0."), Crypto.Unscramble("O25iZV1FaGAn YW1m"), Crypto.Unscramble("XmdcWG1eZ mlY X 2 hlXV5r") };
        public static string[] defaultInclusions = new string[] { Crypto.Unscramble("I w..") };

        /// <summary>
        /// Load clamps the stored verbosity into this range, so a stored 1000 becomes 300 and a
        /// stored 0 becomes 5; Save writes the field without clamping.
        /// </summary>
        public static int minVerbosity = 5;
        public static int defaultVerbosity = 40;
        public static int maxVerbosity = 300;

        /// <summary>
        /// The values 0, 1, 2 and 4 are distinct bits, so flags can be OR-ed into one int and
        /// tested with a mask.
        /// </summary>
        public static int searchFlagNone = 0;
        public static int searchFlag1 = 1;
        public static int searchFlag2 = 2;
        public static int searchFlag4 = 4;

        public static string defaultExportFormat = Crypto.Unscramble("NV9oZV 1eaz dVNV9 i Z V43ITVl Y mdeNyIzGTVhYm03");

        /// <summary>
        /// Created on the first Load, whose catch block logs through it.
        /// </summary>
        public static log4net.ILog log = null;

        public static string[] exclusions = defaultExclusions;
        public static string[] inclusions = defaultInclusions;
        public static OnStartup onStartup = OnStartup.Prompt;

        /// <summary>
        /// Load stores keys passed through util.CanonicalPath, so a lookup matches only if the
        /// caller's path is in the same form; each value names the index file for that solution.
        /// </summary>
        public static Dictionary<string, SolutionIndex> solutionIndexes = new Dictionary<string, SolutionIndex>();
        /// <summary>
        /// Extra indexes per solution, keyed like solutionIndexes; Save flattens all lists into one
        /// sequence and Load regroups the entries by each entry's own solutionPathname.
        /// </summary>
        public static Dictionary<string, List<SecondaryIndexEntry>> secondaryIndexes = new Dictionary<string, List<SecondaryIndexEntry>>();

        /// <summary>
        /// Flat list of known index paths; Load rebuilds it from both maps when the stored list is
        /// empty, and AddToAllIndexes keeps out case-insensitive duplicates.
        /// </summary>
        public static List<string> allIndexes = new List<string>();
        /// <summary>
        /// Load rewrites this text with two string replacements before CheckKey validates it.
        /// </summary>
        public static string key = "";
        public static bool seenIntroPage = false;
        /// <summary>
        /// Stays true until a file written by Save is loaded, because Save always stores false for
        /// it.
        /// </summary>
        public static bool isFirstRun = true;
        public static bool seenDockHint = false;
        /// <summary>
        /// Set only by CheckKey; while it holds, CheckTrial returns true at once.
        /// </summary>
        public static bool isLicensed = false;
        public static string licensedTo = Crypto.Unscramble("IU1rYlplGW ViXF5nbF4i");
        public static string licensedDomain = Crypto.Unscramble("I U1rYlplGWVi XF5nbF4i");

        /// <summary>
        /// Saved as an int and cast back in Load, so an out-of-range stored number yields an
        /// unnamed enum value rather than an error.
        /// </summary>
        public static SortOrder sortOrder = SortOrder.FolderAscending;
        public static int verbosity = defaultVerbosity;
        public static string exportFormat = defaultExportFormat;
        public static HitFont hitFont = HitFont.Default;
        public static int hitFontSize = 10;
        public static int defaultLooseness = 10;
        public static EightBitEncoding eightBitEncoding = EightBitEncoding.AskWindows;

        public static bool isPhrase = true;
        public static bool isLoose = false;
        public static bool isCaseSensitive = false;
        public static bool isFuzzy = false;
        public static bool beExtraNice = false;
        public static bool stripResultLeadingSpace = false;

        public static bool allowOptimize = true;
        public static bool workLikeGrep = false;
        public static bool openSingleHitFilter = true;
        public static bool openSingleHitSearch = true;

        public static int columnWidthFolder = 320;
        public static int columnWidthFile = 170;
        public static int columnWidthNumber = 50;

        public static string crashEmail = "";

        /// <summary>
        /// Default folder for new indexes under local, non-roaming application data;
        /// lastNewIndexDir starts here and is then replaced from the settings file.
        /// </summary>
        public static string defaultNewIndexDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + Crypto.Unscramble("Pmdta 2JaZxlM aG5rX F 4ZTF5aa1xhV UJnXV5xXmw.");
        public static string lastNewIndexDir = defaultNewIndexDir;

        /// <summary>
        /// Pieces of the registry key and value names used by CheckTrial, joined there on the first
        /// call and cached in registryKeyName and registryValueName.
        /// </summary>
        private static string registryKeyPart1 = Crypto.Unscramble("Q UQ,Ulg8 T ktL Pkd NWE5MPks.");
        private static string registryKeyPart2 = Crypto.Unscramble("V Q..");
        private static string registryKeyPart3 = Crypto.Unscramble("TG hfb XBaa14.");
        private static string registryKeyPart4 = Crypto.Unscramble("VQ..");
        private static string registryKeyPart5 = Crypto.Unscramble("R mJ ca2hsaF9t");
        private static string registryKeyPart6 = Crypto.Unscramble("VQ..");
        private static string registryKeyPart7 = Crypto.Unscramble("U G JnX WhwbA..");
        private static string registryKeyPart8 = Crypto.Unscramble("V Q..");
        private static string registryKeyPart9 = Crypto.Unscramble("PG5r a15 nbQ..");
        private static string registryKeyPart10 = Crypto.Unscramble("T15rbGJ oZw..");
        private static string registryValuePart1 = Crypto.Unscramble("dCk.");
        private static string registryValuePart2 = Crypto.Unscramble("L C0 wXFwp");
        private static string registryValuePart3 = Crypto.Unscramble("L iYvMQ..");
        private static string registryValuePart4 = Crypto.Unscramble("LS4 mLTA.");
        private static string registryValuePart5 = Crypto.Unscramble("MFwm W14.");
        private static string registryValuePart6 = Crypto.Unscramble("KSkmWis.");
        private static string registryValuePart7 = Crypto.Unscramble("XS0vXCte WzA.");
        private static string registryValuePart8 = Crypto.Unscramble("LC92");
        static string registryKeyName = null;
        static string registryValueName = null;
        /// <summary>
        /// Year 2000 marks a time not yet set; CheckTrial replaces firstCheckTime with the current
        /// time on its first call.
        /// </summary>
        static DateTime firstCheckTime = new DateTime(2000, 1, 1);
        static DateTime lastDecrementTime = new DateTime(2000, 1, 1);
        /// <summary>
        /// 999 means the counter has not been read from the registry yet; CheckTrial reads it once
        /// and afterwards works only from this field.
        /// </summary>
        public static int trialDaysLeft = 999;

        /// <summary>
        /// Named and created unowned, so processes that open the same name share it and take turns
        /// reading and writing the settings file.
        /// </summary>
        static Mutex settingsMutex = new Mutex(false, Crypto.Unscramble("P mdta2JaZ0xobmtcXkxeWmt cYV hMXm1tYmdgb FhG bm1ecQ.."));
        /// <summary>
        /// Cleared by the first Load, so the assembly resolver is attached at most once per
        /// process.
        /// </summary>
        static bool installResolver = true;

        /// <summary>
        /// When found, the stored list itself is returned and changes to it change the settings;
        /// otherwise a new empty list that is not stored, so items added to it are lost.
        /// </summary>
        public static List<SecondaryIndexEntry> GetSecondaryIndexes(string solutionPathname)
        {
            List<SecondaryIndexEntry> entries;
            if (secondaryIndexes.TryGetValue(solutionPathname, out entries))
                return entries;
            return new List<SecondaryIndexEntry>();
        }

        /// <summary>
        /// Writes every setting to disk and repeats the whole save for as long as the user picks
        /// Retry in the error box.
        /// </summary>
        public static void Save()
        {
            bool failed;
            do
            {
                failed = false;
                // Takes the cross-process lock before any file work; the inner finally releases it
                // even when writing or replacing throws.
                LockSettings();
                try
                {
                    StreamWriter stream = null;
                    try
                    {
                        string directory = Path.GetDirectoryName(settingsPathname);
                        if (!Directory.Exists(directory))
                            Directory.CreateDirectory(directory);

                        // Serializing into a separate file first means a failure partway through
                        // leaves the existing settings file as it was.
                        string tempFilename = settingsPathname + Crypto.Unscramble("J21maQ..");
                        stream = new StreamWriter(tempFilename);

                        _Settings settings = new _Settings();
                        settings.onStartup = onStartup;
                        settings.exclusions = exclusions;
                        settings.inclusions = inclusions;
                        // Each solution is saved twice: as one joined string in solutions, which
                        // Load reads only when there are no _SolutionIndex records, and as a full
                        // _SolutionIndex record.
                        foreach (string path in solutionIndexes.Keys)
                        {
                            settings.solutions.Add(path + Crypto.Unscramble("dQ..") + solutionIndexes[path].indexPathname);
                            settings.solutionIndexes.Add(new _SolutionIndex(path, solutionIndexes[path]));
                        }
                        foreach (List<SecondaryIndexEntry> entries in secondaryIndexes.Values)
                            settings.secondaryIndexes.AddRange(entries);
                        settings.allIndexes = allIndexes;
                        settings.key = key;
                        settings.seenIntroPage = seenIntroPage;
                        // Always false on disk, so the next Load reports the program as past its
                        // first run.
                        settings.isFirstRun = false;
                        settings.seenDockHint = seenDockHint;
                        settings.sortOrder = (int)sortOrder;
                        settings.verbosity = verbosity;
                        settings.exportFormat = exportFormat;
                        settings.hitFont = hitFont;
                        settings.hitFontSize = hitFontSize;
                        settings.defaultLooseness = defaultLooseness;
                        settings.eightBitEncoding = eightBitEncoding;
                        settings.isPhrase = isPhrase;
                        settings.isLoose = isLoose;
                        settings.isCaseSensitive = isCaseSensitive;
                        settings.isFuzzy = isFuzzy;
                        settings.beExtraNice = beExtraNice;
                        settings.stripResultLeadingSpace = stripResultLeadingSpace;
                        settings.allowOptimize = allowOptimize;
                        settings.workLikeGrep = workLikeGrep;
                        settings.openSingleHitFilter = openSingleHitFilter;
                        settings.openSingleHitSearch = openSingleHitSearch;
                        settings.columnWidthFolder = columnWidthFolder;
                        settings.columnWidthFile = columnWidthFile;
                        settings.columnWidthNumber = columnWidthNumber;
                        settings.crashEmail = crashEmail;
                        settings.lastNewIndexDir = lastNewIndexDir;

                        XmlSerializer x = new XmlSerializer(typeof(_Settings));
                        x.Serialize(stream, settings);

                        // The writer must be closed before the temporary file can be swapped in;
                        // nulling it stops the finally from closing it a second time.
                        stream.Close();
                        stream = null;

                        // An existing file is swapped with File.Replace, tried up to three times
                        // with a 100 ms pause after each IOException; a fourth call sits outside
                        // any catch so a lasting failure reaches the outer handler and its Retry
                        // prompt.
                        if (File.Exists(settingsPathname))
                        {
                            bool replaced = false;
                            for (int attempt = 0; !replaced && attempt < 3; attempt++)
                            {
                                try
                                {
                                    File.Replace(tempFilename, settingsPathname, null, true);
                                    replaced = true;
                                }
                                catch (IOException)
                                {
                                    Thread.Sleep(100);
                                }
                            }
                            if (!replaced)
                                File.Replace(tempFilename, settingsPathname, null, true);
                        }
                        else
                        {
                            // File.Replace needs an existing destination, so the first save copies
                            // instead and then removes the temporary file, ignoring any failure to
                            // delete it.
                            File.Copy(tempFilename, settingsPathname, true);
                            try
                            {
                                File.Delete(tempFilename);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Re-evaluates the licence so isLicensed matches the key just written.
                        CheckKey();
                    }
                    finally
                    {
                        if (stream != null)
                            stream.Close();
                        UnlockSettings();
                    }
                }
                catch (Exception e)
                {
                    // Retry sets failed and repeats the loop from the top, taking the lock again;
                    // Cancel leaves the settings unsaved.
                    failed = (MessageBox.Show(Crypto.Unscramble("PmtraGs ZbFp vYmdg G WxebW1iZ2BsGW1oGQ..") + settingsPathname + Crypto.Unscramble("BgMGAw..") + e.Message + Crypto.Unscramble("BgMGA0tebWtyOA.."), AppInfo.Title, MessageBoxButtons.RetryCancel) == DialogResult.Retry);
                }
            }
            while (failed);
        }

        /// <summary>
        /// Handler for AppDomain.AssemblyResolve: looks in the executing assembly's directory for a
        /// file named after the requested assembly's simple name plus a fixed suffix and loads it
        /// if present. Returning null lets the runtime report the failed load; any exception while
        /// building the path is swallowed with the same result.
        /// </summary>
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            try
            {
                string dllName = new AssemblyName(args.Name).Name + Crypto.Unscramble("J11lZQ..");
                string dllPath = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), dllName);
                if (File.Exists(dllPath))
                    return Assembly.LoadFrom(dllPath);
            }
            catch
            {
            }
            return null;
        }

        public static void Load()
        {
            // Created lazily here so the catch block at the end can log even on the first call.
            if (log == null)
                log = LogManager.GetLogger(typeof(Options));

            // Held for the whole read so another process cannot rewrite the file while it is being
            // deserialized.
            LockSettings();
            try
            {
                AppDomain thisDomain = AppDomain.CurrentDomain;
                ResolveEventHandler handler = null;
                try
                {
                    // The handler is attached only on the first call and detached in the finally,
                    // so it is active only while that first Load runs.
                    if (thisDomain != null && installResolver)
                    {
                        installResolver = false;
                        handler = new ResolveEventHandler(ResolveAssembly);
                        thisDomain.AssemblyResolve += handler;
                    }

                    StreamReader reader = null;
                    try
                    {
                        // A missing file throws an IOException subtype and returns early, leaving
                        // every field at its current value; the finally blocks still release the
                        // lock.
                        reader = new StreamReader(settingsPathname);
                    }
                    catch (IOException)
                    {
                        return;
                    }

                    _Settings settings;
                    try
                    {
                        XmlSerializer x = new XmlSerializer(typeof(_Settings));
                        settings = (_Settings)x.Deserialize(reader);
                    }
                    finally
                    {
                        // Closed before any field is touched, so the file is released even when
                        // deserialization throws.
                        reader.Close();
                    }

                    onStartup = settings.onStartup;
                    exclusions = settings.exclusions;
                    inclusions = settings.inclusions;

                    solutionIndexes.Clear();
                    // With no _SolutionIndex records, the joined solutions strings are used
                    // instead: each is split on '|', entries not giving exactly two parts are
                    // skipped, and the rest get a SolutionIndex built with default values for the
                    // other fields.
                    if (settings.solutionIndexes.Count == 0)
                    {
                        foreach (string pair in settings.solutions)
                        {
                            string[] parts = pair.Split(new char[] { '|' });
                            if (parts.Length == 2)
                            {
                                string path = util.CanonicalPath(parts[0]);
                                solutionIndexes[path] = new SolutionIndex(parts[1], false, "", "");
                            }
                        }
                    }
                    else
                    {
                        foreach (_SolutionIndex sol in settings.solutionIndexes)
                        {
                            string path = util.CanonicalPath(sol.solutionPathname);
                            solutionIndexes[path] = new SolutionIndex(sol);
                        }
                    }

                    // Entries are grouped under the canonical form of their solution path, so
                    // several entries for one solution end up in one list in file order.
                    secondaryIndexes.Clear();
                    foreach (SecondaryIndexEntry entry in settings.secondaryIndexes)
                    {
                        string path = util.CanonicalPath(entry.solutionPathname);
                        List<SecondaryIndexEntry> entries;
                        if (!secondaryIndexes.TryGetValue(path, out entries))
                        {
                            entries = new List<SecondaryIndexEntry>();
                            secondaryIndexes[path] = entries;
                        }
                        entries.Add(entry);
                    }
                    allIndexes = settings.allIndexes;
                    // An empty stored list is rebuilt from every index path in both maps, with a
                    // dictionary dropping exact duplicates; primary paths equal to one fixed
                    // string are left out.
                    if (allIndexes.Count == 0)
                    {
                        Dictionary<string, bool> paths = new Dictionary<string, bool>();
                        foreach (KeyValuePair<string, SolutionIndex> pair in solutionIndexes)
                        {
                            string path = pair.Value.indexPathname;
                            if (path != Crypto.Unscramble("PWhnIG0ZY mddXnE."))
                                paths[path] = true;
                        }
                        foreach (KeyValuePair<string, List<SecondaryIndexEntry>> pair in secondaryIndexes)
                        {
                            foreach (SecondaryIndexEntry entry in pair.Value)
                                paths[entry.properties.indexPathname] = true;
                        }
                        allIndexes.AddRange(paths.Keys);
                    }

                    // The key is normalized by two replacements in this order, removing one string
                    // and then substituting another, before CheckKey tests it.
                    key = settings.key.Replace(Crypto.Unscramble("Bg.."), "").Replace(Crypto.Unscramble("Aw.."), Crypto.Unscramble("BgM."));
                    seenIntroPage = settings.seenIntroPage;
                    isFirstRun = settings.isFirstRun;
                    seenDockHint = settings.seenDockHint;
                    sortOrder = (SortOrder)settings.sortOrder;
                    // Clamped into minVerbosity..maxVerbosity: a stored 3 becomes 5, 40 stays 40.
                    verbosity = Math.Min(maxVerbosity, Math.Max(minVerbosity, settings.verbosity));
                    exportFormat = settings.exportFormat;
                    hitFont = settings.hitFont;
                    hitFontSize = settings.hitFontSize;
                    defaultLooseness = settings.defaultLooseness;
                    eightBitEncoding = settings.eightBitEncoding;
                    isPhrase = settings.isPhrase;
                    isLoose = settings.isLoose;
                    isCaseSensitive = settings.isCaseSensitive;
                    isFuzzy = settings.isFuzzy;
                    beExtraNice = settings.beExtraNice;
                    stripResultLeadingSpace = settings.stripResultLeadingSpace;
                    allowOptimize = settings.allowOptimize;
                    workLikeGrep = settings.workLikeGrep;
                    openSingleHitFilter = settings.openSingleHitFilter;
                    openSingleHitSearch = settings.openSingleHitSearch;
                    columnWidthFolder = settings.columnWidthFolder;
                    columnWidthFile = settings.columnWidthFile;
                    columnWidthNumber = settings.columnWidthNumber;
                    crashEmail = settings.crashEmail;
                    lastNewIndexDir = settings.lastNewIndexDir;

                    // Updates isLicensed, licensedTo and licensedDomain from the key just read.
                    CheckKey();
                }
                finally
                {
                    // The lock is released before the handler is detached; both happen even on the
                    // early return when no file exists.
                    UnlockSettings();
                    if (handler != null)
                    {
                        thisDomain.AssemblyResolve -= handler;
                        handler = null;
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including XML that cannot be deserialized, is logged and shown;
                // fields already assigned keep their new values and the rest keep their old ones.
                log.Info(Crypto.Unscramble("Pn FcX mltY mhnGV9raGYZT F5 tb WJnYGwnRW haXSEiMxk.") + e.Message);
                MessageBox.Show(e.Message, AppInfo.Title);
            }
        }

        /// <summary>
        /// Rebuilds the list rows from solutionIndexes, secondaryIndexes and allIndexes, merging
        /// entries by index path compared without case, applying the filter text and trying to keep
        /// the user's selection and scroll position. The columns are folder, file name, a match
        /// mark, the folder tool tip and the solution text.
        /// </summary>
        public static void FillIndexList(string filter, CompositeIndex index, ListView list, string indexPathnameToSelect)
        {
            // Selection and scroll position are captured before the rows are cleared so they can
            // be restored afterwards.
            int selectedIndex = -1;
            if (list.SelectedIndices.Count > 0)
                selectedIndex = list.SelectedIndices[0];

            int topIndex = 0;
            if (list.Items.Count > 0)
                topIndex = list.TopItem.Index;

            // Keyed by lowercased index path, so two spellings of one index merge into one row and
            // rows come out ordered by that key; each value starts with the index path as first
            // seen, followed by solution paths.
            SortedDictionary<string, string> indexPathnames = new SortedDictionary<string, string>();

            foreach (string solutionPathname in solutionIndexes.Keys)
            {
                string indexPathname = solutionIndexes[solutionPathname].indexPathname;
                string lowercasePath = indexPathname.ToLowerInvariant();
                string paths;
                // A further solution using the same index is appended to the existing value
                // instead of adding another row.
                if (indexPathnames.TryGetValue(lowercasePath, out paths))
                    paths = paths + Crypto.Unscramble("GTMZ") + solutionPathname;
                else
                    paths = indexPathname + Crypto.Unscramble("dQ..") + solutionPathname;
                indexPathnames[lowercasePath] = paths;
            }
            foreach (KeyValuePair<string, List<SecondaryIndexEntry>> item in secondaryIndexes)
            {
                foreach (SecondaryIndexEntry entry in item.Value)
                {
                    string indexPathname = entry.properties.indexPathname;
                    string lowercasePath = indexPathname.ToLowerInvariant();
                    string paths;
                    if (indexPathnames.TryGetValue(lowercasePath, out paths))
                        paths = paths + Crypto.Unscramble("G TMZ") + entry.solutionPathname;
                    else
                        paths = indexPathname + Crypto.Unscramble("dQ..") + entry.solutionPathname;
                    indexPathnames[lowercasePath] = paths;
                }
            }

            // Indexes known only from allIndexes are added with no solution; blank paths and ones
            // already present are skipped.
            foreach (string indexPathname in allIndexes)
            {
                string lowercasePath = indexPathname.ToLowerInvariant();
                if (lowercasePath.Trim().Length > 0 && !indexPathnames.ContainsKey(lowercasePath))
                    indexPathnames[lowercasePath] = indexPathname + Crypto.Unscramble("dQ..");
            }

            list.Items.Clear();
            string filterLower = filter.ToLowerInvariant();
            foreach (KeyValuePair<string, string> pair in indexPathnames)
            {
                string key = pair.Key;
                // parts[0] is the index path and parts[1] the solution text shown in the last
                // column.
                string[] parts = pair.Value.Split(new char[] { '|' });
                string indexPathname = parts[0];
                string solutionPathname = parts[1];
                if (indexPathname != Crypto.Unscramble("PWhnIG0ZY mdd XnE."))
                {
                    string indexToolTip = "";
                    try
                    {
                        // The existence check gets 250 ms so an unreachable path cannot stall the
                        // list; when the index is there, a companion file is read, split on a
                        // fixed separator with empty pieces dropped, and the trimmed pieces are
                        // joined into the tool tip. An IOException just leaves the tool tip empty
                        // and the row is still shown.
                        if (util.ExistsWithTimeout(indexPathname, 250))
                        {
                            StreamReader reader = File.OpenText(indexPathname + Crypto.Unscramble("VWtoaG1sJ 21x bQ.."));
                            string[] separator = new string[] { Crypto.Unscramble("BgM.") };
                            List<string> folders = new List<string>(reader.ReadToEnd().Split(separator, StringSplitOptions.RemoveEmptyEntries));
                            reader.Close();
                            foreach (string folderPathname in folders)
                            {
                                if (indexToolTip != "")
                                    indexToolTip = indexToolTip + Crypto.Unscramble("JRk.");
                                indexToolTip = indexToolTip + folderPathname.Trim();
                            }
                        }
                    }
                    catch (IOException)
                    {
                    }

                    bool show = true;
                    // With a filter, a row shows only if the lowercased filter occurs in the
                    // combined lowercased key, solution text and tool tip; an empty filter shows
                    // every row.
                    if (filter != "")
                        show = !((key + Crypto.Unscramble("GQ..") + solutionPathname + Crypto.Unscramble("G Q..") + indexToolTip).ToLowerInvariant().IndexOf(filterLower) == -1);
                    if (show)
                    {
                        string tempDir = Path.GetDirectoryName(indexPathname);
                        string filename = Path.GetFileName(indexPathname);
                        string mark = "";
                        // A findIndex result of zero or more gives a mark and a negative one
                        // leaves the column blank; with no composite index no mark is shown.
                        if (index != null)
                        {
                            int matchCount = index.findIndex(indexPathname);
                            if (matchCount == 0)
                                mark = "    ●";
                            else if (matchCount > 0)
                                mark = "    ●";
                        }
                        ListViewItem item = new ListViewItem(tempDir);
                        item.SubItems.Add(filename);
                        item.SubItems.Add(mark);
                        item.SubItems.Add(indexToolTip);
                        item.SubItems.Add(solutionPathname);
                        // Compared without case; topIndex takes the row's position so the list
                        // scrolls to it.
                        if (indexPathnameToSelect != null && indexPathnameToSelect.ToLowerInvariant() == indexPathname.ToLowerInvariant())
                        {
                            item.Selected = true;
                            topIndex = list.Items.Count;
                        }
                        list.Items.Add(item);
                    }
                }
            }
            if (list.Items.Count > 0)
            {
                // If no row was selected by indexPathnameToSelect, the earlier selection is
                // restored by position, clamped to the last row: row 7 in a list now of 5 rows
                // selects row 4. topIndex is clamped the same way.
                if (selectedIndex >= 0 && list.SelectedItems.Count == 0)
                    list.Items[Math.Min(list.Items.Count - 1, selectedIndex)].Selected = true;
                list.TopItem = list.Items[Math.Min(list.Items.Count - 1, topIndex)];
            }
        }

        /// <summary>
        /// Linear search comparing lowercased paths; returns the first match or null.
        /// </summary>
        public static SecondaryIndexEntry FindSecondaryIndex(List<SecondaryIndexEntry> entries, string indexPathname)
        {
            foreach (SecondaryIndexEntry entry in entries)
                if (entry.properties.indexPathname.ToLowerInvariant() == indexPathname.ToLowerInvariant())
                    return entry;
            return null;
        }

        public static SecondaryIndexEntry FindSecondaryIndex(string solutionPathname, string indexPathname)
        {
            List<SecondaryIndexEntry> entries = GetSecondaryIndexes(solutionPathname);
            if (entries != null)
                return FindSecondaryIndex(entries, indexPathname);
            return null;
        }

        /// <summary>
        /// Adds pathname only if no entry equals it ignoring case, so the first spelling stored is
        /// the one kept.
        /// </summary>
        public static void AddToAllIndexes(string pathname)
        {
            string lowerKeepPath = pathname.ToLowerInvariant();
            foreach (string indexPathname in allIndexes)
                if (indexPathname.ToLowerInvariant() == lowerKeepPath)
                    return;
            allIndexes.Add(pathname);
        }

        public static bool CheckTrial() { return CheckTrial(false); }

        /// <summary>
        /// Returns false only when unlicensed with no trial days left. Within 5 minutes of the
        /// first call it returns true without checking unless force is set; firstCheckTime is never
        /// reset, so after that every call runs the checks.
        /// </summary>
        public static bool CheckTrial(bool force)
        {
            if (isLicensed)
                return true;

            DateTime now = DateTime.Now;

            if (registryValueName == null)
            {
                registryKeyName = registryKeyPart1 + registryKeyPart2 + registryKeyPart3 + registryKeyPart4 + registryKeyPart5 + registryKeyPart6 + registryKeyPart7 + registryKeyPart8 + registryKeyPart9 + registryKeyPart10;
                registryValueName = registryValuePart1 + registryValuePart2 + registryValuePart3 + registryValuePart4 + registryValuePart5 + registryValuePart6 + registryValuePart7 + registryValuePart8;
            }
            if (firstCheckTime.Year == 2000)
                firstCheckTime = now;

            if (force || now.Ticks - firstCheckTime.Ticks > 3000000000) /* About 5 mins */
            {
                bool showReminder = false;
                if (trialDaysLeft == 999)
                {
                    // Default for the registry read when the value is missing: 61349 and the
                    // current ticks joined by a fixed string; 61349 / 1979 is 31, so a fresh
                    // counter starts at 31.
                    string item = (61349).ToString() + Crypto.Unscramble("Xw..") + now.Ticks.ToString();
                    string[] parts = ((string)Registry.GetValue(registryKeyName, registryValueName, item)).Split(new char[] { 'f' });
                    // A value that does not split into exactly two pieces on 'f' is treated like a
                    // fresh start at the current time.
                    if (parts.Length != 2)
                        parts = new string[] { (61349).ToString(), now.Ticks.ToString() };
                    // Integer division by 1979: a stored 29685 gives 15.
                    trialDaysLeft = int.Parse(parts[0]) / 1979;
                    lastDecrementTime = new DateTime(long.Parse(parts[1]));
                }
                // A count of 31 always passes this test, so a fresh start is written back as 30 at
                // once; otherwise the counter drops at most once per calendar day, each drop
                // storing the new count times 1979 and the time.
                if (trialDaysLeft == 31 || now.Year != lastDecrementTime.Year || now.DayOfYear != lastDecrementTime.DayOfYear) // Hasn't been decremented today
                {
                    if (trialDaysLeft != 0)
                    {
                        lastDecrementTime = now;
                        trialDaysLeft--;
                        string item = (trialDaysLeft * 1979).ToString() + Crypto.Unscramble("Xw..") + lastDecrementTime.Ticks.ToString();
                        Registry.SetValue(registryKeyName, registryValueName, item);
                        // Reminders appear only on the days the counter reaches 10, 5, 2 or 1.
                        if (trialDaysLeft == 10 || trialDaysLeft == 5 || trialDaysLeft == 2 || trialDaysLeft == 1)
                            showReminder = true;
                    }
                }

                // At zero the settings are reloaded, which reruns CheckKey, so a key saved by
                // another process can license this one before the reminder decision.
                if (trialDaysLeft == 0)
                {
                    Load();
                    showReminder = !isLicensed;
                }

                if (showReminder)
                {
                    util.ShowTrialReminder(new TrialReminder(trialDaysLeft));
                }

                if (!isLicensed && trialDaysLeft == 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the three licence fields from Crypto.CheckKey on the current key; on failure they
        /// return to the fixed unlicensed text.
        /// </summary>
        private static void CheckKey()
        {
            string email;
            string domain;
            string errorMessage;

            if (Crypto.CheckKey(key, out email, out domain, out errorMessage))
            {
                isLicensed = true;
                licensedTo = Crypto.Unscramble("RWJcXmdsXl0 ZbWgZ") + email;
                licensedDomain = domain;
            }
            else
            {
                isLicensed = false;
                licensedTo = Crypto.Unscramble("I U1rYlplGWV iXF5nbF4i");
                licensedDomain = Crypto.Unscramble("IU1rY lplGWViX F5 nbF4i");
            }
        }

        /// <summary>
        /// Blocks until the named mutex is owned; each call must be paired with UnlockSettings on
        /// the same thread, since a Mutex belongs to the thread that waited on it.
        /// </summary>
        private static void LockSettings()
        {
            try
            {
                settingsMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // Ignore this; now we have it
            }
        }

        /// <summary>
        /// ReleaseMutex throws when the calling thread does not own the mutex, so this may only
        /// follow a LockSettings on the same thread.
        /// </summary>
        private static void UnlockSettings()
        {
            settingsMutex.ReleaseMutex();
        }
    }

    /// <summary>
    /// log4net MemoryAppender that keeps about the latest thousand events in memory and, once
    /// SetLogFile has run, also appends each rendered message to a file.
    /// </summary>
    class ESSLogger : MemoryAppender
    {
        /// <summary>
        /// Trimming happens before each append, so the list can hold maxEvents + 1: at 1000 events
        /// nothing is removed and the new one makes 1001; at 1001 one is removed and the new one
        /// restores 1001.
        /// </summary>
        private static int maxEvents = 1000;
        private static string logFilename = null;
        private static StreamWriter logWriter = null;

        /// <summary>
        /// Opens the file for appending, creating it if needed; from then on every event is also
        /// written there.
        /// </summary>
        public static void SetLogFile(string logFilename)
        {
            ESSLogger.logFilename = logFilename;
            logWriter = File.AppendText(ESSLogger.logFilename);
        }

        protected override void Append(LoggingEvent loggingEvent)
        {
            // m_eventsList is MemoryAppender's protected list, with the oldest event at index 0.
            while (m_eventsList.Count > maxEvents)
                m_eventsList.RemoveAt(0);

            base.Append(loggingEvent);

            if (logWriter != null)
            {
                logWriter.Write(loggingEvent.RenderedMessage + Crypto.Unscramble("Aw.."));
                // Flushing after each message keeps the file current even if the process ends
                // without closing the writer.
                logWriter.Flush();
            }
        }
    }

    /// <summary>
    /// Exception that carries only a public flag, false by default, which code handling it can set
    /// and read.
    /// </summary>
    public class ESSIndexException : Exception
    {
        public bool _userInformed = false;
    }
}
