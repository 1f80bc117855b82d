using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PelneLin;
using Xunit;

namespace PelneLin.Tests
{
	// The search window over an index of a temporary folder, driven through its own handlers.
	public class SearchFormTests : IDisposable
	{
		readonly EngineTests sources = new EngineTests();
		readonly Form host = new Form();
		readonly SearchForm form = new SearchForm();
		readonly ModalForms dialogs = new ModalForms();

		public SearchFormTests()
		{
			form.Dock = DockStyle.Fill;
			host.Size = new System.Drawing.Size(1000, 600);
			host.Controls.Add(form);
			form.setUpColours(null);
			host.Show();
			form.setIndex(new CompositeIndex(sources.open(false)));
		}

		public void Dispose()
		{
			dialogs.Dispose();
			form.closeAllIndexes();
			host.Dispose();
			sources.Dispose();
		}

		internal static object call(object target, string method, params object[] args)
		{
			return target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
				.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
		}

		internal static T field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
		}

		// Pumps the window's messages until the condition holds.
		internal static void waitFor(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(25);
			}
			Assert.True(condition());
		}

		internal static List<string[]> rows(SearchForm form)
		{
			SearchTextBox list = field<SearchTextBox>(form, "resultsList");
			var result = new List<string[]>();
			for (int i = 0; i < list.VirtualListSize; i++)
			{
				var ev = new RetrieveVirtualItemEventArgs(i);
				call(form, "_resultsListView_RetrieveVirtualItem", list, ev);
				result.Add(ev.Item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
			}
			return result;
		}

		internal void search(string query)
		{
			form.clearResults();
			form.searchBox.Text = query;
			call(form, "searchButton_click", null, EventArgs.Empty);
			waitFor(() => !field<bool>(form, "_searching") && field<ResultsListState>(form, "_resultsListState") != ResultsListState.BLANK);
		}

		T get<T>(string name) { return field<T>(form, name); }

		string[] files() { return rows(form).Select(r => r[1]).ToArray(); }

		[Fact]
		public void TypingSearchesAsYouType()
		{
			form.searchBox.Text = "greeting";
			waitFor(() => rows(form).Count == 2);
		}

		// Case and Phrase toggles re-run the search with their rule; they are kept in the settings.
		[Fact]
		public void TogglesChangeWhichRowsComeBack()
		{
			search("Hello");
			Assert.Equal(new[] { "notes.txt", "Program.cs", "util.py" }, files());
			get<ToolStripButton>("optionButton3").Checked = true;
			waitFor(() => files().SequenceEqual(new[] { "util.py" }));
			Settings.Load();
			Assert.True(Settings.isCaseSensitive);
			get<ToolStripButton>("optionButton3").Checked = false;

			search("world hello");
			Assert.Equal(ResultsListState.NO_HITS, get<ResultsListState>("_resultsListState"));
			get<ToolStripButton>("optionButton1").Checked = false;
			waitFor(() => files().Distinct().SequenceEqual(new[] { "notes.txt", "Program.cs" }));
			get<ToolStripButton>("optionButton1").Checked = true;
		}

		// The context slider sets how much of the line before the hit each row shows.
		[Fact]
		public void ContextSliderWidensTheHitText()
		{
			search("world");
			get<ToolStripTrackBar>("zoomTrackBar").Value = Settings.verbosityStandardSmallJobs;
			string narrow = rows(form)[1][3];
			get<ToolStripTrackBar>("zoomTrackBar").Value = Settings.verbosityStandardFastReadyJobs;
			string wide = rows(form)[1][3];
			Assert.StartsWith("...", narrow);
			Assert.Contains("static void Main()", wide);
		}

		[Fact]
		public void HeaderShowsTheHitSummaryAndSorts()
		{
			search("hello");
			Assert.StartsWith("(3 hits in 3 files", get<string>("_terms"));
			call(form, "resultsList_ColumnClick", null, new ColumnClickEventArgs((int)Cols.FILE));
			waitFor(() => files().SequenceEqual(new[] { "notes.txt", "Program.cs", "util.py" }) && Settings.sortOrder == SortOrder.FileAscending);
			call(form, "resultsList_ColumnClick", null, new ColumnClickEventArgs((int)Cols.FILE));
			waitFor(() => files().SequenceEqual(new[] { "util.py", "Program.cs", "notes.txt" }));
			call(form, "resultsList_ColumnClick", null, new ColumnClickEventArgs((int)Cols.FOLDER));
			waitFor(() => Settings.sortOrder == SortOrder.FolderAscending);
		}

		[Fact]
		public void QueryListsHitRows()
		{
			search("greeting");
			var hits = rows(form);
			Assert.Equal(new[] { "Program.cs", "util.py" }, hits.Select(r => r[1]).ToArray());
			Assert.Equal(new[] { "5", "1" }, hits.Select(r => r[2]).ToArray());
			Assert.Contains("greeting", hits[1][3]);
		}
	}
}
