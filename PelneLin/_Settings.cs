/*
 * Data records for the settings: choices for startup and crash behaviour, a flat copy of a
 * solution's index properties, and the main settings object. The _Settings constructor fills
 * defaults, taking the inclusion and exclusion patterns, verbosity, export format and crash-report
 * destination from Settings. Fields it does not set keep their type defaults, so onStartup is
 * Prompt and the query options start off.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PelneLin
{
	public enum OnStartup
	{
		Prompt,
		Toast,
		Nothing
	}

	public enum OnCrash
	{
		Waiting,
		Retry,
		Exit
	}

	public class _SolutionIndex
	{
		public string solutionPathname = "";
		public string indexPathname = "";	// For all intents and purposes, this means indexDirectory.
		/// <summary>
		/// Read-only until a constructor copies the real flag.
		/// </summary>
		public bool isReadOnly = true;
		public string indexPrefix = "";
		public string resultsPrefix = "";

		public _SolutionIndex()
		{
		}

		/// <summary>
		/// Copies the index fields out of a SolutionIndex so they sit beside the solution path;
		/// later assignments to that SolutionIndex's fields do not reach this copy.
		/// </summary>
		public _SolutionIndex(string solutionPathname, SolutionIndex solutionIndex)
		{
			this.solutionPathname = solutionPathname;
			this.indexPathname = solutionIndex.indexPathname;
			this.isReadOnly = solutionIndex.isReadOnly;
			this.indexPrefix = solutionIndex.indexPrefix;
			this.resultsPrefix = solutionIndex.resultsPrefix;
		}
	}

	public class _Settings
	{
		public string[] exclusions;
		public string[] inclusions;
		public OnStartup onStartup;					// What to do when opening solution.
		public List<string> solutions;
		public List<_SolutionIndex> solutionIndexes;
		public List<SecondaryIndexEntry> secondaryIndexes;
		public List<string> allIndexes;
		public string key;
		public bool isFirstRun;
		public bool seenIntroPage;
		public bool seenDockHint;
		public int sortOrder;
		public int verbosity;
		public string exportFormat;
		public HitFont hitFont;
		public int hitFontSize;
		public int defaultLooseness;
		public EightBitEncoding eightBitEncoding;

		// Query options.
		public bool isPhrase;
		public bool isLoose;
		public bool isCaseSensitive;
		public bool isFuzzy;

		public bool beExtraNice;
		public bool stripResultLeadingSpace;
		public bool allowOptimize;
		public bool workLikeGrep;
		public bool openSingleHitFilter;
		public bool openSingleHitSearch;

		public int columnWidthFolder;
		public int columnWidthFile;
		public int columnWidthNumber;
		public string crashEmail;
		public string crashReportAddress;
		public string lastNewIndexDir;

		public _Settings()
		{
			exclusions = Settings.defaultExclusions;
			inclusions = Settings.defaultInclusions;
			solutions = new List<string>();
			solutionIndexes = new List<_SolutionIndex>();
			secondaryIndexes = new List<SecondaryIndexEntry>();
			allIndexes = new List<string>();
			key = "";
			isFirstRun = true;
			verbosity = Settings.verbosityStandardLargeJobs;
			exportFormat = Settings.lDefaultExportFormat;
			hitFontSize = 10;
			defaultLooseness = 10;
			allowOptimize = true;
			openSingleHitFilter = true;
			openSingleHitSearch = true;

			columnWidthFolder = 320;
			columnWidthFile = 170;
			columnWidthNumber = 50;
			crashEmail = "";
			crashReportAddress = Settings.crashReportAddress;

			// The default folder for new indexes sits under the per-user local application data
			// folder, joined with the platform's directory separator.
			string appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			char sep = Path.DirectorySeparatorChar;

			lastNewIndexDir = appData + sep + "SolmeriaSolutionSearch";
		}
	}
}
