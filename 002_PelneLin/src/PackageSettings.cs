/*
 * Saves the program's static settings to an XML file and loads them back, and derives a few cached
 * values from them. Save copies every setting into one serializable snapshot, writes it to a side
 * file and then swaps that file over the settings file. Load does the reverse: it rebuilds the
 * solution and secondary index maps under normalized pathnames and fills in data for files in the
 * older format. Both run under a named mutex, taken by Lock and released by Unlock, and both end
 * by refreshing the cached license status. FillIndexList merges the three index collections into
 * one sorted, filterable ListView, and CheckTrial keeps a day counter in the registry while the
 * program is unlicensed.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace PelneLin
{
    partial class PackageSettings
    {
        /// <summary>
        /// Loops until a save succeeds or the user picks Cancel in the error box. Any exception
        /// from the inner block, including the last failed File.Replace, lands in the outer catch,
        /// which decides whether to go round again.
        /// </summary>
        public static void Save()
        {
            bool retry;
            do
            {
                retry = false;
                // Taken on each attempt and released in the inner finally, so the mutex is already
                // free when the error box is shown, and a retry locks it again.
                Lock();
                try
                {
                    StreamWriter writer = null;
                    try
                    {
                        // before writing, create folders.
                        string parentDir = System.IO.Path.GetDirectoryName(settingsPathname);
                        if (!System.IO.Directory.Exists(parentDir)) System.IO.Directory.CreateDirectory(parentDir);

                        // Write to a temp file, so as to first be able to
                        // write successfully, then replace the existing file if present.
                        string tempPathname = settingsPathname + Strings.Decode("J21maQ..");
                        writer = new StreamWriter(tempPathname);

                        _Settings contents = new _Settings();

                        contents.onStartup = StartupAction;
                        contents.exclusions = Exclusions;
                        contents.inclusions = Inclusions;

                        // Each solution is written twice, once as a joined string in the older
                        // list and once as a structured entry, so Load can read either shape.
                        foreach (string solutionPathname in SolutionIndexes.Keys)
                        {
                            contents.solutions.Add(solutionPathname + Strings.Decode("dQ..") + SolutionIndexes[solutionPathname].indexPathname);
                            contents.solutionIndexes.Add(new _SolutionIndex(solutionPathname, SolutionIndexes[solutionPathname]));
                        }

                        // The per-solution lists are flattened here; Load regroups them by each
                        // entry's own solutionPathname.
                        foreach (List<SecondaryIndexEntry> list in SecondaryIndexes.Values)
                            contents.secondaryIndexes.AddRange(list);

                        contents.allIndexes = AllIndexes;

                        contents.key = LicenseKey;

                        contents.seenIntroPage = SeenIntroPage;
                        // Always stored as false, so every Load after a successful save reports
                        // that this is not a first run.
                        contents.isFirstRun = false;
                        contents.seenDockHint = SeenDockHint;

                        contents.sortOrder = (int)ResultSortOrder;

                        contents.verbosity = Verbosity;

                        contents.exportFormat = ExportFormat;

                        contents.hitFont = ResultHitFont;
                        contents.hitFontSize = HitFontSize;
                        contents.defaultLooseness = DefaultLooseness;
                        contents.eightBitEncoding = DefaultEightBitEncoding;

                        contents.isPhrase = IsPhrase;
                        contents.isLoose = IsLoose;
                        contents.isCaseSensitive = IsCaseSensitive;
                        contents.isFuzzy = IsFuzzy;
                        contents.beExtraNice = BeExtraNice;
                        contents.stripResultLeadingSpace = StripResultLeadingSpace;
                        contents.allowOptimize = AllowOptimize;
                        contents.workLikeGrep = WorkLikeGrep;

                        contents.openSingleHitFilter = OpenSingleHitFilter;
                        contents.openSingleHitSearch = OpenSingleHitSearch;

                        contents.columnWidthFolder = ColumnWidthFolder;
                        contents.columnWidthFile = ColumnWidthFile;
                        contents.columnWidthNumber = ColumnWidthNumber;

                        contents.crashEmail = CrashEmail;

                        contents.lastNewIndexDir = LastNewIndexDir;

                        XmlSerializer writexor = new XmlSerializer(typeof(_Settings));

                        writexor.Serialize(writer, contents);

                        writer.Close();

                        // Nulling the writer means the finally block closes it only when a failure
                        // happened before this point.
                        writer = null;

                        if (System.IO.File.Exists(settingsPathname))
                        {
                            bool success = false;
                            // Up to three tries with a 100 ms pause, for when the settings file is
                            // briefly held elsewhere. Only IOException is retried.
                            for (int retries = 0; !success && retries < 3; retries++)
                            {
                                try
                                {
                                    System.IO.File.Replace(tempPathname, settingsPathname, null, true);
                                    success = true;
                                }
                                catch (System.IO.IOException)
                                {
                                    System.Threading.Thread.Sleep(100);
                                }
                            }
                            if (!success)
                            {
                                // One last attempt outside the retry loop, so its exception
                                // reaches the outer catch and the user sees the reason.
                                System.IO.File.Replace(tempPathname, settingsPathname, null, true);
                            }
                        }
                        else
                        {
                            // With no existing file to replace, the side file is copied into place
                            // and then deleted. A failed delete is ignored because the settings
                            // are already written.
                            System.IO.File.Copy(tempPathname, settingsPathname, true);
                            // and clean up temp file
                            try
                            {
                                System.IO.File.Delete(tempPathname);
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Refreshes IsLicensed and the licensee text from the key just saved.
                        UpdateLicenseStatus();
                    }
                    finally
                    {
                        if (writer != null)
                            writer.Close();

                        Unlock();
                    }
                }
                catch (Exception exc)
                {
                    string mboxText = Strings.Decode("PmtraGs ZbFpvYmdg GW xebW1iZ 2Bs GW1oGQ..") + settingsPathname + Strings.Decode("B gMGAw..") + exc.Message + Strings.Decode("B gMGA 0 tebW tyOA..");
                    retry = MessageBox.Show(mboxText, AppConstants.Title, MessageBoxButtons.RetryCancel) == DialogResult.Retry;
                }
            }
            while (retry);
        }

        /// <summary>
        /// Handler for AppDomain.AssemblyResolve. It takes the simple name from the requested full
        /// name (for "Newtonsoft.Json, Version=..., PublicKeyToken=..." that is "Newtonsoft.Json"),
        /// appends a fixed suffix and loads that file from the folder holding the executing
        /// assembly. It returns null when the file is absent or anything throws, which lets the
        /// runtime continue with its normal failure.
        /// </summary>
        private static Assembly ResolveLocalAssembly(object sender,
                                ResolveEventArgs args)
        {
            try
            {
                // build the name of the dependent assembly and load it, if possible.
                string me = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
                // CodeBase is a file URI, so Uri.LocalPath turns it into a path whose directory is
                // the folder searched.
                string path_name = Path.Combine(Path.GetDirectoryName(me), new AssemblyName(args.Name).Name + Strings.Decode("J11lZ Q.."));
                if (System.IO.File.Exists(path_name))
                    return Assembly.LoadFrom(path_name);
            }
            catch
            {
                // it didn't happen.
            }

            return null;
        }

        /// <summary>
        /// Replaces the static settings with those read from the settings file. If the file cannot
        /// be opened, the current values stay as they are. Errors after opening are logged and
        /// shown in a message box rather than thrown, so callers get no failure signal.
        /// </summary>
        public static void Load()
        {
            // scoop up any settings.
            if (Log == null)
                Log = LogManager.GetLogger(typeof(PackageSettings));

            // Held for the whole read so a concurrent Save, in this process or another, cannot
            // swap the file mid-read. The finally block releases it even on the early return
            // below.
            Lock();
            try
            {
                AppDomain current_domain = AppDomain.CurrentDomain;
                ResolveEventHandler dependency_load_handler = null;
                try
                {
                    // set up to allow loading local assemblies like Newtonsoft.JSon.
                    if (current_domain != null && installResolver)
                    {
                        // Cleared at once, so the handler is attached only during the first Load;
                        // later calls find the flag false and install nothing.
                        installResolver = false;
                        dependency_load_handler = new ResolveEventHandler(ResolveLocalAssembly);
                        current_domain.AssemblyResolve += dependency_load_handler;
                    }

                    StreamReader solutionsText = null;

                    try
                    {
                        solutionsText = new StreamReader(settingsPathname);
                    }
                    catch (System.IO.IOException)
                    {
                        // A missing file raises FileNotFoundException, which is an IOException, so
                        // a first run keeps the current values. The outer finally still unlocks.
                        return;
                    }

                    _Settings settings;

                    try
                    {
                        XmlSerializer reader = new XmlSerializer(typeof(_Settings));
                        // DTD processing is prohibited and no resolver is set, so the file cannot
                        // pull in external entities while it is read.
                        System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null };
                        using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(solutionsText, readerSettings))
                            settings = (_Settings)reader.Deserialize(xmlReader);
                    }
                    finally
                    {
                        solutionsText.Close();
                    }

                    StartupAction = settings.onStartup;
                    Exclusions = settings.exclusions;
                    Inclusions = settings.inclusions;

                    SolutionIndexes.Clear();

                    // An empty structured list means the file uses the older format, where each
                    // solution is one string that is split on '|'.
                    if (settings.solutionIndexes.Count == 0)
                    {
                        // legacy
                        foreach (string solution in settings.solutions)
                        {
                            string[] solution_index = solution.Split(new char[] { '|' }); // solution = pathname|index
                            // Entries that don't split into exactly two parts are dropped. For
                            // "a.sln|idx", the normalized "a.sln" becomes the key and "idx"
                            // becomes the index pathname.
                            if (solution_index.Length == 2)
                            {
                                string normalizedName = Helpers.NormalizePathname(solution_index[0]);
                                SolutionIndexes[normalizedName] = new SolutionIndex(solution_index[1], false, "", "");
                            }
                        }
                    }
                    else
                    {
                        foreach (_SolutionIndex solution_index in settings.solutionIndexes)
                        {
                            // Keys are normalized so that different spellings of the same solution
                            // path fall onto one key; a later duplicate overwrites an earlier one.
                            string normalizedName = Helpers.NormalizePathname(solution_index.solutionPathname);
                            SolutionIndexes[normalizedName] = new SolutionIndex(solution_index);
                        }
                    }

                    SecondaryIndexes.Clear();

                    // Secondary entries are regrouped by their normalized solution path, and each
                    // solution's list is created the first time that path is seen.
                    foreach (SecondaryIndexEntry entry in settings.secondaryIndexes)
                    {
                        string normalizedName = Helpers.NormalizePathname(entry.solutionPathname);
                        List<SecondaryIndexEntry> list;
                        if (!SecondaryIndexes.TryGetValue(normalizedName, out list))
                        {
                            list = new List<SecondaryIndexEntry>();
                            SecondaryIndexes[normalizedName] = list;
                        }

                        list.Add(entry);
                    }

                    AllIndexes = settings.allIndexes;
                    // An empty list means an older file. It is rebuilt from every index path the
                    // two maps refer to; a dictionary drops duplicate paths (compared
                    // case-sensitively), and one reserved index value is skipped.
                    if (AllIndexes.Count == 0)
                    {
                        // generate from what we have from an old version
                        Dictionary<string, bool> gatherLegacy = new Dictionary<string, bool>();
                        foreach (KeyValuePair<string, SolutionIndex> kp in SolutionIndexes)
                        {
                            string index = kp.Value.indexPathname;
                            if (index != Strings.Decode("PW hnIG0 ZY mddXnE."))
                            {
                                gatherLegacy[index] = true;
                            }
                        }

                        foreach (KeyValuePair<string, List<SecondaryIndexEntry>> kp1 in SecondaryIndexes)
                        {
                            foreach (SecondaryIndexEntry entry in kp1.Value)
                                gatherLegacy[entry.properties.indexPathname] = true;
                        }

                        AllIndexes.AddRange(gatherLegacy.Keys);
                    }

                    // The stored key goes through these two substitutions before
                    // UpdateLicenseStatus checks it.
                    LicenseKey = settings.key.Replace(Strings.Decode("Bg.."), "").Replace(Strings.Decode("Aw.."), Strings.Decode("BgM."));

                    SeenIntroPage = settings.seenIntroPage;
                    IsFirstRun = settings.isFirstRun;
                    SeenDockHint = settings.seenDockHint;

                    ResultSortOrder = (SortOrder)settings.sortOrder;

                    // Clamped into MinVerbosity..MaxVerbosity. With the defaults of 5 and 300, a
                    // stored 0 becomes 5 and a stored 1000 becomes 300.
                    Verbosity = Math.Min(MaxVerbosity, Math.Max(MinVerbosity, settings.verbosity));

                    ExportFormat = settings.exportFormat;

                    ResultHitFont = settings.hitFont;
                    HitFontSize = settings.hitFontSize;
                    DefaultLooseness = settings.defaultLooseness;

                    DefaultEightBitEncoding = settings.eightBitEncoding;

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

                    UpdateLicenseStatus();
                }
                finally
                {
                    // Unlocking here also covers the early return. If this call installed the
                    // resolve handler, it is removed, so it stays attached only while
                    // deserializing.
                    Unlock();

                    // done editing settings, clean this up.
                    if (dependency_load_handler != null)
                    {
                        current_domain.AssemblyResolve -= dependency_load_handler;
                        dependency_load_handler = null;
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure after opening ends up here, such as malformed XML. Settings assigned
                // before the failure keep their new values.
                Log.Info(Strings.Decode("PnFcXmltYmh nGV9 raGYZTF5tbWJnYGwnRWhaXSE iMxk.") + exc.Message);
                MessageBox.Show(exc.Message, AppConstants.Title);
            }
        }

        /// <summary>
        /// Rebuilds the ListView of every known index, one row per distinct index path compared
        /// case-insensitively, in sorted order, keeping the caret and scroll position where it can.
        /// A non-empty filter keeps only rows whose path, solutions or root titles contain it,
        /// ignoring case. A non-null composite index marks its member rows, and
        /// indexPathnameToSelect selects and scrolls to a matching row.
        /// </summary>
        public static void FillIndexList(string filter, CompositeIndex index, ListView list, string indexPathnameToSelect)
        {
            // try to figure out where the caret is to preserve it as best we can.
            int select = -1;
            // The old selected position and top visible row are recorded before the list is
            // cleared, then restored by position at the end.
            if (list.SelectedIndices.Count > 0)
                select = list.SelectedIndices[0];

            int topItem = 0;
            if (list.Items.Count > 0) topItem = list.TopItem.Index;

            // Keyed by the lower-cased index path, so paths differing only in case share one row.
            // The value keeps the first-seen spelling of the path plus the solutions using it, and
            // is later split on '|'.
            SortedDictionary<string, string> map = new SortedDictionary<string, string>();

            foreach (string key in SolutionIndexes.Keys)
            {
                string index_pathname = SolutionIndexes[key].indexPathname;
                string index_key = index_pathname.ToLowerInvariant();

                string solutions;
                // A further solution using the same index is appended to the existing value
                // instead of adding a new row.
                if (map.TryGetValue(index_key, out solutions))
                    solutions += Strings.Decode("GTMZ") + key;
                else
                    solutions = index_pathname + Strings.Decode("dQ..") + key;

                map[index_key] = solutions;
            }

            foreach (KeyValuePair<string, List<SecondaryIndexEntry>> kp in SecondaryIndexes)
            {
                foreach (SecondaryIndexEntry entry in kp.Value)
                {
                    string index_pathname = entry.properties.indexPathname;
                    string index_key = index_pathname.ToLowerInvariant();

                    string solutions;
                    if (map.TryGetValue(index_key, out solutions))
                        solutions += Strings.Decode("G TMZ") + entry.solutionPathname;
                    else
                        solutions = index_pathname + Strings.Decode("dQ..") + entry.solutionPathname;

                    map[index_key] = solutions;
                }
            }

            // Indexes not attached to any solution still get a row with no solutions; blank paths
            // and paths already present are skipped.
            foreach (string index_pathname in AllIndexes)
            {
                string index_key = index_pathname.ToLowerInvariant();
                if (index_key.Trim().Length > 0
                    && !map.ContainsKey(index_key))
                    map[index_key] = index_pathname + Strings.Decode("dQ..");
            }

            list.Items.Clear();
            string lowerCaseFilter = filter.ToLowerInvariant();
            foreach (KeyValuePair<string, string> kp in map)
            {
                string indexKey = kp.Key;
                string[] fields = kp.Value.Split(new char[] { '|' });
                string index2 = fields[0];
                string solutions = fields[1];
                // One reserved index value is never listed.
                if (index2 != Strings.Decode("PWhnI G0ZYmdd XnE."))
                {
                    string roots = "";
                    try
                    {
                        // The existence check gives up after 250 ms, so an unreachable path does
                        // not stall the form. A file beside the index is then read, split into
                        // pieces, and each piece is trimmed and joined into the roots column. Only
                        // an IOException while reading is swallowed, leaving roots empty.
                        if (Helpers.PathExistsWithTimeout(index2, 250))
                        {
                            StreamReader protoXml = System.IO.File.OpenText(index2 + Strings.Decode("VW to aG1sJ21xbQ.."));
                            List<string> titles = new List<string>(protoXml.ReadToEnd().Split(new string[] { Strings.Decode("BgM.") }, StringSplitOptions.RemoveEmptyEntries));
                            protoXml.Close();
                            foreach (string title in titles)
                            {
                                if (roots != "") roots += Strings.Decode("JRk.");
                                roots += title.Trim();
                            }
                        }
                    }
                    catch (IOException)
                    {
                        // do nothing
                    }

                    bool displayEntry = true;
                    // An empty filter shows every row. Otherwise the key, solutions and roots are
                    // joined and searched as one lower-cased string.
                    if (filter != "")
                    {
                        string whatToSearch = (indexKey + Strings.Decode("GQ..") + solutions + Strings.Decode("GQ..") + roots).ToLowerInvariant();
                        displayEntry = (whatToSearch.IndexOf(lowerCaseFilter) != -1);
                    }
                    if (displayEntry)
                    {
                        string fill1 = Path.GetDirectoryName(index2);
                        string fill2 = Path.GetFileName(index2);
                        string fill3 = "";
                        // findIndex gives the path's position in the composite. Zero or above
                        // marks the row; any other result leaves the column empty.
                        if (index != null)
                        {
                            int pos_in_composite = index.findIndex(index2);
                            if (pos_in_composite == 0) fill3 = "    ●";
                            else if (pos_in_composite > 0) fill3 = "    ●";
                        }

                        ListViewItem item = new ListViewItem(fill1);
                        item.SubItems.Add(fill2);
                        item.SubItems.Add(fill3);
                        item.SubItems.Add(roots);
                        item.SubItems.Add(solutions);

                        // Case-insensitive match. Items.Count before the Add is the row's own
                        // position, so that row also becomes the one scrolled to the top.
                        if (indexPathnameToSelect != null && indexPathnameToSelect.ToLowerInvariant() == index2.ToLowerInvariant())
                        {
                            item.Selected = true;
                            topItem = list.Items.Count;
                        }

                        list.Items.Add(item);
                    }
                }
            }
            if (list.Items.Count > 0)
            {
                // The old position is reused only when no row got selected above, and it is
                // clamped to the last row when the list has shrunk: old position 7 with 5 rows
                // selects row 4.
                if (select >= 0 && list.SelectedItems.Count == 0)
                    list.Items[Math.Min(list.Items.Count - 1, select)].Selected = true;
                list.TopItem = list.Items[Math.Min(list.Items.Count - 1, topItem)];
            }
        }

        /// <summary>
        /// Linear search that returns the first entry whose index path matches ignoring case, or
        /// null when none does.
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
        /// Looks up by exact key, so callers must pass the same normalized solution path that Load
        /// stores. A found list is the live stored one; the empty list returned otherwise is not
        /// stored, so adding to it registers nothing.
        /// </summary>
        public static List<SecondaryIndexEntry> GetSecondaryIndexes(string solutionPathname)
        {
            List<SecondaryIndexEntry> value;
            if (SecondaryIndexes.TryGetValue(solutionPathname, out value))
                return value;

            return new List<SecondaryIndexEntry>();
        }

        /// <summary>
        /// Adds the path unless one equal to it ignoring case is already listed; the first spelling
        /// is kept.
        /// </summary>
        public static void AddIndex(string pathname)
        {
            string lower = pathname.ToLowerInvariant();
            foreach (string it in AllIndexes)
            {
                if (it.ToLowerInvariant() == lower) // already in the list, regardless of case?
                {
                    return;
                }
            }

            AllIndexes.Add(pathname);
        }

        private static string registryKeyName;
        private static string registryValueName;
        private static DateTime firstCheckTime;
        private static DateTime lastUseDate;
        /// <summary>
        /// 999 means the counter has not yet been read from the registry; CheckTrial replaces it on
        /// its first update.
        /// </summary>
        public static int TrialDaysLeft;

        public static bool CheckTrial() => CheckTrial(false);
        /// <summary>
        /// Returns false only when the program is unlicensed and no days are left; licensed use
        /// returns true at once. force makes the counter update run even within five minutes of the
        /// first call.
        /// </summary>
        public static bool CheckTrial(bool force)
        {
            if (IsLicensed)
            {
                return true;
            }

            DateTime now = System.DateTime.Now;
            // The key path and value name are joined from their parts once and then reused.
            if (registryValueName == null) // only do this once per instance.
            {
                registryKeyName = keyPart1 + keyPart2 + keyPart3 + keyPart4 + keyPart5 + keyPart6 + keyPart7 + keyPart8 + keyPart9 + keyPart10;
                registryValueName = valuePart1 + valuePart2 + valuePart3 + valuePart4 + valuePart5 + valuePart6 + valuePart7 + valuePart8;
            }
            // The static constructor sets this to a date in 2000, which marks it as unset. The
            // first call stores the current time, and it is never moved afterwards.
            if (firstCheckTime.Year == 2000)
            {
                firstCheckTime = now;
            }
            // Ticks are 100 ns, so 3,000,000,000 ticks is five minutes. Since firstCheckTime stays
            // fixed, every call after those five minutes runs this block.
            if (force || now.Ticks - firstCheckTime.Ticks > 3000000000L) // Update = decrement counter.
            {
                bool reminder = false;
                // On the first update, the stored count and last-use date are read. When the
                // registry value is absent, a default built from the current time is used instead.
                if (TrialDaysLeft == 999)
                {
                    string strid = 61349.ToString() + Strings.Decode("Xw..") + now.Ticks.ToString();
                    string code = (string)Microsoft.Win32.Registry.GetValue(registryKeyName, registryValueName, strid);
                    // The stored value is split on 'f'; anything that doesn't give two parts falls
                    // back to the same default pair.
                    string[] val = code.Split(new char[] { 'f' });
                    if (val.Length != 2)
                        val = new string[] { 61349.ToString(), now.Ticks.ToString() };

                    // The stored number is the day count times 1979, so the default 61349 gives
                    // 61349 / 1979 = 31 days.
                    TrialDaysLeft = int.Parse(val[0]) / 1979;
                    lastUseDate = new DateTime(long.Parse(val[1]));
                }
                // Decrements at most once per calendar day, compared by year and day of year. It
                // also decrements whenever the count reads 31, which a freshly defaulted value
                // does even on the same day, so it drops to 30.
                if (TrialDaysLeft == 31 || now.Year != lastUseDate.Year || now.DayOfYear != lastUseDate.DayOfYear)
                {
                    if (TrialDaysLeft != 0)
                    {
                        // decrement counter; record new date
                        lastUseDate = now;
                        TrialDaysLeft--;
                        // Written back in the same scaled form with the current ticks; 30 days is
                        // stored as 30 * 1979 = 59370.
                        string strid = (TrialDaysLeft * 1979).ToString() + Strings.Decode("Xw..") + lastUseDate.Ticks.ToString();
                        Microsoft.Win32.Registry.SetValue(registryKeyName, registryValueName, strid);
                        // The reminder form appears only at these four counts.
                        if (TrialDaysLeft == 10 || TrialDaysLeft == 5 || TrialDaysLeft == 2 || TrialDaysLeft == 1)
                            reminder = true;
                    }
                }
                if (TrialDaysLeft == 0) // keep checking until the code is entered, and if it is, don't decrement the timer.
                {
                    // Reloading the settings picks up a key that was entered and saved meanwhile;
                    // the reminder is shown only while the program is still unlicensed.
                    Load();
                    reminder = !IsLicensed;
                }
                if (reminder)
                    Helpers.ShowForm(new TrialReminder(TrialDaysLeft));
                if (!IsLicensed && TrialDaysLeft == 0)
                    return false; // stop doing stuff.
            }

            return true;
        }

        /// <summary>
        /// Runs the stored key through Strings.CheckKey and caches the outcome in IsLicensed,
        /// LicenseeText and LicenseDetail. On success the first out value is appended to the
        /// licensee text and the second becomes the detail; the third is not used. Save and Load
        /// both call this at the end, so the cache follows the key.
        /// </summary>
        private static void UpdateLicenseStatus()
        {
            // update the cached license state.
            string tbs, tctxt, tcc;
            if (Strings.CheckKey(LicenseKey, out tbs, out tctxt, out tcc))
            {
                IsLicensed = true;
                LicenseeText = Strings.Decode("RWJcXmdsX l0 ZbWgZ") + tbs;
                LicenseDetail = tctxt;
            }
            else
            {
                IsLicensed = false;
                LicenseeText = Strings.Decode("I U1rYlp lGWViX F5nbF4i");
                LicenseDetail = Strings.Decode("IU1 r YlplG WViX F5nbF4i");
            }
        }

        public static string LastNewIndexDir;
        public static string AppDataDir;

        /// <summary>
        /// Joined in order by CheckTrial into the registry key path and value name that the counter
        /// is stored under.
        /// </summary>
        private static string keyPart1, keyPart2, keyPart3, keyPart4, keyPart5, keyPart6, keyPart7, keyPart8, keyPart9, keyPart10;
        private static string valuePart1, valuePart2, valuePart3, valuePart4, valuePart5, valuePart6, valuePart7, valuePart8;

        /// <summary>
        /// The mutex is named, so it serializes settings access across processes as well as
        /// threads. An AbandonedMutexException still leaves the mutex owned by this thread, so it
        /// is swallowed and the caller proceeds as if locked.
        /// </summary>
        private static void Lock()
        {
            try
            {
                settingsMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
            }
        }
        /// <summary>
        /// Must be called on the thread that took the lock, once per Lock.
        /// </summary>
        private static void Unlock()
        {
            settingsMutex.ReleaseMutex();
        }

        private static Mutex settingsMutex;
        /// <summary>
        /// True until the first Load installs the assembly resolver.
        /// </summary>
        private static bool installResolver;
    }
}
