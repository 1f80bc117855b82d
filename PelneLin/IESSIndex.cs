/*
 * Contract for a searchable set of indexes: access to the primary index and its paths, building
 * suggestions, obtaining and closing searchers, queueing files for indexing, and reacting to timer
 * ticks, inclusion and exclusion changes and new index properties.
 */
using System;
using System.Collections.Generic;
using Filter = Lucene.Net.Search.Filter;
using BitArray = System.Collections.BitArray;
using DateTools = Lucene.Net.Documents.DateTools;
using IndexReader = Lucene.Net.Index.IndexReader;
using IndexSearcher = Lucene.Net.Search.IndexSearcher;
using LockObtainFailedException = Lucene.Net.Store.LockObtainFailedException;
using ManualResetEvent = System.Threading.ManualResetEvent;
using Monitor = System.Threading.Monitor;
using Path = System.IO.Path;

namespace PelneLin
{
	public interface IESSIndex
	{
		Index primaryIndex();

		string primaryIndexPathname();
		
		int numIndexes();

		bool isntYetBuilt();

		string primaryIndexLucenePathame();

		List<string> buildSuggestions(SuggestRequest suggestRequest, ManualResetEvent suggestGo);

		void stopIndexing();

		void closeSearcher();

		void closeSuggestThreadReader();

		/// <summary>
		/// The flag asks for a refresh even when nothing has changed.
		/// </summary>
		void ForceRefresh(bool evenUnchanged);

		IndexSearcher getOnSearchSearcher(GetReaderReason reason);

		void IndexEnqueue(string pathname, JobQueue.EnqueueAt at);

		SolutionIndex getProperties();

		bool isReadOnly();

		void onIndexTimer();

		void onNewClusions();

		/// <summary>
		/// Receives the new roots, inclusion and exclusion patterns with flags to ignore the global
		/// ones, and the index and results prefixes.
		/// </summary>
		void onNewIndexProperties(List<string> newRoots, string[] newInclusions, bool newIgnoreGlobalInclusions,
			string[] newExclusions, bool newIgnoreGlobalExclusions, string indexPrefix, string resultsPrefix);
	}
}
