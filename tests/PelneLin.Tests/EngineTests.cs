/*
 * Engine tests build an index over a temporary folder holding a C# file, a Python file under lib
 * and a text file, and query it through a composite index. Each hit becomes a row of folder, file,
 * line and hit text. They cover words and phrases, the query syntax with wildcards, distances and
 * dir, age, file and ext filters, suggestions, case, reindexing a changed file and read-only
 * opening. The fields and helpers are internal so the window tests can reuse this class as their
 * fixture. Every index opened is recorded, and Dispose stops it before deleting both folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PelneLin;
using Xunit;

namespace PelneLin.Tests
{
	// An index built over a temporary folder of source files, searched as the search window does.
	public class EngineTests : IDisposable
	{
		/// <summary>
		/// Each instance gets its own source and index folders, so every test and every window
		/// fixture starts from a fresh index.
		/// </summary>
		internal readonly string root = Path.Combine(Path.GetTempPath(), "ess-src-" + Guid.NewGuid().ToString("N"));
		internal readonly string indexPath = Path.Combine(Path.GetTempPath(), "ess-idx-" + Guid.NewGuid().ToString("N"));
		readonly List<Index> opened = new List<Index>();

		public EngineTests()
		{
			Directory.CreateDirectory(Path.Combine(root, "lib"));
			File.WriteAllText(Path.Combine(root, "Program.cs"), "using System;\n\nclass Program\n{\n\t// Prints the greeting\n\tstatic void Main() { Console.WriteLine(\"hello world\"); }\n}\n");
			File.WriteAllText(Path.Combine(root, "lib", "util.py"), "def greeting():\n    return 'Hello there'\n");
			File.WriteAllText(Path.Combine(root, "notes.txt"), "the hello world notes\nsecond line\n");
			// The folders to index are passed as CRLF-terminated lines, here a single root.
			Index.createIndex(indexPath, root + "\r\n", Path.Combine(root, "app.sln"));
		}

		public void Dispose()
		{
			// Each opened index is stopped and its searcher closed before the folders it reads are
			// deleted.
			foreach (Index index in opened) { index.stopIndexing(); index.closeSearcher(); }
			Directory.Delete(root, true);
			Directory.Delete(indexPath, true);
		}

		internal Index open(bool readOnly)
		{
			// No owner form is given, and both path prefixes are empty, so result rows show the
			// real folders under root.
			Index index = new Index(null, new SolutionIndex(indexPath, readOnly, "", ""));
			opened.Add(index);
			// The index is built in the background; this polls up to 300 times at 100 ms, about 30
			// seconds, before asserting it is ready.
			for (int i = 0; i < 300 && index.isntYetBuilt(); i++) Thread.Sleep(100);
			Assert.False(index.isntYetBuilt());
			return index;
		}

		// folder, file, line and hit text of each row
		internal static List<string[]> search(CompositeIndex index, string query, bool caseSensitive = false, bool phrase = true)
		{
			// Runs the query in folder order with the given phrase and case flags, then formats
			// each hit into a list row, sharing the chunk and result caches across all hits.
			string warning = "";
			int outOfMemory;
			ESSHitCollector hits = index.compositeSearch(0, query, "", false, SortOrder.FolderAscending,
				new ESSQueryParser(phrase, caseSensitive, false, false), ref warning, out outOfMemory);
			var chunks = new Dictionary<string, ESSIndexResultItem>();
			var results = new Dictionary<int, SearchFormResultItem>();
			var rows = new List<string[]>();
			for (int i = 0; i < hits.length(); i++)
			{
				SearchFormResultItem result = SearchResults.buildSingleResultText(hits, i, 0, true, 40, chunks, results);
				rows.Add(result.listItem.SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
			}
			return rows;
		}

		[Fact]
		public void WordAndPhraseFindTheirLines()
		{
			var index = new CompositeIndex(open(false));
			var rows = search(index, "greeting");
			// "greeting" is in the comment on the fifth line of Program.cs and the def on the
			// first line of util.py; folder order puts root before lib.
			Assert.Equal(2, rows.Count);
			Assert.Equal(new[] { root, "Program.cs", "5" }, rows[0].Take(3).ToArray());
			Assert.Contains("// Prints the greeting", rows[0][3]);
			Assert.Equal(new[] { Path.Combine(root, "lib"), "util.py", "1", "def greeting():" }, rows[1]);

			rows = search(index, "hello world");
			// Both files are in root, and notes.txt sorts before Program.cs, so file names are
			// compared without regard to case.
			Assert.Equal(new[] { "notes.txt", "Program.cs" }, rows.Select(r => r[1]).ToArray());
			Assert.Equal(new[] { "1", "the hello world notes" }, rows[0].Skip(2).ToArray());
			Assert.Equal("6", rows[1][2]);
			Assert.Contains("Console.WriteLine(\"hello world\");", rows[1][3]);

			Assert.Empty(search(index, "goodbye"));
			// Phrase mode is on by default, so the words in reverse order match nothing.
			Assert.Empty(search(index, "world hello"));
		}

		[Fact]
		public void QuerySyntaxOfTheSearchBox()
		{
			var index = new CompositeIndex(open(false));
			Func<string, string[]> files = q => search(index, q, phrase: false).Select(r => r[1]).Distinct().ToArray();
			// With phrase mode off, quotes still make a phrase: "the notes" are not adjacent in
			// notes.txt, but unquoted, both words appear there.
			Assert.Empty(files("\"the notes\""));
			Assert.Equal(new[] { "notes.txt" }, files("the notes"));
			Assert.Equal(new[] { "Program.cs", "util.py" }, files("greet*"));
			Assert.Equal(new[] { "Program.cs" }, files("\"Prints * greeting\""));
			// A bare wildcard does not bridge def and return in util.py, while *:10 does.
			Assert.Empty(files("\"def * return\""));
			Assert.Equal(new[] { "util.py" }, files("\"def *:10 return\""));
			Assert.Equal(new[] { "util.py" }, files("hello dir:lib"));
			// All three files were just written, so age:2h matches them all and the negated filter
			// matches none.
			Assert.Equal(3, files("hello age:2h").Length);
			Assert.Empty(files("hello -age:2h"));
			Assert.Empty(files("\"hello notes\""));
			// The quoted words are not adjacent anywhere, but loose: finds them apart in "the
			// hello world notes".
			Assert.Equal(new[] { "notes.txt" }, files("loose:\"hello notes\""));
		}

		[Fact]
		public void SuggestionsCompleteTheWordAtTheCaret()
		{
			var index = new CompositeIndex(open(false));
			// The key is the word prefix at the caret; the word is the second space-separated part
			// of each suggestion string.
			var request = new SuggestRequest { suggestKey = "gre", suggestField = "Txt" };
			List<string> suggestions = index.buildSuggestions(request, new ManualResetEvent(false));
			Assert.Equal(new[] { "greeting" }, suggestions.Select(x => x.Split(' ')[1]).ToArray());
			// A read-only index returns null instead of a list.
			Assert.Null(open(true).buildSuggestions(request, new ManualResetEvent(true)));
		}

		[Fact]
		public void FiltersByFileNameAndExtension()
		{
			var index = new CompositeIndex(open(false));
			Assert.Equal(new[] { "notes.txt" }, search(index, "world -file:Program").Select(r => r[1]).ToArray());
			Assert.Equal(new[] { "util.py" }, search(index, "hello ext:py").Select(r => r[1]).ToArray());
			Assert.Equal(new[] { "Program.cs", "util.py" }, search(index, "greeting -ext:txt").Select(r => r[1]).ToArray());

			// filters alone list the files they match, a row each with no hit
			Assert.Equal(new[] { Path.Combine(root, "lib"), "util.py", "1", "" }, search(index, "ext:py").Single());
			// Trailing slashes end the filters; Program/ and program.cs/ both match Program.cs,
			// and file:/ matches every file until -dir:lib/ removes util.py.
			Func<string, string[]> files = q => search(index, q).Select(r => r[1]).ToArray();
			Assert.Equal(new[] { "Program.cs" }, files("file:Program/"));
			Assert.Equal(new[] { "Program.cs" }, files("file:program.cs/"));
			Assert.Equal(new[] { "notes.txt", "Program.cs" }, files("file:/ -dir:lib/"));
			Assert.Equal(new[] { "util.py" }, files("dir:lib/ age:2h"));
			// A negated filter on its own lists nothing, unlike a positive filter such as ext:py
			// above.
			Assert.Empty(files("-ext:py"));
		}

		[Fact]
		public void CaseSensitiveSearchKeepsCase()
		{
			var index = new CompositeIndex(open(false));
			// Only util.py spells it "Hello"; without case sensitivity all three files match.
			Assert.Equal(new[] { "util.py" }, search(index, "Hello", caseSensitive: true).Select(r => r[1]).ToArray());
			Assert.Equal(3, search(index, "Hello").Count);
		}

		[Fact]
		public void ChangedFileIsReindexed()
		{
			Index engine = open(false);
			var index = new CompositeIndex(engine);
			Assert.Empty(search(index, "farewell"));
			File.WriteAllText(Path.Combine(root, "notes.txt"), "first line\nfarewell notes\n");
			List<string[]> rows = null;
			// Each pass sleeps 200 ms and calls the indexer's timer handler directly, for up to
			// 100 passes, about 20 seconds.
			for (int i = 0; i < 100 && (rows == null || rows.Count == 0); i++)
			{
				Thread.Sleep(200);
				engine.onIndexTimer();
				rows = search(index, "farewell");
			}
			Assert.Equal(new[] { "notes.txt", "2", "farewell notes" }, rows.Single().Skip(1).ToArray());
			// The old text of notes.txt is gone, so "hello world" now matches only Program.cs.
			Assert.Equal(new[] { "Program.cs" }, search(index, "hello world").Select(r => r[1]).ToArray());
		}

		[Fact]
		public void ReadOnlyIndexCanBeSearched()
		{
			Index writer = open(false);
			// The writer stops indexing before the same folder is opened a second time, read-only.
			writer.stopIndexing();
			var index = new CompositeIndex(open(true));
			Assert.True(index.isReadOnly());
			Assert.Equal(2, search(index, "greeting").Count);
		}
	}
}
