/*
 * Presents several Index objects as one: most calls are forwarded to each index in list order, and
 * their results are merged. A search runs every index into a single ESSHitCollector. That
 * collector is registered by tab id in runningSearches for the length of the search, so
 * cancelSearch, called from another thread, can reach it. Suggestions from all indexes are pooled,
 * sorted, optionally de-duplicated and cut to ten. Members that only make sense for a single index
 * throw NotSupportedException; a single index is reached through getIndex.
 */
using System;
using System.Security;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers;

using log4net;

namespace PelneLin
{
    public class CompositeIndex : IESSIndex
    {
        /// <summary>
        /// The index added as primary; becomes null once closeIndex removes it.
        /// </summary>
        private Index primary;
        public Index primaryIndex() { return primary; }
        /// <summary>
        /// Every open index in search order; the constructor puts the primary at position 0 and
        /// addIndex keeps a newly chosen primary there.
        /// </summary>
        private List<Index> indexes;

        /// <summary>
        /// Tab id to the collector of that tab's search in progress; read and written only under a
        /// lock on this dictionary, since cancelSearch can run while compositeSearch does.
        /// </summary>
        private Dictionary<int, ESSHitCollector> runningSearches;

        public CompositeIndex(Index primaryIndex)
        {
            this.primary = primaryIndex;
            indexes = new List<Index>();
            runningSearches = new Dictionary<int, ESSHitCollector>();
            indexes.Add(primaryIndex);
        }

        public void addIndex(Index index, bool isPrimary)
        {
            // A new primary is inserted at the front; the old primary stays in the list as an
            // ordinary index, so no index is dropped.
            if (isPrimary)
            {
                indexes.Insert(0, index);
                primary = index;
            }
            else
            {
                indexes.Add(index);
            }
        }

        public bool isntYetBuilt()
        {
            // True if any index still needs building; an empty list yields false.
            foreach (Index index in indexes)
            {
                if (index.isntYetBuilt()) return true;
            }
            return false;
        }

        public string primaryIndexPathname()
        {
            return primary.primaryIndexPathname();
        }

        public string indexPathname(int i)
        {
            return indexes[i].primaryIndexPathname();
        }

        public int numIndexes()
        {
            return indexes.Count;
        }

        public string indexName(int i) // returns just the filename (folder name)
        {
            // Only the last path segment is kept, e.g. a\b\Idx gives Idx.
            return Path.GetFileName(indexes[i].primaryIndexPathname());
        }

        public Index getIndex(int i)
        {
            return indexes[i];
        }

        // returns -1 of not found.
        public int findIndex(string indexPathname)
        {
            // Exact, case-sensitive match against each index's path; the first match wins, and its
            // position is valid for getIndex and closeIndex.
            int i = 0;
            foreach (Index index in indexes)
            {
                if (index.primaryIndexPathname() == indexPathname) return i;
                ++i;
            }
            return -1;
        }

        public void closeIndex(int i)
        {
            // The index is shut down (suggest reader, then indexing, then searcher) before it is
            // dropped; indexes after position i move down one, so positions found earlier go
            // stale.
            Index theIndex = indexes[i];
            theIndex.closeSuggestThreadReader();
            theIndex.stopIndexing();
            theIndex.closeSearcher();
            indexes.RemoveAt(i);
            if (theIndex == primary) primary = null;
        }

        public string primaryIndexLucenePathame()
        {
            return primary.primaryIndexLucenePathame();
        }

        public List<string> buildSuggestions(SuggestRequest suggestRequest, ManualResetEvent suggestGo)
        {
            List<string> resultList = new List<string>();
            // Pools the suggestions of every index, skipping any index that returns null, and
            // passes suggestGo on to each.
            foreach (Index index in indexes)
            {
                List<string> resultsFromOneIndex=index.buildSuggestions(suggestRequest, suggestGo);
                if (resultsFromOneIndex != null) resultList.AddRange(resultsFromOneIndex);
            }
            // Sort followed by Reverse gives descending order under the default string comparer.
            resultList.Sort();
            resultList.Reverse(); // now it's highest first.

            if (!Settings.isCaseSensitive) // we want to try to avoid duplicates
            {
                List<string> uniqueList = new List<string>();
                Dictionary<string, bool> seen = new Dictionary<string, bool>();
                foreach (string suggestion in resultList)
                {
                    // The de-duplication key is the second space-separated word, lower-cased, so
                    // each suggestion must contain a space or parts[1] throws
                    // IndexOutOfRangeException. Example: after sorting, 'b Foo' comes before 'a
                    // foo'; both give the key 'foo', so only 'b Foo' is kept.
                    string lower = suggestion.ToLowerInvariant();
                    string[] parts = lower.Split(new char[]{' '});
                    string s = parts[1];
                    if (!seen.ContainsKey(s))
                    {
                        seen.Add(s, true);
                        uniqueList.Add(suggestion);
                    }
                }
                resultList = uniqueList;
            }
            // Keeps at most the first ten, e.g. 14 merged suggestions become 10.
            if (resultList.Count > 10) resultList.RemoveRange(10, resultList.Count - 10);
            return resultList;
        }

        public void stopIndexing()
        {
            foreach (Index index in indexes)
            {
                index.stopIndexing();
            }
        }

        public void closeSearcher()
        {
            foreach (Index index in indexes)
            {
                index.closeSearcher();
            }
        }

        public void closeSuggestThreadReader()
        {
            foreach (Index index in indexes)
            {
                index.closeSuggestThreadReader();
            }
        }

        /// <summary>
        /// Runs the query over each index in turn, all adding hits to one collector. queryWarning
        /// ends as the last non-empty warning any index gave. outOfMemoryCount is the value from
        /// the last index searched, and searching stops at the first index that sets it above zero.
        /// </summary>
        public ESSHitCollector compositeSearch(
               int tabId,
               string queryText,
               string currentPath,
               bool workLikeGrep,
               SortOrder sortOrder,
               ESSQueryParser parser,
               ref string queryWarning,
               out int outOfMemoryCount)
        {
            queryWarning = "";
            outOfMemoryCount = 0;

            ESSHitCollector hits=null;
            try 
            {
                hits = new ESSHitCollector(queryText, sortOrder);

                try
                {
                    lock (runningSearches)
                    {
                        // Registered before any index is searched, replacing any earlier entry for
                        // the same tab.
                        runningSearches[tabId] = hits; // Allows us to cancel this search.
                    }

                    try
                    {
                        foreach (Index index in indexes)
                        {
                            string warning="";
                            index.doSearch(queryText, currentPath, workLikeGrep, parser, ref hits, ref warning, out outOfMemoryCount);
                            if (warning!="") queryWarning=warning;
                            if (outOfMemoryCount>0)
                            {
                                break;
                            }
                        }
                    }
                    catch (CancelSearchPlease)
                    {
                        // A cancelled search still returns its collector, marked completed, with
                        // outOfMemoryCount set to 1000000.
                        outOfMemoryCount=1000000;
                    }

                    if (hits!=null) hits.searchCompleted();
                }
                finally
                {
                    lock (runningSearches)
                    {
                        // Runs on success, cancellation and exceptions alike, so a finished search
                        // can no longer be cancelled.
                        runningSearches.Remove(tabId);
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                // Running out of memory anywhere, even while building the collector, returns null
                // with a count of at least 1: 0 hits collected gives 1, 5000 gives 5000.
                outOfMemoryCount = Math.Max(hits == null ? 1 : hits.getHitsCollected(), 1);
                hits = null;
            }
            return hits;
        }

        public void cancelSearch(int tabId)
        {
            ESSHitCollector hits;
            lock(runningSearches)
            {
                // Done under the lock so the entry cannot be removed while it is being cancelled;
                // a tab with no running search is ignored.
                if (runningSearches.TryGetValue(tabId, out hits))
                {
                    hits.cancelSearch();
                }
            }
        }

        public void ForceRefresh(bool evenUnchanged)
        {
            foreach (Index index in indexes)
            {
                index.ForceRefresh(evenUnchanged);
            }
        }

        public IndexSearcher getOnSearchSearcher(GetReaderReason reason)
        {
            // This and the other members that throw NotSupportedException have no composite
            // meaning; use getIndex to reach a single index.
            throw new NotSupportedException();
        }

        public void IndexEnqueue(string pathname, JobQueue.EnqueueAt at)
        {
            throw new NotSupportedException();
        }

        public SolutionIndex getProperties()
        {
            throw new NotSupportedException();
        }

        public bool isReadOnly()
        {
            return allIndexesAreReadOnly();
        }

        public bool allIndexesAreReadOnly()
        {
            // False as soon as one index is writable; an empty list counts as all read-only.
            foreach (Index index in indexes)
            {
                if (!index.isReadOnly()) return false;
            }
            return true;
        }

        public void onIndexTimer()
        {
            foreach (Index index in indexes)
            {
                index.onIndexTimer();
            }
        }

        public void onNewClusions()
        {
            foreach (Index index in indexes)
            {
                // Read-only indexes are skipped.
                if (!index.isReadOnly())index.onNewClusions();
            }
        }


        public void onNewIndexProperties(List<string> newRoots, string[] newInclusions, bool newIgnoreGlobalInclusions, string[] newExclusions, bool newIgnoreGlobalExclusions, string indexPrefix, string resultsPrefix)
        {
            throw new NotSupportedException();
        }
    }
}
