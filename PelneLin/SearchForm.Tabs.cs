/*
 * Holds the search window's tabs, its background search hand-off, its index menu commands, result
 * sorting and clipboard export. Each tab's TabPage.Tag holds a SearchContext. When the selection
 * moves, populateNewSearchContext copies the window's shared query, results, selection, scroll and
 * history fields into the tab being left, and showSearchContext loads the new tab's copy back into
 * those fields. While tabs are added or removed in code, _openingTab makes the
 * SelectedIndexChanged handler return at once, and _priorSelectedTabIndex names the tab to save
 * from on the next switch. Searches run in doSearch_thread off the window's thread and come back
 * through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using log4net;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// SearchForm
	//
	// Description:
	//   The search window's members that its other parts use: theme colours, search
	//   tabs, the search thread, and the copy and status helpers.
	/////////////////////////////////////////////////////////////////////////////////////////
	public partial class SearchForm
	{
		private static ILog _log;
		private static int _instanceCount;	// number of search windows made
		/// <summary>
		/// Each tab's tooltip; _updateTabLockDisplay puts a locked line in front of it for locked
		/// tabs.
		/// </summary>
		private const string TAB_TOOLTIP = "Ctrl+T: new tab   Ctrl+0: lock or unlock this tab   Ctrl+F4: close it";
		private const int suggestReaderIdleSeconds = 30;
		/// <summary>
		/// Matches runs of characters other than whitespace, parentheses, quotes, backticks and
		/// semicolons: "foo(bar);" gives "foo" and then "bar".
		/// </summary>
		private static readonly Regex re_getFileDef = new Regex("[^\\s()'\"`;]+");

		/// <summary>
		/// Static, so every search window reads and writes the same map.
		/// </summary>
		public static Dictionary<Colour, Color> _colours = new Dictionary<Colour, Color>();
		/// <summary>
		/// Dark-theme palette as RGB values; these are static fields, so a change made in one
		/// window reaches all of them.
		/// </summary>
		public static Color _darkToolbarBG = Color.FromArgb(45, 45, 48);
		public static Color _darkToolbarFG = Color.FromArgb(241, 241, 241);
		public static Color _darkMenuBG = Color.FromArgb(27, 27, 28);
		public static Color _darkMenuSelectedBG = Color.FromArgb(62, 62, 64);
		public static Color _darkControlBG = Color.FromArgb(51, 51, 55);
		public static Color _darkToolstripSeparator = Color.FromArgb(63, 63, 70);
		public static Color _darkSelectedText = Color.FromArgb(38, 79, 120);
		public static Color _greyText = Color.FromArgb(128, 128, 128);
		/// <summary>
		/// The light and dark phrase arrays hold three colours each, so any position valid in one
		/// is valid in the other.
		/// </summary>
		private static readonly Color[] phraseColoursLight = { Color.FromArgb(255, 255, 128), Color.FromArgb(160, 255, 160), Color.FromArgb(160, 220, 255) };
		private static readonly Color[] phraseColoursDark = { Color.FromArgb(110, 110, 0), Color.FromArgb(0, 100, 0), Color.FromArgb(0, 70, 120) };

		/// <summary>
		/// Copied into the tab's isRunning flag by detachFromSearchContext.
		/// </summary>
		private bool _searching;
		private System.Windows.Forms.Timer _searchNowTimer;
		/// <summary>
		/// Set by _onSearchTextEdit whenever a key is typed into the query.
		/// </summary>
		private bool _manualSearchContextChange;
		private string _lastQuery = "";
		private int _searchBoxColourBlueStart = 255;
		private int _messageRowImageIndex = -1;
		private bool _resizingHitColumn;
		private int _suggestionBoxDpi;
		private int _suggestionRowHeight;
		/// <summary>
		/// Cleared by updateUIToClearSearch.
		/// </summary>
		private bool _partialResults;
		public Control filterBox;	// this window has no filter box beside the search box

		private delegate void setStatusD(string indexId, SearchFormStatusText whichText, int textArg1, int tipArg1, int tipArg2);
		private delegate void displaySuggestions(List<string> suggestions);

		/// <summary>
		/// All of these are compile-time constants in nested static classes, so they are built into
		/// the code and not read from any resource at run time.
		/// </summary>
		private static class Language {
			internal static class StringResources {
				public const string searchForm_Commands_mainIndex_menuName = "Main index (";
				public const string searchForm_Commands_mainIndex_menuNameEnding = ")";
				public const string searchForm_Control_indexesDropDownButton_toolTip_andWasNamed = "EntrianSourceSearch.Addin.NewTab";
				public const string searchForm_Control_searchControlsStrip_toolTip_andWasNamed = "EntrianSourceSearch.Addin.Search";
				public const string searchForm_Control_nextButton_toolTip_andWasNamed = "EntrianSourceSearch.Addin.Back";
				public const string searchForm_Control_previousButtonButton_toolTip_andWasNamed = "EntrianSourceSearch.Addin.Forward";
				public const string searchForm_Control_nextButton_builtInCommand = "Edit.GoToNextLocation";
				public const string searchForm_Control_previousButton_builtInCommand = "Edit.GoToPrevLocation";
				public const string searchForm_Control_nextButton_command = "EntrianSourceSearch.Addin.Next";
				public const string searchForm_Control_previousButton_command = "EntrianSourceSearch.Addin.Previous";
				public const string searchForm_Control_nextFileButton_toolTip_andWasNamed = "EntrianSourceSearch.Addin.NextFile";
				public const string searchForm_Control_prevFileButton_toolTip_andWasNamed = "EntrianSourceSearch.Addin.PreviousFile";
				public const string searchForm_Control_nextSameButton_toolTip_andWasNamed = "EntrianSourceSearch.Addin.Phrase";
				public const string searchForm_Control_prevSameButton_toolTip_andWasNamed = "EntrianSourceSearch.Addin.Case";
				public const string searchForm_Control_nextFileShowDef_toolTip_andWasNamed = "EntrianSourceSearch.Addin.Loose";
				public const string searchForm_Control_prevFileShowDef_toolTip_andWasNamed = "EntrianSourceSearch.Addin.Fuzzy";
				public const string hiddenLabelsFor_searchForm_Control_searchControlsStrip_toolTip_andWasNamed = "Tools.GotoEntrianSourceSearch";
				public const string hiddenLabelsFor_searchForm_Control_nextButton_toolTip_andWasNamed = "Tools.EntrianSourceSearchNextHit";
				public const string hiddenLabelsFor_searchForm_Control_previousButton_toolTip_andWasNamed = "Tools.EntrianSourceSearchPreviousHit";
				public const string hiddenLabelsFor_searchForm_Control_nextFileButton_toolTip_andWasNamed = "Tools.EntrianSourceSearchNextFile";
				public const string hiddenLabelsFor_searchForm_Control_previousFileButton_toolTip_andWasNamed = "Tools.EntrianSourceSearchPreviousFile";
				public const string searchForm_Control_indexesDropDownButton_toolTipEnding = " ( Ctrl+T )";
				public const string searchForm_Control_nextButton_toolTipEnding = " ( Ctrl+[ or Ctrl+H )";
				public const string searchForm_Control_previousButtonButton_toolTipEnding = " ( Ctrl+] or Ctrl+L )";
				public const string searchForm_Control_prevSameButton_toolTipEnding = " ( Shift+Alt+C )";
				public const string searchForm_Control_nextSameButton_toolTipEnding = " ( Shift+Alt+P )";
				public const string searchForm_Control_nextFileShowDef_toolTipEnding = " ( Shift+Alt+L )";
				public const string searchForm_Control_prevFileShowDef_toolTipEnding = " ( Shift+Alt+Z )";
				public const string searchForm_Control_hiddenLabels_extraSuffix = " )";
				public const string searchForm_Control_hiddenLabels_extraPrefix = " or ";
				public const string searchForm_Control_hiddenLabels_hyphen = " ( ";
				public const string searchForm_Control_toolTip_filenameEnd = "( ";
				public const string searchForm_Control_toolTip_indentStart = "1\r\n2\r\nAn Icon Here ";
				public const string searchForm_Control_toolTip_indentEnd = "\r\nA gap";
				public const string searchForm_Control_toolTip_searchBoxBold = "Search query";
				public const string searchForm_Control_toolTip_statusFilenameExtraPart = " (double-press ";
				public const string searchForm_Control_toolTip_statusFilenameExtraPartEnding = " to search in a new tab)";
				public const string searchForm_Control_toolTip_searchBold = "Search";
				public const string searchForm_Control_toolTip_indexTitleLabelExtra = ", or Ctrl+Enter for new tab";
				public const string searchForm_Control_toolTip_definitionTitleBold = "Stop search";
				public const string searchForm_Control_toolTip_definitionTitleExtra = "Stops the running search.";
				public const string searchForm_Control_toolTip_linkTitleBold = "Clear results";
				public const string searchForm_Control_toolTipBold_indexes = "New tab";
				public const string searchForm_Control_toolTipBold_next = "Back";
				public const string searchForm_Control_toolTipBold_previous = "Forward";
				public const string searchForm_Control_toolTipBold_nextPrev = "Verbosity";
				public const string searchForm_Control_toolTipBold_nextSame = "Phrase search";
				public const string searchForm_Control_toolTipBold_prevSame = "Case sensitive";
				public const string searchForm_Control_toolTipBold_nextFileShowDef = "Loose phrases";
				public const string searchForm_Control_toolTipBold_prevFileShowDef = "Fuzzy search";
				public const string searchForm_Control_toColour_cannotGetIndicatedName = "Failed to load colors '";
				public const string searchForm_Control_toColour_cannotGetIndicatedNamedAlternativeLead = "'/'";
				public const string searchForm_Control_toColour_cannotGetIndicatedNamedAlternativeEnd = "'.";
				public const string searchForm_Control_toColour_cannotGetIndicatedNamedEnd = "Failed to load color '";
				public const string searchForm_Control_toColour_colourProperty = "FontsAndColors";
				public const string searchForm_Control_toColour_textEditorProp = "TextEditor";
				public const string searchForm_Control_toColour_colourCategories = "FontsAndColorsItems";
				public const string searchForm_Control_toColour_plainColour = "Plain Text";
				public const string searchForm_Control_toColour_keywordColour = "Keyword";
				public const string searchForm_Control_toColour_stringColour = "String";
				public const string searchForm_Control_toColour_rawstringColour = "String (C# @ Verbatim)";
				public const string searchForm_Control_toColour_PreprocessorKeywordColour = "Preprocessor Keyword";
				public const string searchForm_Control_toColour_commentColour = "Comment";
				public const string searchForm_Control_toColour_HTMLAttributeNameColour = "HTML Attribute";
				public const string searchForm_Control_toColour_HTMLAttributeNameColourAlternative = "HTML Attribute Name";
				public const string searchForm_Control_toColour_HTMLAttributeValueColour = "HTML Attribute Value";
				public const string searchForm_Control_toColour_HTMLCommentColour = "HTML Comment";
				public const string searchForm_Control_toColour_HTMLElementNameColour = "HTML Element Name";
				public const string searchForm_Control_toColour_HTMLEntityColour = "HTML Entity";
				public const string searchForm_Control_toColour_HTMLOperatorColour = "HTML Operator";
				public const string searchForm_Control_toColour_HTMLServerSideScriptColour = "HTML Server-Side Script";
				public const string searchForm_Control_toColour_HTMLTagDelimiterColour = "HTML Tag Delimiter";
				public const string searchForm_Control_toColour_CSSCommentColour = "CSS Comment";
				public const string searchForm_Control_toColour_CSSPropertyNameColour = "CSS Property Name";
				public const string searchForm_Control_toColour_CSSPropertyValueColour = "CSS Property Value";
				public const string searchForm_Control_toColour_CSSSelectorColour = "CSS Selector";
				public const string searchForm_Control_toColour_CSSStringValueColour = "CSS String Value";
				public const string searchForm_Control_toColour_definitionColour = "SymbolDefinitionClassificationFormat";
				public const string searchForm_Control_toColour_plainBackgroundColour = "Plain Text";
				public const string searchForm_Control_loadEditorFont_fontsAndTextProp = "FontsAndColors";
				public const string searchForm_Control_loadEditorFont_textEditorProp = "TextEditor";
				public const string searchForm_Control_loadEditorFont_fontPassForVisualStudio = "FontFamily";
			}
		}

		// Runs a search on its own thread and hands the hits to doSearch_callback on the window's thread.
		private void doSearch_thread(int tabId, string currentPath, string queryText, SortOrder sortOrder, bool allowAutoOpen, DateTime startTime, bool workLikeGrep, ESSQueryParser parser)
		{
			// Starts empty; compositeSearch may fill it through ref, and it goes on to
			// doSearch_callback.
			string warning = "";
			int outOfMemoryCount = 0;
			// Stays null if compositeSearch throws; the callback is then skipped because cancelled
			// is set.
			ESSHitCollector hits = null;
			bool cancelled = false;
			try
			{
				// Gets the same tab id that _removeTab passes to cancelSearch for a running tab.
				hits = _index.compositeSearch(tabId, queryText, currentPath, workLikeGrep, sortOrder, parser, ref warning, out outOfMemoryCount);
				// An out-of-memory count of exactly 1000000 is treated like a cancellation: no
				// results are handed on.
				cancelled = outOfMemoryCount == 1000000;
			}
			catch (CancelSearchPlease)
			{
				// A stopped search drops its results without any report.
				cancelled = true;
			}
			catch (Exception e)
			{
				// Any other failure is reported as non-fatal and then handled like a cancellation,
				// so the spinner is still hidden below.
				cancelled = true;
				CrashDialog.ReportNonFatal(e);
			}
			try
			{
				// Invoke runs the delegate on the window's thread and blocks this thread until it
				// ends; controls may only be touched from that thread.
				Invoke(new MethodInvoker(delegate
				{
					try
					{
						// Callback only for a search that finished normally; its hits may still be
						// partial.
						if (!cancelled)
							doSearch_callback(tabId, hits, queryText, warning, allowAutoOpen, startTime, outOfMemoryCount);
					}
					finally
					{
						// In finally so the spinner and stop button go away even when the search
						// was cancelled or the callback throws.
						hideSpinnerAndStopButton(true);
					}
				}));
			}
			catch (Exception e) when (e is InvalidOperationException || e.InnerException is ObjectDisposedException)
			{
				// the window has gone
			}
		}

		/// <summary>
		/// A one-shot tick: timer1 is stopped first so it fires once per pause in typing, and
		/// _onSearchTextChanged starts it again on the next change.
		/// </summary>
		private void searchAsYouTypeTimer_Tick(object sender, EventArgs ev)
		{
			timer1.Stop();
			searchTimer_tick(sender, ev);
		}

		// The query has changed: colour it and search as you type.
		private void _onSearchTextChanged()
		{
			// Text set while settings load is neither coloured nor searched.
			if (_loadingSettings)
				return;
			searchBox.Colourise();
			timer1.Stop();
			// Compares the trimmed length with a strict >, so with a minimum of 2 "ab " does not
			// search and "abc" does. The stop just above drops any pending tick, so each keystroke
			// restarts the wait.
			if (searchBox.Text.Trim().Length > _minCharsBeforeSearchingAsYouType)
				timer1.Start();
		}

		// A key typed into the query: it now belongs to the tab it is typed in.
		private void _onSearchTextEdit()
		{
			_priorScopedContext = null;
			_manualSearchContextChange = true;
		}

		// 0 while the tabs are hidden: the window's one search context.
		private int getActiveTabId()
		{
			// With the tab strip hidden, the id is 0 even when a tab page exists.
			if (!tabControl.Visible || tabControl.SelectedTab == null)
				return 0;
			// Unlike selectedContext this is a direct cast, so every tab's Tag must be a
			// SearchContext or this throws.
			return ((SearchContext)tabControl.SelectedTab.Tag).id;
		}

		private SearchContext selectedContext()
		{
			// Null when no tab is selected or its Tag is not a SearchContext; callers check for
			// null.
			return tabControl.SelectedTab == null ? null : tabControl.SelectedTab.Tag as SearchContext;
		}

		// The query, results and history shown now, into a tab's context.
		private void populateNewSearchContext(SearchContext context)
		{
			context.query = searchBox.Text;
			// The caret and selection are kept so that showSearchContext can put them back.
			context.querySelectionStart = searchBox.SelectionStart;
			context.querySelectionLength = searchBox.SelectionLength;
			context.hits = _suggestTopDocCollector;
			context.resultListState = _resultsListState;
			// -1 when nothing is selected; showSearchContext skips any negative index.
			context.resultsSelectedIndex = _cur_result_selected() ? _cur_result_index() : -1;
			// 0 for an empty list or no top item; showSearchContext only scrolls for values above
			// 0.
			context.resultsTopIndex = resultsList.VirtualListSize > 0 && resultsList.TopItem != null ? resultsList.TopItem.Index : 0;
			context.numHitsText = _terms;
			context.warningMessage = _lastSearchText;
			// A new list, so later navigation in the window does not change the saved history;
			// showSearchContext copies it back the same way.
			context.history = new List<string>(_openFilePathnames);
			context.numForwards = _openFileCount;
		}

		// A tab's context, shown.
		private void showSearchContext(SearchContext context)
		{
			searchBox_setText(context.query, context.querySelectionStart, context.querySelectionLength);
			searchBox.Colourise();
			_suggestTopDocCollector = context.hits;
			_openFilePathnames = new List<string>(context.history);
			_openFileCount = context.numForwards;
			// A context marked RESULTS but holding no hits is shown as BLANK instead.
			setResultsListState(context.hits == null && context.resultListState == ResultsListState.RESULTS ? ResultsListState.BLANK : context.resultListState);
			_terms = context.numHitsText;
			_lastSearchText = context.warningMessage;
			// The saved index is checked against the list's size at this point, and an index
			// outside it is ignored.
			if (context.resultsSelectedIndex >= 0 && context.resultsSelectedIndex < resultsList.VirtualListSize)
				_select_cur_result(context.resultsSelectedIndex, 0);
			if (context.resultsTopIndex > 0 && context.resultsTopIndex < resultsList.VirtualListSize)
				resultsList.EnsureVisible(context.resultsTopIndex);
			// The spinner follows the shown tab's own isRunning, so going back to a tab whose
			// search is still running shows it again.
			updateLastQueryButtons();
			if (context.isRunning)
				showSpinnerAndStopButton();
			else
				hideSpinnerAndStopButton(false);
		}

		private void tabControl_SelectedIndexChanged(object sender, EventArgs ev)
		{
			// addTab and _removeTab set _openingTab and keep _priorSelectedTabIndex themselves, so
			// the handler stays out of their changes.
			if (_openingTab || CrashDialog.Disabled)
				return;
			try
			{
				// Saves the tab being left. The range check covers a stored index that no longer
				// names a page, and the inequality stops a reselect of the same tab from saving
				// over itself.
				if (_priorSelectedTabIndex >= 0 && _priorSelectedTabIndex < tabControl.TabCount && _priorSelectedTabIndex != tabControl.SelectedIndex)
					populateNewSearchContext((SearchContext)tabControl.TabPages[_priorSelectedTabIndex].Tag);
				// Order matters: the old tab is saved before the new one is shown. Reversed, the
				// new tab's state would be written into the old tab.
				_priorSelectedTabIndex = tabControl.SelectedIndex;
				SearchContext context = selectedContext();
				if (context != null)
					showSearchContext(context);
			}
			catch (Exception e)
			{
				CrashDialog.ReportFatal(e);
			}
		}

		// Keeps the current tab's results and query, and (openNewTab) goes on in a new tab.
		private void detachFromSearchContext(bool openNewTab = true)
		{
			SearchContext context = selectedContext();
			if (context != null)
			{
				populateNewSearchContext(context);
				// Stores whether a search is running, so the spinner comes back when this tab is
				// selected again.
				context.isRunning = _searching;
			}
			if (openNewTab)
				addTab(new SearchContext(), true);
		}

		private void createNewTab()
		{
			SearchContext context = selectedContext();
			// The current tab is saved first, because addTab's selection change is not saved by
			// the handler.
			if (context != null)
				populateNewSearchContext(context);
			addTab(new SearchContext(), false);
			// The new tab starts with an empty query and no results.
			searchBox_setText("");
			clearResults();
			searchBox.Focus();
		}

		private void newTabButton_Click(object sender, EventArgs ev)
		{
			// Returns without acting while crash reporting has disabled the window.
			if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
				return;
			try
			{
				createNewTab();
			}
			catch (Exception e)
			{
				CrashDialog.ReportFatal(e);
			}
		}

		// A tab for the context, selected; the current query and results stay shown in it.
		private void addTab(SearchContext context, bool keepShown)
		{
			// The title is the context's query or, when that is empty, the search box text,
			// trimmed and cut by _truncatePathnameForDisplay.
			TabPage page = new TabPage(_truncatePathnameForDisplay(context.query == "" ? searchBox.Text : context.query));
			page.Tag = context;
			page.ToolTipText = TAB_TOOLTIP;
			try
			{
				// While this is true, tabControl_SelectedIndexChanged returns early, so the tab
				// being left is not saved by it; callers save it before calling here.
				_openingTab = true;
				tabControl.TabPages.Add(page);
				tabControl.SelectedTab = page;
				// The new tab becomes the one the next selection change saves from.
				_priorSelectedTabIndex = tabControl.SelectedIndex;
			}
			finally
			{
				// In finally, so the handler is not left switched off if Add or the selection
				// throws.
				_openingTab = false;
			}
			// Done after selecting the page, so the new context takes the window's current query,
			// results and history.
			if (keepShown)
				populateNewSearchContext(context);
			// The tab strip appears only once there are two tabs; with one tab it stays hidden and
			// getActiveTabId gives 0.
			if (!tabControl.Visible && tabControl.TabCount > 1)
				_showTabs();
			_updateTabWidths();
		}

		private void _removeTab(int tabIndex)
		{
			SearchContext context = tabControl.TabPages[tabIndex].Tag as SearchContext;
			// A running search for the tab is cancelled by the tab's id before its page is
			// removed.
			if (context != null && context.isRunning && _index != null)
				_index.cancelSearch(context.id);
			bool wasSelected = tabIndex == tabControl.SelectedIndex;
			try
			{
				_openingTab = true;
				tabControl.TabPages.RemoveAt(tabIndex);
				// Selects the tab that moves into the removed slot, or the last one: removing
				// index 2 of 3 selects 1, and removing index 0 selects the former index 1. With no
				// tabs left this is Min(0, -1), i.e. -1.
				if (wasSelected)
					tabControl.SelectedIndex = Math.Min(tabIndex, tabControl.TabCount - 1);
				_priorSelectedTabIndex = tabControl.SelectedIndex;
			}
			finally
			{
				_openingTab = false;
			}
			// The removed tab's state is not saved. Only a newly selected tab is loaded, and
			// removing an unselected tab leaves the display as it was.
			if (wasSelected && selectedContext() != null)
				showSearchContext(selectedContext());
			// With one tab left the strip is hidden and the layout redone; searches then use id 0.
			if (tabControl.TabCount < 2)
			{
				tabControl.Visible = false;
				searchForm_Resize(this, EventArgs.Empty);
			}
			_updateTabWidths();
		}

		private void _updateTabLockDisplay(int tabIndex)
		{
			TabPage page = tabControl.TabPages[tabIndex];
			SearchContext context = (SearchContext)page.Tag;
			// Any leading ● and spaces are stripped so that toggling the lock never stacks
			// markers: "● foo" becomes "foo" and, when locked again, "● foo".
			string title = page.Text.TrimStart('\u25cf', ' ');
			page.Text = context.isLocked ? "\u25cf " + title : title;
			page.ToolTipText = (context.isLocked ? "Locked: searches go to another tab.\n" : "") + TAB_TOOLTIP;
			_updateTabWidths();
		}

		// The tab whose search this was shows its query as its title.
		private void startSearch(int tabId, string queryText)
		{
			// Tabs are found by context id, not by position, so a search that ends after tabs have
			// moved still renames the right page.
			foreach (TabPage page in tabControl.TabPages)
				if (((SearchContext)page.Tag).id == tabId)
				{
					string title = _truncatePathnameForDisplay(queryText);
					// Keeps the lock marker in the same form as _updateTabLockDisplay.
					page.Text = ((SearchContext)page.Tag).isLocked ? "\u25cf " + title : title;
				}
			_updateTabWidths();
		}

		private void _showTabs()
		{
			tabControl.Visible = true;
			searchForm_Resize(this, EventArgs.Empty);
		}

		private void _updateTabWidths()
		{
			// Rebuilt from scratch, one width per tab in tab order, measured with the tab
			// control's font; called after every title or tab-count change.
			_tabItemWidths.Clear();
			for (int i = 0; i < tabControl.TabCount; i++)
				_tabItemWidths.Add(TextRenderer.MeasureText(tabControl.TabPages[i].Text, tabControl.Font).Width);
			tabControl.Invalidate();
		}

		private static string _truncatePathnameForDisplay(string text)
		{
			text = text.Trim();
			// At most 30 characters: 31 or more become the first 27 plus "...", so a 40-character
			// query shows as 30 and one of exactly 30 stays whole.
			return text.Length <= 30 ? text : text.Substring(0, 27) + "...";
		}

		private void updateUIToClearSearch()
		{
			clear_cur_result();
			_terms = "";
			_partialResults = false;
			resultsList.Invalidate();
		}

		private void refreshHistoryButtons()
		{
			// Needs at least two history entries beyond the _openFileCount ones: 5 paths with 2
			// counted leaves 3, so the button is enabled; 3 with 2 leaves 1, so it is disabled.
			toolStripButton6.Enabled = _openFilePathnames.Count - _openFileCount >= 2;
			toolStripButton7.Enabled = _openFileCount > 0;
		}

		private void _updateButtonStates()
		{
			refreshHistoryButtons();
		}

		// Buttons that act on results or an index follow the list and the index.
		private void _updateControlStates()
		{
			// The four result buttons work only while the list shows results, and the three index
			// menu items only while an index is open.
			bool hasResults = _resultsListState == ResultsListState.RESULTS;
			toolStripButton1.Enabled = hasResults;
			toolStripButton2.Enabled = hasResults;
			toolStripButton3.Enabled = hasResults;
			toolStripButton4.Enabled = hasResults;
			indexMenuItem3.Enabled = _index != null;
			indexMenuItem4.Enabled = _index != null;
			indexMenuItem5.Enabled = _index != null;
			refreshHistoryButtons();
			resultsList.Invalidate();
		}

		private void _updateColumns()
		{
			resizeHitColumn();
			resultsList.Invalidate();
		}

		private void _applySettings()
		{
			updateFonts();
		}

		// The docking hint, until it is dismissed.
		private void _onFirstRun()
		{
			// Shown until Settings.seenDockHint is set.
			panel1.Visible = !Settings.seenDockHint;
		}

		private void _deferredTimer_Tick(object sender, EventArgs ev)
		{
			// Stopped first so that each restart from deferMessages gives one tick.
			_deferredTimer.Stop();
			if (CrashDialog.Disabled)
				return;
			try
			{
				_resizeHandler();
				resizeHitColumn();
			}
			catch (Exception e)
			{
				CrashDialog.ReportNonFatal(e);
			}
		}

		// Keyboard navigation in the list puts off the deferred layout until it stops.
		private void deferMessages()
		{
			// The uint cast keeps the bit pattern once Environment.TickCount wraps to negative
			// values.
			_lastTickCount = (uint)Environment.TickCount;
			_deferredTimer.Stop();
			// Stop then start restarts the wait, so the deferred layout runs only after a full
			// interval with no call here.
			_deferredTimer.Start();
		}

		// A secondary index, chosen from its menu, is closed for this solution.
		private void indexMenuItem2_Click(object sender, EventArgs ev)
		{
			if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
				return;
			try
			{
				// The menu item's Tag holds the index number. Index 0 is never closed here, and
				// numbers from numIndexes() up do nothing.
				int n = (int)((ToolStripMenuItem)sender).Tag;
				if (_index == null || n < 1 || n >= _index.numIndexes())
					return;
				// The pathname is read before closeIndex(n), because it is needed afterwards to
				// find the saved entry.
				string indexPathname = _index.getIndex(n).primaryIndexPathname();
				_index.closeIndex(n);
				// Settings are loaded just before the edit and saved just after it, so the change
				// is made on the stored values.
				Settings.Load();
				List<SecondaryIndexEntry> entries = Settings.GetSecondaryIndexes(_addin.currentSolutionPathname);
				// If no saved entry matches, List.Remove finds nothing and the list is unchanged.
				entries.Remove(Settings.FindSecondaryIndex(entries, indexPathname));
				Settings.Save();
				onIndexChanged();
			}
			catch (Exception e)
			{
				CrashDialog.ReportFatal(e);
			}
		}

		// Add secondary index: an index chosen from the list opens beside the solution's own, and is kept in the settings.
		private void indexMenuItem1_Click(object sender, EventArgs ev)
		{
			// Nothing happens without an open index to add to.
			if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable) || _index == null)
				return;
			try
			{
				SecondaryIndexEntry entry;
				using (OpenIndex form = new OpenIndex(_index, true))
				{
					// Cancel or no chosen directory returns before anything changes. The entry is
					// built inside the using block because the dialog is disposed at its end.
					if (Misc.lShowDialog(form) != DialogResult.OK || form.selectedIndexDirectory() == null)
						return;
					entry = new SecondaryIndexEntry(_addin.currentSolutionPathname, form.selectedIndexDirectory(), form.isReadOnly(), "", "");
				}
				// The index is opened before the settings are touched, so an ESSIndexException
				// here leaves the saved list unchanged.
				_index.addIndex(new Index(this, entry.properties), false);
				Settings.Load();
				List<SecondaryIndexEntry> entries = Settings.GetSecondaryIndexes(entry.solutionPathname);
				entries.Add(entry);
				Settings.secondaryIndexes[entry.solutionPathname] = entries;
				Settings.Save();
				onIndexChanged();
			}
			catch (ESSIndexException e)
			{
				// The message appears only when the exception has not already informed the user.
				if (!e._userInformed)
					MessageBox.Show("The index could not be opened.", Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception e)
			{
				CrashDialog.ReportFatal(e);
			}
		}

		private void manageIndexesMenuItem_Click(object sender, EventArgs ev)
		{
			using (ManageIndex form = new ManageIndex(this, _index))
				Misc.lShowDialog(form);
			// Runs whatever the dialog returned.
			onIndexChanged();
		}

		// The Folder header sorts by folder, the other way on a second click; the File header goes round file and extension, each both ways.
		private void resultsList_ColumnClick(object sender, ColumnClickEventArgs ev)
		{
			// Starts from the saved order. Folder toggles FolderAscending and FolderDescending,
			// and any other order goes to FolderAscending. File cycles FileAscending →
			// FileDescending → ExtensionAscending → ExtensionDescending → FileAscending, and from
			// a folder order its first click gives FileAscending.
			SortOrder order = Settings.sortOrder;
			if (ev.Column == (int)Cols.FOLDER)
				order = order == SortOrder.FolderAscending ? SortOrder.FolderDescending : SortOrder.FolderAscending;
			else if (ev.Column == (int)Cols.FILE)
				order = order == SortOrder.FileAscending ? SortOrder.FileDescending : order == SortOrder.FileDescending ? SortOrder.ExtensionAscending
					: order == SortOrder.ExtensionAscending ? SortOrder.ExtensionDescending : SortOrder.FileAscending;
			else
				return;
			// The new order is only passed to performSearch, which runs the query again; without
			// an index nothing happens.
			if (_index != null)
				performSearch(searchBox.Text, order, false);
		}

		// The export format's <folder>, <file>, <line> and <hit> as the text writer's placeholders.
		private static string exportLineFormat()
		{
			return Settings.exportFormat.Replace("<folder>", ESSConstants.PATH_LINE_CONST + "%").Replace("<file>", ESSConstants.PATH_LINE_CONST + "^")
				.Replace("<line>", ESSConstants.PATH_LINE_CONST + "&").Replace("<hit>", ESSConstants.PATH_LINE_CONST + "()");
		}

		private void copyHitsToClipboard(int start, int count)
		{
			using (StringWriter writer = new StringWriter())
			{
				// Writes count hits starting at position start in the current hit collection, in
				// the export format.
				SearchResults.writeTextResults(_suggestTopDocCollector, writer, exportLineFormat(), false, Settings.verbosity, start, count,
					_pathnameToResultsSettings, _searchResultByDocNum);
				// Trailing line breaks are trimmed, and an empty result leaves the clipboard
				// alone; Clipboard.SetText rejects an empty string.
				string text = writer.ToString().TrimEnd('\r', '\n');
				if (text != "")
					Clipboard.SetText(text);
			}
		}

		private void copySelectedHitToClipboard()
		{
			// Copies just the selected hit, and only while the list shows results.
			if (_resultsListState == ResultsListState.RESULTS && _cur_result_selected())
				copyHitsToClipboard(_cur_result_index(), 1);
		}

		public void CopyAllHitsToClipboard()
		{
			// Copies hits 0 to length()-1; nothing is copied without results or a hit collection.
			if (_resultsListState == ResultsListState.RESULTS && _suggestTopDocCollector != null)
				copyHitsToClipboard(0, _suggestTopDocCollector.length());
		}
	}
}
