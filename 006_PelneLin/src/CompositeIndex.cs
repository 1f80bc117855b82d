/*
 * Stores per-solution index records and index settings as XML, and presents several Index objects
 * as one searchable index. CompositeIndex keeps an ordered list whose first entry is the primary
 * index when one was added as primary, and passes lifecycle calls such as timers, refresh and
 * shutdown on to the members. A search runs across the members in list order into one shared hit
 * collector. While the search runs, that collector is registered under its tab id so that
 * cancelSearch can reach it from another call. Suggestions from all members are merged, sorted,
 * optionally de-duplicated and cut to ten. IndexSettings load and save are serialized through a
 * named system mutex.
 */
using System;
using SolmeriaLucene;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Threading;

namespace PelneLin
{
    #region SolutionIndex and IndexSettings, which are XML-serialized

    /// <summary>
    /// Record for one index that XmlSerializer can read and write, which is why it has public
    /// fields and a parameterless constructor.
    /// </summary>
    public class SolutionIndex
    {
        public string indexPathname;
        public bool isReadOnly;
        public string indexPrefix;
        public string resultsPrefix;
        /// <summary>
        /// Defaults used by deserialization: empty strings and read-only true, so a record missing
        /// that element is treated as read-only.
        /// </summary>
        public SolutionIndex()
        {
            indexPathname = "";
            isReadOnly = true;
            indexPrefix = "";
            resultsPrefix = "";
        }
        public SolutionIndex(string indexPathname, bool isReadOnly, string indexPrefix, string resultsPrefix)
        {
            this.indexPathname = indexPathname;
            this.isReadOnly = isReadOnly;
            this.indexPrefix = indexPrefix;
            this.resultsPrefix = resultsPrefix;
        }
        /// <summary>
        /// Copies the four same-named fields from a _SolutionIndex.
        /// </summary>
        public SolutionIndex(_SolutionIndex solutionIndex)
        {
            indexPathname = solutionIndex.indexPathname;
            isReadOnly = solutionIndex.isReadOnly;
            indexPrefix = solutionIndex.indexPrefix;
            resultsPrefix = solutionIndex.resultsPrefix;
        }
    }

    /// <summary>
    /// Per-index settings. The class is its own XML schema: load deserializes a temporary copy and
    /// copies its fields into this instance.
    /// </summary>
    public class IndexSettings
    {
        public int forceCount;
        public string[] inclusions = new string[0];
        public string[] exclusions = new string[0];
        public bool ignoreGlobalInclusions;
        public bool ignoreGlobalExclusions;
        /// <summary>
        /// A named mutex is shared by every process that opens the same name, so settings files are
        /// not read and written at the same moment across processes.
        /// </summary>
        private static Mutex iSettingsMutex = new Mutex(false, "iSettingsMutex bc1d6ef0-ec83-11dc-95ff-0800200c9a67");
        private static void iSettingsMutex_Wait()
        {
            try
            {
                // If a previous owner exited without releasing, WaitOne throws
                // AbandonedMutexException but still grants ownership, so swallowing it and going
                // on keeps the later ReleaseMutex balanced.
                iSettingsMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
            }
        }
        private static void iSettingsMutex_ReleaseMutex()
        {
            iSettingsMutex.ReleaseMutex();
        }
        /// <summary>
        /// If the file cannot be opened, the method returns and the current field values stay
        /// unchanged. The finally block still releases the mutex on that early return.
        /// </summary>
        public void load(string pathname)
        {
            iSettingsMutex_Wait();
            try
            {
                StreamReader file;
                try
                {
                    file = new StreamReader(pathname);
                }
                catch (IOException)
                {
                    return;
                }
                XmlSerializer x = new XmlSerializer(typeof(IndexSettings));
                IndexSettings iSettings = (IndexSettings)x.Deserialize(file);
                file.Close();
                forceCount = iSettings.forceCount;
                inclusions = iSettings.inclusions;
                exclusions = iSettings.exclusions;
                ignoreGlobalInclusions = iSettings.ignoreGlobalInclusions;
                ignoreGlobalExclusions = iSettings.ignoreGlobalExclusions;
            }
            finally
            {
                iSettingsMutex_ReleaseMutex();
            }
        }
        public void save(string pathname)
        {
            iSettingsMutex_Wait();
            try
            {
                // Any exception while creating, serializing or closing the file is caught below,
                // so save does not throw from this block.
                StreamWriter file = new StreamWriter(pathname);
                XmlSerializer x = new XmlSerializer(typeof(IndexSettings));
                x.Serialize(file, this);
                file.Close();
            }
            catch (Exception )
            {
            }
            finally
            {
                iSettingsMutex_ReleaseMutex();
            }
        }
    }

    #endregion

    public class CompositeIndex : IESSIndex
    {
        /// <summary>
        /// The member returned as primary. It is set to null when that member is closed, and later
        /// calls that go through it depend on a primary being present.
        /// </summary>
        private Index importantIndex;
        public Index primaryIndex() { return importantIndex; }
        private List<Index> indexes = new List<Index>();

        /// <summary>
        /// Collectors of searches now running, keyed by tab id. A lock on this dictionary guards
        /// it, since compositeSearch and cancelSearch touch it.
        /// </summary>
        Dictionary<int, ESSHitCollector> inProgressCollectors = new Dictionary<int,ESSHitCollector>();

        public CompositeIndex(Index primaryIndex)
        {
            importantIndex = primaryIndex;
            indexes.Add(primaryIndex);
        }

        /// <summary>
        /// A primary index goes to position 0 and shifts the others up by one. Positions used by
        /// indexPathname, getIndex and findIndex therefore change.
        /// </summary>
        public void addIndex(Index index, bool isPrimary)
        {
            if (isPrimary)
            {
                indexes.Insert(0, index);
                importantIndex = index;
            }
            else
            {
                indexes.Add(index);
            }
        }

        /// <summary>
        /// True as soon as any member is unbuilt. An empty list gives false.
        /// </summary>
        public bool isntYetBuilt()
        {
            foreach (Index index in indexes)
            {
                if (index.isntYetBuilt())
                    return true;
            }
            return false;
        }

        public string primaryIndexPathname()
        {
            return importantIndex.primaryIndexPathname();
        }

        public string indexPathname(int i)
        {
            return indexes[i].primaryIndexPathname();
        }

        public int numIndexes()
        {
            return indexes.Count;
        }

        public string indexName(int i)
        {
            return Path.GetFileName(indexes[i].primaryIndexPathname());
        }

        public Index getIndex(int i)
        {
            return indexes[i];
        }

        /// <summary>
        /// Exact, case-sensitive comparison on each member's primary pathname. Returns -1 when none
        /// matches.
        /// </summary>
        public int findIndex(string indexPathname)
        {
            int i = 0;
            foreach (Index index in indexes)
            {
                if (index.primaryIndexPathname() == indexPathname)
                    return i;
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Shuts down the suggest reader, then indexing, then the searcher, and only after that
        /// drops the member, so later members move down one position.
        /// </summary>
        public void closeIndex(int i)
        {
            Index index = indexes[i];
            index.closeSuggestThreadReader();
            index.stopIndexing();
            index.closeSearcher();
            indexes.RemoveAt(i);
            if (index == importantIndex)
                importantIndex = null;
        }

        public string primaryIndexLucenePathame()
        {
            return importantIndex.primaryIndexLucenePathame();
        }

        public List<string> buildSuggestions(SuggestRequest suggestRequest, System.Threading.ManualResetEvent suggestGo)
        {
            List<string> matches = new List<string>();
            foreach (Index index in indexes)
            {
                List<string> indexMatches = index.buildSuggestions(suggestRequest, suggestGo);
                if (indexMatches != null)
                    matches.AddRange(indexMatches);
            }
            // Sort then Reverse gives descending order, so the first entry of each group is the
            // one kept below.
            matches.Sort();
            matches.Reverse();
            if (!Options.allowDuplicateSuggestions)
            {
                // make matches unique
                List<string> uniqueMatches = new List<string>();
                Dictionary<string, bool> seenAlready = new Dictionary<string, bool>();
                foreach (string match in matches)
                {
                    // The key is the second space-separated token, lowercased. The sorted list "b
                    // foo.cs", "a FOO.cs" gives the key "foo.cs" twice, so only "b foo.cs"
                    // survives.
                    string matchPath = match.ToLowerInvariant().Split(' ')[1];
                    if (!seenAlready.ContainsKey(matchPath))
                    {
                        seenAlready.Add(matchPath, true);
                        uniqueMatches.Add(match);
                    }
                }
                matches = uniqueMatches;
            }
            // Only the first ten entries, after de-duplication, are returned.
            if (matches.Count > 10)
                matches.RemoveRange(10, matches.Count - 10);
            return matches;
        }

        public void stopIndexing()
        {
            foreach (Index index in indexes)
                index.stopIndexing();
        }

        public void closeSearcher()
        {
            foreach (Index index in indexes)
                index.closeSearcher();
        }

        public void closeSuggestThreadReader()
        {
            foreach (Index index in indexes)
                index.closeSuggestThreadReader();
        }

        /// <summary>
        /// The collector is passed by ref to each member in turn, so hits from all members build up
        /// in one object. The last non-empty member warning becomes queryWarning.
        /// </summary>
        public ESSHitCollector compositeSearch(int tabId, string queryText, string currentPath, bool workLikeGrep, SortOrder sortOrder, ESSQueryParser parser, ref string queryWarning, out int outOfMemoryCount)
        {
            queryWarning = "";
            outOfMemoryCount = 0;
            ESSHitCollector mergedScoreCollector = null;
            try
            {
                mergedScoreCollector = new ESSHitCollector(queryText, sortOrder);
                lock (inProgressCollectors)
                {
                    inProgressCollectors[tabId] = mergedScoreCollector;
                }
                try
                {
                    foreach (Index index in indexes)
                    {
                        string indexWarning = "";
                        // doSearch overwrites outOfMemoryCount for each member, and a positive
                        // value stops the loop before the remaining members are searched.
                        index.doSearch(queryText, currentPath, workLikeGrep, parser, ref mergedScoreCollector, ref indexWarning, out outOfMemoryCount);
                        if (indexWarning != "")
                            queryWarning = indexWarning;
                        if (outOfMemoryCount > 0)
                            break;
                    }
                }
                catch (CancelSearchException)
                {
                    // A cancelled search reports a large positive count, and the partly filled
                    // collector is still completed and returned.
                    outOfMemoryCount = 1000000;
                }
                if (mergedScoreCollector != null)
                    mergedScoreCollector.searchCompleted();
            }
            catch (OutOfMemoryException )
            {
                // Out of memory reports the hits collected so far, at least 1, and returns null
                // instead of the collector.
                outOfMemoryCount = Math.Max(mergedScoreCollector == null ? 1 : mergedScoreCollector.getHitsCollected(), 1);
                mergedScoreCollector = null;
            }
            finally
            {
                // Unregisters on every path, so a later cancelSearch for this tab finds nothing.
                lock (inProgressCollectors)
                {
                    inProgressCollectors.Remove(tabId);
                }
            }
            return mergedScoreCollector;
        }

        /// <summary>
        /// Does nothing when the tab has no search in progress. Holding the lock keeps the
        /// collector from being unregistered during the call.
        /// </summary>
        public void cancelSearch(int tabId)
        {
            lock (inProgressCollectors)
            {
                ESSHitCollector collector;
                if (inProgressCollectors.TryGetValue(tabId, out collector))
                    collector.cancelSearch();
            }
        }

        public void ForceRefresh(bool evenUnchanged)
        {
            foreach (Index index in indexes)
                index.ForceRefresh(evenUnchanged);
        }

        public bool isReadOnly()
        {
            return allIndexesAreReadOnly();
        }

        /// <summary>
        /// Vacuously true when the list is empty.
        /// </summary>
        public bool allIndexesAreReadOnly()
        {
            foreach (Index index in indexes)
                if (!index.isReadOnly())
                    return false;
            return true;
        }

        public void onIndexTimer()
        {
            foreach (Index index in indexes)
                index.onIndexTimer();
        }

        /// <summary>
        /// Read-only members are skipped, so only writable indexes react to changed inclusions or
        /// exclusions.
        /// </summary>
        public void onNewClusions()
        {
            foreach (Index index in indexes)
                if (!index.isReadOnly())
                    index.onNewClusions();
        }
    }
}
