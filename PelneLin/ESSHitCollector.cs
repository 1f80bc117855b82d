/*
 * Collects Lucene hits for one or more queries into a list sorted by path, then flattens them into
 * per-match display records. The caller sets the index context with setCurrentContext and feeds
 * hits through Collect. Collect reads each document's stored fields, drops paths excluded by the
 * text filters, and inserts or merges each hit by its sort key. The caller then calls
 * searchCompleted once, which splits positions into FileRecords grouped by chunk and marks the
 * first record of each file and folder. After that, the indexed accessors and delete work on the
 * files list, and hits and the reader are released. cancelSearch sets a flag that both Collect and
 * searchCompleted check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Lucene.Net.Index;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using ZetaLongPaths;

namespace PelneLin {
    public class ESSHitCollector : IESSSearchCanceller {
        /// <summary>
        /// Shared counter; each instance takes the next value as its id, which is used only to
        /// label the lists registered with SizeTracker.
        /// </summary>
        private static int instanceId = 0;
        private int id = instanceId++;
        private string queryString;
        private SortOrder order;
        private bool ignorePositions;
        private bool workLikeGrep;

        // state
        private Index currentIndex;
        IndexReader reader;
        private int queryNumber;
        private int docCount = 0;
        private int fileHitCount = 0;
        /// <summary>
        /// Orders hits by a sort string built from the path for the chosen order and ending in
        /// docId and chunk offset, so equal keys mean the same document chunk.
        /// </summary>
        private FileRecordComparer comparer;
        /// <summary>
        /// Set by cancelSearch; checked at the start of every Collect and once per hit record in
        /// searchCompleted, both of which then throw CancelSearchPlease.
        /// </summary>
        private bool cancelled;

        // record storage
        private List<HitRecord> hits = new List<HitRecord>();
        /// <summary>
        /// Filled only by searchCompleted; every accessor that takes an index i reads this list.
        /// </summary>
        private List<FileRecord> files = new List<FileRecord>();
        private int maxFilenameLength = 0;

        // slow filtering
        private Dictionary<string, bool> positiveTextFilterResults, negativeTextFilterResults;
        // giant query prevention
        private int hitsCollected = 0;

        /// <summary>
        /// Registers both record lists with SizeTracker under labels built from this instance's id.
        /// </summary>
        public ESSHitCollector(string queryText, SortOrder sortOrder) {
            this.queryString = queryText;
            this.order = sortOrder;
            comparer = new FileRecordComparer(this.order);
            string s = "ESSHitCollector(" + id;
            SizeTracker.tracker.track(s + ").hits", hits);
            SizeTracker.tracker.track(s + ").files", files);
        }

        /// <summary>
        /// Must be called before Collect, because HitRecord reads stored fields through reader and
        /// tags positions with queryNumber. The filter dictionaries are tested only for key
        /// presence, and a null dictionary disables that filter.
        /// </summary>
        public void setCurrentContext(Index index, IndexReader reader, int queryNumber, bool ignorePositions, bool workLikeGrep, Dictionary<string, bool> positiveTextFilterResults, Dictionary<string, bool> negativeTextFilterResults) {
            this.currentIndex = index;
            this.reader = reader;
            this.queryNumber = queryNumber;
            this.ignorePositions = ignorePositions;
            this.workLikeGrep = workLikeGrep;
            this.positiveTextFilterResults = positiveTextFilterResults;
            this.negativeTextFilterResults = negativeTextFilterResults;
        }

        public void cancelSearch() {
            cancelled = true;
        }

        public void throwIfCancelled() {
            if (cancelled) throw new CancelSearchPlease();
        }

        /// <summary>
        /// Call once, after all Collect calls. Because hits is sorted, records with the same path
        /// are adjacent, so comparing each record with the previous path and folder is enough to
        /// set the start flags and count distinct documents.
        /// </summary>
        public void searchCompleted() {
            try {
                // Separate out the positions for the same document into their own little records.
                docCount = 0;
                string lastFile = "";
                string lastFolder = "";
                foreach (HitRecord hitRecord in hits) {
                    // Be responsive to cancel.
                    throwIfCancelled();

                    string folder = ZlpPathHelper.GetDirectoryPathNameFromFilePath(hitRecord.path);
                    bool firstForFile = hitRecord.path != lastFile;
                    bool firstForFolder = folder != lastFolder;

                    if (firstForFile) docCount++;

                    // Without positions, only the first hit record of a path yields a FileRecord;
                    // later chunks of that file add nothing.
                    if (hitRecord.positions == null) {
                        if (firstForFile) {
                            FileRecord fileRecord = new FileRecord();
                            fileRecord.index = hitRecord.index;
                            fileRecord.score = hitRecord.score;
                            fileRecord.path = hitRecord.path;
                            fileRecord.docId = hitRecord.docId;
                            fileRecord.chunkNumberOffsets.Add(hitRecord.chunkNumberOffset);
                            fileRecord.firstForFile = true;
                            fileRecord.firstForFolder = firstForFolder;
                            files.Add(fileRecord);

                            fileHitCount++;
                            maxFilenameLength = Math.Max(maxFilenameLength, hitRecord.path.Length);
                        }
                    } else {
                        // Turn this FileRecord into likely several FileRecords – each having just one position view.
                        // Also we add the starting positions of each chunk so that we can back-calculate from the byte
                        // offset of the match to the character offset within the file.
                        bool haveSeenFileSize = false;
                        int[] chunkStarts = null;
                        int nextForByte = -1;
                        int nextForChunk = -1;
                        int chunkCount = 0;
                        if (hitRecord.bytesHack != null) {
                            haveSeenFileSize = true;
                            // Reads space-separated lowercase hex numbers: the first goes to
                            // nextForByte and the rest become chunk starts. Example: "1a 0 40"
                            // gives nextForByte 26, chunkStarts [0, 64] and chunkCount 2.
                            chunkStarts = new int[hitRecord.bytesHack.Length / 2 + 1];
                            // The first int is the file size, the rest are start positions for each chunk.
                            int chunkI = 0;
                            for (int i = 0; i < hitRecord.bytesHack.Length; i++) {
                                int c = hitRecord.bytesHack[i];
                                if (c != ' ') {
                                    int n = 0;
                                    while ((c >= '0' && c <= '9') || (c >= 'a' && c <= 'f')) {
                                        n = n * 16 + (c >= '0' && c <= '9' ? c - '0' : c - 'a' + 10);
                                        if (++i == hitRecord.bytesHack.Length) break;
                                        c = hitRecord.bytesHack[i];
                                    }
                                    if (nextForByte == -1)
                                        nextForByte = n;
                                    else
                                        chunkStarts[chunkI++] = n;
                                }
                            }
                            chunkCount = chunkI;
                            // Cleared so the string is not held after parsing.
                            hitRecord.bytesHack = null;
                        }
                        FileRecord fileRecord = null;
                        for (int i = 0; i < hitRecord.positions.Length; i++) {
                            int[] position = hitRecord.positions[i];
                            // nextForChunk is the index of the first chunk start above the current
                            // record's position, and it is -1 until a record exists, so the first
                            // position always opens a record. Example with chunkStarts [0, 64]:
                            // positions 10, 20 and 70 give one record holding 10 and 20, and a
                            // second record for 70. Without START_POSITIONS, every position gets
                            // its own record.
                            if (haveSeenFileSize && nextForChunk >= 0 && (nextForChunk >= chunkCount || position[0] < chunkStarts[nextForChunk])) {
                                // Just another find in the same chunk.
                                fileRecord.chunkNumberOffsets.Add(hitRecord.chunkNumberOffset);
                                fileRecord.positions.Add(position[0]);
                                fileRecord.lengths.Add(position[1]);
                                fileRecord.queryNumbers.Add(position[2]);
                                fileHitCount++;
                            }
                            else {
                                fileRecord = new FileRecord();
                                fileRecord.index = hitRecord.index;
                                fileRecord.score = hitRecord.score;
                                fileRecord.path = hitRecord.path;
                                fileRecord.docId = hitRecord.docId;
                                fileRecord.chunkNumberOffsets.Add(hitRecord.chunkNumberOffset);
                                fileRecord.positions.Add(position[0]);
                                fileRecord.lengths.Add(position[1]);
                                fileRecord.queryNumbers.Add(position[2]);
                                fileRecord.firstForFile = firstForFile;
                                fileRecord.firstForFolder = firstForFolder;
                                files.Add(fileRecord);
                                fileHitCount++;
                                // Advances past every chunk start at or below this position; this
                                // is skipped for the last position because no later position needs
                                // it.
                                if (haveSeenFileSize && i < hitRecord.positions.Length - 1) {
                                    nextForChunk++;
                                    while (nextForChunk < chunkCount && position[0] >= chunkStarts[nextForChunk])
                                        nextForChunk++;
                                }
                            }
                            // Only the first record produced from a hit record can start a file or
                            // folder.
                            firstForFile = false;
                            firstForFolder = false;
                            maxFilenameLength = Math.Max(maxFilenameLength, hitRecord.path.Length);
                        }
                    }

                    lastFolder = folder;
                    lastFile = hitRecord.path;
                }
            } finally {
                // Runs even on cancel or error, so hits is null afterwards and this collector
                // cannot collect again.
                hits = null;
                reader = null;
            }
        }

        /// <summary>
        /// Removes record i, or, when deleteFile or deleteFolder is set, the whole run for its file
        /// or folder, found by walking to the nearest start flags. It returns the index that now
        /// holds the record after the removed range. Example: with file starts at 0 and 3,
        /// delete(1, true, false) removes records 0 to 2 and returns 0.
        /// </summary>
        public int delete(int i, bool deleteFile, bool deleteFolder) {
            int end = i + 1;

            if (deleteFile) {
            // Walk up and down until we find the extent of this file or run out of records.
                while (i > 0 && !files[i].firstForFile)
                    i--;
                while (end < files.Count && !files[end].firstForFile)
                    end++;
            } else if (deleteFolder) {
                while (i > 0 && !files[i].firstForFolder)
                    i--;
                while (end < files.Count && !files[end].firstForFolder)
                    end++;
            }

            // Delete.
            bool firstForFile = files[i].firstForFile;
            bool firstForFolder = files[i].firstForFolder;
            // If the removed range began a file or folder, the record that slides into position i
            // inherits that start flag, so deleting a single first match keeps the rest of its
            // file grouped.
            files.RemoveRange(i, end - i);

            // Mark the new deletion boundaries as being the start of a new file/folder.
            if (firstForFile && i < files.Count)
                files[i].firstForFile = true;
            if (firstForFolder && i < files.Count)
                files[i].firstForFolder = true;

            return i;
        }

        public SortOrder sortOrder() { return order; }
        public int numDocs() { return docCount; }
        public int length() { return files.Count; }
        /// <summary>
        /// Counts every match kept across records, not documents; numDocs counts distinct paths.
        /// </summary>
        public int totalHitCount() { return this.fileHitCount; }
        public Index index(int i) { return files[i].index; }
        public string path(int i) { return files[i].path; }
        public List<int> chunkNumberOffsets(int i) { return files[i].chunkNumberOffsets; }
        public string docId(int i) { return files[i].docId; }
        public List<int> positions(int i) { return files[i].positions; }
        public List<int> lengths(int i) { return files[i].lengths; }
        public List<int> queryNumbers(int i) { return files[i].queryNumbers; }
        public bool isFirstForFile(int i) { return files[i].firstForFile; }
        public bool isFirstForFolder(int i) { return files[i].firstForFolder; }
        public int maxPathLength() { return maxFilenameLength; }

        public void Collect(int doc, float score) {
            Collect(doc, score, null);
        }

        public void Collect(int doc, float score, int[][] positions) {
            if (cancelled) throw new CancelSearchPlease();

            // Positions are dropped when ignoring positions, so duplicates are not merged and each
            // hit counts as one below.
            HitRecord h = new HitRecord(currentIndex, reader, workLikeGrep, doc, queryNumber, score, ignorePositions ? null : positions);

            // Should it be thrown away?
            if ((positiveTextFilterResults != null && !positiveTextFilterResults.ContainsKey(h.path))
                || (negativeTextFilterResults != null && negativeTextFilterResults.ContainsKey(h.path))) return;

            // hits stays sorted by comparer. An exact key match means the same document and chunk
            // was hit again, for example by another query, so its positions are merged instead of
            // adding a duplicate.
            int insertionPoint = hits.BinarySearch(h, comparer);
            if (insertionPoint < 0)
                hits.Insert(~insertionPoint, h);
            // Records getting bigger. Let's merge our positions into the existing list.
            else if (!ignorePositions)
                hits[insertionPoint].merge(h);

            hitsCollected += ignorePositions ? 1 : positions.Length;
            // Stops runaway queries once a million positions or hits have been collected across
            // all calls on this collector.
            if (hitsCollected >= 1000000) throw new TooManyHitsException();
        }

        public int getHitsCollected() {
            return hitsCollected;
        }

        public bool isIgnoringPositions() {
            return ignorePositions;
        }

        public bool isWorkLikeGrep() {
            return workLikeGrep;
        }

        public string queryText() {
            return queryString;
        }

        /// <summary>
        /// One collected document chunk before it is split into FileRecords; the comparer fills
        /// sortString lazily.
        /// </summary>
        private class HitRecord {
            public Index index;
            public int doc;
            public float score;
            public int[][] positions;
            public string path;
            public string docId;
            public int chunkNumberOffset;
            public string bytesHack;
            public string sortString;

            public HitRecord(Index index, IndexReader reader, bool workLikeGrep, int doc, int queryNumber, float score, int[][] positions) {
                this.index = index;
                this.doc = doc;
                this.score = score;
                // Put the query number into the position.
                if (positions != null) {
                    // Each position becomes [start, length, queryNumber], so matches from
                    // different queries stay distinguishable after merging.
                    List<int[]> positionsAL = new List<int[]>();
                    foreach (int[] position in positions)
                        positionsAL.Add(new int[] { position[0], position[1], queryNumber });
                    this.positions = positionsAL.ToArray();
                }
                Document document = reader.Document(doc);
                // Stored fields: p is the path after the index's prefix mapping, i is the document
                // id, and o is the chunk number offset, with 0 when absent.
                this.path = index.applyPrefixMapping(document.Get("p"));
                this.docId = document.Get("i");
                this.chunkNumberOffset = int.Parse(document.Get("o") ?? "0");
                if (workLikeGrep) this.bytesHack = document.Get("START_POSITIONS");
            }

            /// <summary>
            /// Averages the scores (2 and 4 give 3) and unions both position lists sorted by start.
            /// Two positions with the same start keep the greater length, and the array already in
            /// the list is updated in place.
            /// </summary>
            public void merge(HitRecord other) {
                this.score = (this.score + other.score) / 2;
                List<int[]> positionsAL = new List<int[]>();
                int[][][] positionsMultipleDocs = new int[][][] { this.positions, other.positions };
                foreach (int[][] positions in positionsMultipleDocs) {
                    foreach (int[] position in positions) {
                        int idx = positionsAL.BinarySearch(position, positionPositionComparer);
                        if (idx < 0)
                            positionsAL.Insert(~idx, position);
                        else {
                            // Expand the length of the existing position if the new one overlaps or runs from the end of this to the end of that.
                            int newLength = Math.Max(position[1], positionsAL[idx][1]);
                            positionsAL[idx][1] = newLength;
                        }
                    }
                }
                this.positions = positionsAL.ToArray();
            }

            // Sort by character position but don't overlap.
            private static PositionComparer positionPositionComparer = new PositionComparer();
        }

        private class PositionComparer : IComparer<int[]> {
            /// <summary>
            /// Compares start offsets only, so BinarySearch treats positions with equal starts as
            /// the same match.
            /// </summary>
            public int Compare(int[] a, int[] b) {
                // Positions only needed for sorting, so just sort on char position.
                return a[0] - b[0];
            }
        }

        private class FileRecordComparer : IComparer<HitRecord> {
            private SortOrder sortOrder;

            public FileRecordComparer(SortOrder sortOrder) {
                this.sortOrder = sortOrder;
            }

            /// <summary>
            /// Ascending orders compare sort strings directly; every other order reverses the
            /// comparison.
            /// </summary>
            public int Compare(HitRecord a, HitRecord b) {
                if (a.sortString == null) a.sortString = getSortString(a);
                if (b.sortString == null) b.sortString = getSortString(b);

                if (sortOrder == SortOrder.FolderAscending || sortOrder == SortOrder.FileAscending || sortOrder == SortOrder.ExtensionAscending)
                    return a.sortString.CompareTo(b.sortString);
                else
                    return b.sortString.CompareTo(a.sortString);
            }

            /// <summary>
            /// Builds the key from the lowercased path, leading with the folder, file name or
            /// extension depending on the order, then appends the original path so paths differing
            /// only in case still get distinct keys.
            /// </summary>
            private string getSortString(HitRecord h) {
                string path = h.path;
                string pathLower = path.ToLower();
                string filename = ZlpPathHelper.GetFileNameFromFilePath(pathLower);
                string folder = ZlpPathHelper.GetDirectoryPathNameFromFilePath(pathLower);
                // A leading unc\ folder prefix is dropped, so such paths sort by their remaining
                // folder.
                if (folder.StartsWith("unc\\"))
                    folder = folder.Substring(4);
                string sortString;
                if (sortOrder == SortOrder.FolderDescending || sortOrder == SortOrder.FolderAscending)
                    sortString = folder + "\r" + filename + path;
                else if (sortOrder == SortOrder.FileDescending || sortOrder == SortOrder.FileAscending)
                    sortString = filename + "\0" + folder + "\r" + path;
                else
                    sortString = ZlpPathHelper.GetExtension(pathLower) + "\0" + folder + "\r" + filename + path;
                sortString = sortString + "\0" + h.docId;
                // Padded to 20 digits so chunk offsets compare numerically as text: 5 becomes
                // 00000000000000000005 and sorts before 12.
                sortString = sortString + "\0" + h.chunkNumberOffset.ToString("D20");
                return sortString;
            }
        }

        /// <summary>
        /// One displayed group of matches. positions, lengths and queryNumbers are parallel lists
        /// with one entry per match, and chunkNumberOffsets also gains one entry per match.
        /// </summary>
        private class FileRecord {
            public Index index;
            public float score;
            public string path;
            public string docId;
            public bool firstForFile;
            public bool firstForFolder;
            public List<int> chunkNumberOffsets = new List<int>();
            public List<int> positions = new List<int>();
            public List<int> lengths = new List<int>();
            public List<int> queryNumbers = new List<int>();
        }
    }
}
