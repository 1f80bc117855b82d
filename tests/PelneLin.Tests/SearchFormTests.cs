/*
 * Window tests host the search window in a plain form over an index from an EngineTests fixture.
 * They drive the window by calling its private handlers and reading its private fields through
 * reflection. A search starts from the search box's Return handler and counts as finished once the
 * searching flag clears and the list shows this query's results. Rows are read back by asking the
 * virtual list's retrieve handler for each item. Modal dialogs opened along the way are closed or
 * answered by a ModalForms instance that lives as long as the fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using PelneLin;
using Xunit;

namespace PelneLin.Tests
{
	// The search window over an index of a temporary folder, driven through its own handlers.
	public class SearchFormTests : IDisposable
	{
		/// <summary>
		/// The engine fixture supplies the folders and index, and Dispose below cleans it up last,
		/// after the window has closed its indexes.
		/// </summary>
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
			// Dialogs stop being watched first, then indexes close and the window goes, and only
			// then are the folders deleted.
			dialogs.Dispose();
			form.closeAllIndexes();
			host.Dispose();
			sources.Dispose();
		}

		internal static object call(object target, string method, params object[] args)
		{
			// Matches by name and argument count only, public or not, and invokes the first method
			// found.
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
			// Up to 200 rounds at 25 ms, about 5 seconds, pumping messages so that results posted
			// by background work reach the window; the final assert fails the test if the
			// condition never held.
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(25);
			}
			Assert.True(condition());
		}

		internal static List<string[]> rows(SearchForm form)
		{
			// The list is virtual, so each row is built by calling the window's retrieve handler
			// with a fresh event for each index below VirtualListSize.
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
			// Waits out any search in flight and clears results to BLANK before pressing Return,
			// then requires _lastQuery to equal this query, so leftover results from an earlier
			// search are not taken for this one.
			waitFor(() => !get<bool>("_searching"));
			form.clearResults();
			form.searchBox.Text = query;
			call(form, "_searchBox_KeyDown", form.searchBox, new KeyEventArgs(Keys.Return));
			waitFor(() => !get<bool>("_searching") && get<ResultsListState>("_resultsListState") != ResultsListState.BLANK && get<string>("_lastQuery") == query);
		}

		T get<T>(string name) { return field<T>(form, name); }

		string[] files() { return rows(form).Select(r => r[1]).ToArray(); }

		[Fact]
		public void TypingSearchesAsYouType()
		{
			// Setting the text alone, with no Return, starts the search.
			form.searchBox.Text = "greeting";
			waitFor(() => rows(form).Count == 2);
		}

		// Hits found while the index is still being built are marked as partial results.
		[Fact]
		public void ResultsFromAnUnbuiltIndexArePartial()
		{
			// 3000 extra files make the rebuild long enough that the search below runs while the
			// index is still being built.
			for (int i = 0; i < 3000; i++)
				File.WriteAllText(Path.Combine(sources.root, "lib", "file" + i + ".txt"), "hello " + i + "\n");
			form.closeAllIndexes();
			Index.createIndex(sources.indexPath, sources.root + "\r\n", "");
			// Unlike the fixture's index, this one is given the window as its owner.
			form.setIndex(new CompositeIndex(new Index(form, new SolutionIndex(sources.indexPath, false, "", ""))));
			search("hello");
			Assert.True(get<bool>("_partialResults"));
		}

		// The status label shows the busiest state among the indexes, summing their figures.
		[Fact]
		public void StatusShowsTheBusiestIndex()
		{
			// Worked case: a and b are indexing with 3 and 1 done, 5 and 2 to go, so the tooltip
			// sums to 4 and 7; c is ready and its -1 figures are left out.
			call(form, "setStatusInternal", "a", SearchFormStatusText.INDEXING, 0, 3, 5);
			call(form, "setStatusInternal", "b", SearchFormStatusText.INDEXING, 0, 1, 2);
			call(form, "setStatusInternal", "c", SearchFormStatusText.READY, 0, -1, -1);
			ToolStripItem label = get<ToolStripItem>("indexLabel");
			Assert.Equal("Indexing...", label.Text);
			Assert.Equal("Indexing changed files: 4 done, 7 to go.", label.ToolTipText);
		}

		// Case, Phrase, Loose and Fuzzy toggles re-run the search with their rule; they are kept in the settings.
		[Fact]
		public void TogglesChangeWhichRowsComeBack()
		{
			search("Hello");
			Assert.Equal(new[] { "notes.txt", "Program.cs", "util.py" }, files());
			// optionButton3 is Case: only util.py has "Hello" with a capital, and the choice is
			// saved, as reloading Settings shows. Each toggle is reset afterwards so the next
			// search runs with defaults.
			get<ToolStripButton>("optionButton3").Checked = true;
			waitFor(() => files().SequenceEqual(new[] { "util.py" }));
			Settings.Load();
			Assert.True(Settings.isCaseSensitive);
			get<ToolStripButton>("optionButton3").Checked = false;

			search("world hello");
			Assert.Equal(ResultsListState.NO_HITS, get<ResultsListState>("_resultsListState"));
			// optionButton1 is Phrase: turning it off makes "world hello" an all-words search,
			// which matches notes.txt and Program.cs.
			get<ToolStripButton>("optionButton1").Checked = false;
			waitFor(() => files().Distinct().SequenceEqual(new[] { "notes.txt", "Program.cs" }));
			get<ToolStripButton>("optionButton1").Checked = true;

			search("hello notes");
			Assert.Equal(ResultsListState.NO_HITS, get<ResultsListState>("_resultsListState"));
			// optionButton2 is Loose, which finds the two words apart in notes.txt.
			get<ToolStripButton>("optionButton2").Checked = true;
			waitFor(() => files().SequenceEqual(new[] { "notes.txt" }));
			get<ToolStripButton>("optionButton2").Checked = false;

			search("greting");
			Assert.Equal(ResultsListState.NO_HITS, get<ResultsListState>("_resultsListState"));
			// optionButton4 is Fuzzy, so the misspelling still finds both greeting rows.
			get<ToolStripButton>("optionButton4").Checked = true;
			waitFor(() => rows(form).Count == 2);
			get<ToolStripButton>("optionButton4").Checked = false;
		}

		// The context slider sets how much of the line before the hit each row shows.
		[Fact]
		public void ContextSliderWidensTheHitText()
		{
			search("world");
			// The second row is Program.cs, since notes.txt sorts first; at the smaller setting
			// its hit text is cut before the hit and begins with "...", while at the larger one it
			// reaches back to the method header.
			get<ToolStripTrackBar>("zoomTrackBar").Value = Settings.verbosityStandardSmallJobs;
			string narrow = rows(form)[1][3];
			get<ToolStripTrackBar>("zoomTrackBar").Value = Settings.verbosityStandardFastReadyJobs;
			string wide = rows(form)[1][3];
			Assert.StartsWith("...", narrow);
			Assert.Contains("static void Main()", wide);
		}

		[Fact]
		public void HeaderShowsTheSummaryAndWarningAndSorts()
		{
			// An age value that can't be parsed leaves a warning in _lastSearchText.
			search("greeting age:soon");
			Assert.Equal("Couldn't parse age expression", get<string>("_lastSearchText"));
			search("hello");
			// The summary starts with the hit and file counts.
			Assert.StartsWith("(3 hits in 3 files", get<string>("_terms"));
			Assert.False(get<bool>("_partialResults"));
			// The first click on File sorts ascending and stores FileAscending in the settings,
			// the second reverses the order, and clicking Folder returns to folder order.
			call(form, "resultsList_ColumnClick", null, new ColumnClickEventArgs((int)Cols.FILE));
			waitFor(() => files().SequenceEqual(new[] { "notes.txt", "Program.cs", "util.py" }) && Settings.sortOrder == SortOrder.FileAscending);
			call(form, "resultsList_ColumnClick", null, new ColumnClickEventArgs((int)Cols.FILE));
			waitFor(() => files().SequenceEqual(new[] { "util.py", "Program.cs", "notes.txt" }));
			call(form, "resultsList_ColumnClick", null, new ColumnClickEventArgs((int)Cols.FOLDER));
			waitFor(() => Settings.sortOrder == SortOrder.FolderAscending);
		}

		// A new tab keeps its own query and results; Ctrl+0 locks a tab against Ctrl+F4, Ctrl+Enter searches in a new tab.
		[Fact]
		public void TabsKeepTheirOwnQuery()
		{
			TabControl tabs = get<TabControl>("tabControl");
			Control list = get<Control>("resultsList"), bar = get<Control>("toolStrip");
			search("greeting");
			call(form, "newTabButton_Click", null, EventArgs.Empty);
			search("hello");
			// With two tabs, the strip is shown, the list sits below it, and the strip is two
			// pixels narrower than the window; insideWindow also checks on the X server that the
			// strip is inside the window.
			Assert.True(tabs.Visible && list.Top >= tabs.Bottom && tabs.Width == form.Width - 2, tabs.Bounds + " " + list.Top);
			Assert.True(insideWindow(tabs, form));
			tabs.SelectedIndex = 0;
			Assert.Equal("greeting", form.searchBox.Text);
			Assert.Equal(2, rows(form).Count);
			tabs.SelectedIndex = 1;
			Assert.Equal("hello", form.searchBox.Text);
			Assert.Equal(3, rows(form).Count);

			// Ctrl+0 locks the current tab, marked by a leading dot. A locked tab survives
			// Ctrl+F4, and after a second Ctrl+0 unlocks it, Ctrl+F4 closes it.
			form.onSearchBoxKeyMessage(Keys.D0, (IntPtr)2);
			Assert.StartsWith("\u25cf ", tabs.TabPages[1].Text);
			form.onSearchBoxKeyMessage(Keys.F4, (IntPtr)2);
			Assert.Equal(2, tabs.TabCount);
			form.onSearchBoxKeyMessage(Keys.D0, (IntPtr)2);
			form.onSearchBoxKeyMessage(Keys.F4, (IntPtr)2);
			Assert.Equal(1, tabs.TabCount);
			// With one tab left, the strip hides, the list moves up to the toolbar's bottom, and
			// the remaining tab's query returns to the box.
			Assert.True(!tabs.Visible && list.Top == bar.Bottom, list.Top + " " + bar.Bottom);
			Assert.Equal("greeting", form.searchBox.Text);

			form.searchBox.Text = "world";
			// Ctrl+Return searches in a new tab, and the first tab's SearchContext keeps its own
			// query.
			call(form, "_searchBox_KeyDown", form.searchBox, new KeyEventArgs(Keys.Return | Keys.Control));
			waitFor(() => !get<bool>("_searching") && rows(form).Count == 2 && tabs.TabCount == 2);
			Assert.Equal("greeting", ((SearchContext)tabs.TabPages[0].Tag).query);
		}

		[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
		[DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

		// Whether a control's X window lies inside another's on the screen, and not under a hidden one.
		static bool insideWindow(Control control, Control outer)
		{
			// Walks up from the control's X window through its parents with XQueryTree until it
			// reaches the outer window or the root; a failing query also ends the loop.
			IntPtr display = XOpenDisplay(IntPtr.Zero), window = control.Handle, root = IntPtr.Zero, children;
			int count;
			while (window != outer.Handle && window != root && XQueryTree(display, window, out root, out window, out children, out count) != 0) { }
			XCloseDisplay(display);
			return window == outer.Handle;
		}

		// Back and forward go through the queries searched; the tabs and their histories come back at the next setIndex.
		[Fact]
		public void HistoryGoesBackAndIsKeptPerIndex()
		{
			search("greeting");
			search("hello");
			// The primary results button steps back to the previous query, and the secondary one
			// steps forward again.
			call(form, "resultsActionButton_Click", null, EventArgs.Empty);
			Assert.Equal("greeting", form.searchBox.Text);
			call(form, "resultsSecondaryActionButton_Click", null, EventArgs.Empty);
			Assert.Equal("hello", form.searchBox.Text);
			call(form, "newTabButton_Click", null, EventArgs.Empty);
			search("world");

			// After the indexes close and the same index is set again, both tabs return with their
			// last queries and the second tab selected, and the first tab's history still goes
			// back to "greeting".
			form.closeAllIndexes();
			form.searchBox.Text = "";
			form.setIndex(new CompositeIndex(sources.open(false)));
			TabControl tabs = get<TabControl>("tabControl");
			Assert.Equal(new[] { "hello", "world" }, tabs.TabPages.Cast<TabPage>().Select(t => ((SearchContext)t.Tag).query).ToArray());
			Assert.Equal(1, tabs.SelectedIndex);
			Assert.Equal("world", form.searchBox.Text);
			tabs.SelectedIndex = 0;
			call(form, "resultsActionButton_Click", null, EventArgs.Empty);
			Assert.Equal("greeting", form.searchBox.Text);
		}

		// Ctrl+C copies the selected hit and Ctrl+Alt+C all hits, in the export format; Del removes a hit.
		[Fact]
		public void CopyAndRemoveHits()
		{
			search("greeting");
			ListView list = get<ListView>("resultsList");
			// Ctrl+Alt+C copies every hit, one line each, built from Settings.exportFormat with
			// folder, file, line and the whole source line, leading tab included.
			call(form, "_resultsListView_KeyDown", list, new KeyEventArgs(Keys.C | Keys.Control | Keys.Alt));
			var hits = rows(form);
			string line(int row, string text) => Settings.exportFormat.Replace("<folder>", hits[row][0]).Replace("<file>", hits[row][1]).Replace("<line>", hits[row][2]).Replace("<hit>", text);
			Assert.Equal(line(0, "\t// Prints the greeting") + Environment.NewLine + line(1, "def greeting():"), Clipboard.GetText());
			// With row 1 selected, Ctrl+C copies only that hit, and Delete then removes it from
			// the list, leaving Program.cs.
			list.SelectedIndices.Add(1);
			call(form, "_resultsListView_KeyDown", list, new KeyEventArgs(Keys.C | Keys.Control));
			Assert.Equal(line(1, "def greeting():"), Clipboard.GetText());
			call(form, "_resultsListView_KeyDown", list, new KeyEventArgs(Keys.Delete));
			Assert.Equal(new[] { "Program.cs" }, files());
		}

		// Typing offers the index's words; Down and Enter, or a click, take one and search.
		[Fact]
		public void SuggestionsCompleteTheQuery()
		{
			form.searchBox.Text = "gree";
			// The caret goes after "gree", so suggestions are for that word; the suggestion list
			// field stays null until the first list is shown, so the wait checks for null.
			form.searchBox.Select(4, 0);
			ListView suggestions = null;
			waitFor(() => (suggestions = get<SuggestListView>("_suggestionList")) != null && suggestions.Items.Count > 0);
			Assert.Equal("greeting", suggestions.Items[0].Text);
			Assert.True(suggestions.Visible);
			Assert.Equal(0, form.Controls.GetChildIndex(suggestions));	// on the screen, in front of the results
			// Down selects the first suggestion, and Return puts it in place of the word and
			// searches.
			call(form, "_searchBox_KeyDown", form.searchBox, new KeyEventArgs(Keys.Down));
			call(form, "_searchBox_KeyDown", form.searchBox, new KeyEventArgs(Keys.Return));
			Assert.Equal("greeting", form.searchBox.Text);
			waitFor(() => rows(form).Count == 2);

			form.searchBox.Text = "th";
			form.searchBox.Select(2, 0);
			// The wait checks the first item because the list may still show the previous
			// suggestions; "the" and "there" come from notes.txt and util.py.
			waitFor(() => (suggestions = get<SuggestListView>("_suggestionList")) != null && suggestions.Items.Count > 0 && suggestions.Items[0].Text == "the");
			Assert.Equal(new[] { "the", "there" }, suggestions.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
			Control items = (Control)typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(suggestions);	// what a click lands on under Mono
			System.Drawing.Point at = items.PointToClient(suggestions.PointToScreen(suggestions.Items[1].Bounds.Location + new System.Drawing.Size(2, 2)));
			// 0x201 is the Windows left-button-down message, aimed at the second item's inner
			// control, with y packed in the high word and x in the low word of lParam.
			Message click = Message.Create(items.Handle, 0x201, IntPtr.Zero, (IntPtr)(at.Y << 16 | at.X));
			// The suggestion list is a message filter; returning true means it took the click,
			// chose "there" and searched, which matches only util.py.
			Assert.True(((IMessageFilter)suggestions).PreFilterMessage(ref click));
			Assert.Equal("there", form.searchBox.Text);
			waitFor(() => rows(form).Count == 1);
		}

		// The insert-syntax menu appends its term with the part to type over selected; the hint goes for good.
		[Fact]
		public void InsertSyntaxAndDismissTheHint()
		{
			form.searchBox.Text = "greeting";
			// The menu item appends its term and selects cpp, so typing replaces only the
			// extension.
			call(form, "insertSyntax18_Click", null, EventArgs.Empty);
			Assert.Equal("greeting -ext:cpp", form.searchBox.Text);
			Assert.Equal("cpp", form.searchBox.SelectedText);

			Settings.Load();
			// seenDockHint is cleared and saved, and firstRun is set, so a new window shows the
			// hint panel; dismissing it hides the panel and saves seenDockHint as true.
			Settings.seenDockHint = false;
			Settings.Save();
			Settings.firstRun = true;
			using (SearchForm first = new SearchForm { Dock = DockStyle.Fill })
			{
				host.Controls.Add(first);
				first.BringToFront();
				Assert.True(field<Panel>(first, "panel1").Visible);
				call(first, "dismissHintButton_Click", null, EventArgs.Empty);
				Assert.False(field<Panel>(first, "panel1").Visible);
			}
			Settings.Load();
			Assert.True(Settings.seenDockHint);
		}

		// Options: no inclusions is refused; new inclusions re-index, so hits in files no longer included go.
		[Fact]
		public void OptionsChangeWhatIsIndexed()
		{
			Settings.Load();
			string[] inclusions = Settings.inclusions;
			Form options = null;
			// The answer runs once on the dialog's thread: blank inclusions are refused with a
			// message box and DialogResult stays None, then *.py is accepted and OK closes the
			// dialog.
			dialogs.answers[typeof(IndexingOptions)] = dialog =>
			{
				options = dialog;
				((IndexingOptions)dialog).tbIndexPaths.Text = " ";
				call(dialog, "OnOk", null, EventArgs.Empty);
				Assert.Equal(DialogResult.None, dialog.DialogResult);
				((IndexingOptions)dialog).tbIndexPaths.Text = "*.py";
				call(dialog, "OnOk", null, EventArgs.Empty);
				dialog.DialogResult = DialogResult.OK;
			};
			try
			{
				// The handler returns only after the modal dialog has closed; the dialog is then
				// disposed here.
				call(form, "optionsButton_Click", null, EventArgs.Empty);
				options.Dispose();
				Assert.Equal(new[] { "MessageBoxForm: You have no inclusions, so nothing would be indexed." }, dialogs.seen);
				// Re-indexing runs in the background, so the search is repeated until only util.py
				// matches.
				waitFor(() => { search("greeting"); return files().SequenceEqual(new[] { "util.py" }); });
			}
			finally
			{
				// The saved inclusions are put back even if an assert fails, so later tests index
				// every file.
				Settings.inclusions = inclusions;
				Settings.Save();
			}
		}

		// Refresh picks up inclusions changed elsewhere, refresh all re-reads every file; a read-only index is not refreshed.
		[Fact]
		public void RefreshReindexes()
		{
			Settings.Load();
			string[] inclusions = Settings.inclusions;
			try
			{
				// The inclusions change in Settings directly, with no dialog; Refresh alone picks
				// the change up.
				Settings.inclusions = new[] { "*.cs" };
				call(form, "refreshIndexMenuItem_Click", new ToolStripMenuItem { Tag = -1 }, EventArgs.Empty);
				waitFor(() => { search("greeting"); return files().SequenceEqual(new[] { "Program.cs" }); });
			}
			finally
			{
				// Putting the inclusions back before refresh all means the re-read of every file
				// restores both greeting rows.
				Settings.inclusions = inclusions;
			}
			call(form, "refreshIndexAllMenuItem_Click", new ToolStripMenuItem { Tag = -1 }, EventArgs.Empty);
			waitFor(() => { search("greeting"); return rows(form).Count == 2; });

			form.closeAllIndexes();
			// On a read-only index, Refresh refuses with a message box, which ModalForms records
			// and closes.
			form.setIndex(new CompositeIndex(sources.open(true)));
			call(form, "refreshIndexMenuItem_Click", new ToolStripMenuItem { Tag = -1 }, EventArgs.Empty);
			Assert.Equal(new[] { "MessageBoxForm: This index is open read-only.  To refresh it, please use a Visual Studio instance that has it open for writing." }, dialogs.seen);
		}

		// About and Register open their dialogs.
		[Fact]
		public void AboutAndRegisterOpen()
		{
			var shown = new List<Form>();
			// Both dialog types get the same answer: record the dialog and close it, so each click
			// returns and the titles can be checked in order.
			dialogs.answers[typeof(About)] = dialogs.answers[typeof(CachePathDialog)] = dialog => { shown.Add(dialog); dialog.Close(); };
			call(form, "aboutButton_Click", null, EventArgs.Empty);
			call(form, "registerButton_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "About", "License key" }, shown.Select(f => f.Text).ToArray());
			shown.ForEach(f => f.Dispose());
		}

		// Help hands the manual beside the add-in to the system's opener (xdg-open, and so BROWSER).
		[Fact]
		public void HelpOpensTheManual()
		{
			string browser = Path.Combine(sources.root, "browser.sh"), opened = browser + ".out";
			// The script writes its argument to a .part file and then renames it, so the wait
			// below never reads a half-written file.
			File.WriteAllText(browser, "#!/bin/sh\necho \"$1\" > \"" + opened + ".part\" && mv \"" + opened + ".part\" \"" + opened + "\"\n");
			System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
			Environment.SetEnvironmentVariable("BROWSER", browser);
			call(form, "helpButton_Click", null, EventArgs.Empty);
			// BROWSER is set only around the click and cleared straight after.
			Environment.SetEnvironmentVariable("BROWSER", null);
			waitFor(() => File.Exists(opened));
			// The manual is expected beside the assembly, and no message box may appear.
			Assert.Equal(Path.Combine(Path.GetDirectoryName(typeof(SearchForm).Assembly.Location), "ess-manual.html"), File.ReadAllText(opened).Trim());
			Assert.Empty(dialogs.seen);
		}

		[Fact]
		public void QueryListsHitRows()
		{
			search("greeting");
			var hits = rows(form);
			Assert.Equal(new[] { "Program.cs", "util.py" }, hits.Select(r => r[1]).ToArray());
			// Line numbers follow the hit order: the fifth line of Program.cs, then the first line
			// of util.py.
			Assert.Equal(new[] { "5", "1" }, hits.Select(r => r[2]).ToArray());
			Assert.Contains("greeting", hits[1][3]);
		}
	}
}
