/*
 * Keeps the program's persistent settings in static fields and moves them to and from an XML file
 * in the roaming application-data folder through the _Settings serialization type. Load and Save
 * hold a named system mutex while they run, so separate processes do not read and write the file
 * at the same time. Save writes to a temporary file and swaps it in. Both finish by running
 * CheckLicenseKey, which sets isActivated from the stored key. The solution and index maps also
 * feed FillIndexList, and CheckTrial counts down trial days kept in a registry value, reloading
 * settings when the count reaches zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

using log4net;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// Settings
	//
	// Description:
	//   Cross-process static storage for persistent settings.
	//   Deserializes/loads and serializes/saves all settings from one location.
	/////////////////////////////////////////////////////////////////////////////////////////
	internal class Settings
	{
		/// <summary>
		/// The file path is the roaming AppData folder, then a subfolder, then a file name, with
		/// both names kept scrambled.
		/// </summary>
		private static string settingsPathname = string.Concat(
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
			Path.DirectorySeparatorChar.ToString(),
			Code_Decoder.Unscramble("Pmdt a 2J aZ x lM aG5rXF4ZTF5aa1xh"),
			Path.DirectorySeparatorChar.ToString(),
			Code_Decoder.Unscramble("TGh ua1x e T F5a a1xhT F5tbWJnYGwncWZl"));

		/// <summary>
		/// exclusions and inclusions start out as these same array instances, so changing their
		/// elements in place also changes the defaults.
		/// </summary>
		public static string[] defaultExclusions = {
			Code_Decoder.Unscramble("J2xvZw.."), Code_Decoder.Unscramble("J2Bib Q.."), Code_Decoder.Unscramble("PE9M"),
			Code_Decoder.Unscramble("IydpZWA."), Code_Decoder.Unscramble("Iydu bF5r"), Code_Decoder.Unscramble("Iydm Wmk."),
			Code_Decoder.Unscramble("Iy c-YmVeRWJsbSdtcW0."), Code_Decoder.Unscramble("O 25iZV1FaGAnYW1m"), Code_Decoder.Unscramble("X mdcWG 1 eZ mlYX 2hlXV5r") };
		public static string[] defaultInclusions = { Code_Decoder.Unscramble("Iw..") };

		/// <summary>
		/// Load clamps a saved verbosity into the range from verbosityStandardSmallJobs to
		/// verbosityStandardFastReadyJobs, 5 to 300.
		/// </summary>
		public static int verbosityStandardSmallJobs = 5;
		public static int verbosityStandardLargeJobs = 40;
		public static int verbosityStandardFastReadyJobs = 300;
		public static int verbosityNone = 0;
		public static int verbosityMinimum = 1;
		public static int verbosityStandard = 2;
		public static int verbosityDebug = 4;

		public static string lDefaultExportFormat = Code_Decoder.Unscramble("NV9o ZV 1eaz dVNV9iZ V43ITV lYmde NyIzGTVhYm03");

		/// <summary>
		/// log stays null until Load assigns it, and Load's catch block writes to it.
		/// </summary>
		public static ILog log = null;

		// system settings
		public static string[] exclusions = defaultExclusions;
		public static string[] inclusions = defaultInclusions;
		public static OnStartup onStartup = OnStartup.Prompt;

		///
		/// relations (1 solution has multiple indexes, 1 index may have multiple solutions, etc.)
		///

		public static Dictionary<string, SolutionIndex> solutions = new Dictionary<string, SolutionIndex>(); // lowercase solution pathname |> solution index properties
		public static Dictionary<string, List<SecondaryIndexEntry>> secondaryIndexes = // lowercase solution pathname |> list of <secondary index pathname, source patterns>
			new Dictionary<string, List<SecondaryIndexEntry>>();
		public static List<string> allIndexes = new List<string>(); // list of all index pathnames (no duplicates, case insensitive)

		///
		///	Options
		///

		public static string key = "";
		public static bool seenIntroPage = false;
		public static bool firstRun = true;
		public static bool seenDockHint = false;

		// activation
		public static bool isActivated = false;
		/// <summary>
		/// These display values are replaced by CheckLicenseKey after every load or save.
		/// </summary>
		public static string licensedTo = Code_Decoder.Unscramble("IU1rYlplGWViXF 5nbF4i");
		public static string licenseNumber = Code_Decoder.Unscramble("IU1r Yl p lG W ViXF5nbF4i");

		// querying
		public static SortOrder sortOrder = SortOrder.FolderAscending; 
		public static int verbosity = Settings.verbosityStandardLargeJobs; 
		public static string exportFormat = Settings.lDefaultExportFormat; 

		// results display
		public static HitFont hitFont = HitFont.Default; 
		public static int hitFontSize = 10; 

		// querying
		public static int defaultLooseness = 10; 

		// indexing
		public static EightBitEncoding eightBitEncoding = EightBitEncoding.AskWindows; 

		// querying and results display - persistent search options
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

		// results display - window settings
		public static int columnWidthFolder = 320; 
		public static int columnWidthFile = 170; 
		public static int columnWidthNumber = 50; 

		public static string crashEmail = ""; 
		public static string crashReportAddress = Code_Decoder.Unscramble("Y W1taTMoKF5n bWtiWmcn X G h mKFxgYiZbY m coXGtabGEnaXI.");	// where the crash report dialog sends to
		public static string defaultNewIndexDir = string.Concat(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
			Path.DirectorySeparatorChar.ToString(),
			Code_Decoder.Unscramble("Pmdta2 Ja Zx lMaG5r XF4ZTF5a a1xhV U JnXV5xXmw.").Replace('\\', Path.DirectorySeparatorChar));
		public static string lastExportCD = Settings.defaultNewIndexDir; 

		// trial
		private static string registryKeyPart1 = Code_Decoder.Unscramble("QUQ,Ulg8Tkt LPkdN W E5MPks.");
		private static string registryKeyPart2 = Code_Decoder.Unscramble("VQ..");
		private static string registryKeyPart3 = Code_Decoder.Unscramble("T GhfbX Baa14.");
		private static string registryKeyPart4 = Code_Decoder.Unscramble("VQ..");
		private static string registryKeyPart5 = Code_Decoder.Unscramble("RmJca2 hsaF9t");
		private static string registryKeyPart6 = Code_Decoder.Unscramble("VQ..");
		private static string registryKeyPart7 = Code_Decoder.Unscramble("U GJnX WhwbA..");
		private static string registryKeyPart8 = Code_Decoder.Unscramble("VQ..");
		private static string registryKeyPart9 = Code_Decoder.Unscramble("P G5ra15nbQ..");
		private static string registryKeyPart10 = Code_Decoder.Unscramble("T15rb GJoZw..");
		private static string registryValuePart1 = Code_Decoder.Unscramble("dCk.");
		private static string registryValuePart2 = Code_Decoder.Unscramble("LC0wXFwp");
		private static string registryValuePart3 = Code_Decoder.Unscramble("Li YvMQ..");
		private static string registryValuePart4 = Code_Decoder.Unscramble("LS4mLTA.");
		private static string registryValuePart5 = Code_Decoder.Unscramble("MFwmW14.");
		private static string registryValuePart6 = Code_Decoder.Unscramble("K Sk mWis.");
		private static string registryValuePart7 = Code_Decoder.Unscramble("XS 0vXC teWzA.");
		private static string registryValuePart8 = Code_Decoder.Unscramble("LC92");
		/// <summary>
		/// A null value means the names have not been joined yet.
		/// </summary>
		private static string registryKeyName = null;
		private static string registryValueName = null;
		/// <summary>
		/// Year 2000 works as a "not set" marker, and CheckTrial replaces lastTrialCheck with the
		/// current time when it sees it.
		/// </summary>
		private static DateTime lastTrialCheck = new DateTime(2000, 1, 1);
		private static DateTime lastTrialDay = new DateTime(2000, 1, 1);
		/// <summary>
		/// 999 means the day count has not been read from the registry yet.
		/// </summary>
		public static int trialDaysLeft = 999;

		/// <summary>
		/// A named mutex is visible to every process in the session, and it is created without
		/// being owned, so the first WaitOne takes it.
		/// </summary>
		private static Mutex settingsMutex = new Mutex(false, Code_Decoder.Unscramble("Pmdta2Ja Z 0 xob mtcXkx eWm tcYVhMXm1tY mdgbFhGbm1ecQ.."));
		/// <summary>
		/// Cleared on the first Load, so the resolve handler is hooked only during that first load.
		/// </summary>
		private static bool needAssemblyResolve = true;

		/// <summary>
		/// A missing solution gets a fresh empty list that is not stored, so adding to it does not
		/// register anything.
		/// </summary>
		public static List<SecondaryIndexEntry> GetSecondaryIndexes(string solutionPathname)
		{
			List<SecondaryIndexEntry> list;
			if (secondaryIndexes.TryGetValue(solutionPathname, out list)) return list;
			return new List<SecondaryIndexEntry>();
		}

		/// <summary>
		/// The whole save, including taking the mutex, is repeated for as long as the user picks
		/// Retry on the error prompt.
		/// </summary>
		public static void Save()
		{
			bool doAgain;
			do
			{
				doAgain = false;
				// The mutex is taken before the try block, and the finally block releases it even
				// when writing fails.
				lBeginSerializationSession();
				try
				{
					StreamWriter sw = null;
					try 
					{
						// ensure path exists
						string settingsFolderPathname = Path.GetDirectoryName(settingsPathname);
						if (!Directory.Exists(settingsFolderPathname)) Directory.CreateDirectory(settingsFolderPathname);

						// prepare buffer
						string tempFile = settingsPathname + Code_Decoder.Unscramble("J 21m aQ..");
						sw = new StreamWriter(tempFile);

						#region generate Settings instance
						
						_Settings _settings = new _Settings();

						// system settings
						_settings.onStartup = Settings.onStartup;
						_settings.exclusions = Settings.exclusions;
						_settings.inclusions = Settings.inclusions;
					
						// primary searchable indexes
						foreach (string solutionPathname in solutions.Keys)
						{
							// This writes the older combined solution-and-index string next to the
							// structured entry, so Load's fallback path can read either form.
							_settings.solutions.Add(solutionPathname + Code_Decoder.Unscramble("dQ..") + solutions[solutionPathname].indexPathname);
							_settings.solutionIndexes.Add(new _SolutionIndex(solutionPathname, solutions[solutionPathname]));
						}

						// secondary searchable indexes
						foreach (List<SecondaryIndexEntry> si in secondaryIndexes.Values) _settings.secondaryIndexes.AddRange(si);

						// all indexes
						_settings.allIndexes = allIndexes;

						// dialog options
						_settings.key = key; 
						_settings.seenIntroPage = seenIntroPage;
						// Saved as false on every save, so any later Load reports that this is not
						// the first run.
						_settings.isFirstRun = false;
						_settings.seenDockHint = seenDockHint;
						_settings.sortOrder = (int)Settings.sortOrder;
						_settings.verbosity = verbosity;
						_settings.exportFormat = exportFormat;
						_settings.hitFont = hitFont;
						_settings.hitFontSize = hitFontSize; 
						_settings.defaultLooseness = defaultLooseness; 
						_settings.eightBitEncoding = eightBitEncoding; 
						_settings.isPhrase = isPhrase; 
						_settings.isLoose = isLoose; 
						_settings.isCaseSensitive = isCaseSensitive; 
						_settings.isFuzzy = isFuzzy; 
						_settings.beExtraNice = beExtraNice; 
						_settings.stripResultLeadingSpace = stripResultLeadingSpace; 
						_settings.allowOptimize = allowOptimize; 
						_settings.workLikeGrep = workLikeGrep; 
						_settings.openSingleHitFilter = openSingleHitFilter; 
						_settings.openSingleHitSearch = openSingleHitSearch; 
						_settings.columnWidthFolder = columnWidthFolder; 
						_settings.columnWidthFile = columnWidthFile; 
						_settings.columnWidthNumber = columnWidthNumber; 
						_settings.crashEmail = crashEmail;
						_settings.crashReportAddress = crashReportAddress;

						_settings.lastNewIndexDir = lastExportCD; 

						#endregion

						XmlSerializer xs = new XmlSerializer(typeof(_Settings));
						xs.Serialize(sw, _settings);
						sw.Close();
						// Clearing sw stops the finally block from closing the writer a second
						// time.
						sw = null;

						// move buffer into place
						if (File.Exists(settingsPathname))
						{
							bool replaced = false;
							// Up to three attempts with a 100 ms pause after each IOException,
							// then one last unguarded call whose exception reaches the Retry
							// prompt.
							for (int attempt = 0; !replaced && attempt < 3; attempt++)
							{
								try
								{
									File.Replace(tempFile, settingsPathname, null, true);
									replaced = true;
								}
								catch (IOException)
								{
									Thread.Sleep(100);
								}
							}
							if (!replaced) File.Replace(tempFile, settingsPathname, null, true);
						}
						else
						{
							// With no existing file there is nothing to replace, so the buffer is
							// copied into place and a failed delete of the temporary file is
							// ignored.
							File.Copy(tempFile, settingsPathname, true);
							try { File.Delete(tempFile); } catch (Exception) { }
						}

						// The license is rechecked while the mutex is still held, from the key
						// that was just saved.
						CheckLicenseKey();
					}
					finally
					{
						if (sw != null) sw.Close();
						lEndSerializationSession();
					}
				}
				catch (Exception saveProblem)
				{
					string message = Code_Decoder.Unscramble("Pmtra GsZbFpvYmdgGW xebW1iZ2Bs GW1oGQ..") + settingsPathname
						+ Code_Decoder.Unscramble("BgMGAw..") + saveProblem.Message
						+ Code_Decoder.Unscramble("BgMGA0te b WtyOA..");
					doAgain = MessageBox.Show(message, Const.messageCaption, MessageBoxButtons.RetryCancel) == DialogResult.Retry;
				}
			} while (doAgain);
		}

		/// <summary>
		/// Looks for a file named after the requested assembly, plus a fixed suffix, in this
		/// assembly's own folder. Any failure returns null, which lets normal resolution carry on.
		/// </summary>
		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			try
			{
				string assemblyPathname = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
				string candidatePathname = Path.Combine(Path.GetDirectoryName(assemblyPathname), new AssemblyName(args.Name).Name + Code_Decoder.Unscramble("J11l ZQ.."));
				if (File.Exists(candidatePathname)) return Assembly.LoadFrom(candidatePathname);
			}
			catch
			{
			}
			return null;
		}

		public static void Load()
		{
			// The logger is created on the first call, before anything that might fail and reach
			// the catch block that uses it.
			if (log == null) log = LogManager.GetLogger(typeof(Settings));
			lBeginSerializationSession();
			try
			{
				AppDomain domain = AppDomain.CurrentDomain;
				ResolveEventHandler resolveHandler = null;
				// The resolve handler is attached only while the file is deserialized, and the
				// finally block removes it again.
				try {
					if (domain != null && needAssemblyResolve)
					{
						needAssemblyResolve = false;
						resolveHandler = new ResolveEventHandler(OnAssemblyResolve);
						domain.AssemblyResolve += resolveHandler;
					}

					StreamReader tr = null;
					// A missing file or folder raises an IOException, which makes Load return
					// early with the current values kept and no license check; the finally block
					// still releases the mutex.
					try { tr = new StreamReader(settingsPathname); } catch (IOException) { return; }
					_Settings _settings;
					try
					{
						XmlSerializer xs = new XmlSerializer(typeof(_Settings)); 
						_settings = (_Settings)xs.Deserialize(tr); 
					}
					finally { tr.Close(); }

					// system settings
					onStartup = _settings.onStartup;
					exclusions = _settings.exclusions;
					inclusions = _settings.inclusions;
				
					// primary searchable indexes
					solutions.Clear();
					// The older combined strings are used only when the file has no structured
					// index entries.
					if (_settings.solutionIndexes.Count == 0)
					{
						foreach (string solutionAndIndex in _settings.solutions)
						{
							string[] solutionParts = solutionAndIndex.Split('|'); // solutionPathname|indexPathname
							// An entry that does not split into exactly two parts is skipped.
							if (solutionParts.Length == 2) 
							{
								string solutionLowercased = Misc.lpathname_x(solutionParts[0]);
								solutions[solutionLowercased] = new SolutionIndex(solutionParts[1], false, "", "");
							}
						}
					}
					else
					{
						foreach (_SolutionIndex solutionIndex in _settings.solutionIndexes)
						{ 
							string solutionLowercased = Misc.lpathname_x(solutionIndex.solutionPathname);
							solutions[solutionLowercased] = new SolutionIndex(solutionIndex);
						}
					}

					// secondary searchable indexes
					secondaryIndexes.Clear();
					foreach (SecondaryIndexEntry secondaryIndex in _settings.secondaryIndexes)
					{
						string solutionLowercased = Misc.lpathname_x(secondaryIndex.solutionPathname);
				
						List<SecondaryIndexEntry> list;
						if (!secondaryIndexes.TryGetValue(solutionLowercased, out list))
						{
							list = new List<SecondaryIndexEntry>();
							secondaryIndexes[solutionLowercased] = list;
						}
						list.Add(secondaryIndex);
					}

					// all indexes
					allIndexes = _settings.allIndexes;
					// When the saved list is empty, it is rebuilt from the primary and secondary
					// indexes. The dictionary drops exact-duplicate pathnames, and one fixed
					// primary pathname is left out.
					if (allIndexes.Count == 0)
					{
						Dictionary<string, bool> seenIndexes = new Dictionary<string, bool>();
						foreach (KeyValuePair<string, SolutionIndex> si in solutions) { string indexPathname = si.Value.indexPathname; if (indexPathname != Code_Decoder.Unscramble("P WhnIG0Z YmddXnE.")) seenIndexes[indexPathname] = true; }
						foreach (KeyValuePair<string, List<SecondaryIndexEntry>> si in secondaryIndexes)
						{
							foreach (SecondaryIndexEntry sie in si.Value) seenIndexes[sie.properties.indexPathname] = true;
						}
						allIndexes.AddRange(seenIndexes.Keys);
					}

					// dialog options
					key = _settings.key.Replace(Code_Decoder.Unscramble("Bg.."), "").Replace(Code_Decoder.Unscramble("Aw.."), Code_Decoder.Unscramble("BgM."));
					seenIntroPage = _settings.seenIntroPage;
					firstRun = _settings.isFirstRun;
					seenDockHint = _settings.seenDockHint;
					sortOrder = (SortOrder)_settings.sortOrder;
					// For example, a saved 1000 becomes 300, a saved 2 becomes 5, and 40 stays 40.
					verbosity = Math.Min(verbosityStandardFastReadyJobs, Math.Max(verbosityStandardSmallJobs, _settings.verbosity)); // 300 is the highest sticky value
					exportFormat = _settings.exportFormat;
					hitFont = _settings.hitFont;
					hitFontSize = _settings.hitFontSize;
					defaultLooseness = _settings.defaultLooseness;
					eightBitEncoding = _settings.eightBitEncoding;
					isPhrase = _settings.isPhrase;
					isLoose = _settings.isLoose;
					isCaseSensitive = _settings.isCaseSensitive;
					isFuzzy = _settings.isFuzzy;
					beExtraNice = _settings.beExtraNice;
					stripResultLeadingSpace = _settings.stripResultLeadingSpace; 
					allowOptimize = _settings.allowOptimize; 
					workLikeGrep = _settings.workLikeGrep; 
					openSingleHitFilter = _settings.openSingleHitFilter;
					openSingleHitSearch = _settings.openSingleHitSearch;
					columnWidthFolder = _settings.columnWidthFolder;
					columnWidthFile = _settings.columnWidthFile;
					columnWidthNumber = _settings.columnWidthNumber;
					crashEmail = _settings.crashEmail;
					crashReportAddress = _settings.crashReportAddress;
					lastExportCD = _settings.lastNewIndexDir;

					CheckLicenseKey();
				}
				finally
				{
					lEndSerializationSession();
					if (resolveHandler != null)
					{
						domain.AssemblyResolve -= resolveHandler;
						resolveHandler = null;
					}
				}
			}
			catch (Exception loadProblem)
			{
				// Fields assigned before an exception keep their new values, and the error is both
				// logged and shown to the user.
				log.Info(Code_Decoder.Unscramble("PnFcXmltYm hnG V 9raGYZT F5tbWJnYGwn RWhaXSEiMxk.") + loadProblem.Message);
				MessageBox.Show(loadProblem.Message, Const.messageCaption);
			}
		}

		/// <summary>
		/// Builds a sorted map from each lowercased index pathname to its pathname and solution
		/// names, fills the ListView with the entries that match the filter, and then restores the
		/// selection and scroll position.
		/// </summary>
		public static void FillIndexList(string filter, CompositeIndex index, ListView list, string indexPathnameToSelect)
		{
			int selectedIndex = -1;
			// The old selection and top row are saved before the list is cleared, so they can be
			// restored by position afterwards.
			if (list.SelectedIndices.Count > 0) selectedIndex = list.SelectedIndices[0];
			int topIndex = 0;
			if (list.Items.Count > 0) topIndex = list.TopItem.Index;

			// lowercase index pathname |> index pathname and its solutions
			SortedDictionary<string, string> indexes = new SortedDictionary<string, string>();
			foreach (string solutionPathname in solutions.Keys)
			{
				string indexPathname = solutions[solutionPathname].indexPathname;
				string indexLowercased = indexPathname.ToLowerInvariant();
				string entry;
				// An index shared by several solutions collects every solution name into one
				// entry, joined by a separator.
				if (indexes.TryGetValue(indexLowercased, out entry)) entry = entry + Code_Decoder.Unscramble("G TMZ") + solutionPathname;
				else entry = indexPathname + Code_Decoder.Unscramble("dQ..") + solutionPathname;
				indexes[indexLowercased] = entry;
			}
			foreach (KeyValuePair<string, List<SecondaryIndexEntry>> si in secondaryIndexes)
			{
				foreach (SecondaryIndexEntry sie in si.Value)
				{
					string indexPathname = sie.properties.indexPathname;
					string indexLowercased = indexPathname.ToLowerInvariant();
					string entry;
					if (indexes.TryGetValue(indexLowercased, out entry)) entry = entry + Code_Decoder.Unscramble("GTMZ") + sie.solutionPathname;
					else entry = indexPathname + Code_Decoder.Unscramble("dQ..") + sie.solutionPathname;
					indexes[indexLowercased] = entry;
				}
			}
			foreach (string indexPathname in allIndexes)
			{
				string indexLowercased = indexPathname.ToLowerInvariant();
				// Indexes listed only in allIndexes get an entry with no solution names, and blank
				// pathnames are skipped.
				if (indexLowercased.Trim().Length > 0 && !indexes.ContainsKey(indexLowercased)) indexes[indexLowercased] = indexPathname + Code_Decoder.Unscramble("dQ..");
			}

			list.Items.Clear();
			string filterLowercased = filter.ToLowerInvariant();
			foreach (KeyValuePair<string, string> pair in indexes)
			{
				string indexLowercased = pair.Key;
				string[] parts = pair.Value.Split('|');
				string indexPathname = parts[0];
				string solutionNames = parts[1];
				// Entries whose pathname equals one fixed value are never listed.
				if (indexPathname != Code_Decoder.Unscramble("PWhnIG0ZY mddXnE."))
				{
					string description = "";
					try
					{
						// The description joins the non-empty lines of the index's roots file, and
						// an IOException part way through keeps whatever was collected.
						if (Misc.lPathExists(indexPathname, 250))
						{
							StreamReader reader = File.OpenText(Path.Combine(indexPathname, Index.ROOTS_FILENAME));
							string[] separators = new string[] { Code_Decoder.Unscramble("BgM.") };
							List<string> lines = new List<string>(reader.ReadToEnd().Split(separators, StringSplitOptions.RemoveEmptyEntries));
							reader.Close();
							foreach (string line in lines)
							{
								if (description != "") description += Code_Decoder.Unscramble("JRk.");
								description += line.Trim();
							}
						}
					}
					catch (IOException)
					{
					}

					bool matches = true;
					// Filtering is a case-insensitive substring match against the pathname, the
					// solution names and the description together.
					if (filter != "")
					{
						string searchable = (indexLowercased + Code_Decoder.Unscramble("GQ..") + solutionNames + Code_Decoder.Unscramble("GQ..") + description).ToLowerInvariant();
						matches = !(searchable.IndexOf(filterLowercased) == -1);
					}
					if (matches)
					{
						string folder = Path.GetDirectoryName(indexPathname);
						string file = Path.GetFileName(indexPathname);
						string mark = "";
						// Any result of 0 or more from findIndex gets the same mark, and a
						// negative result leaves the mark empty.
						if (index != null)
						{
							int found = index.findIndex(indexPathname);
							if (found == 0) mark = "    ●";
							else if (found > 0) mark = "    ●";
						}
						ListViewItem item = new ListViewItem(folder);
						item.SubItems.Add(file);
						item.SubItems.Add(mark);
						item.SubItems.Add(description);
						item.SubItems.Add(solutionNames);
						if (indexPathnameToSelect != null && indexPathnameToSelect.ToLowerInvariant() == indexPathname.ToLowerInvariant())
						{
							item.Selected = true;
							// A requested selection also becomes the new top row.
							topIndex = list.Items.Count;
						}
						list.Items.Add(item);
					}
				}
			}

			if (list.Items.Count > 0)
			{
				// The old row position is clamped to the new list, so if row 7 was selected and
				// only 5 rows remain, row 4 is selected.
				if (selectedIndex >= 0 && list.SelectedItems.Count == 0) list.Items[Math.Min(list.Items.Count - 1, selectedIndex)].Selected = true;
				list.TopItem = list.Items[Math.Min(list.Items.Count - 1, topIndex)];
			}
		}

		public static SecondaryIndexEntry FindSecondaryIndex(List<SecondaryIndexEntry> entries, string indexPathname)
		{
			// The pathname comparison ignores case, and the first match wins.
			foreach (SecondaryIndexEntry entry in entries) if (entry.properties.indexPathname.ToLowerInvariant() == indexPathname.ToLowerInvariant()) return entry;
			return null;
		}

		public static SecondaryIndexEntry FindSecondaryIndex(string solutionPathname, string indexPathname)
		{
			List<SecondaryIndexEntry> entries = GetSecondaryIndexes(solutionPathname);
			if (entries != null) return FindSecondaryIndex(entries, indexPathname);
			return null;
		}

		public static void AddIndex(string pathname)
		{
			string pathnameLowercased = pathname.ToLowerInvariant();
			// Duplicates are detected without regard to case, and the pathname's original casing
			// is what gets stored.
			foreach (string indexPathname in allIndexes) if (indexPathname.ToLowerInvariant() == pathnameLowercased) return;
			allIndexes.Add(pathname);
		}

		public static bool CheckTrial()
		{
			return CheckTrial(false);
		}

		/// <summary>
		/// An activated copy returns true at once. Otherwise the registry is consulted only when
		/// forced or when more than 3,000,000,000 ticks (300 seconds) have passed since
		/// lastTrialCheck.
		/// </summary>
		public static bool CheckTrial(bool force)
		{
			if (isActivated) return true;

			DateTime now = DateTime.Now;
			if (registryValueName == null)
			{
				registryKeyName = registryKeyPart1 + registryKeyPart2 + registryKeyPart3 + registryKeyPart4 + registryKeyPart5
					+ registryKeyPart6 + registryKeyPart7 + registryKeyPart8 + registryKeyPart9 + registryKeyPart10;
				registryValueName = registryValuePart1 + registryValuePart2 + registryValuePart3 + registryValuePart4
					+ registryValuePart5 + registryValuePart6 + registryValuePart7 + registryValuePart8;
			}
			if (lastTrialCheck.Year == 2000) lastTrialCheck = now;

			if (force || now.Ticks - lastTrialCheck.Ticks > 3000000000L)
			{
				bool remind = false;
				if (trialDaysLeft == 999)
				{
					// The stored value is the day count times 1979, a separator, and the ticks of
					// the last counted day. The default 61349 / 1979 gives 31 days.
					string defaultValue = 61349.ToString() + Code_Decoder.Unscramble("Xw..") + now.Ticks.ToString();
					string stored = (string)Registry.GetValue(registryKeyName, registryValueName, defaultValue);
					string[] parts = stored.Split('f');
					// A value that does not split into exactly two parts falls back to 31 days,
					// counted from now.
					if (parts.Length != 2) parts = new string[] { 61349.ToString(), now.Ticks.ToString() };
					trialDaysLeft = int.Parse(parts[0]) / 1979;
					lastTrialDay = new DateTime(long.Parse(parts[1]));
				}

				// One day is used up per new calendar day, and also whenever the count is 31, so a
				// fresh trial drops to 30 at once. For example, 30 becomes 29, stored as 57391.
				// The count never goes below zero.
				if ((trialDaysLeft == 31 || now.Year != lastTrialDay.Year || now.DayOfYear != lastTrialDay.DayOfYear) && trialDaysLeft != 0)
				{
					lastTrialDay = now;
					trialDaysLeft--;
					string value = (trialDaysLeft * 1979).ToString() + Code_Decoder.Unscramble("Xw..") + lastTrialDay.Ticks.ToString();
					Registry.SetValue(registryKeyName, registryValueName, value);
					if (trialDaysLeft == 10 || trialDaysLeft == 5 || trialDaysLeft == 2 || trialDaysLeft == 1) remind = true;
				}

				// At zero, settings are reloaded so that a key saved by another process can
				// activate the program, and the reminder is shown only if it is still not
				// activated.
				if (trialDaysLeft == 0)
				{
					Load();
					remind = !isActivated;
				}

				if (remind) Misc.lShowDialog(new TrialReminder(trialDaysLeft));
				if (!isActivated && trialDaysLeft == 0) return false;
			}
			return true;
		}

		private static void CheckLicenseKey()
		{
			string name, num, error;
			// A valid key sets isActivated and fills the licensee text and number, and an invalid
			// one resets all three to fixed values.
			if (Code_Decoder.Decode(key, out name, out num, out error))
			{
				isActivated = true;
				licensedTo = Code_Decoder.Unscramble("RWJ cXmdsXl0 ZbWgZ") + name;
				licenseNumber = num;
				return;
			}
			isActivated = false;
			licensedTo = Code_Decoder.Unscramble("IU1r Ylp l GWV iXF5nbF4i");
			licenseNumber = Code_Decoder.Unscramble("IU 1rYl p lGWViXF5nbF4i");
		}

		private static void lBeginSerializationSession()
		{
			try
			{
				// An AbandonedMutexException still hands the mutex to this thread, so swallowing
				// it lets the session go ahead normally.
				settingsMutex.WaitOne();
			}
			catch (AbandonedMutexException)
			{
			}
		}

		private static void lEndSerializationSession()
		{
			// The release has to happen on the same thread that waited, and each begin is matched
			// by exactly one end.
			settingsMutex.ReleaseMutex();
		}
	}
}
