/*
 * Drives the search panel: it turns an editor selection, or the word at the caret, into a query,
 * runs the query on a background thread, and moves through the hits. onGoToESS builds the query
 * text and either searches in the current tab or, when a snapshot context already exists, re-runs
 * the snapshot and the new query as separate tab searches. performSearch cancels a running search
 * and retries, otherwise starts doSearch_thread, whose result returns through doSearch_callback to
 * the visible list or to a background tab's SearchContext. The _searching flag, set and cleared by
 * the spinner methods, decides whether a new search must first cancel the old one. A separate
 * suggest thread waits on _searchThreadStarted and _shutDownThread and posts suggestions back with
 * BeginInvoke.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Win32;

using ZetaLongPaths;

using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;

using Lucene.Net.Analysis;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;

using log4net; 
using log4net.Config;

using SolmeriaOpLock;

namespace PelneLin {
	public partial class SearchForm : UserControlWithSensibleFont {
		
		/// <summary>
		/// Parses text with the current settings' flags and returns only the collected parts; both
		/// flag outputs and the error text are discarded.
		/// </summary>
		public static List<ESSQueryPart> _getQueryParts(String text) {
			ESSQueryParser parser = new ESSQueryParser(Settings.isPhrase, Settings.isCaseSensitive, Settings.isLoose, Settings.isFuzzy);
			List<ESSQueryPart> queryParts = new List<ESSQueryPart>();
			bool b;
			string error;
			
			parser.parse(null, null, text, "", null, null, null, queryParts, out b, out b, out error);
			return queryParts;
		}
		
		public void postCreate() {
			// call this after ctor and after AdjustFontSize has been called
			
			// need to delay this call because the toolstrip messes up the focus when the SearchForm object is created
			searchBox.Focus();
		}
		
		/// <summary>
		/// Same as the three-argument overload, with substring wrapping turned off.
		/// </summary>
		public void onGoToESS(bool doSearch, bool doFileColon) {
			onGoToESS(doSearch, doFileColon, false);
		}
		
		/// <summary>
		/// Seeds the search box from the editor and optionally searches; doFileColon instead leaves
		/// the box ready for a file:/ filter, and doSubstring wraps a plain word in wildcards.
		/// </summary>
		public void onGoToESS(bool doSearch, bool doFileColon, bool doSubstring) {
			
			_log.Debug("onGoToESS start, doSearch=" + (doSearch ? "true" : "false") + ", doFileColon=" + (doFileColon ? "true" : "false")
				+ ", doSubstring=" + (doSubstring ? "true" : "false") + "\n");
			
			onActivity();
			
			string testString = "";
			// True only when a snapshot context existed before this call; a snapshot created
			// further down in this same call does not set it.
			bool alwaysInNewTab = (_priorScopedContext != null);

			if (doSearch || doFileColon) {
				// if we're searching (i.e. showing results) don't do anything on a locked tab - switch to next tab instead
				SearchContext cx = (SearchContext)(tabControl.TabPages[tabControl.SelectedIndex].Tag);
				if (cx.isLocked) {
					// Walks forward from the tab after the current one, wrapping to 0, until an
					// unlocked tab appears or the walk is back at the start; e.g. with tabs 1 and
					// 2 locked and 1 selected, i goes 2 then 0, and tab 0 is selected.
					int i = tabControl.SelectedIndex;
					do {
						i = i + 1;
						if (i == tabControl.TabPages.Count) i = 0;
						cx = (SearchContext)(tabControl.TabPages[i].Tag);
					} while (cx.isLocked && i != tabControl.SelectedIndex);
					if (i != tabControl.SelectedIndex) {
						tabControl.SelectedIndex = i;
					} else {
						// all tabs are locked; have to open a new one
						detachFromSearchContext(false);
						createNewTab();
						_manualSearchContextChange = true;
						// The freshly created tab is the target, so the snapshot path near the end
						// is skipped.
						alwaysInNewTab = false;
					}
				}
			}

			if (doSearch) {
				if (_priorScopedContext == null && !_manualSearchContextChange) {
					// Snapshot of the current tab's search, marked not running; it is only created
					// while no manual context change has been recorded.
					_priorScopedContext = new SearchContext();
					populateNewSearchContext(_priorScopedContext);
					_priorScopedContext.isRunning = false;
				}
				
				// see if there's a selection in the document
				string selection = "";
				bool isLispFile = false;
				EnvDTE.TextSelection textSelection = null;
				// Any failure reading the active document is swallowed; selection stays empty, and
				// if textSelection is still null the caret-word fallback is skipped too.
				try {
					EnvDTE.Document doc = dte.ActiveDocument;
					textSelection = (EnvDTE.TextSelection)doc.Selection;
					selection = textSelection.Text.Trim();

					if (doc.FullName != null) {
						String path = doc.FullName.ToLowerInvariant();
						isLispFile = path.EndsWith(".lsp") || path.EndsWith(".lisp");
					}
				} catch (System.Exception) {
				}
				if (selection != "") {
					testString = selection;
					// A selection holding a space, star or backslash, starting with a quote, plus
					// or minus, or starting with a filter prefix is quoted, with inner quotes
					// doubled and each star split out; e.g. a*b becomes "a"*"b". testString[0] is
					// safe because the selection is non-empty.
					if (testString.IndexOf(' ') != -1 || testString.IndexOf('*') != -1 || testString.IndexOf('\\') != -1 || testString[0] == '"' || testString[0] == '+' || testString[0] == '-'
						 || testString.StartsWith("file:") || testString.StartsWith("path:") || testString.StartsWith("file_case:") || testString.StartsWith("path_case:"))
						testString = "\"" + testString.Replace("\"", "\"\"").Replace("*", "\"*\"") + "\"";
				} else if (textSelection != null) {
					// With no selection, the word at the caret is used only if testIfNiceSelection
					// accepts it.
					selection = getTextAroundDocumentCursor(textSelection, isLispFile);
					if (testIfNiceSelection(selection, isLispFile)) testString = selection;
				}
			}

			// remove unnecessary quotes around a simple query
			Regex regexQuoted = new Regex("^\\s*(-?)\"([^ ()|&*!+~-][^ ()|&*!+~]*)\"[ ]*", RegexOptions.IgnoreCase);
			// The pattern matches an optional minus and then a single quoted token without spaces
			// or operators at the start of the text; testString is replaced by that token in
			// quotes, so the minus and anything after the token are dropped, e.g. -"foo" bar
			// becomes "foo". If trimming leaves the token empty, only the captured minus or
			// nothing remains.
			Match match = regexQuoted.Match(testString);
			if (match.Success) {
				testString = "\"" + match.Groups[2].Value.Trim() + "\"";
				if (testString == "\"\"") testString = match.Groups[1].Value;
			}

			if (testString != "") {
				if (doSubstring) {
					// Only an unquoted term that starts and ends with a letter or digit is
					// wrapped, e.g. foo becomes *foo*.
					if (testString[0] != '"' && IsLetterOrDigitNET4.IsLetterOrDigit(testString[0]) && IsLetterOrDigitNET4.IsLetterOrDigit(testString[testString.Length - 1]))
						testString = "*" + testString + "*";
				}
				// Filter parts already in the search box are kept. If the box also held a query
				// term, the result is the filters followed by the new term, with the new term
				// selected; e.g. filters "X " plus "baz" gives "X baz", selecting from 2 for 3.
				// With no query term, the whole box is replaced.
				List<ESSQueryPart> queryParts = _getQueryParts(searchBox.Text);
				String filters = "";
				bool positiveTermPresent = false;
				foreach (ESSQueryPart queryPart in queryParts) {
					if (queryPart.type == ESSQueryPartType.QP_POSITIVE_FILTER || queryPart.type == ESSQueryPartType.QP_NEGATIVE_FILTER) filters = filters + queryPart.text + " ";
					else if (queryPart.type == ESSQueryPartType.QP_QUERY) positiveTermPresent = true;
				}

				if (!positiveTermPresent) searchBox_setText(testString);
				else searchBox_setText(filters + testString, filters.Length, testString.Length);
			}

			// A snapshot existed before this call, so the current tab's context is detached and
			// startSearch is called for the new text. When a search is running, the old tab gets
			// the snapshot's query and caret and its context is renumbered; otherwise the snapshot
			// context is put back on the old tab page and searched as well.
			if (doSearch && alwaysInNewTab) {
				TabPage currTab = tabControl.SelectedTab;
				SearchContext cx = currTab.Tag as SearchContext;
				if (_searching) {
					int newCxId = getActiveTabId();
					detachFromSearchContext(false);
					cx.query = _priorScopedContext.query;
					cx.querySelectionStart = _priorScopedContext.querySelectionStart;
					cx.querySelectionLength = _priorScopedContext.querySelectionLength;
					(tabControl.SelectedTab.Tag as SearchContext).id = newCxId;

					cx.isRunning = false;
					startSearch(getActiveTabId(), testString);
					clearResults();
					cx.newId();
				} else {
					detachFromSearchContext(false);
					startSearch(getActiveTabId(), testString);
					currTab.Tag = _priorScopedContext;
					startSearch(_priorScopedContext.id, _priorScopedContext.query);
				}

				searchBox.Focus();
				// Clearing the snapshot and recording a manual change stops the next call from
				// creating a new snapshot. The early return skips the colour flash and
				// doSearchNow.
				_priorScopedContext = null;
				_manualSearchContextChange = true;
				return; // avoid below stuff
			}
		
			searchBox.Focus();  // <-- essential for VS2010, don't know why
			
			// Starts the yellow flash: the blue component begins at 0 and
			// searchBoxColourTimer_tick raises it until the box is back to normal.
			_searchBoxColourBlueStart = 0;
			searchBox.BackColor = Color.FromArgb(255, 255, _searchBoxColourBlueStart);
			timer5.Enabled = true;
			
			if (doSearch && testString != "") {
				_log.Debug("Doing search now\n");
				doSearchNow();
			} else if (doFileColon) {
				_log.Debug("Selecting file:/ part of search box, hopefully\n");
				// Caret index 5 sits between "file:" and "/".
				searchBox_setText("file:/", 5, 0);
			}
		}
		
		/// <summary>
		/// Tries the word to the left of the caret first, then the word to the right, and returns
		/// empty when neither passes testIfNiceSelection.
		/// </summary>
		private string getTextAroundDocumentCursor(EnvDTE.TextSelection textSelection, bool isNaughtyLisp) {
			string thisText = getTextAroundDocumentCursorSpecificToDirection(textSelection, true, isNaughtyLisp);
			if (!testIfNiceSelection(thisText, isNaughtyLisp)) {
				thisText = getTextAroundDocumentCursorSpecificToDirection(textSelection, false, isNaughtyLisp);
				if (!testIfNiceSelection(thisText, isNaughtyLisp)) thisText = String.Empty;
			}
			return thisText;
		}
		
		/// <summary>
		/// Returns the text around the caret on its line. Text inside a pair of doubled single
		/// quotes is returned with both delimiters. In Lisp files, a re_getFileDef match covering
		/// the caret is returned. Otherwise the word found by WordLeft or WordRight is returned,
		/// and the edit point is moved back afterwards.
		/// </summary>
		private string getTextAroundDocumentCursorSpecificToDirection(EnvDTE.TextSelection textSelection, bool searchOnLeftSide, bool isNaughtyLisp) {
			EnvDTE.EditPoint ep = textSelection.ActivePoint.CreateEditPoint();
			EnvDTE.EditPoint tmp = ep.CreateEditPoint();
			// LineCharOffset is 1-based, so charOffset is a 0-based index into lineText.
			int charOffset = tmp.LineCharOffset - 1;
			tmp.StartOfLine();
			EnvDTE.TextPoint s1 = tmp.CreateEditPoint();
			tmp.EndOfLine();
			string lineText = tmp.GetText(s1);

			// move back to the original position
			tmp.MoveToPoint(ep);

			int p = 0;
			for (;;) {
				// Scans quote pairs from the left; e.g. in a ''xy'' b with the caret at 4, i1=2
				// and i2=6, and since 4 lies in [2,8) the result is ''xy''. The loop stops when
				// the next pair opens after the caret or has no closing pair.
				int i1 = lineText.IndexOf("''", p);
				if (i1 == -1 || charOffset < i1) {
					break;
				}
				int i2 = lineText.IndexOf("''", i1 + 2);
				if (i2 == -1) {
					break;
				}
				// check whether we are between i1 and i2+2
				if (charOffset >= i1 && charOffset < i2 + 2) {
					return lineText.Substring(i1, i2 + 2 - i1);
				}
				p = i2 + 2;
			}
			if (isNaughtyLisp) {
				foreach (Match m in re_getFileDef.Matches(lineText)) {
					// The end bound is inclusive, so a caret just past the match still selects it.
					if (charOffset >= m.Index && charOffset <= m.Index + m.Length) {
						return lineText.Substring(m.Index, m.Length);
					}
				}
			}
			
			// When the neighbouring character is a quote or a line break, or when the right side
			// was requested, the word to the right of the caret is taken instead of the word to
			// the left.
			string nextChar = tmp.GetText(-1);
			if (searchOnLeftSide && nextChar != "\"" && nextChar != "\r" && nextChar != "\n") {
				tmp.WordLeft();
				s1 = tmp.CreateEditPoint();
				tmp.WordRight();
			} else {
				tmp.WordRight();
				s1 = tmp.CreateEditPoint();
				tmp.WordLeft();
			}
			string word = tmp.GetText(s1).Trim();
			
			// move back to the original position
			tmp.MoveToPoint(ep);

			return word;
		}
		
		/// <summary>
		/// Accepts text of at least 2 characters starting with an underscore, a hash, a letter or a
		/// digit, or text of at least 4 characters starting with two backquotes. In Lisp files it
		/// also accepts a re_getFileDef match. E.g. "x" is false and "ab" is true. Empty text fails
		/// early, because the length test short-circuits before s[0] is read.
		/// </summary>
		private bool testIfNiceSelection(string text, bool isNaughtyLisp) {
			string s = text.Trim();
			if (s.Length <= 1
				 || (s[0] != '_' && s[0] != '#' && !IsLetterOrDigitNET4.IsLetterOrDigit(s[0]))
				 ) {
				if (s.Length < 4 || s[0] != '`' || s[1] != '`') {
					if (isNaughtyLisp && s.Length >= 1) {
						return re_getFileDef.Match(s).Success;
					} else {
						return false;
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Each tick adds 40 to blue: 40, 80, 120, 160, then 200 is raised to 255 and the timer
		/// stops, so 5 ticks in all. In dark mode the last tick restores the dark background. The
		/// first tick also refocuses the box and puts the caret back inside file:/.
		/// </summary>
		private void searchBoxColourTimer_tick(object sender, System.EventArgs e) {
			if (!CrashDialog.Disabled) {
				try {
					bool justStarted = (_searchBoxColourBlueStart == 0);
					_searchBoxColourBlueStart += 40;
					if (_searchBoxColourBlueStart >= 200) {
						_searchBoxColourBlueStart = 255;
						timer5.Enabled = false;
					}
					if (_isDark && _searchBoxColourBlueStart == 255) searchBox.BackColor = _darkControlBG;
					else searchBox.BackColor = Color.FromArgb(255, 255, _searchBoxColourBlueStart);
					if (justStarted) {
						searchBox.Focus();
						if (searchBox.Text == "file:/") searchBox.Select(5, 0);
					}
				} catch (System.Exception x) {
					CrashDialog.ReportNonFatal(x);
				}
			}
		}

		/// <summary>
		/// Selects the hit and then opens its file at the chosen position.
		/// </summary>
		private void select_cur_result(int i, int subindex) {
			onActivity();
			
			_select_cur_result(i, subindex);
			_gotoFileLine();
		}
		
		private void _select_cur_result(int i, int subindex) {
			_select_cur_result(i, subindex, false);
		}
		
		/// <summary>
		/// A subindex of -1 means the last position in hit i. The chosen position is stored in
		/// _searchResultIndexByDocNum, and the cached list item is rebuilt so the redraw shows that
		/// position.
		/// </summary>
		private void _select_cur_result(int i, int subindex, bool matchToTop) {
			if (subindex == -1) subindex = _suggestTopDocCollector.positions(i).Count - 1;
			if (_cur_result_selected()) {
				int old_cur_result_index = _cur_result_index();
				resultsList.Items[old_cur_result_index].Selected = false;
				resultsList.Items[old_cur_result_index].Focused = false;
			}
			
			resultsList.Items[i].Selected = true;
			resultsList.Items[i].Focused = true;
			resultsList.EnsureVisible(i);
			if (matchToTop) {
				resultsList.TopItem = resultsList.Items[i];
				resultsList.TopItem = resultsList.Items[i];
			}
			
			_searchResultIndexByDocNum[i] = subindex;
			_searchResultByDocNum.Remove(i);
			SearchFormResultItem resultEntry = getResultsListItem(i, true);
			_searchResultByDocNum[i] = resultEntry;
			
			resultsList.RedrawItems(i, i, true);
			resultsList.Update();
		}
		
		private bool _cur_result_selected() {
			return (resultsList.SelectedIndices.Count > 0);
		}
		
		private int _cur_result_index() {
			return resultsList.SelectedIndices[0];
		}
		
		private void clear_cur_result() {
			resultsList.SelectedIndices.Clear();
		}
		
		/// <summary>
		/// With no selection, jumps to the last position of the last hit. Otherwise it steps back
		/// one position inside the hit, or moves to the previous hit's last position, and does
		/// nothing at the first position of hit 0. TryGetValue leaves 0 for a hit with no stored
		/// position.
		/// </summary>
		public void PreviousResult() {
			if (_resultsListState == ResultsListState.RESULTS && resultsList.VirtualListSize > 0) {
				if (!_cur_result_selected()) {
					select_cur_result(resultsList.VirtualListSize - 1, -1);
				} else {
					int subresult = 0;
					_searchResultIndexByDocNum.TryGetValue(_cur_result_index(), out subresult);
					if (subresult > 0) {
						select_cur_result(_cur_result_index(), subresult-1);
					} else {
						if (_cur_result_index() > 0) select_cur_result(_cur_result_index() - 1, -1);
					}
				}
			}
		}
		
		/// <summary>
		/// The mirror of PreviousResult: with no selection, jumps to the first position of hit 0;
		/// at the last position of a hit, moves to the next hit's first position; at the very end,
		/// does nothing.
		/// </summary>
		public void NextResult() {
			if (_resultsListState == ResultsListState.RESULTS && resultsList.VirtualListSize > 0) {
				if (!_cur_result_selected()) {
					select_cur_result(0, 0);
				} else {
					int subresult = 0;
					_searchResultIndexByDocNum.TryGetValue(_cur_result_index(), out subresult);
					if (subresult < _suggestTopDocCollector.positions(_cur_result_index()).Count-1) {
						select_cur_result(_cur_result_index(), subresult+1);
					} else {
						if (_cur_result_index() < resultsList.VirtualListSize - 1) select_cur_result(_cur_result_index() + 1, 0);
					}
				}
			}
		}
		
		public void PreviousFile() {
			if (_resultsListState == ResultsListState.RESULTS && resultsList.VirtualListSize > 0) {
				if (!_cur_result_selected()) {
					int i = resultsList.VirtualListSize-1;
					// Walks back to the nearest hit flagged as first for its file. From a later
					// hit inside a file this lands on that file's first hit; from a file's first
					// hit it lands on the previous file's first hit.
					while (!_suggestTopDocCollector.isFirstForFile(i)) { i--; }
					select_cur_result(i, 0);
				} else {
					if (_cur_result_index() > 0) {
						int i = _cur_result_index()-1;
						while (!_suggestTopDocCollector.isFirstForFile(i)) { i--; }
						select_cur_result(i, 0);
					}
				}
			}
		}
		
		public void NextFile() {
			int len = resultsList.VirtualListSize;
			if (_resultsListState == ResultsListState.RESULTS && len > 0) {
				if (!_cur_result_selected()) {
					select_cur_result(0, 0);
				} else {
					if (_cur_result_index() < len - 1) {
						int i = _cur_result_index()+1;
						// Bounded by len, so when no later file exists the selection stays where
						// it is.
						while (i < len && !_suggestTopDocCollector.isFirstForFile(i)) { i++; }
						if (i < len) select_cur_result(i, 0);
					}
				}
			}
		}
		
		/// <summary>
		/// Background loop. It waits for a request or shutdown; after suggestReaderIdleSeconds with
		/// no signal it closes the suggest reader and keeps waiting.
		/// </summary>
		private void suggestThread() {
			if (!CrashDialog.Disabled) {
				try {
					while (true) {
						_log.Info("suggest thread, waiting..");
						
						WaitHandle[] handles = { _searchThreadStarted, _shutDownThread };
						int n = WaitHandle.WaitAny(handles, 1000 * suggestReaderIdleSeconds);
						
						if (n == WaitHandle.WaitTimeout) {
							_index.closeSuggestThreadReader();
						} else {
							// Shutdown wins even when the start event was the one signalled.
							if (n == 1 || _shutDownThread.WaitOne(0, false)) {
								_log.Info("suggest thread, ABORT");
								_shutDownThread.Reset();
								break;
							}

							// Reset before building suggestions, so a request posted meanwhile
							// sets the event again and is picked up.
							_searchThreadStarted.Reset();

							SuggestRequest request = _suggestRequest;
							List<string> suggestions = null;
							try {
								suggestions = _index.buildSuggestions(request, _searchThreadStarted);
							} catch (System.IO.IOException) {
							} catch (System.OutOfMemoryException) {
							}

							// IO and out-of-memory failures leave suggestions null, which clears
							// _searchAllFiles.
							if (suggestions == null) {
								_searchAllFiles = false;
							} else {
								// performSearch sets _resultsReady, so suggestions are not posted
								// once a real search has begun; an InvalidOperationException from
								// BeginInvoke is ignored.
								if (!_resultsReady.WaitOne(0, false)) {
									if (!_shutDownThread.WaitOne(0, false)) {
										displaySuggestions del = new displaySuggestions(_showSuggestions);
										try {
											this.BeginInvoke(del, new object[] { suggestions });
										} catch (System.InvalidOperationException) { }
									}
								}
							}
						}
					}
				} catch (System.Exception ex) {
					CrashDialog.ReportFatal(ex);
				}
			}
			// Runs on every exit, including after a fatal report, so shutdown code waiting on
			// _searchThreadFinished is released.
			_index.closeSuggestThreadReader();
			_log.Info("suggest thread, CLOSING");
			_searchThreadFinished.Set();
		}

		/// <summary>
		/// Any exception from the automation object yields null.
		/// </summary>
		private EnvDTE.Document getActiveDocument() {
			try {
				return dte.ActiveDocument;
			} catch {
				return null;
			}
		}

		private void doSearchNow() {
			performSearch(searchBox.Text, Settings.sortOrder, false);
		}
		
		/// <summary>
		/// For a new tab, the old tab's context keeps the query of the hits it was showing, with
		/// the caret at the end.
		/// </summary>
		private void doSearchNowInNewTab(bool isNewTab) {
			if (isNewTab) {
				TabPage currTab = tabControl.SelectedTab;
				string previousQuery = _suggestTopDocCollector != null ? _suggestTopDocCollector.queryText() : "";
				detachFromSearchContext();
				SearchContext cx = currTab.Tag as SearchContext;
				cx.query = previousQuery;
				cx.querySelectionStart = previousQuery.Length;
				cx.querySelectionLength = 0;
			}
			performSearch(searchBox.Text, Settings.sortOrder, true);
		}
		
		private void performSearch(String queryText, SortOrder sortOrder, bool allowAutoOpen) {
			performSearch(queryText, sortOrder, allowAutoOpen, getActiveTabId());
		}
		
		/// <summary>
		/// While a search is running, cancels it for tabId and retries every 25 ms through a
		/// one-shot timer until _searching clears. Stopping an earlier pending timer first means
		/// only the latest query is retried.
		/// </summary>
		private void performSearch(String queryText, SortOrder sortOrder, bool allowAutoOpen, int tabId) {
			if (_searchNowTimer != null) {
				_searchNowTimer.Stop();
				_searchNowTimer = null;
			}
			if (_searching) {
				_index.cancelSearch(tabId);
				this._searchNowTimer = new System.Windows.Forms.Timer();
				this._searchNowTimer.Interval = 25;
				this._searchNowTimer.Tick += delegate(object sender, EventArgs ev) {
					_searchNowTimer.Stop();
					this._searchNowTimer = null;
					performSearch(queryText, sortOrder, allowAutoOpen, tabId);
				};
				this._searchNowTimer.Start();
			} else {
				_lastQuery = queryText;
				_log.Info("performQuery : " + queryText + " ;\n");
				
				if (queryText == "file:/ crashtest" || queryText == "file:/ 1GFB1WB") {
					if (queryText == "file:/ crashtest") {
						int one = 1;
						int zero = 0;
						int crash = one / zero;
					} else {
						using (FSDirectory fsDir = FSDirectory.Open(new System.IO.DirectoryInfo("PelneLinMetaIndex"))) {
							using (IndexReader r = DirectoryReader.Open(fsDir)) {
							}
						}
					}
				}

				if (!Settings.CheckTrial()) {
					_log.Info("performQuery : no index ;\n");
					return;
				}

				if (_index == null) {
					MessageBox.Show(this, "Please create a search index using PelneLin > Options.", Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					setResultsListState(ResultsListState.NO_INDEX);
					return;
				}
				
				if (queryText.Trim() == "") {
					setResultsListState(ResultsListState.NO_QUERY);
					return;
				}

				try {
					loadEditorFont(dte);

					// Setting _resultsReady stops the suggest thread from posting suggestions over
					// the new results.
					_resultsReady.Set();
					_closeSuggestionBox();
					updateUIToClearSearch();
		
					Update();
		
					string currentPath = "";
					EnvDTE.Document currentDoc = getActiveDocument();
					if (currentDoc != null && currentDoc.FullName != null && currentDoc.FullName != "") currentPath = currentDoc.FullName;
					onLongActivity();

					// The spinner is shown only when the search belongs to the visible tab.
					if (tabId == getActiveTabId()) showSpinnerAndStopButton();
					
					bool makeHighlights = Settings.workLikeGrep;
					// The parser is built on the UI thread from the option buttons and handed to
					// the worker.
					ESSQueryParser parser = new ESSQueryParser(optionButton1.Checked, optionButton3.Checked, optionButton2.Checked, optionButton4.Checked);

					System.DateTime startTime = new System.DateTime();
					startTime = System.DateTime.Now;
					
					System.Threading.Thread thread = new System.Threading.Thread(delegate() {
						doSearch_thread(tabId, currentPath, queryText, sortOrder, allowAutoOpen, startTime, makeHighlights, parser);
					});
					thread.Start();
				} catch (System.OutOfMemoryException) {
					doSearch_callback(0, null, "", "", false, System.DateTime.Now, 1);
					hideSpinnerAndStopButton(true);
				}
			}
		}
		
		/// <summary>
		/// Receives finished hits. Null hits mean a memory failure: a count of 1 shows the general
		/// message, a larger count names how many results were shown (e.g. 1234567 is shown as
		/// 1,234,567), and 0 returns silently.
		/// </summary>
		private void doSearch_callback(int tabId, ESSHitCollector newHits, String queryText, String queryWarning, bool allowAutoOpen, System.DateTime startTime, int outOfMemoryCount) {
			onActivity();
			
			if (newHits == null) {
				if (outOfMemoryCount == 1) {
					string msg = "Sorry, the .NET framework was unable to allocate enough memory to display all of the results.\n";
					msg += "You'll just have to try again with less results, hoping that .NET can garbage collect some stuff before you search again.\n\nIf you try again repeatedly and you can't get it to work, please exit Visual Studio and try again.";
					MessageBox.Show(msg, "Out Of Memory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} else if (outOfMemoryCount > 0) { 
					string msg = "Sorry, the .NET framework was unable to allocate enough memory to display all of the results (almost)\n";
					msg += "This was only when displaying " + outOfMemoryCount.ToString("#,#");
					msg += " results so your search did not completely break.";
					if (!queryText.Contains("&") && queryText.Contains("*") && !Settings.isPhrase) msg += "\n\nThe narrowest wildcards are one or two character wildcards e.g. ?L* or ?LD? (anchor/scm and bdld/scm/crlt).";
					MessageBox.Show(msg, "Out Of Memory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}
			
			bool doUpdate = false;
			// When tabs are hidden, only tab id 0 updates the list; otherwise only the active
			// tab's id does. Any other result is stored in the matching tab's context and shown
			// later.
			if (!tabControl.Visible && tabId == 0) doUpdate = true;
			else if (tabControl.Visible && tabId == getActiveTabId()) doUpdate = true;
			
			if (!doUpdate) {
				foreach (TabPage tp in tabControl.TabPages) {
					SearchContext tag = tp.Tag as SearchContext;
					if (tag.id == tabId) {
						tag.isRunning = false;
						tag.hits = newHits;
						tag.resultListState = (newHits == null || newHits.length() == 0) ? ResultsListState.NO_HITS : ResultsListState.RESULTS;
						tag.resultsSelectedIndex = -1;
						tag.resultsTopIndex = 0;
						tag.numHitsText = resultsSummary(newHits, System.DateTime.Now.Ticks - startTime.Ticks);
						if (outOfMemoryCount > 0) tag.warningMessage = "Out of memory, results incomplete";
						else tag.warningMessage = queryWarning;
						pushSearchHistory(ref tag.history, ref tag.numForwards, queryText);
						
						startSearch(tabId, queryText);
						return;
					}
				}				
			} else {
			
				searchAsYouType = true;
				try {
	
					nullHits();
					_suggestTopDocCollector = newHits;
					_lastSearchText = queryWarning;
					
					// Settings are reloaded before the hit collector's sort order is saved, so the
					// write starts from the stored values.
					if (Settings.sortOrder != newHits.sortOrder()) {
						Settings.Load();
						Settings.sortOrder = newHits.sortOrder();
						Settings.Save();
					}
	
					_closeSuggestionBox();
					
					if (_suggestTopDocCollector == null || _suggestTopDocCollector.length() == 0) {
						setResultsListState(ResultsListState.NO_HITS);
					} else {
						setResultsListState(ResultsListState.RESULTS);
					
						// show time taken:
						_terms = resultsSummary(_suggestTopDocCollector, System.DateTime.Now.Ticks - startTime.Ticks);
					}
		
					pushSearchHistory(ref _openFilePathnames, ref _openFileCount, queryText);
					updateLastQueryButtons();
		
					startSearch(tabId, queryText);

					if (outOfMemoryCount > 0) {
						_lastSearchText = "Out of memory, results incomplete";
						searchAsYouType = false;
						resultsList.Invalidate();
						string msg = "Sorry, the .NET framework was unable to allocate enough memory to display all of the results, so some results are missing.";
						msg += "\n\nThe narrowest wildcards are one or two character wildcards e.g. ?L* or ?LD? (anchor/scm and bdld/scm/crlt).";
						MessageBox.Show(msg, "Out Of Memory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
	
					// A single hit is opened automatically when allowed: filter-only results
					// follow openSingleHitFilter, and others follow openSingleHitSearch.
					if (_suggestTopDocCollector != null && _suggestTopDocCollector.length() == 1 && allowAutoOpen) {
						if ((_suggestTopDocCollector.isIgnoringPositions() && Settings.openSingleHitFilter) || (!_suggestTopDocCollector.isIgnoringPositions() && Settings.openSingleHitSearch)) {
							select_cur_result(0, 0);
						}
					}
				} finally {
					// searchAsYouType is true only while the list is being refilled.
					searchAsYouType = false;
					resultsList.Invalidate();
				}
			}
		}
		
		private void searchTimer_tick(object sender, System.EventArgs ev) {
			if (!CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable)) {
				try {
					cancelTooltip();
					performSearch(searchBox.Text, Settings.sortOrder, true);
				} catch (System.Exception x) {
					CrashDialog.ReportFatal(x);
				}
			}
		}
		
		private void searchButton_click(object sender, System.EventArgs ev) {
			if (!CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable)) {
				try {
					doSearchNowInNewTab(true);
				} catch (System.Exception x) {
					CrashDialog.ReportFatal(x);
				}
			}
		}
		
		private void clearButton_click(object sender, System.EventArgs ev) {
			_log.Debug("entered cancel button action\n");
			
			if (!CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable)) {
				try {
					onActivity();
					
					if (_searching) _index.cancelSearch(getActiveTabId());
					else clearResults();
				} catch (System.Exception x) {
					CrashDialog.ReportFatal(x);
				}
			}
		}
		
		/// <summary>
		/// Forces a garbage collection only when more than 100000 hits are dropped.
		/// </summary>
		public void nullHits() {
			int n = _suggestTopDocCollector == null ? 0 : _suggestTopDocCollector.totalHitCount();
			_suggestTopDocCollector = null;
			if (n > 100000) System.GC.Collect();
		}
		
		public void clearResults() {
			cancelTooltip();
			updateUIToClearSearch();
			_lastSearchText = "";
			setResultsListState(ResultsListState.BLANK);
			nullHits();
		}
		
		/// <summary>
		/// Acts only on the first call, until the spinner is hidden. Spinner offsets scale with
		/// DPI; e.g. at 144 dpi the 19 px offset becomes 28 px from the box's right edge.
		/// </summary>
		public void showSpinnerAndStopButton() {
			if (!_searching) {
				toolStripButton5.Image = Properties.Resources.stop;
				toolStripButton5.Enabled = true;

				_buttonReenableTimer.Stop();
				float zoomFactor = _getDpi();
				searchBoxPicture.Left = searchBoxHost.Bounds.Left + searchBoxHost.Bounds.Width - (int)(19f * zoomFactor / 96d);
				searchBoxPicture.Top = toolStrip.Top + searchBoxHost.Bounds.Top + (int)(3f * zoomFactor / 96d);
				searchBoxPicture.BackColor = (_isDark ? _darkToolbarBG : System.Drawing.SystemColors.Window);
				searchBoxPicture.Image = _isDark ? Properties.Resources.search_spinner_dark : Properties.Resources.search_spinner;
				searchBoxPicture.Show();

				_searching = true;

			}
		}
		
		/// <summary>
		/// With delayClearResults, the clear button stays disabled until _buttonReenableTimer
		/// re-enables it. The finally block clears _searching even if the UI update throws.
		/// </summary>
		public void hideSpinnerAndStopButton(bool delayClearResults) {
			if (_searching) {
				try {
					searchBoxPicture.Hide();
					toolStripButton5.Image = _isDark ? Properties.Resources.dark_clear_search : Properties.Resources.table_delete_modified;
					if (delayClearResults) {
						toolStripButton5.Enabled = false;
						_buttonReenableTimer.Start();
					} else {
						toolStripButton5.Enabled = true;
					}
				} finally {
					_searching = false;
				}
			}
		}
		
		private void goSearchPrevious() {
			if (toolStripButton6.Enabled) {
				// With history [a,b,c] and _openFileCount 0 this reads index 1 (b) and sets the
				// count to 1; goSearchForwards then reads index 3-1=2 (c) and sets it back to 0.
				string text = _openFilePathnames[_openFilePathnames.Count - _openFileCount - 2];
				_closeSuggestionBox();
				searchBox_setText(text, text.Length);
				_openFileCount++;
				updateLastQueryButtons();
			}
		}
		
		private void goSearchForwards() {
			if (toolStripButton7.Enabled) {
				string text = _openFilePathnames[_openFilePathnames.Count - _openFileCount];
				_closeSuggestionBox();
				searchBox_setText(text, text.Length);
				_openFileCount--;
				updateLastQueryButtons();
			}
		}
		
		/// <summary>
		/// Removes every filter part from the search box, working from the last part back so that
		/// earlier startChar offsets stay valid. Each removed span includes the spaces after it. A
		/// cursor inside a span snaps to its start; a cursor after it shifts left by the span's
		/// length, e.g. a 7-character span at 2 moves a cursor at 10 to 3.
		/// </summary>
		private void stripOpsOutsideFilters() {
            int whitespaceLength = searchBox.Text.Length - searchBox.Text.TrimStart().Length;
			// The caret is converted to an index into the trimmed text.
			int cursorPos = Math.Max(0, searchBox.SelectionStart - whitespaceLength);
			string text = searchBox.Text.Trim();
			cursorPos = Math.Min(cursorPos, text.Length);
			List<ESSQueryPart> queryParts = _getQueryParts(text);
			for (int i = queryParts.Count - 1; i >= 0; i--) {
				ESSQueryPart queryPart = queryParts[i];
				if (queryPart.type == ESSQueryPartType.QP_NEGATIVE_FILTER || queryPart.type == ESSQueryPartType.QP_POSITIVE_FILTER) {
					int queryLength = queryPart.text.Length;
					while (queryPart.startChar + queryLength < text.Length && text[queryPart.startChar + queryLength] == ' ') {
						queryLength++;
					}
					if (cursorPos > queryPart.startChar) {
						if (cursorPos <= queryPart.startChar + queryLength) cursorPos = queryPart.startChar;
						else cursorPos -= queryLength;
					}
					text = text.Remove(queryPart.startChar, queryLength);
				}
			}
			text = text.Trim();
			if (text != searchBox.Text) {
				// don't register as activity!
				_loadingSettings = true;
				try {
					searchBox.SelectAll();
					searchBox.SelectedText = text;
					searchBox.Select(cursorPos, 0);
					searchBox.Colourise();
				} finally {
					_loadingSettings = false;
				}
			}
		}
		
		private void searchBox_setText(string text) { searchBox_setText(text, -1, -1); }
		private void searchBox_setText(string text, int newSelectionPos) { searchBox_setText(text, newSelectionPos, 0); }
		/// <summary>
		/// A selection position of -1 leaves the selection as the Text setter left it.
		/// </summary>
		private void searchBox_setText(string text, int newSelectionPos, int newSelectionLength) {
			// don't register as activity!
			_loadingSettings = true;
			try {
				searchBox.Text = text;
				if (newSelectionPos != -1) searchBox.Select(newSelectionPos, newSelectionLength);
			} finally {
				_loadingSettings = false;
			}
		}
		
		/// <summary>
		/// Always appends. If the query equals the entry numForwards steps back from the newest,
		/// numForwards grows by one; otherwise it resets to 0. E.g. [a,b] with numForwards 0 and
		/// query b gives [a,b,b] and numForwards 1.
		/// </summary>
		private static void pushSearchHistory(ref List<string> history, ref int numForwards, string queryText) {
			if (history.Count > 0 && queryText == history[history.Count - numForwards - 1]) numForwards++;
			else numForwards = 0;
			history.Add(queryText);
		}
		
		private void updateLastQueryButtons() { refreshHistoryButtons(); }
		
	}
}
