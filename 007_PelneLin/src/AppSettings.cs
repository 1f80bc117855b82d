using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml.Serialization;
using Lucene;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using System.Security;

namespace PelneLin
{
    // The application-wide settings and state.
    internal class AppSettings
    {
        /// <summary>
        /// The settings file sits under the per-user roaming application data folder; the path is
        /// fixed once, when the type is first used.
        /// </summary>
        private static string programSettingsPathname = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar +
                                zz237z.zz1af4zz("Pmdta2JaZxl MaG5rX F4ZTF5 aa1xh") + Path.DirectorySeparatorChar + zz237z.zz1af4zz("TGh ua1x eTF5aa1xhT F5tbWJn YGwncWZl");

        /// <summary>
        /// These arrays are shared, not copied, by exclusions and inclusions below, so editing an
        /// element in place would change the defaults as well.
        /// </summary>
        public static String[] DefaultExclusions = { zz237z.zz1af4zz("J2xvZw.."), zz237z.zz1af4zz("J 2 B ibQ.."), zz237z.zz1af4zz("PE9M"), zz237z.zz1af4zz("I ydpZWA."), zz237z.zz1af4zz("IydubF5r"), zz237z.zz1af4zz("Iyd mWmk."), zz237z.zz1af4zz("Iy c-YmV eRWJs bSdtcW0."), zz237z.zz1af4zz("O25iZV 1Fa GAnYW1m"), zz237z.zz1af4zz("Xmdc WG1eZmlYX 2 hlXV5r") };
        public static String[] DefaultInclusions = { zz237z.zz1af4zz("I w..")};

        // Properties.
        public static int MinVerbosity = 5;
        /// <summary>
        /// Stored verbosity is clamped to MinVerbosity..MaxVerbosity on load, so a saved 500 comes
        /// back as 300 and a saved 0 as 5.
        /// </summary>
        public static int DefaultVerbosity = 40;
        public static int MaxVerbosity = 300;
        /// <summary>
        /// The property values are powers of two so they can be combined as bit flags, e.g.
        /// PropertyFirst | PropertyThird = 5; PropertyNone means no flag is set.
        /// </summary>
        public static int PropertyNone = 0;
        public static int PropertyFirst = 1;
        public static int PropertySecond = 2;
        public static int PropertyThird = 4;
        public static String DefaultExportFormat = zz237z.zz1af4zz("NV9 oZV1eazdVNV 9iZV43ITV lYmd eN yIz GTVhYm03");

        // Logging.
        public static ILog logger = null;

        // Exclusions and inclusions.
        public static String[] exclusions = DefaultExclusions;
        public static String[] inclusions = DefaultInclusions;

        // General.
        public static OnStartup onStartup = OnStartup.Prompt;
        /// <summary>
        /// Keys use the default case-sensitive comparer and are passed through zz22z.zz3dz on load;
        /// index pathnames, by contrast, are compared case-insensitively elsewhere.
        /// </summary>
        public static Dictionary<String, SolutionIndex> solutionIndexes = new Dictionary<string, SolutionIndex>();   // solution pathname: solution index classname
        public static Dictionary<String, List<SecondaryIndexEntry>> secondaryIndexes = new Dictionary<string, List<SecondaryIndexEntry>>();   // solution pathname: secondary index classname
        /// <summary>
        /// AddIndex keeps this list free of case-insensitive duplicates; LoadSettings rebuilds it
        /// from the solution and secondary indexes when the saved list is empty.
        /// </summary>
        public static List<String> allIndexes = new List<string>();
        public static String key = "";
        public static bool seenIntroPage = false;
        /// <summary>
        /// SaveSettings always writes false, so this stays true only until the first successful
        /// save.
        /// </summary>
        public static bool isFirstRun = true;
        public static bool seenDockHint = false;

        // Whether it's a valid license or not.
        public static bool isLicensed = false;
        /// <summary>
        /// UpdateLicense resets both texts to these values whenever the key does not validate.
        /// </summary>
        public static String licenseText = zz237z.zz1af4zz("IU1r Y lp lGWViXF5nbF4i");
        public static String licensedTo = zz237z.zz1af4zz("IU 1rYlplGWV iXF5nbF4i");

        // The search results list settings.
        public static SortOrder sortOrder = SortOrder.FolderAscending;

        // Search options.
        public static int verbosity = DefaultVerbosity;
        public static String exportFormat = DefaultExportFormat;
        public static HitFont hitFont = HitFont.Default;
        public static int hitFontSize = 10;
        public static int defaultLooseness = 10;
        public static EightBitEncoding eightBitEncoding = EightBitEncoding.AskWindows;
        public static bool isPhrase = true; // Phrase; else words.
        public static bool isLoose = false;
        public static bool isCaseSensitive = false;
        public static bool isFuzzy = false;
        public static bool beExtraNice = false;
        public static bool stripResultLeadingSpace = false;
        public static bool allowOptimize = true;
        public static bool workLikeGrep = false;
        public static bool openSingleHitFilter = true;

        // User interface.
        public static bool openSingleHitSearch = true;
        public static int columnWidthFolder = 320;
        public static int columnWidthFile = 170;
        public static int columnWidthNumber = 50;

        // Diagnostics and statistics.
        public static String crashEmail = "";

        // Default folder for new indexes.
        public static String defaultIndexDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar +
                                zz237z.zz1af4zz("Pmdt a2JaZx lMaG5rXF4ZTF5aa1xhVUJnX V 5xXmw.");

        // Last folder used for a new index.
        public static String lastNewIndexDir = defaultIndexDir;

        // Trial period: registry location of the days-left counter.
        private static String trialKeyPart1 = zz237z.zz1af4zz("QU Q , Ulg8TktLP kdNW E5MPks.");
        private static String trialKeyPart2 = zz237z.zz1af4zz("VQ..");
        private static String trialKeyPart3 = zz237z.zz1af4zz("TGhfbXBaa14.");
        private static String trialKeyPart4 = zz237z.zz1af4zz("VQ..");
        private static String trialKeyPart5 = zz237z.zz1af4zz("Rm Jca2 hsaF9t");
        private static String trialKeyPart6 = zz237z.zz1af4zz("VQ..");
        private static String trialKeyPart7 = zz237z.zz1af4zz("UGJnXWhwbA..");
        private static String trialKeyPart8 = zz237z.zz1af4zz("V Q..");
        private static String trialKeyPart9 = zz237z.zz1af4zz("PG5ra15nbQ..");
        private static String trialKeyPart10 = zz237z.zz1af4zz("T1 5 r bGJoZw..");

        private static String trialValuePart1 = zz237z.zz1af4zz("dCk.");
        private static String trialValuePart2 = zz237z.zz1af4zz("LC0wXFwp");
        private static String trialValuePart3 = zz237z.zz1af4zz("Li YvMQ..");
        private static String trialValuePart4 = zz237z.zz1af4zz("L S 4mLTA.");
        private static String trialValuePart5 = zz237z.zz1af4zz("MFwmW14.");
        private static String trialValuePart6 = zz237z.zz1af4zz("KSkmW is.");

        private static String trialValuePart7 = zz237z.zz1af4zz("X S 0vXCteWzA.");

        private static String trialValuePart8 = zz237z.zz1af4zz("L C92");

        /// <summary>
        /// Built once, on the first CheckTrial, by joining the part strings above.
        /// </summary>
        private static String trialKeyName = null;
        private static String trialValueName = null;
        /// <summary>
        /// Year 2000 means "not set yet"; CheckTrial replaces it with the time of the first check
        /// in this run.
        /// </summary>
        private static DateTime firstCheckTime = new DateTime(2000, 1, 1);
        private static DateTime lastTrialDate = new DateTime(2000, 1, 1);
        /// <summary>
        /// 999 means "not read from the registry yet"; the first check that passes the five-minute
        /// gate replaces it.
        /// </summary>
        public static int trialDaysLeft = 999;

        // Don't allow multiple instances to read/write the settings file.
        private static Mutex settingsMutex = new Mutex(false, zz237z.zz1af4zz("Pmd ta2J aZ0xobmtc Xkx e Wm tcYVh MXm1tYmdgbFhGbm1ecQ.."));

        /// <summary>
        /// Cleared by the first LoadSettings, so only that call installs the AssemblyResolve
        /// handler, and it is detached again before that call returns.
        /// </summary>
        private static bool needResolveHandler = true;


        //  Find the secondary indexes that the specified index depends on, or report no dependencies.
        public static List<SecondaryIndexEntry> GetSecondaryIndexes(String solutionPathname)
        {
            // A known solution gets the stored list itself, so changes made by the caller change
            // the settings; an unknown one gets a new empty list that is not stored.
            List<SecondaryIndexEntry> secondaries;
            if (secondaryIndexes.TryGetValue(solutionPathname, out secondaries))
                return secondaries;
            return new List<SecondaryIndexEntry>();
        }


        // Save the program settings.
        // Other objects call this when they need to change the settings.  This makes sure that no corruption occurs when settings are changed while the program is running.
        public static void SaveSettings()
        {
	        // Loops until a save succeeds or the user picks Cancel; any exception, including one
	        // from serialization or the file swap, leads to the Retry/Cancel box.
	        bool	retry;

	        do {
		        retry = false;

		        // Put a lock on the program settings file to make sure no other instance of the program is reading or writing it at the moment.
		        LockSettings();
		        // The finally block releases the mutex on every pass, so each retry takes and
		        // releases it exactly once.
		        try {
			        StreamWriter streamWriter = null;
			        try {
				        String directory = Path.GetDirectoryName(programSettingsPathname);
				        if (!Directory.Exists(directory))
					        Directory.CreateDirectory(directory);

				        // Write for a backup file and copy it to the original programSettingsPathname instead of writing directly to the file.  This is to ensure that partially-written files
				        // don't end up in the settings location, which could prevent the program from starting.
				        String programSettingsBackupPathname = programSettingsPathname + zz237z.zz1af4zz("J21ma Q..");
				        streamWriter = new StreamWriter(programSettingsBackupPathname);

				        // Write out the set of settings.
				        _Settings settings = new _Settings();
				        settings.onStartup = onStartup;
				        settings.exclusions = exclusions;
				        settings.inclusions = inclusions;
				        foreach (String solutionPathname in solutionIndexes.Keys) {
					        // The old-style solutions list is still written next to the new-style
					        // list, so LoadSettings can read either; each entry is two paths that
					        // LoadSettings splits into exactly two parts.
					        settings.solutions.Add(solutionPathname + zz237z.zz1af4zz("dQ..") + solutionIndexes[solutionPathname].indexPathname);
                            settings.solutionIndexes.Add(new _SolutionIndex(solutionPathname, solutionIndexes[solutionPathname]));
				        }
				        // Secondary entries are flattened into one list; each carries its own
				        // solutionPathname, which LoadSettings uses to regroup them.
				        foreach (List<SecondaryIndexEntry> list in secondaryIndexes.Values)
					        settings.secondaryIndexes.AddRange(list);
				        settings.allIndexes = allIndexes;
				        settings.key = key;
				        settings.seenIntroPage = seenIntroPage;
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

				        XmlSerializer xmlSerializer = new XmlSerializer(typeof(_Settings));
				        xmlSerializer.Serialize(streamWriter, settings);
				        // The stream must be closed before the file is replaced or copied. Setting
				        // it to null stops the finally block from closing it a second time.
				        streamWriter.Close();
				        streamWriter = null;

				        // Copy the backup file to the real settings file.
				        if (File.Exists(programSettingsPathname)) {
					        bool	didReplace = false;
					        // File.Replace throws IOException while another process holds the
					        // target. There are three attempts 100 ms apart, then one last
					        // unguarded attempt whose exception reaches the retry box.
					        for (int tries = 0; !didReplace && tries < 3; tries++) {
						        try {
							        // File.Replace moves the new file over the target, so the new
							        // file no longer exists afterwards; the null backup name means
							        // no copy of the old settings is kept.
							        File.Replace(programSettingsBackupPathname, programSettingsPathname, null, true);
							        didReplace = true;
						        } catch (IOException) {
							        Thread.Sleep(100);
						        }
					        }
					        if (!didReplace)
						        File.Replace(programSettingsBackupPathname, programSettingsPathname, null, true);
				        } else {
					        // File.Replace requires the target to exist, so the first save copies
					        // the file and then deletes it instead.
					        File.Copy(programSettingsBackupPathname, programSettingsPathname, true);
					        try {
						        File.Delete(programSettingsBackupPathname);
					        } catch (Exception) {
						        // If this fails, no problem - the backup file just stays behind.
					        }
				        }

				        // Re-validating here keeps the license state in step with the key that was
				        // just written.
				        UpdateLicense();
			        } finally {
				        if (streamWriter != null)
					        streamWriter.Close();
				        UnlockSettings();
			        }
		        } catch (Exception e) {
			        // Choosing Retry repeats the whole save, including serialization, from the
			        // start.
			        retry = MessageBox.Show(zz237z.zz1af4zz("P mtraGsZb FpvYmdgGW x ebW1iZ2BsGW1oGQ..") + programSettingsPathname + zz237z.zz1af4zz("BgMGAw..") + e.Message + zz237z.zz1af4zz("BgMGA0tebWtyOA.."),
							        zzbaz.zzbbz, MessageBoxButtons.RetryCancel) == DialogResult.Retry;
		        }
	        } while (retry);
        }

        // Resolve assemblies from the executable's directory.
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args) 
        {
            try 
            {
                // CodeBase is a URI; LocalPath turns it into a file-system path.
                string exeDir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                // Only the simple name is used, so version, culture and public key token play no
                // part in finding the file.
                var simpleName = new AssemblyName(args.Name).Name;
                var candidate = Path.Combine(exeDir, simpleName + zz237z.zz1af4zz("J11l ZQ.."));
                if (File.Exists(candidate))
                    return Assembly.LoadFrom(candidate);
            } catch {}
            return null; // let normal lookup continue
        }

        // Load the program settings.
        // The program calls this once at the start, to get the user's program settings.
        public static void LoadSettings()
        {
            // The catch block at the end logs through this logger, so it must exist before
            // anything in the method can throw.
            if (logger == null)
                logger = log4net.LogManager.GetLogger(typeof(AppSettings));

            // Put a lock on the program settings file to make sure no other instance of the program is reading or writing it at the moment.
            LockSettings();
            try
            {
                AppDomain ad = AppDomain.CurrentDomain;
                ResolveEventHandler handler = null;
                try
                {
                    if (ad != null && needResolveHandler) 
                    {
                        needResolveHandler = false;
                        handler = new ResolveEventHandler(ResolveAssembly);
                        ad.AssemblyResolve += handler;
                    }

                    StreamReader streamReader = null;
                    try
                    {
                        streamReader = new StreamReader(programSettingsPathname);
                    } catch (IOException) {
                        // A missing or unreadable file leaves every setting at its current value.
                        // The finally block still unlocks and detaches the handler. Exceptions
                        // that are not IOException reach the outer catch instead.
                        return;
                    }
    			
                    _Settings settings;
                    using (streamReader) {
                        // Read the settings into a structure of objects (_Settings).
                        XmlSerializer xmlSerializer = new XmlSerializer(typeof(_Settings));
                        // The file is fully deserialized before any field is assigned, so a parse
                        // failure leaves the fields untouched.
                        settings = (_Settings)xmlSerializer.Deserialize(streamReader);
                    }

                    // Update the program's own variables from the program settings.
                    // Note one step removed from reading the settings file so that exceptions don't leave one part of some member updated which a later part isn't.
                    onStartup = settings.onStartup;
                    exclusions = settings.exclusions;
                    inclusions = settings.inclusions;
                    // The existing dictionaries are cleared in place, so other code holding a
                    // reference to them sees the reloaded contents.
                    solutionIndexes.Clear();
                    // An empty new-style list is taken to mean an older file, which only has the
                    // solutions list.
                    if (settings.solutionIndexes.Count == 0) {
                        // Old-style <Solutions> list.
                        foreach (String item in settings.solutions) {
                            String[] parts = item.Split('|');
                            // Entries that do not split into exactly two parts are skipped without
                            // a message.
                            if (parts.Length == 2) {
                                String solutionPathname = zz22z.zz3dz(parts[0]);
                                // If two entries normalize to the same solution path, the later
                                // one wins.
                                solutionIndexes[solutionPathname] = new SolutionIndex(parts[1], false, "", "");
                            }
                        }
                    } else {
                        // New-style <SolutionIndexes> list.
                        foreach (_SolutionIndex _si in settings.solutionIndexes) {
                            String solutionPathname = zz22z.zz3dz(_si.solutionPathname);
                            solutionIndexes[solutionPathname] = new SolutionIndex(_si);
                        }
                    }
                    secondaryIndexes.Clear();
                    foreach (SecondaryIndexEntry sie in settings.secondaryIndexes) {
                        String solutionPathname = zz22z.zz3dz(sie.solutionPathname);
                        List<SecondaryIndexEntry> entries;
                        if (!secondaryIndexes.TryGetValue(solutionPathname, out entries)) {
                            entries = new List<SecondaryIndexEntry>();
                            secondaryIndexes[solutionPathname] = entries;
                        }
                        entries.Add(sie);
                    }
                    // Because this takes the deserialized list itself, AddRange below fills that
                    // same list. The rebuild removes exact-case duplicates only and leaves out the
                    // same reserved pathname that FillIndexList skips.
                    allIndexes = settings.allIndexes;
                    if (allIndexes.Count == 0) {
                        Dictionary<String, bool> indexDict = new Dictionary<string, bool>();
                        foreach (KeyValuePair<String, SolutionIndex> kvp in solutionIndexes) {
                            String indexPathname = kvp.Value.indexPathname;
                            if (indexPathname != zz237z.zz1af4zz("PWhnIG0 ZYmddXnE."))
                                indexDict[indexPathname] = true;
                        }
                        foreach (KeyValuePair<String, List<SecondaryIndexEntry>> kvp in secondaryIndexes) {
                            foreach (SecondaryIndexEntry sie in kvp.Value)
                                indexDict[sie.properties.indexPathname] = true;
                        }
                        allIndexes.AddRange(indexDict.Keys);
                    }
                    key = settings.key.Replace(zz237z.zz1af4zz("Bg.."), "").Replace(zz237z.zz1af4zz("Aw.."), zz237z.zz1af4zz("BgM."));
                    seenIntroPage = settings.seenIntroPage;
                    // This reads true only from a file written before the first save, since
                    // SaveSettings always stores false.
                    isFirstRun = settings.isFirstRun;
                    seenDockHint = settings.seenDockHint;

                    // The search results list settings.
                    sortOrder = (SortOrder)settings.sortOrder;

                    // Search options.
                    verbosity = Math.Min(MaxVerbosity, Math.Max(MinVerbosity, settings.verbosity));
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

                    // Check the license key.
                    UpdateLicense();

                } finally {
                    // This also runs on the early return taken when the file cannot be opened.
                    UnlockSettings();
                    if (handler != null) {
                        // The handler is removed after every load, so assemblies are resolved from
                        // the executable folder only while this method runs.
                        ad.AssemblyResolve -= handler;
                        handler = null;
                    }
                }
            } catch (Exception e)
            {
                // Errors are logged and shown but not rethrown, so startup continues with whatever
                // values the fields hold at that point.
                logger.Info(zz237z.zz1af4zz("P n FcX mltYm hnGV9raGYZTF5 tbWJn YG wn RWhaXSEiMxk.") + e.Message);
                MessageBox.Show(e.Message, zzbaz.zzbbz);
            }
        }


        // Set the filter box and the results list.
        public static void FillIndexList(string filter, CompositeIndex index, ListView list, string indexPathnameToSelect)
        {
            // Remember which item was selected so it can be selected after the list is redrawn - unless it's the first time we've done the search, in which case remember nothing is selected.
            int selectedIndex = -1;
            // The selection and top row are captured before the list is cleared, because Clear
            // resets both.
            if (list.SelectedIndices.Count > 0)
                selectedIndex = list.SelectedIndices[0];

            // Remember the top item so the list can be scrolled back to it after the redraw.
            int scrollOffset = 0;
            if (list.Items.Count > 0)
                scrollOffset = list.TopItem.Index;

            // Get all the unique index pathnames for all SolutionIndex objects.
            // This dictionary is an ordered dictionary that is sorted on the lower-case index pathnames, with the exact-case path stored.  This is so that you get a
            // pathname sorted list, with pathnames that differ only in case grouped. A dictionary that is sorted on pathname with exact case would mean that
            // MYINDEX and myindex were separate, and that would look confusing/inconsistent in the indexes list.
            SortedDictionary<String, String> indexes = new SortedDictionary<String, String>();
            // Entries are keyed by the lower-case index path. The value keeps the casing seen
            // first, followed by every solution that uses it. For example, C:\Idx\A from one
            // solution and c:\idx\a from another share the key c:\idx\a and are shown as C:\Idx\A.
            foreach (String solutionPathname in solutionIndexes.Keys) {
                String indexPathname = solutionIndexes[solutionPathname].indexPathname;
                String lcIndexPathname = indexPathname.ToLowerInvariant();
                String joinedPathnames;
                if (indexes.TryGetValue(lcIndexPathname, out joinedPathnames))
                    joinedPathnames += zz237z.zz1af4zz("GTMZ") + solutionPathname;
                else
                    joinedPathnames = indexPathname + zz237z.zz1af4zz("d Q..") + solutionPathname;
                indexes[lcIndexPathname] = joinedPathnames;
            }
            foreach (KeyValuePair<String, List<SecondaryIndexEntry>> solutionEntries in secondaryIndexes) {
                foreach (SecondaryIndexEntry sie in solutionEntries.Value) {
                    String indexPathname = sie.properties.indexPathname;
                    String lcIndexPathname = indexPathname.ToLowerInvariant();
                    String joinedPathnames;
                    if (indexes.TryGetValue(lcIndexPathname, out joinedPathnames))
                        joinedPathnames += zz237z.zz1af4zz("GTMZ") + sie.solutionPathname;
                    else
                        joinedPathnames = indexPathname + zz237z.zz1af4zz("dQ..") + sie.solutionPathname;
                    indexes[lcIndexPathname] = joinedPathnames;
                }
            }
            // Indexes known only from allIndexes get an entry with no solution; blank paths are
            // ignored.
            foreach (String indexPathname in allIndexes) {
                String lcIndexPathname = indexPathname.ToLowerInvariant();
                if (lcIndexPathname.Trim().Length > 0 && !indexes.ContainsKey(lcIndexPathname))
                    indexes[lcIndexPathname] = indexPathname + zz237z.zz1af4zz("d Q..");
            }
            list.Items.Clear();
            String lcFilter = filter.ToLowerInvariant();
            foreach (KeyValuePair<String, String> kvp in indexes) {
                String indexKey = kvp.Key;
                String[] parts = kvp.Value.Split('|');
                String indexPathname = parts[0];
                String solutionPathname = parts[1];
                if (indexPathname == zz237z.zz1af4zz("PWhn IG0ZYmd dXnE."))
                    continue;

                // Filenames
                String sourceFiles = "";
                try {
                    if (zz22z.zz3az(indexPathname, 250)) {
                        StreamReader r = File.OpenText(indexPathname + zz237z.zz1af4zz("VWtoaG1s J21xbQ.."));
                        String[] sep = { zz237z.zz1af4zz("BgM.") };
                        List<String> sourceFileList = new List<string>(r.ReadToEnd().Split(sep, StringSplitOptions.RemoveEmptyEntries));
                        r.Close();
                        foreach (String s in sourceFileList) {
                            if (sourceFiles != "")
                                sourceFiles += zz237z.zz1af4zz("JRk.");
                            sourceFiles += s.Trim();
                        }
                    }
                } catch (IOException)
                {
                    // The file list can't be read, so show the index without it.
                }

                // Only retain this index if no filter was specified or if the filter appears somewhere in the index pathname, file list, or solution list.
                bool retainIndex = true;
                // An empty filter keeps every index. Otherwise the filter is matched
                // case-insensitively against the path key, the solutions and the source file list
                // together.
                if (filter != "")
                    retainIndex = (indexKey + zz237z.zz1af4zz("G Q..") + solutionPathname + zz237z.zz1af4zz("GQ..") + sourceFiles).ToLowerInvariant().IndexOf(lcFilter) != -1;
                if (retainIndex) {
                    String folderName = Path.GetDirectoryName(indexPathname);
                    String fileName = Path.GetFileName(indexPathname);
                    String status = "";

                    // If the index is active (loaded), flag that with a bullet.
                    if (index != null) {
                        // Any non-negative result from findIndex marks the row as loaded; both
                        // branches show the same bullet.
                        int componentIndex = index.findIndex(indexPathname);
                        if (componentIndex == 0)
                            status = "    ●";
                        else if (componentIndex > 0)
                            status = "    ●";
                    }

                    ListViewItem item = new ListViewItem(folderName);
                    item.SubItems.Add(fileName);
                    item.SubItems.Add(status);
                    item.SubItems.Add(sourceFiles);
                    item.SubItems.Add(solutionPathname);
                    // Matching is case-insensitive. scrollOffset takes the row number this item is
                    // about to get, so the list scrolls to it.
                    if (indexPathnameToSelect != null && indexPathnameToSelect.ToLowerInvariant() == indexPathname.ToLowerInvariant()) {
                        item.Selected = true;
                        scrollOffset = list.Items.Count;
                    }
                    list.Items.Add(item);
                }
            }
            if (list.Items.Count > 0) {
                // The old selection is restored only if no row was selected through
                // indexPathnameToSelect. It is clamped to the last row: a previous row 12 with
                // only 5 rows left selects row 4.
                if (selectedIndex >= 0 && list.SelectedItems.Count == 0)
                    list.Items[Math.Min(list.Items.Count - 1, selectedIndex)].Selected = true;
                list.TopItem = list.Items[Math.Min(list.Items.Count - 1, scrollOffset)];
            }
        }

        // Find the secondary index with the specified path in the given list of dependent secondaries.
        public static SecondaryIndexEntry FindSecondaryIndex(List<SecondaryIndexEntry> entries, string indexPathname)
        {
            // The comparison is case-insensitive, and the first match wins.
            foreach (SecondaryIndexEntry e in entries)
                if (e.properties.indexPathname.ToLowerInvariant() == indexPathname.ToLowerInvariant())
                    return e;
            return null;
        }

        // Find the secondary index with the specified path among the secondaries of the given solution.
        public static SecondaryIndexEntry FindSecondaryIndex(String solutionPathname, String indexPathname)
        {
            List<SecondaryIndexEntry> entries = GetSecondaryIndexes(solutionPathname);
            if (entries != null)
                return FindSecondaryIndex(entries, indexPathname);
            return null;
        }


        /// <summary>
        /// Adds an index path unless one differing only in case is already listed; the first casing
        /// is kept. Nothing is saved here.
        /// </summary>
        public static void AddIndex(string pathname)
        {
            // Don't add it twice.
            String lcPathname = pathname.ToLowerInvariant();
            foreach (String s in allIndexes)
                if (s.ToLowerInvariant() == lcPathname)
                    return;
            allIndexes.Add(pathname);
        }

        // Check the license and the trial period.
        public static bool CheckTrial()
        {
            return CheckTrial(false);
        }

        // See if the program has a valid license and if the program is still in its trial period.
        // If the program is not in its trial and not registered, return false.
        public static bool CheckTrial(bool force)
        {
            // A valid license skips the trial bookkeeping, so the registry is never touched.
            if (isLicensed)
                return true;

            DateTime dateTime = DateTime.Now;
            if (trialValueName == null) {
                trialKeyName = trialKeyPart1 + trialKeyPart2 + trialKeyPart3 + trialKeyPart4 + trialKeyPart5 + trialKeyPart6 + trialKeyPart7 + trialKeyPart8 + trialKeyPart9 + trialKeyPart10;
                trialValueName = trialValuePart1 + trialValuePart2 + trialValuePart3 + trialValuePart4 + trialValuePart5 + trialValuePart6 + trialValuePart7 + trialValuePart8;
            }

            // If it's the first the time this check has been called in this run of the software.
            if (firstCheckTime.Year == 2000)
                firstCheckTime = dateTime;

            // If force is on or it has been more than five minutes (3000000000 ticks) since the first check in this run.
            if (force || dateTime.Ticks - firstCheckTime.Ticks > 3000000000L) {
                bool daysLeftChanged = false;
                // The registry value is read only once per run; after that the days-left count is
                // kept in memory.
                if (trialDaysLeft == 999) {
                    // When no value is stored, the default encodes 31 days (61349 / 1979 = 31)
                    // together with the current ticks.
                    String defaultValue = (61349).ToString() + zz237z.zz1af4zz("Xw..") + dateTime.Ticks;
                    String[] parts = ((String)Microsoft.Win32.Registry.GetValue(trialKeyName, trialValueName, defaultValue)).Split('f');
                    // A stored value that does not split into two parts falls back to the same
                    // fresh 31-day state.
                    if (parts.Length != 2)
                        parts = new string[]{ (61349).ToString(), dateTime.Ticks.ToString() };
                    // Integer division: a stored 59370 gives 30 days.
                    trialDaysLeft = int.Parse(parts[0]) / 1979;
                    lastTrialDate = new DateTime(long.Parse(parts[1]));
                }

                // 31 marks a fresh state and forces an immediate decrement, so the first stored
                // count is 30. After that the count drops once per calendar day on which a check
                // passes the gate, and it stops at 0.
                if (trialDaysLeft == 31 || dateTime.Year != lastTrialDate.Year || dateTime.DayOfYear != lastTrialDate.DayOfYear)
                    if (trialDaysLeft != 0) {
                        lastTrialDate = dateTime;
                        trialDaysLeft--;
                        // The count is stored multiplied by 1979, e.g. 29 days is written as
                        // 57391.
                        String newValue = (trialDaysLeft * 1979).ToString() + zz237z.zz1af4zz("Xw..") + lastTrialDate.Ticks.ToString();
                        Microsoft.Win32.Registry.SetValue(trialKeyName, trialValueName, newValue);
                        if (trialDaysLeft == 10 || trialDaysLeft == 5 || trialDaysLeft == 2 || trialDaysLeft == 1)
                            daysLeftChanged = true; // Do the warning after the registry has been updated, because the warning will probably force a restart.
                    }

                // At zero the settings are reloaded, so a key saved by another instance can still
                // license this run.
                if (trialDaysLeft == 0) {
                    LoadSettings(); // Load settings again to see if the key has changed
                    daysLeftChanged = !isLicensed;
                }
                // The reminder appears only at 10, 5, 2 and 1 days left, or at 0 while unlicensed.
                if (daysLeftChanged)
                    zz22z.zz2dz(new TrialReminder(trialDaysLeft));
                if (!isLicensed && trialDaysLeft == 0)
                    return false;
            }
            return true;
        }

        // Check the license key and set the license status from it.
        private static void UpdateLicense()
        {
            String serialNumber;
            String username;
            String emailAddress;
            // The output values are used only when the check succeeds; on failure the fields
            // return to their initial texts.
            if (zz237z.zz238z(key, out serialNumber, out username, out emailAddress)) {
                isLicensed = true;
                licenseText = zz237z.zz1af4zz("RWJcXmdsXl0ZbWgZ") + serialNumber;
                licensedTo = username;
            } else {
                isLicensed = false;
                licenseText = zz237z.zz1af4zz("IU 1rYlplGWV iXF5nbF4i");
                licensedTo = zz237z.zz1af4zz("IU 1rYl plGWV iXF5nbF4i");
            }                
        }

        // Acquire a lock on the settings file to stop multiple processes from touching it at once.
        private static void LockSettings()
        {
            // AbandonedMutexException means the previous owner exited without releasing. This
            // thread still owns the mutex in that case, so the caller carries on and must release
            // it.
            try
            {
                settingsMutex.WaitOne();
            } catch (AbandonedMutexException)
            {
            }
        }

        private static void UnlockSettings()
        {
            // ReleaseMutex must run on the thread that called LockSettings, once for each lock.
            settingsMutex.ReleaseMutex();
        }
    }
}
