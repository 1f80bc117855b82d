/*
 * Builds a Lucene index of the files under a set of root folders, keeps it current on a background
 * thread, and searches it. The constructor opens the writer, starts file watchers and the worker
 * thread. Watchers and ForceRefresh feed a JobQueue, and the work loop scans, reindexes each
 * dequeued path and commits, swapping in a newer searcher under _readerLock. doSearch turns parsed
 * phrases into span queries through ESSQueryGaps and ANDs their per-document matches. stopIndexing
 * has to run before the index is dropped, and closeSearcher disposes the readers that commits
 * retired.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using log4net;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Search.Spans;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Directory = System.IO.Directory;

namespace PelneLin
{
	// The index engine (ESSIndex): one on-disk index folder built from root folders and searched with Lucene.
	// The folder holds roots.txt (the root folders, one a line), the per-index IndexSettings XML and the
	// Lucene folder _index. Each file is one document holding its searchable fields, plus one chunk document
	// per CHUNK_SIZE tokens holding the text, start line, token offset and per-token colours of that chunk.
	public class Index : IESSIndex
	{
		public const int CHUNK_SIZE = 1000;	// tokens per chunk document
		public const int NO_DELETION_SECONDS = 60;	// how long an old commit stays for readers in other processes

		public const string ROOTS_FILENAME = "roots.txt";
		public const string SETTINGS_FILENAME = "IndexSettings.xml";
		public const string LUCENE_FOLDERNAME = "_index";
		public static string idxFilename = Path.DirectorySeparatorChar + LUCENE_FOLDERNAME;	// the index folder's Lucene folder, as a suffix

		private static ILog _log = LogManager.GetLogger(typeof(Index));

		private SearchForm _form;
		private SolutionIndex _properties;
		public IndexSettings _settings = new IndexSettings();
		public List<string> _roots = new List<string>();

		private FSDirectory _directory;
		private IndexWriter _writer;
		/// <summary>
		/// Shared by searches and scans; assigned only under _readerLock, by getOnSearchSearcher,
		/// commit and closeSearcher.
		/// </summary>
		private IndexSearcher _searcher;
		private DirectoryReader _suggestReader;
		/// <summary>
		/// Readers replaced by a commit stay open, since a search may still hold them;
		/// closeSearcher disposes them.
		/// </summary>
		private List<IndexReader> _oldReaders = new List<IndexReader>();
		private object _readerLock = new object();

		private JobQueue _queue = new JobQueue();
		private Thread _worker;
		private List<FileWatcher> _watchers = new List<FileWatcher>();
		/// <summary>
		/// Set by stopIndexing; the work loop and scanFolder check it so a long scan ends early.
		/// </summary>
		private volatile bool _stopping;
		private volatile bool _built;
		private volatile bool _commitRequested;
		private volatile int _scanRequest;	// 0 none, 1 changed files, 2 every file
		/// <summary>
		/// Files indexed since the last commit. Only the worker thread reads or writes it, and it
		/// forces a commit at 500.
		/// </summary>
		private int _changes;

		public int size
		{
			get
			{
				// Copied to a local so a concurrent closeSearcher cannot null it between the test
				// and the use. The count covers every live Lucene document, chunk documents
				// included.
				IndexSearcher searcher = _searcher;
				return searcher == null ? 0 : searcher.IndexReader.NumDocs;
			}
		}

		// Creates the index folder with its roots and an empty Lucene index.
		public static void createIndex(string indexPathname, string rootsText, string solutionPathname)
		{
			string solutionDir = string.IsNullOrEmpty(solutionPathname) ? "" : Path.GetDirectoryName(solutionPathname);
			List<string> roots = new List<string>();
			foreach (string line in rootsText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string root = line.Trim();
				if (root == "") continue;
				// Relative roots hang off the solution's folder. For example, "lib" with solution
				// C:\src\app.sln becomes C:\src\lib. Blank lines are dropped.
				if (!Path.IsPathRooted(root) && solutionDir != "") root = Path.Combine(solutionDir, root);
				roots.Add(root);
			}
			Directory.CreateDirectory(indexPathname);
			File.WriteAllText(Path.Combine(indexPathname, ROOTS_FILENAME), string.Join("\r\n", roots.ToArray()) + "\r\n");
			new IndexSettings().save(Path.Combine(indexPathname, SETTINGS_FILENAME));
			// CREATE replaces any Lucene index already in the folder.
			using (FSDirectory directory = FSDirectory.Open(new DirectoryInfo(Path.Combine(indexPathname, LUCENE_FOLDERNAME))))
			using (IndexWriter writer = new IndexWriter(directory, writerConfig(directory, OpenMode.CREATE)))
			{
				// The empty commit lets DirectoryReader.IndexExists succeed, so readers can open
				// the new index before anything is indexed.
				writer.Commit();
			}
		}

		public Index(SearchForm form, SolutionIndex properties)
		{
			_form = form;
			_properties = properties;
			if (!Directory.Exists(primaryIndexLucenePathame()) && (properties.isReadOnly || !File.Exists(Path.Combine(properties.indexPathname, ROOTS_FILENAME))))	// a writable index whose Lucene folder was deleted is made again
				throw new ESSMissingIndexException(false);
			_roots = readRoots(properties.indexPathname);
			_settings.load(Path.Combine(properties.indexPathname, SETTINGS_FILENAME));
			_directory = FSDirectory.Open(new DirectoryInfo(primaryIndexLucenePathame()));
			if (properties.isReadOnly)
			{
				_built = true;
				return;
			}
			try
			{
				// CREATE_OR_APPEND also remakes a deleted Lucene folder, which the check above
				// allows for writable indexes that still have their roots file.
				_writer = new IndexWriter(_directory, writerConfig(_directory, OpenMode.CREATE_OR_APPEND));
			}
			catch (LockObtainFailedException)
			{
				// Another writer holds the index's lock. The directory is released before
				// reporting it.
				_directory.Dispose();
				throw new ESSIndexLockedException(false);
			}
			startWatching();
			// The worker's first pass queues every file whose stored modification time differs
			// from the disk.
			_scanRequest = 1;
			_worker = new Thread(work);
			// A background thread does not keep the process alive if stopIndexing is never called.
			_worker.IsBackground = true;
			_worker.Name = "ESSIndex " + properties.indexPathname;
			_worker.Start();
		}

		private static IndexWriterConfig writerConfig(FSDirectory directory, OpenMode mode)
		{
			IndexWriterConfig config = new IndexWriterConfig(LuceneVersion.LUCENE_48, indexAnalyzer());
			config.OpenMode = mode;
			config.IndexDeletionPolicy = new KeepNewest(directory);
			return config;
		}

		// Text is indexed without whitespace, so that positions are the ordinals of non-whitespace tokens.
		private static Analyzer indexAnalyzer()
		{
			Dictionary<string, Analyzer> fields = new Dictionary<string, Analyzer>();
			fields["TxtCaseSensitive"] = new TokenIDAnalyzer(true, TokenIDAnalyzer.TokenStyle.None);
			return new PerFieldAnalyzerWrapper(new TokenIDAnalyzer(false, TokenIDAnalyzer.TokenStyle.None), fields);
		}

		private static List<string> readRoots(string indexPathname)
		{
			List<string> roots = new List<string>();
			string rootsPathname = Path.Combine(indexPathname, ROOTS_FILENAME);
			if (File.Exists(rootsPathname))
				foreach (string line in File.ReadAllLines(rootsPathname))
					if (line.Trim() != "") roots.Add(line.Trim());
			return roots;
		}

		public Index primaryIndex() { return this; }
		public string primaryIndexPathname() { return _properties.indexPathname; }
		public int numIndexes() { return 1; }
		public bool isntYetBuilt() { return !_built; }
		public string primaryIndexLucenePathame() { return Path.Combine(_properties.indexPathname, LUCENE_FOLDERNAME); }
		public SolutionIndex getProperties() { return _properties; }
		public bool isReadOnly() { return _properties.isReadOnly; }

		public string applyPrefixMapping(string storedPath)
		{
			// Maps stored paths to where results should point, with a case-insensitive prefix. For
			// example, indexPrefix "D:\build\" and resultsPrefix "C:\src\" turn "D:\build\a.cs"
			// into "C:\src\a.cs".
			string indexPrefix = _properties.indexPrefix ?? "";
			if (indexPrefix != "" && storedPath.StartsWith(indexPrefix, StringComparison.OrdinalIgnoreCase))
				return (_properties.resultsPrefix ?? "") + storedPath.Substring(indexPrefix.Length);
			return storedPath;
		}

		//////////////////////////////////////////////////////////////////////////////////
		// Background indexing

		public void ForceRefresh(bool evenUnchanged)
		{
			if (isReadOnly()) return;
			// Math.Max keeps a pending full rescan (2) from being lowered to a changed-files
			// rescan (1).
			_scanRequest = Math.Max(_scanRequest, evenUnchanged ? 2 : 1);
			// Cuts short the worker's 200 ms Dequeue wait so the request is seen at once.
			_queue.Wake();
		}

		public void IndexEnqueue(string pathname, JobQueue.EnqueueAt at)
		{
			// Read-only indexes have no writer or worker, so queued jobs would never run.
			if (isReadOnly()) return;
			_queue.Enqueue(pathname, at);
		}

		public void onIndexTimer()
		{
			// Only raises a flag. The worker commits on its next pass, so the timer's thread never
			// touches the writer.
			_commitRequested = true;
		}

		public void onNewClusions()
		{
			ForceRefresh(false);
		}

		public void onNewIndexProperties(List<string> newRoots, string[] newInclusions, bool newIgnoreGlobalInclusions,
			string[] newExclusions, bool newIgnoreGlobalExclusions, string indexPrefix, string resultsPrefix)
		{
			// Roots and settings are saved even for a read-only index. Only the watchers and the
			// rescan are skipped.
			_roots = new List<string>(newRoots);
			File.WriteAllText(Path.Combine(primaryIndexPathname(), ROOTS_FILENAME), string.Join("\r\n", _roots.ToArray()) + "\r\n");
			_settings.inclusions = newInclusions;
			_settings.ignoreGlobalInclusions = newIgnoreGlobalInclusions;
			_settings.exclusions = newExclusions;
			_settings.ignoreGlobalExclusions = newIgnoreGlobalExclusions;
			_settings.save(Path.Combine(primaryIndexPathname(), SETTINGS_FILENAME));
			_properties.indexPrefix = indexPrefix;
			_properties.resultsPrefix = resultsPrefix;
			if (isReadOnly()) return;
			stopWatching();
			// Watchers are rebuilt so they follow the new roots.
			startWatching();
			ForceRefresh(false);
		}

		public void stopIndexing()
		{
			// The order matters. Watchers stop first so no new jobs arrive. The wake and join let
			// the worker make its last commit. The writer is disposed only after that commit.
			_stopping = true;
			stopWatching();
			_queue.Wake();
			if (_worker != null) _worker.Join();
			_worker = null;
			if (_writer != null) _writer.Dispose();
			_writer = null;
		}

		private void startWatching()
		{
			foreach (string root in _roots)
			{
				// Missing roots get no watcher. A folder created later is picked up only by a
				// rescan.
				if (!Directory.Exists(root)) continue;
				FileWatcher watcher = new FileWatcher();
				watcher.Path = root;
				watcher.IncludeSubdirectories = true;
				watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.Size;
				watcher.Changed += onFileChanged;
				watcher.Created += onFileChanged;
				watcher.Deleted += onFileChanged;
				watcher.Renamed += onFileRenamed;
				watcher.EnableRaisingEvents = true;
				_watchers.Add(watcher);
			}
		}

		private void stopWatching()
		{
			foreach (FileWatcher watcher in _watchers) watcher.Dispose();
			_watchers.Clear();
		}

		private void onFileChanged(object sender, FileSystemEventArgs e)
		{
			IndexEnqueue(e.FullPath, JobQueue.EnqueueAt.End);
		}

		private void onFileRenamed(object sender, RenamedEventArgs e)
		{
			// The old path is queued so its documents are deleted, and the new path so it is
			// indexed.
			IndexEnqueue(e.OldFullPath, JobQueue.EnqueueAt.End);
			IndexEnqueue(e.FullPath, JobQueue.EnqueueAt.End);
		}

		private void work()
		{
			try
			{
				while (!_stopping)
				{
					if (_scanRequest != 0)
					{
						// The request is cleared before scanning, so a request made during the
						// scan triggers another scan.
						bool evenUnchanged = _scanRequest == 2;
						_scanRequest = 0;
						// Committing first lets the scan's reader see every file already indexed,
						// so those files are not queued again.
						commit();
						scan(evenUnchanged);
					}
					string pathname = _queue.Dequeue(200);
					if (pathname != null)
					{
						indexPathname(pathname);
						// Commits every 500 files, or sooner when the timer asked, so a long queue
						// becomes visible to searches in steps.
						if (++_changes >= 500 || _commitRequested) commit();
						continue;
					}
					if (_changes > 0 || _commitRequested) commit();
					// Built once the worker finds nothing queued and no scan pending.
					if (_scanRequest == 0 && _queue.Count == 0) _built = true;
				}
				commit();
			}
			catch (Exception e)
			{
				// Any exception ends the worker for good. The index stays open but stops updating.
				_log.Error("Indexing of " + primaryIndexPathname() + " stopped", e);
			}
		}

		private void commit()
		{
			_commitRequested = false;
			if (_writer == null) return;
			_writer.Commit();
			_changes = 0;
			lock (_readerLock)
			{
				if (_searcher == null) return;
				// OpenIfChanged returns null when the commit changed nothing, and the current
				// searcher is then kept.
				DirectoryReader newReader = DirectoryReader.OpenIfChanged((DirectoryReader)_searcher.IndexReader);
				if (newReader != null)
				{
					_oldReaders.Add(_searcher.IndexReader);
					_searcher = new IndexSearcher(newReader);
				}
			}
		}

		// Queues every file under the roots that is new or changed (or every file), and every indexed file that has gone.
		private void scan(bool evenUnchanged)
		{
			Dictionary<string, string> indexed = new Dictionary<string, string>();
			// Collects the stored modification ticks of each live file document. Chunk documents
			// store no "m", so they are skipped.
			IndexSearcher searcher = getOnSearchSearcher(GetReaderReason.GET_READER_FOR_SEARCH);
			if (searcher != null)
			{
				IndexReader reader = searcher.IndexReader;
				IBits liveDocs = MultiFields.GetLiveDocs(reader);
				for (int i = 0; i < reader.MaxDoc; i++)
				{
					if (liveDocs != null && !liveDocs.Get(i)) continue;
					Document doc = reader.Document(i);
					if (doc.Get("m") != null) indexed[doc.Get("p")] = doc.Get("m");
				}
			}
			Dictionary<string, bool> seen = new Dictionary<string, bool>();
			foreach (string root in _roots)
				scanFolder(root, indexed, seen, evenUnchanged);
			// Indexed files not seen under any root are queued. indexPathname then deletes their
			// documents, because the file is gone or no longer included.
			foreach (string pathname in indexed.Keys)
				if (!seen.ContainsKey(pathname)) _queue.Enqueue(pathname, JobQueue.EnqueueAt.End);
		}

		private void scanFolder(string folder, Dictionary<string, string> indexed, Dictionary<string, bool> seen, bool evenUnchanged)
		{
			if (_stopping || !Directory.Exists(folder)) return;
			try
			{
				foreach (string pathname in Directory.GetFiles(folder))
				{
					if (!isIncluded(pathname)) continue;
					seen[pathname] = true;
					string modified;
					// A file is queued when a full rescan was asked for, when it is not indexed
					// yet, or when its write time differs from the stored ticks.
					if (evenUnchanged || !indexed.TryGetValue(pathname, out modified) || modified != File.GetLastWriteTimeUtc(pathname).Ticks.ToString())
						_queue.Enqueue(pathname, JobQueue.EnqueueAt.End);
				}
				foreach (string subfolder in Directory.GetDirectories(folder))
					if (!matchesAny(Path.GetFileName(subfolder), exclusions()))
						scanFolder(subfolder, indexed, seen, evenUnchanged);
			}
			catch (UnauthorizedAccessException)
			{
			}
		}

		private string[] inclusions()
		{
			// Per-index patterns, plus the global ones unless this index ignores them. The same
			// holds for exclusions.
			List<string> patterns = new List<string>(_settings.inclusions ?? new string[0]);
			if (!_settings.ignoreGlobalInclusions) patterns.AddRange(Settings.inclusions);
			return patterns.ToArray();
		}

		private string[] exclusions()
		{
			List<string> patterns = new List<string>(_settings.exclusions ?? new string[0]);
			if (!_settings.ignoreGlobalExclusions) patterns.AddRange(Settings.exclusions);
			return patterns.ToArray();
		}

		// Included: under a root, its name matches an inclusion, and no part of its path below the root matches an exclusion.
		private bool isIncluded(string pathname)
		{
			// Only the file name is tested against inclusions.
			if (!matchesAny(Path.GetFileName(pathname), inclusions())) return false;
			string[] excluded = exclusions();
			foreach (string root in _roots)
			{
				string prefix = root.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
				if (!pathname.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) continue;
				// Every folder below the root and the file name itself are tested. For example,
				// with root C:\src and exclusion "obj", C:\src\obj\a.cs is excluded.
				foreach (string part in pathname.Substring(prefix.Length).Split('\\', '/'))
					if (matchesAny(part, excluded)) return false;
				// The first root that contains the path decides. A path under no root is never
				// included.
				return true;
			}
			return false;
		}

		private static bool matchesAny(string name, string[] patterns)
		{
			foreach (string pattern in patterns)
			{
				if (pattern.Trim() == "") continue;
				// Turns a wildcard into a whole-name regex: "*" matches any run and "?" one
				// character. For example, "*.cs" becomes ^.*\.cs$, matched case-insensitively.
				string regex = "^" + Regex.Escape(pattern.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$";
				if (Regex.IsMatch(name, regex, RegexOptions.IgnoreCase)) return true;
			}
			return false;
		}

		// (Re)indexes one file, or removes it (or a removed folder's files) from the index.
		private void indexPathname(string pathname)
		{
			// Chunk documents also carry an indexed "p", so this removes the file's chunks along
			// with its file document.
			_writer.DeleteDocuments(new Term("p", pathname));
			if (Directory.Exists(pathname))
			{
				// A changed folder is not indexed itself; a rescan of changed files finds what is
				// new inside it.
				ForceRefresh(false);
				return;
			}
			if (!File.Exists(pathname))
			{
				// A vanished path may have been a folder, so every document under it is removed
				// too.
				_writer.DeleteDocuments(new PrefixQuery(new Term("p", pathname + Path.DirectorySeparatorChar)));
				return;
			}
			if (!isIncluded(pathname)) return;

			string text;
			Encoding encoding;
			try
			{
				// Reads as UTF-8 unless a byte order mark names another encoding. CurrentEncoding
				// holds the one used, and its code page is stored in each chunk.
				using (StreamReader reader = new StreamReader(pathname, Encoding.UTF8, true))
				{
					text = reader.ReadToEnd();
					encoding = reader.CurrentEncoding;
				}
			}
			catch (IOException)
			{
				return;
			}
			// The old documents are already deleted, so a file that turns binary drops out of the
			// index.
			if (text.IndexOf('\0') >= 0) return;	// binary

			// A new id for each indexing, so chunk ids of an earlier version never collide with
			// this one.
			string id = Guid.NewGuid().ToString("N");
			string lower = pathname.ToLowerInvariant();
			string name = Path.GetFileName(lower);
			int dot = name.IndexOf('.');
			DateTime modified = File.GetLastWriteTimeUtc(pathname);

			Document doc = new Document();
			doc.Add(new StringField("p", pathname, Field.Store.YES));
			doc.Add(new StringField("i", id, Field.Store.YES));
			doc.Add(new StoredField("m", modified.Ticks.ToString()));
			doc.Add(new TextField("Txt", text, Field.Store.NO));
			doc.Add(new TextField("TxtCaseSensitive", text, Field.Store.NO));
			// For example, c:\src\lib\a.b.cs gives path "c:/src/lib/", file_name "a.b.cs/" and
			// "a/", and file_ext "b.cs", since the split is at the first dot.
			doc.Add(new TextField("path", (Path.GetDirectoryName(lower) ?? "").Replace('\\', '/') + "/", Field.Store.NO));	// folders end in "/", as the query syntax writes them
			doc.Add(new TextField("file_modified", lower, Field.Store.NO));
			doc.Add(new TextField("file_name", name + "/", Field.Store.NO));	// "/" ends the name, with or without its extension
			if (dot >= 0) doc.Add(new TextField("file_name", name.Substring(0, dot) + "/", Field.Store.NO));
			doc.Add(new TextField("file_ext", dot < 0 ? "" : name.Substring(dot + 1), Field.Store.NO));
			doc.Add(new TextField("txt", name + " _", Field.Store.NO));
			// Minutes since Const.unixEpoch, zero-padded to ten digits, so string order equals
			// numeric order.
			doc.Add(new TextField("file_age", ((long)modified.ToLocalTime().Subtract(Const.unixEpoch).TotalMinutes).ToString("D10"), Field.Store.NO));

			// Chunks of the coloured tokens (each token carries the whitespace before it).
			SlidingArray<string> tokens;
			SlidingArray<Colour> colours;
			new Parser(text, Path.GetExtension(pathname)).ExtractSymbols(out tokens, out colours);
			List<Document> chunks = new List<Document>();
			// START_POSITIONS, in hex: the text length, then the token ordinal at which each line
			// starts, then the total token count.
			StringBuilder lineStarts = new StringBuilder(text.Length.ToString("x"));
			StringBuilder chunkText = new StringBuilder();
			StringBuilder chunkColours = new StringBuilder();
			int tokenCount = 0;
			int line = 1;
			int chunkLine = 1;
			int i = 0;
			foreach (string token in tokens)
			{
				Colour colour = colours[i++];
				// Whitespace-only tokens are skipped. The colour index was already advanced, so
				// colours stay aligned with tokens.
				if (token.Trim() == "") continue;
				int newlines = 0;
				foreach (char c in token) if (c == '\n') newlines++;
				// A token holding a newline begins a line, since it carries the whitespace before
				// it. The first token always starts line one.
				if (newlines > 0 || tokenCount == 0) lineStarts.Append(' ').Append(tokenCount.ToString("x"));
				chunkText.Append(token);
				// One character per token: 'a' plus the colour's value.
				chunkColours.Append((char)('a' + (int)colour));
				line += newlines;
				tokenCount++;
				if (tokenCount % CHUNK_SIZE == 0)
				{
					// Each chunk closes after every CHUNK_SIZE tokens. For example, after token
					// 1000 a chunk starting at token 0 is written.
					chunks.Add(chunkDocument(pathname, id, encoding.CodePage, chunkLine, tokenCount - CHUNK_SIZE, chunkColours, chunkText));
					chunkLine = line;
				}
			}
			if (chunkText.Length > 0)
				chunks.Add(chunkDocument(pathname, id, encoding.CodePage, chunkLine, tokenCount - tokenCount % CHUNK_SIZE, chunkColours, chunkText));
			lineStarts.Append(' ').Append(tokenCount.ToString("x"));
			doc.Add(new StoredField("START_POSITIONS", lineStarts.ToString()));

			// The file document goes in before its chunks; all share the same "p" and id.
			_writer.AddDocument(doc);
			foreach (Document chunk in chunks) _writer.AddDocument(chunk);
		}

		private static Document chunkDocument(string pathname, string id, int codePage, int startLine, int startToken, StringBuilder colours, StringBuilder text)
		{
			Document chunk = new Document();
			chunk.Add(new StringField("p", pathname, Field.Store.NO));
			// Searches rebuild a chunk's place in its file from this "<id>:<start token>" key.
			chunk.Add(new StringField(ESSConstants.FIELD_ID, id + ":" + startToken, Field.Store.YES));
			chunk.Add(new StoredField(ESSConstants.FIELD_TEXT, new ESSIndexResultItem(codePage, startLine, startToken, colours.ToString(), text.ToString()).ToString()));
			// Clears the caller's builders, so the next chunk starts empty.
			colours.Length = 0;
			text.Length = 0;
			return chunk;
		}

		//////////////////////////////////////////////////////////////////////////////////
		// Readers

		public IndexSearcher getOnSearchSearcher(GetReaderReason reason)
		{
			lock (_readerLock)
			{
				// Opens lazily and returns null while no commit exists.
				if (_searcher == null && DirectoryReader.IndexExists(_directory))
					_searcher = new IndexSearcher(DirectoryReader.Open(_directory));
				return _searcher;
			}
		}

		public void closeSearcher()
		{
			lock (_readerLock)
			{
				// The current reader joins the retired ones, and all are disposed. The next search
				// opens a fresh reader.
				if (_searcher != null) _oldReaders.Add(_searcher.IndexReader);
				_searcher = null;
				foreach (IndexReader reader in _oldReaders) reader.Dispose();
				_oldReaders.Clear();
			}
		}

		public void closeSuggestThreadReader()
		{
			lock (_readerLock)
			{
				if (_suggestReader != null) _suggestReader.Dispose();
				_suggestReader = null;
			}
		}

		// "<sortable document count> <term> <document count>" for the indexed terms of the request's field that start with its key, most used first.
		public List<string> buildSuggestions(SuggestRequest suggestRequest, ManualResetEvent suggestGo)
		{
			List<string> suggestions = new List<string>();
			lock (_readerLock)
			{
				// The suggest reader is separate from the search reader and is not refreshed by
				// commit. It shows the index as it was when opened, until
				// closeSuggestThreadReader.
				if (_suggestReader == null && DirectoryReader.IndexExists(_directory))
					_suggestReader = DirectoryReader.Open(_directory);
				if (_suggestReader == null) return suggestions;
				Terms terms = MultiFields.GetTerms(_suggestReader, suggestRequest.suggestField);
				if (terms == null) return suggestions;
				TermsEnum termsEnum = terms.GetEnumerator();
				// SeekCeil lands on the first term at or after the key. END means every term sorts
				// before it.
				if (termsEnum.SeekCeil(new BytesRef(suggestRequest.suggestKey)) == TermsEnum.SeekStatus.END) return suggestions;
				do
				{
					// A signalled suggestGo means a newer request is waiting. Null tells the
					// caller this one was abandoned.
					if (suggestGo.WaitOne(0)) return null;
					string term = termsEnum.Term.Utf8ToString();
					if (!term.StartsWith(suggestRequest.suggestKey, StringComparison.Ordinal)) break;
					// The ten-digit padded count makes string order follow the count. For example,
					// "0000000042 foo 42".
					suggestions.Add(termsEnum.DocFreq.ToString("D10") + " " + term + " " + termsEnum.DocFreq);
				}
				while (termsEnum.MoveNext());
			}
			suggestions.Sort();
			// Sorted then reversed gives most-used first. Equal counts end up in reverse term
			// order.
			suggestions.Reverse();
			if (suggestions.Count > 10) suggestions.RemoveRange(10, suggestions.Count - 10);
			return suggestions;
		}

		//////////////////////////////////////////////////////////////////////////////////
		// Searching

		// Runs the parsed queries (ANDed) and filters, handing each matching file's hit positions to the collector.
		public void doSearch(string queryText, string currentPath, bool workLikeGrep, ESSQueryParser parser,
			ref ESSHitCollector hits, ref string warning, out int outOfMemoryCount)
		{
			outOfMemoryCount = 0;
			IndexSearcher searcher = getOnSearchSearcher(GetReaderReason.GET_READER_FOR_SEARCH);
			if (searcher == null) return;
			IndexReader reader = searcher.IndexReader;

			List<Query> queries = new List<Query>();
			List<MultiPhraseQuery> positiveFilters = new List<MultiPhraseQuery>();
			List<MultiPhraseQuery> negativeFilters = new List<MultiPhraseQuery>();
			bool hasPerLineGaps, hasExtendedExtensions;
			parser.parse(reader, hits, queryText, currentPath, queries, positiveFilters, negativeFilters, null,
				out hasPerLineGaps, out hasExtendedExtensions, out warning);

			List<Dictionary<int, List<int[]>>> matches = new List<Dictionary<int, List<int[]>>>();
			foreach (Query query in queries)
				if (((MultiPhraseQuery)query).GetTermArrays().Count > 0)
					matches.Add(spanMatches(reader, (MultiPhraseQuery)query, hits));
			bool filesOnly = matches.Count == 0;	// a query of filters alone lists the files that they match
			if (filesOnly && positiveFilters.Count == 0) return;
			// With filters alone, the first positive filter's matches serve as the hit list.
			if (filesOnly) matches.Add(spanMatches(reader, positiveFilters[0], hits));

			Dictionary<string, bool> positive = positiveFilters.Count == 0 ? null : filterPaths(reader, positiveFilters, hits, true);
			Dictionary<string, bool> negative = negativeFilters.Count == 0 ? null : filterPaths(reader, negativeFilters, hits, false);

			try
			{
				for (int queryNumber = 0; queryNumber < matches.Count; queryNumber++)
				{
					hits.setCurrentContext(this, reader, queryNumber, filesOnly, workLikeGrep, positive, negative);
					foreach (KeyValuePair<int, List<int[]>> match in matches[queryNumber])
					{
						bool inAll = true;
						// A file is collected only if every query matched it. For example, A in
						// {3, 7} and B in {7} collect only document 7, once for each query.
						foreach (Dictionary<int, List<int[]>> other in matches) inAll &= other.ContainsKey(match.Key);
						if (inAll) hits.Collect(match.Key, 1.0f, match.Value.ToArray());
					}
				}
			}
			catch (TooManyHitsException)
			{
				// Hits gathered before the stop are kept, and their count is reported.
				outOfMemoryCount = hits.getHitsCollected();
			}
		}

		// Paths of the files matched by every filter (positive) or by any filter (negative).
		private Dictionary<string, bool> filterPaths(IndexReader reader, List<MultiPhraseQuery> filters, IESSSearchCanceller canceller, bool matchEvery)
		{
			Dictionary<int, bool> docs = null;
			foreach (MultiPhraseQuery filter in filters)
			{
				// A filter with no term arrays is ignored. If all are ignored, an empty set is
				// returned, not null.
				if (filter.GetTermArrays().Count == 0) continue;
				Dictionary<int, List<int[]>> found = spanMatches(reader, filter, canceller);
				// The first filter seeds the set by falling through to the union below. Later
				// filters intersect it when matchEvery is set, and add to it otherwise.
				if (docs == null) docs = new Dictionary<int, bool>();
				else if (matchEvery)
				{
					Dictionary<int, bool> both = new Dictionary<int, bool>();
					foreach (int doc in found.Keys) if (docs.ContainsKey(doc)) both[doc] = true;
					docs = both;
					continue;
				}
				foreach (int doc in found.Keys) docs[doc] = true;
			}
			Dictionary<string, bool> paths = new Dictionary<string, bool>();
			if (docs != null)
				foreach (int doc in docs.Keys) paths[applyPrefixMapping(reader.Document(doc).Get("p"))] = true;
			return paths;
		}

		// Top-level document → {start token, length} of each match of the phrase, its gaps and slop honoured.
		private Dictionary<int, List<int[]>> spanMatches(IndexReader reader, MultiPhraseQuery query, IESSSearchCanceller canceller)
		{
			Dictionary<int, List<int[]>> result = new Dictionary<int, List<int[]>>();
			SpanQuery spanQuery = ESSQueryGaps.toSpanQuery(query);
			if (spanQuery == null) return result;
			bool sameLine = ESSQueryGaps.hasSameLineGap(query);
			Dictionary<int, int[]> lineStarts = new Dictionary<int, int[]>();
			foreach (AtomicReaderContext context in reader.Leaves)
			{
				// Each segment's LiveDocs hides deleted documents. DocBase turns segment-local
				// numbers into top-level ones.
				Spans spans = spanQuery.GetSpans(context, context.AtomicReader.LiveDocs, new Dictionary<Term, TermContext>());
				while (spans.MoveNext())
				{
					// Checked for each span, so a cancel stops even a long match run.
					canceller.throwIfCancelled();
					int doc = context.DocBase + spans.Doc;
					// Spans that cross a line start are dropped when any gap of the phrase
					// requires the same line.
					if (sameLine && crossesLine(reader, doc, spans.Start, spans.End, lineStarts)) continue;
					List<int[]> positions;
					if (!result.TryGetValue(doc, out positions)) result[doc] = positions = new List<int[]>();
					positions.Add(new int[] { spans.Start, spans.End - spans.Start });
				}
			}
			return result;
		}

		private static bool crossesLine(IndexReader reader, int doc, int start, int end, Dictionary<int, int[]> cache)
		{
			int[] starts;
			if (!cache.TryGetValue(doc, out starts))
			{
				string[] parts = (reader.Document(doc).Get("START_POSITIONS") ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				starts = new int[Math.Max(0, parts.Length - 1)];
				// The first entry is the text length, not a line start, so it is skipped.
				for (int i = 1; i < parts.Length; i++) starts[i - 1] = Convert.ToInt32(parts[i], 16);
				cache[doc] = starts;
			}
			foreach (int lineStart in starts)
				if (lineStart > start && lineStart < end) return true;
			return false;
		}
	}

	// The gaps the query parser sets between the terms of a phrase, and the phrase as a span query.
	public static class ESSQueryGaps
	{
		/// <summary>
		/// Attaches gaps to a query instance without keeping the query alive.
		/// </summary>
		private static ConditionalWeakTable<MultiPhraseQuery, Dictionary<int, int>> gaps = new ConditionalWeakTable<MultiPhraseQuery, Dictionary<int, int>>();

		// After the last term array added: -1 on the same line, otherwise at most that many tokens between.
		public static void SetCurrentGap(this MultiPhraseQuery query, int gap)
		{
			// The key is the index of the last term array added. The gap applies between that
			// array and the next one.
			gaps.GetOrCreateValue(query)[query.GetTermArrays().Count - 1] = gap;
		}

		public static void SetSlop(this MultiPhraseQuery query, int slop) { query.Slop = slop; }
		public static int GetSlop(this MultiPhraseQuery query) { return query.Slop; }

		public static bool hasSameLineGap(MultiPhraseQuery query)
		{
			// GetOrCreateValue gives a query with no gaps an empty map, so the answer is false.
			return gaps.GetOrCreateValue(query).ContainsValue(-1);
		}

		public static SpanQuery toSpanQuery(MultiPhraseQuery query)
		{
			Dictionary<int, int> queryGaps = gaps.GetOrCreateValue(query);
			IList<Term[]> termArrays = query.GetTermArrays();
			SpanQuery result = null;
			for (int k = 0; k < termArrays.Count; k++)
			{
				if (termArrays[k].Length == 0) continue;
				SpanQuery[] alternatives = new SpanQuery[termArrays[k].Length];
				for (int t = 0; t < alternatives.Length; t++) alternatives[t] = new SpanTermQuery(termArrays[k][t]);
				// Alternative terms at one position become a SpanOrQuery.
				SpanQuery clause = alternatives.Length == 1 ? alternatives[0] : new SpanOrQuery(alternatives);
				if (result == null)
				{
					result = clause;
					continue;
				}
				int gap;
				int slop = query.Slop;
				// A same-line gap (-1) allows CHUNK_SIZE / 2 = 500 tokens, and crossesLine then
				// enforces the line. Other gaps are capped at int.MaxValue / 2. Positions without
				// a gap use the query's slop.
				if (queryGaps.TryGetValue(k - 1, out gap)) slop = gap < 0 ? Index.CHUNK_SIZE / 2 : Math.Min(gap, int.MaxValue / 2);
				// Builds left-nested, in-order pairs. For example, [a], [b], [c] with a gap of 3
				// after a gives ((a near b, slop 3) near c, query slop).
				result = new SpanNearQuery(new SpanQuery[] { result, clause }, slop, true);
			}
			return result;
		}
	}

	public class ESSConstants
	{
		public const string RULE_WHITESPACE = " ";		// colouriser rule: any whitespace token
		public const string RULE_WHITESPACE_EOL = "\n";	// colouriser rule: a whitespace token ending a line
		public const string FIELD_ID = "chunk";		// "<file id>:<first token>" of a chunk document
		public const string FIELD_TEXT = "chunktext";	// the stored ESSIndexResultItem of a chunk
		public const string PATH_LINE_CONST = "\x2";	// marks the folder/file/line/hit placeholders of an output line
		public const string TOO_MANY_RESULTS = "Too many results: the search was stopped.";
	}

	// Thrown by the hit collector when a search is cancelled.
	public class CancelSearchPlease : Exception
	{
	}

	/// <summary>
	/// Caught by doSearch, which then reports how many hits were collected.
	/// </summary>
	public class TooManyHitsException : Exception
	{
	}

	// The index's background work queue, fed by the file watchers and ForceRefresh.
	public class JobQueue
	{
		public enum EnqueueAt
		{
			Start,
			End
		}

		private LinkedList<string> _jobs = new LinkedList<string>();
		/// <summary>
		/// Mirrors _jobs so a duplicate check costs one hash lookup.
		/// </summary>
		private HashSet<string> _queued = new HashSet<string>();

		public int Count
		{
			get { lock (_jobs) return _jobs.Count; }
		}

		public void Enqueue(string job, EnqueueAt at)
		{
			lock (_jobs)
			{
				if (!_queued.Add(job))
				{
					// A job already queued keeps its place when added at the end again. Adding it
					// at the start moves it to the front.
					if (at == EnqueueAt.End) return;
					_jobs.Remove(job);
				}
				if (at == EnqueueAt.Start) _jobs.AddFirst(job);
				else _jobs.AddLast(job);
				// Wakes a worker blocked in Dequeue.
				Monitor.PulseAll(_jobs);
			}
		}

		// The next job, or null if none came within timeoutMs.
		public string Dequeue(int timeoutMs)
		{
			lock (_jobs)
			{
				// Monitor.Wait releases the lock while waiting. A single wait means a Wake with no
				// job returns null early.
				if (_jobs.Count == 0) Monitor.Wait(_jobs, timeoutMs);
				if (_jobs.Count == 0) return null;
				string job = _jobs.First.Value;
				_jobs.RemoveFirst();
				_queued.Remove(job);
				return job;
			}
		}

		public void Wake()
		{
			// Pulses with no job, so the worker returns from Dequeue and rechecks its stop and
			// scan flags.
			lock (_jobs) Monitor.PulseAll(_jobs);
		}
	}
}
