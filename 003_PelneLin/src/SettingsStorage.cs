/*
 * Keeps every user preference and index registration in static fields and saves them as one
 * serialized _Settings XML document under the roaming application-data folder. load reads that
 * document into the fields, and store writes the fields back through a side file that then takes
 * the real file's place. Both run under a named system mutex, so separate processes cannot
 * interleave their reads and writes. After each load or store, checkKey re-verifies the licence
 * key and sets the registration fields. checkTrial reads those fields together with a day
 * countdown kept in the registry. filterIndexes merges the solution, secondary and all-index
 * tables into a ListView that can be filtered by text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using log4net;

namespace PelneLin {
	class SettingsStorage {
	/// <summary>
	/// The folder part of this pathname may not exist yet; store creates it before writing.
	/// </summary>
	private static string settingsPathname = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData )
		+ Path.DirectorySeparatorChar + KeyChecker.Decode( "Pmd ta2Ja ZxlM aG5rXF4Z" +
"TF5aa1xh" ) + Path.DirectorySeparatorChar + KeyChecker.Decode( "TGhua1xe" +
"TF5aa1xhTF5tbWJ" +
"nYG" +
"wncWZl" );
	public static string[] defaultExclusions = new string[] { KeyChecker.Decode( "J2 xvZw.." ), KeyChecker.Decode( "J2 BibQ.." ), KeyChecker.Decode( "PE9M" ),
   KeyChecker.Decode( "Iyd p ZWA." ), KeyChecker.Decode( "Iyd ubF5r" ), KeyChecker.Decode( "Iyd mWmk." ), KeyChecker.Decode( "Iyc-Ym V eRWJs bSdtcW0." ),
   KeyChecker.Decode( "O25i ZV1 FaGAnYW1m" ), KeyChecker.Decode( "X mdcWG1eZm lYX2hlXV5r" ) };
    public static string[] defaultInclusions = new string[] { KeyChecker.Decode( "Iw.." ) };
    public static int minVerbosity = 5, defaultVerbosity = 40, maxVerbosity = 300, flagNone = 0, flagOne = 1, flagTwo = 2, flagFour = 4;
    public static string defaultExportFormat = KeyChecker.Decode( "NV9 oZV1 eaz dVNV9iZV43 ITV lYmd eNyIzGTVhYm03" );
    public static ILog log;
    /// <summary>
    /// These start out referring to the same array objects as the defaults, so changing their
    /// elements in place would change the defaults too.
    /// </summary>
    public static string[] exclusions = defaultExclusions;
    public static string[] inclusions = defaultInclusions;
    public static OnStartup onStartup = OnStartup.Prompt;
    /// <summary>
    /// Keys in both dictionaries pass through Utility.normalizePathname during load, so all tables
    /// use the same key form.
    /// </summary>
    public static Dictionary<string, SolutionIndex> solutionIndexes = new Dictionary<string, SolutionIndex>();
    public static Dictionary<string, List<SecondaryIndexEntry>> secondaryIndexes = new Dictionary<string, List<SecondaryIndexEntry>>();
    /// <summary>
    /// Holds every known index pathname once, compared without regard to case; addIndexFile keeps
    /// it that way.
    /// </summary>
    public static List<string> allIndexes = new List<string>();
    public static string licenceKey = "";
    /// <summary>
    /// store always writes isFirstRun as false, so once a save has happened, every later load reads
    /// false.
    /// </summary>
    public static bool seenIntroPage= false, isFirstRun = true, seenDockHint = false, isRegistered = false;
    public static string registeredTo = KeyChecker.Decode("IU1rYlpl"+
"GWViXF5n" +
"bF4i"), registrationNumber = KeyChecker.Decode("IU1rYl" +
"plGWV" +
"iXF5" +
"nbF4i");
    public static SortOrder sortOrder = SortOrder.FolderAscending;
    public static int verbosity = defaultVerbosity;
    public static string exportFormat = defaultExportFormat;
    public static HitFont hitFont = HitFont.Default;
    public static int hitFontSize = 10, defaultLooseness = 10;
    public static EightBitEncoding eightBitEncoding = EightBitEncoding.AskWindows;
    public static bool isPhrase = true, isLoose = false, isCaseSensitive = false, isFuzzy = false, beExtraNice = false,
		stripResultLeadingSpace = false, allowOptimize = true, workLikeGrep = false, openSingleHitFilter = true, openSingleHitSearch = true;
    public static int columnWidthFolder = 320, columnWidthFile = 170, columnWidthNumber = 50;
    public static string crashEmail = "";
	public static string defaultNewIndexDir = Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ) +
		Path.DirectorySeparatorChar + KeyChecker.Decode( "Pmd ta2Ja ZxlM aG5rXF4Z" +
"TF5aa1xh" + "VUJnXV5xXmw." );
	public static string lastNewIndexDir = defaultNewIndexDir;
	/// <summary>
	/// checkTrial joins these pieces, in this order, into the registry key path and value name the
	/// first time it needs them.
	/// </summary>
	private static string keyPart0 = KeyChecker.Decode( "QUQ, Ulg8TktLPk d NWE5MPks." );
	private static string keyPart1= KeyChecker.Decode("VQ.."), keyPart2= KeyChecker.Decode("TG hfbXB aa14." );
	private static string keyPart3 = KeyChecker.Decode( "VQ.." ), keyPart4 = KeyChecker.Decode( "RmJca2hsaF9t" );
	private static string keyPart5 = KeyChecker.Decode( "VQ.." ), keyPart6 = KeyChecker.Decode( "U GJnXWh wbA.." );
	private static string keyPart7 = KeyChecker.Decode( "VQ.." ), keyPart8 = KeyChecker.Decode( "PG5r a 15nbQ.." );
	private static string keyPart9 = KeyChecker.Decode( "T15rbGJoZ w.." ), valuePart0 = KeyChecker.Decode( "dCk." );
	private static string valuePart1 = KeyChecker.Decode( "LC0w XFwp" ), valuePart2 = KeyChecker.Decode( "LiY vMQ.." );
	private static string valuePart3 = KeyChecker.Decode( "LS4mLTA." ), valuePart4 = KeyChecker.Decode( "M Fw mW14." );
	private static string valuePart5 = KeyChecker.Decode( "KSkmWis." ), valuePart6 = KeyChecker.Decode( "XS0vX CteWzA." );
	private static string valuePart7 = KeyChecker.Decode( "LC92" );
	private static string trialKeyPath = null, trialValueName = null;
	/// <summary>
	/// A year of 2000 here marks "not set yet", and a trialDaysLeft of 999 marks "not yet read from
	/// the registry".
	/// </summary>
	private static DateTime lastTrialCheck = new DateTime( 2000,1,1 );
	private static DateTime lastTrialDay = new DateTime( 2000,1,1 );
	public static int trialDaysLeft = 999;
	/// <summary>
	/// The mutex starts unowned, and its fixed name is shared by every process, so all instances of
	/// the program take turns using the settings file.
	/// </summary>
	private static System.Threading.Mutex settingsMutex= new System.Threading.Mutex( false, KeyChecker.Decode("P" +
"md" +
"t a" +
"2Ja" +
"Z0xo" +
"bmt" +
"c" +
"XkxeW" +
"mt" +
"c" +
"YVhMXm" +
"1t" +
"YmdgbFhGbm1ecQ.." ));
	/// <summary>
	/// Returns the stored list itself, so changes the caller makes show up in the table. When there
	/// is no entry it returns a new empty list that is not stored, so it is never null.
	/// </summary>
	public static List<SecondaryIndexEntry> getSecondaryIndexes( string solutionPathname ) {
		List<SecondaryIndexEntry> result;
		if( secondaryIndexes.TryGetValue
		( solutionPathname, out result ))
			return result;
		return new List<SecondaryIndexEntry>();
	} // end method getSecondaryIndexes( solutionPathname )
	/// <summary>
	/// On any failure the user gets a Retry/Cancel prompt, and Retry runs the whole save again from
	/// the start.
	/// </summary>
	public static void store() {
		bool retry;
		do{
			retry = false;
			// The lock is taken inside the loop and released in the inner finally block. That
			// means the prompt at 206 is shown while the lock is not held.
			ownSettingsLock();
			try {
			StreamWriter sw = null;
			try {
				string path = Path.GetDirectoryName( settingsPathname );
				if( !Directory.Exists( path ))
					Directory.CreateDirectory( path );
				// Writing to a side file first means a failed serialization leaves the existing
				// settings file untouched.
				string newPathname = settingsPathname + KeyChecker.Decode( "J21ma Q.." );
				sw = new StreamWriter( newPathname ); 
				_Settings settings = new _Settings();
				settings.onStartup = onStartup;
				settings.exclusions = exclusions;
				settings.inclusions = inclusions;
				// Each solution is saved two ways: as a joined string and as a structured
				// _SolutionIndex. load reads the joined strings only when the structured list
				// comes back empty.
				foreach( string key in solutionIndexes.Keys ) {
					settings.solutions.Add( key + KeyChecker.Decode( "d" +
				"Q.." ) + solutionIndexes[key].indexPathname );
					settings.solutionIndexes.Add( new _SolutionIndex( key, solutionIndexes[key] ));
				}
				// The per-solution lists are flattened into one list; load regroups them by each
				// entry's solutionPathname.
				foreach( List<SecondaryIndexEntry> se in secondaryIndexes.Values )
					settings.secondaryIndexes.AddRange( se );
				settings.allIndexes = allIndexes;
				settings.key = licenceKey;
				settings.seenIntroPage = seenIntroPage;
				settings.isFirstRun = false;
				settings.seenDockHint = seenDockHint;
				settings.sortOrder = (int) sortOrder;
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
				XmlSerializer serializer = new XmlSerializer( typeof( _Settings ));
				serializer.Serialize( sw, settings );
				sw.Close(); sw = null;
				// File.Replace needs an existing destination, so the very first save copies the
				// side file instead. Replace is tried up to three times with a 100 ms pause after
				// each IOException. A fourth attempt outside the loop lets its exception reach the
				// retry prompt.
				if( File.Exists( settingsPathname )) {
					bool succeeded = false;
					for( int tries = 0; !succeeded && tries < 3; tries++ ) {
						try {
							File.Replace( newPathname, settingsPathname, null, true );
							succeeded = true;
						} catch( IOException ) {
							System.Threading.Thread.Sleep( 100 );
						}
					}
					if( !succeeded ) File.Replace( newPathname, settingsPathname, null, true );
				} else {
					File.Copy( newPathname, settingsPathname, true );
					try { File.Delete( newPathname ); } catch( Exception ) {} // just a temp file
				}
				// Re-checking the key here means that a licenceKey assigned before store takes
				// effect at once.
				checkKey();
			} finally {
				if( sw != null ) sw.Close();
				releaseSettingsLock();
			} // end try
			} catch( Exception ex ) {
			string msg = KeyChecker.Decode( "PmtraGsZbFpvYmd" +
"g" +
"GWxebW" +
"1iZ" +
"2BsG" +
"W1oGQ.." ) + settingsPathname + KeyChecker.Decode( "Bg" +
"MGAw.." ) + ex.Message + KeyChecker.Decode( "BgMGA0te" +
"b" +
"WtyOA.." );
			retry = MessageBox.Show( msg, Constants.productName, MessageBoxButtons.RetryCancel ) == DialogResult.Retry;
			} // end try
		} while( retry );
	} // end method SettingsStorage.store()
	/// <summary>
	/// Looks in the executing assembly's folder for a file named after the requested assembly's
	/// simple name plus a fixed suffix. It returns null when no such file exists or on any error.
	/// </summary>
	private static Assembly resolveAssembly( object sender, ResolveEventArgs args ) {
		try {
			string codeBase = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
			string assemblyPath = Path.Combine(Path.GetDirectoryName( codeBase ), 
					new AssemblyName( args.Name ).Name + KeyChecker.Decode( "J11lZQ.." ));
			if( File.Exists( assemblyPath )) return Assembly.LoadFrom( assemblyPath );
		} catch {}
		return null;
	} // end SettingsStorage.resolveAssembly
	/// <summary>
	/// Only the first call to load installs the handler. Because the finally block removes it
	/// again, it is active only while that first load runs.
	/// </summary>
	private static bool hookAssemblyResolve = true;
	public static void load() {
		if( log == null )
			log = LogManager.GetLogger
				( System.Reflection.MethodBase.GetCurrentMethod().DeclaringType );
		ownSettingsLock();
		try {
		AppDomain d = AppDomain.CurrentDomain;
		ResolveEventHandler handler = null;
		try {
			if( d != null && hookAssemblyResolve ) {
				hookAssemblyResolve = false;
				handler = new ResolveEventHandler( resolveAssembly );
				d.AssemblyResolve += handler;
			} // end if AppDomain
			StreamReader sr = null;
			try {
				// An IOException here, which includes a missing file, makes load return with every
				// field unchanged. The finally block still releases the lock and removes the
				// handler.
				sr = new StreamReader( settingsPathname );
			} catch( IOException ) {
				return;
			}
			_Settings o;
			try {
				XmlSerializer serializer = new XmlSerializer( typeof( _Settings ));
				o = (_Settings) serializer.Deserialize( sr );
			} finally {
				sr.Close();
			} // end try
			// Fields are only assigned after deserialization has succeeded, so a corrupt file
			// changes none of them.
			onStartup = o.onStartup;
			exclusions = o.exclusions;
			inclusions = o.inclusions;
			solutionIndexes.Clear();
			// This branch handles files that have no structured solution entries. Each joined
			// string must split on '|' into exactly two parts; any other entry is skipped.
			if( o.solutionIndexes.Count == 0 ) {
				foreach( string s in o.solutions ) {
					string[] subS = s.Split( new char[] { '|' });
					if( subS.Length == 2 ) {
						string solutionPathname = Utility.normalizePathname( subS[0] );
						solutionIndexes[solutionPathname] = new SolutionIndex( subS[1], false, "", "" );
					} // end if the key and value parsed as planned
				} // end foreach
			} else {
				foreach( _SolutionIndex i in o.solutionIndexes ) {
					string solutionPathname = Utility.normalizePathname( i.solutionPathname );
					solutionIndexes[solutionPathname] = new SolutionIndex( i );
				}
			} // end if there are not zero solutionIndexes yet
			secondaryIndexes.Clear();
			foreach( SecondaryIndexEntry i in o.secondaryIndexes ) {
				string solutionPathname = Utility.normalizePathname( i.solutionPathname );
				List<SecondaryIndexEntry> peers;
				if( !secondaryIndexes.TryGetValue( solutionPathname, out peers )) {
					peers = new List<SecondaryIndexEntry>();
					secondaryIndexes[solutionPathname] = peers;
				} // create peer list if necessary
				peers.Add( i );
			} // end foreach
			allIndexes = o.allIndexes;
			// If the stored list is empty, it is rebuilt from the distinct index pathnames used by
			// solutions and secondary entries. Solution indexes equal to one special decoded value
			// are left out. The dictionary removes exact duplicates only, so names differing just
			// in case stay separate.
			if( allIndexes.Count == 0 ) {
				Dictionary<string, bool> gatherIndexes = new Dictionary<string, bool>();
				foreach( KeyValuePair<string, SolutionIndex> kvpS in solutionIndexes ) {
					string indexPathname = kvpS.Value.indexPathname;
					if( indexPathname != KeyChecker.Decode( "PWhnIG0ZYmddXnE." )) gatherIndexes[indexPathname] = true;
				}
				foreach( KeyValuePair<string, List<SecondaryIndexEntry>> kvpSL in secondaryIndexes ) {
					foreach( SecondaryIndexEntry i in kvpSL.Value )
						gatherIndexes[i.properties.indexPathname] = true;
				}
				allIndexes.AddRange( gatherIndexes.Keys );
			} // end if no all-solutions index listing yet
			licenceKey = o.key.Replace(KeyChecker.Decode("Bg.."),"").Replace(KeyChecker.Decode("Aw.."),KeyChecker.Decode("BgM."));
			seenIntroPage = o.seenIntroPage;
			isFirstRun = o.isFirstRun;
			seenDockHint = o.seenDockHint;
			sortOrder = (SortOrder) o.sortOrder;
			// The value is clamped to the range 5–300: a stored 1000 becomes 300, 0 becomes 5, and
			// 40 stays 40.
			verbosity = Math.Min( maxVerbosity, Math.Max( minVerbosity, o.verbosity ));
			exportFormat = o.exportFormat;
			hitFont = o.hitFont;
			hitFontSize = o.hitFontSize;
			defaultLooseness = o.defaultLooseness;
			eightBitEncoding = o.eightBitEncoding;
			isPhrase = o.isPhrase;
			isLoose = o.isLoose;
			isCaseSensitive = o.isCaseSensitive;
			isFuzzy = o.isFuzzy;
			beExtraNice = o.beExtraNice;
			stripResultLeadingSpace = o.stripResultLeadingSpace;
			allowOptimize = o.allowOptimize;
			workLikeGrep = o.workLikeGrep;
			openSingleHitFilter = o.openSingleHitFilter;
			openSingleHitSearch = o.openSingleHitSearch;
			columnWidthFolder = o.columnWidthFolder;
			columnWidthFile = o.columnWidthFile;
			columnWidthNumber = o.columnWidthNumber;
			crashEmail = o.crashEmail;
			lastNewIndexDir = o.lastNewIndexDir;
			checkKey();
		} finally {
			releaseSettingsLock();
			if( handler != null ) {
				d.AssemblyResolve -= handler;
				handler = null;
			}
		} // end try
		} catch( Exception ex ) {
			log.Info( KeyChecker.Decode( "Pn FcXml tYmhnGV9raGYZTF" +
"5 tb WJ nYGwnRW haXSEiMxk." ) + ex.Message );
			MessageBox.Show( ex.Message, Constants.productName );
		} // end try
	} // end method SettingsStorage.load()
	/// <summary>
	/// Uses a SortedDictionary keyed by the lower-cased index pathname, so each index gets one row
	/// regardless of case, and rows appear in key order. Each value is the original pathname, '|',
	/// then the solutions using that index, joined by a decoded separator.
	/// </summary>
	public static void filterIndexes( string filter, CompositeIndex index,
		System.Windows.Forms.ListView list, string indexPathnameToSelect ) {
		// The current selection and scroll position are saved here so they can be restored after
		// the list is rebuilt.
		int selectedIndex = -1;
		if( list.SelectedIndices.Count > 0 ) selectedIndex = list.SelectedIndices[0];
		int topIndex = 0;
		if( list.Items.Count > 0 ) topIndex = list.TopItem.Index;
		SortedDictionary<string,string> indexes = new SortedDictionary<string,string>();
		foreach( string s in solutionIndexes.Keys ) {
			string indexPathname = solutionIndexes[s].indexPathname;
			string key = indexPathname.ToLowerInvariant();
			string peerSolutions;
			if( indexes.TryGetValue( key, out peerSolutions ))
				peerSolutions = peerSolutions + KeyChecker.Decode( "GTMZ" ) + s;
			else
				peerSolutions = indexPathname + "|" + s;
			indexes[key] = peerSolutions;
		} // foreach solution in settings
		foreach( KeyValuePair<string,List<SecondaryIndexEntry>> kvp in secondaryIndexes )
			foreach( SecondaryIndexEntry e in kvp.Value ) {
				string indexPathname = e.properties.indexPathname;
				string key = indexPathname.ToLowerInvariant();
				string peerSolutions;
				if( indexes.TryGetValue( key, out peerSolutions ))
					peerSolutions = peerSolutions + KeyChecker.Decode( "GTMZ" ) + e.solutionPathname;
				else
					peerSolutions = indexPathname + "|" + e.solutionPathname;
				indexes[key] = peerSolutions;
			} // foreach entry in secondary indexes per solution
		foreach( string p in allIndexes ) {
			string key = p.ToLowerInvariant();
			// Indexes that no solution uses get an empty solution part; blank pathnames are
			// skipped.
			if( key.Trim().Length > 0 && !indexes.ContainsKey( key )) indexes[key] = p + "|";
		} // foreach index pathname in settings store
		list.Items.Clear();
		string lowerFilter = filter.ToLowerInvariant();
		foreach( KeyValuePair<string,string> kvp in indexes ) {
			string indexPathnameLower = kvp.Key;
			string[] parsed = kvp.Value.Split( new char[] { '|' });
			string indexPathname = parsed[0];
			string s = parsed[1];
			// Skips the same special pathname that load leaves out of allIndexes.
			if( indexPathname == KeyChecker.Decode( "PWhnIG0ZYmddXnE." )) continue;
			string indexContents = "";
			try {
				// A companion file is read only when Utility.isPathnameWithin accepts the pathname
				// with a limit of 250. Its non-empty lines are trimmed and joined into the
				// contents column. An IOException leaves the contents empty, but the row is still
				// listed.
				if( Utility.isPathnameWithin( indexPathname, 250 )) {
					StreamReader sr = File.OpenText( indexPathname + KeyChecker.Decode( "VWtoaG1sJ2" +
				" 1xbQ.." ));
				string[] separators = new string[] { KeyChecker.Decode( "BgM." ) };
				List<string> lines = new List<string>( sr.ReadToEnd().Split(
					separators, StringSplitOptions.RemoveEmptyEntries ));
				sr.Close();
				foreach( string tokenS in lines ) {
					if( indexContents != "" )
						indexContents += KeyChecker.Decode( "J Rk." );
					indexContents += tokenS.Trim();
				} // end foreach token
				} // end if not too long
			} catch( System.IO.IOException ) {} // just not found or IO error with contents
			bool show = true;
			// An empty filter shows every row. Otherwise the row is shown when the lower-cased
			// pathname, solutions and contents contain the lower-cased filter.
			if( filter != "" ) {
				string subject = ( indexPathname + KeyChecker.Decode( "GQ.." ) + s +
					KeyChecker.Decode( "GQ.." ) + indexContents ).ToLowerInvariant();
				show = subject.IndexOf( lowerFilter ) > -1;
			} // end if filtering
			if( show ) {
				string folderName = Path.GetDirectoryName( indexPathname );
				string fileName = Path.GetFileName( indexPathname );
				string bullet = "";
				// Any position of zero or more from index.findIndex gets the same mark. A negative
				// result, or a null index, leaves the column blank.
				if( index != null ) {
					int i = index.findIndex( indexPathname );
					if( i == 0 ) bullet = "    ●";
					else if( i > 0 ) bullet = "    ●";
				}
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem( folderName );
				item.SubItems.Add( fileName );
				item.SubItems.Add( bullet );
				item.SubItems.Add( indexContents );
				item.SubItems.Add( s );
				// The row is selected if its pathname matches indexPathnameToSelect, ignoring
				// case. topIndex takes the position the row is about to occupy, so the list
				// scrolls to it.
				if( indexPathnameToSelect != null && indexPathnameToSelect.ToLowerInvariant() == indexPathname.ToLowerInvariant()) {
					item.Selected = true;
					topIndex = list.Items.Count;
				}
				list.Items.Add( item );
			} // end if showing
		} // end foreach line in file
		// If no row was selected by name, the previous position is selected again, clamped to the
		// last row: a saved index of 7 with only 3 rows selects row 2.
		if( list.Items.Count > 0 ) {
			if(selectedIndex >= 0 && list.SelectedItems.Count == 0)
				list.Items[Math.Min(list.Items.Count-1,selectedIndex)].Selected = true;
			list.TopItem = list.Items[Math.Min( list.Items.Count-1, topIndex )];
		} // end if any items in list at all
	} // end method SettingsStorage.filterIndexes
	/// <summary>
	/// A linear search that ignores case and returns null when nothing matches.
	/// </summary>
	public static SecondaryIndexEntry findSecondaryIndex( List<SecondaryIndexEntry> entries, string indexPathname ) {
		foreach( SecondaryIndexEntry e in entries )
			if( e.properties.indexPathname.ToLowerInvariant() == indexPathname.ToLowerInvariant()) return e;
		return null;
	}
	public static SecondaryIndexEntry findSecondaryIndex( string solutionPathname, string indexPathname ) {
		List<SecondaryIndexEntry> entries = getSecondaryIndexes( solutionPathname );
		if( entries != null ) return findSecondaryIndex( entries, indexPathname );
		return null;
	}
	/// <summary>
	/// Duplicates are detected without regard to case; the spelling added first is the one kept.
	/// </summary>
	public static void addIndexFile( string pathname ) {
		string lower = pathname.ToLowerInvariant();
		foreach( string s in allIndexes ) if( s.ToLowerInvariant() == lower ) return;
		allIndexes.Add( pathname );
	} // end method SettingsStorage.addIndexFile
	public static bool checkTrial() { return checkTrial( false ); }
	/// <summary>
	/// Registered users return true at once. Otherwise the first call only records the current time
	/// in lastTrialCheck. After that, the check runs when forced, or once more than 3,000,000,000
	/// ticks (300 seconds) have passed since that recorded time. That time is set only once, so
	/// after the first five minutes every call runs the check.
	/// </summary>
	public static bool checkTrial( bool force ) {
		if( isRegistered ) return true; // shortest path
		DateTime now = DateTime.Now;
		if( trialValueName == null ) {
			trialKeyPath = keyPart0 + keyPart1 + keyPart2 + keyPart3 + keyPart4 + keyPart5 + keyPart6 + keyPart7 + keyPart8 + keyPart9;
			trialValueName = valuePart0 + valuePart1 + valuePart2 + valuePart3 + valuePart4 + valuePart5 + valuePart6 + valuePart7;
		}
		if( lastTrialCheck.Year == 2000 ) lastTrialCheck = now;
		if( force || now.Ticks - lastTrialCheck.Ticks > 3000000000L ) {
			bool show = false;
			if( trialDaysLeft == 999 ) {
				// The stored value is the day count times 1979, a separator, and the ticks of the
				// last day counted. If the value is missing or does not split into two parts, it
				// falls back to 61349 and the current time, and 61349 / 1979 gives 31.
				string expectThis = (61349).ToString() + KeyChecker.Decode( "Xw.." ) + now.Ticks.ToString();
				string value = (string) Microsoft.Win32.Registry.GetValue( trialKeyPath, trialValueName, expectThis );
				string[] split = value.Split( new char[] { 'f' });
				if( split.Length != 2 ) split = new string[] { (61349).ToString(), now.Ticks.ToString() };
				trialDaysLeft = int.Parse( split[0] ) / 1979;
				lastTrialDay = new DateTime( long.Parse( split[1] ));
			} // end if trialDaysLeft not parsed yet
			// One day is counted for each new calendar day, or straight away when the count is 31.
			// For example, 31 becomes 30 and is saved as 59370 together with the current ticks.
			if( trialDaysLeft == 31 || now.Year != lastTrialDay.Year || now.DayOfYear != lastTrialDay.DayOfYear )
				if( trialDaysLeft != 0 ) {
					lastTrialDay = now; --trialDaysLeft;
					string save = (trialDaysLeft * 1979).ToString() + KeyChecker.Decode( "X" +
				"w.." ) + lastTrialDay.Ticks.ToString();
					Microsoft.Win32.Registry.SetValue( trialKeyPath, trialValueName, save );
					if( trialDaysLeft == 10 || trialDaysLeft == 5 || trialDaysLeft == 2 || trialDaysLeft == 1 ) show = true;
				} // end if not already at zero; update registry
			// At zero, the settings are reloaded so that a key saved since startup is picked up.
			// The reminder shows only if the user is still unregistered, and the method then
			// returns false.
			if( trialDaysLeft == 0 ) {
				load();
				show = !isRegistered;
			} // end if it's the last day and not already activated
			if( show ) Utility.showForm( new TrialReminder( trialDaysLeft ));
			if( !isRegistered && trialDaysLeft == 0 ) return false;
		} // end if it's been a while since last expiration check
		return true;
	} // end SettingsStorage.checkTrial
	/// <summary>
	/// Sets the registration fields from KeyChecker.Verify; the error text it returns is not used.
	/// </summary>
	private static void checkKey() {
		string name, num, error;
		if( KeyChecker.Verify( licenceKey, out name, out num, out error ))
		{
			isRegistered = true;
			registeredTo = KeyChecker.Decode( "RWJcXm"+
"d"+
"sX" +
"l0ZbWgZ" ) + name;
			registrationNumber = num;
		} // end if the key's signature is valid
		else {
			isRegistered = false;
			registeredTo = KeyChecker.Decode( "IU1 rYlplGWViXF 5nbF4i" );
			registrationNumber = KeyChecker.Decode( "IU1rYl" +
		"plGWV" +
		"iXF5" +
		"nbF4i" );
		} // end if the registration signature found isn't valid
	} // end method SettingsStorage.checkKey
	private static void ownSettingsLock() {
		// Ownership is still granted when AbandonedMutexException is thrown, so the matching
		// releaseSettingsLock call must still run.
		try{settingsMutex.WaitOne();}catch(System.Threading.AbandonedMutexException){}
	} // end method SettingsStorage.ownSettingsLock()
	private static void releaseSettingsLock() {
		// This must run on the thread that called ownSettingsLock; every caller pairs the two
		// calls in a finally block.
		settingsMutex.ReleaseMutex();
	} // end method SettingsStorage.releaseSettingsLock()
	} // end class
}
