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
		
		public static List<ESSQueryPart> _getQueryParts(String text) {
			ESSQueryParser parser = new ESSQueryParser(Globals.regexOn, Globals.searchAsISelectOption, Globals.escClearsOption, Globals.boolButtonsOption);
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
		
		public void onGoToESS(bool doSearch, bool doFileColon) {
			onGoToESS(doSearch, doFileColon, false);
		}
		
		public void onGoToESS(bool doSearch, bool doFileColon, bool doSubstring) {
			
			_log.Debug("onGoToESS start, doSearch=" + (doSearch ? "true" : "false") + ", doFileColon=" + (doFileColon ? "true" : "false")
				+ ", doSubstring=" + (doSubstring ? "true" : "false") + "\n");
			
			onActivity();
			
			string testString = "";
			bool alwaysInNewTab = (_searchContextNextSearch != null);

			if (doSearch || doFileColon) {
				// if we're searching (i.e. showing results) don't do anything on a locked tab - switch to next tab instead
				SearchContext cx = (SearchContext)(_tabControl.TabPages[_tabControl.SelectedIndex].Tag);
				if (cx.isLocked) {
					int i = _tabControl.SelectedIndex;
					do {
						i = i + 1;
						if (i == _tabControl.TabPages.Count) i = 0;
						cx = (SearchContext)(_tabControl.TabPages[i].Tag);
					} while (cx.isLocked && i != _tabControl.SelectedIndex);
					if (i != _tabControl.SelectedIndex) {
						_tabControl.SelectedIndex = i;
					} else {
						// all tabs are locked; have to open a new one
						detachFromSearchContext(false);
						createNewTab();
						_manualSearchContextChange = true;
						alwaysInNewTab = false;
					}
				}
			}

			if (doSearch) {
				if (_searchContextNextSearch == null && !_manualSearchContextChange) {
					_searchContextNextSearch = new SearchContext();
					populateNewSearchContext(_searchContextNextSearch);
					_searchContextNextSearch.isRunning = false;
				}
				
				// see if there's a selection in the document
				string selection = "";
				bool isLispFile = false;
				EnvDTE.TextSelection textSelection = null;
				try {
					EnvDTE.Document doc = _dte.ActiveDocument;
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
					if (testString.IndexOf(' ') != -1 || testString.IndexOf('*') != -1 || testString.IndexOf('\\') != -1 || testString[0] == '"' || testString[0] == '+' || testString[0] == '-'
						 || testString.StartsWith("file:") || testString.StartsWith("path:") || testString.StartsWith("file_case:") || testString.StartsWith("path_case:"))
						testString = "\"" + testString.Replace("\"", "\"\"").Replace("*", "\"*\"") + "\"";
				} else if (textSelection != null) {
					selection = getTextAroundDocumentCursor(textSelection, isLispFile);
					if (testIfNiceSelection(selection, isLispFile)) testString = selection;
				}
			}

			// remove unnecessary quotes around a simple query
			Regex regexQuoted = new Regex("^\\s*(-?)\"([^ ()|&*!+~-][^ ()|&*!+~]*)\"[ ]*", RegexOptions.IgnoreCase);
			Match match = regexQuoted.Match(testString);
			if (match.Success) {
				testString = "\"" + match.Groups[2].Value.Trim() + "\"";
				if (testString == "\"\"") testString = match.Groups[1].Value;
			}

			if (testString != "") {
				if (doSubstring) {
					if (testString[0] != '"' && IsLetterOrDigitNET4.IsLetterOrDigit(testString[0]) && IsLetterOrDigitNET4.IsLetterOrDigit(testString[testString.Length - 1]))
						testString = "*" + testString + "*";
				}
				List<ESSQueryPart> queryParts = _getQueryParts(searchBox.Text);
				String filters = "";
				bool positiveTermPresent = false;
				foreach (ESSQueryPart queryPart in queryParts) {
					if (queryPart.type == ESSQueryPartType.QP_POSITIVE_FILTER || queryPart.type == ESSQueryPartType.QP_NEGATIVE_FILTER) filters = filters + queryPart.text + " ";
					else if (queryPart.type == ESSQueryPartType.QP_POSITIVE) positiveTermPresent = true;
				}

				if (!positiveTermPresent) searchBox_setText(testString);
				else searchBox_setText(filters + testString, filters.Length, testString.Length);
			}

			if (doSearch && alwaysInNewTab) {
				TabPage currTab = _tabControl.SelectedTab;
				SearchContext cx = currTab.Tag as SearchContext;
				if (_searching) {
					int newCxId = getActiveTabId();
					detachFromSearchContext(false);
					cx.query = _searchContextNextSearch.query;
					cx.querySelectionStart = _searchContextNextSearch.querySelectionStart;
					cx.querySelectionLength = _searchContextNextSearch.querySelectionLength;
					(_tabControl.SelectedTab.Tag as SearchContext).id = newCxId;

					cx.isRunning = false;
					startSearch(getActiveTabId(), testString);
					clearResults();
					cx.newId();
				} else {
					detachFromSearchContext(false);
					startSearch(getActiveTabId(), testString);
					currTab.Tag = _searchContextNextSearch;
					startSearch(_searchContextNextSearch.id, _searchContextNextSearch.query);
				}

				searchBox.Focus();
				_searchContextNextSearch = null;
				_manualSearchContextChange = true;
				return; // avoid below stuff
			}
		
			searchBox.Focus();  // <-- essential for VS2010, don't know why
			
			_searchBoxColourBlueStart = 0;
			searchBox.BackColor = Color.FromArgb(255, 255, _searchBoxColourBlueStart);
			_searchBoxColourTimer.Enabled = true;
			
			if (doSearch && testString != "") {
				_log.Debug("Doing search now\n");
				doSearchNow();
			} else if (doFileColon) {
				_log.Debug("Selecting file:/ part of search box, hopefully\n");
				searchBox_setText("file:/", 5, 0);
			}
		}
		
		private string getTextAroundDocumentCursor(EnvDTE.TextSelection textSelection, bool isNaughtyLisp) {
			string thisText = getTextAroundDocumentCursorSpecificToDirection(textSelection, true, isNaughtyLisp);
			if (!testIfNiceSelection(thisText, isNaughtyLisp)) {
				thisText = getTextAroundDocumentCursorSpecificToDirection(textSelection, false, isNaughtyLisp);
				if (!testIfNiceSelection(thisText, isNaughtyLisp)) thisText = String.Empty;
			}
			return thisText;
		}
		
		private string getTextAroundDocumentCursorSpecificToDirection(EnvDTE.TextSelection textSelection, bool searchOnLeftSide, bool isNaughtyLisp) {
			EnvDTE.EditPoint ep = textSelection.ActivePoint.CreateEditPoint();
			EnvDTE.EditPoint tmp = ep.CreateEditPoint();
			int charOffset = tmp.LineCharOffset - 1;
			tmp.StartOfLine();
			EnvDTE.TextPoint s1 = tmp.CreateEditPoint();
			tmp.EndOfLine();
			string lineText = tmp.GetText(s1);

			// move back to the original position
			tmp.MoveToPoint(ep);

			int p = 0;
			for (;;) {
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
					if (charOffset >= m.Index && charOffset <= m.Index + m.Length) {
						return lineText.Substring(m.Index, m.Length);
					}
				}
			}
			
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
		
		private void searchBoxColourTimer_tick(object sender, System.EventArgs e) {
			if (!UIGuard.isSuspended) {
				try {
					bool justStarted = (_searchBoxColourBlueStart == 0);
					_searchBoxColourBlueStart += 40;
					if (_searchBoxColourBlueStart >= 200) {
						_searchBoxColourBlueStart = 255;
						_searchBoxColourTimer.Enabled = false;
					}
					if (_isDark && _searchBoxColourBlueStart == 255) searchBox.BackColor = _darkControlBG;
					else searchBox.BackColor = Color.FromArgb(255, 255, _searchBoxColourBlueStart);
					if (justStarted) {
						searchBox.Focus();
						if (searchBox.Text == "file:/") searchBox.Select(5, 0);
					}
				} catch (System.Exception x) {
					UIGuard.reportTimerException(x);
				}
			}
		}

		private void select_cur_result(int i, int subindex) {
			onActivity();
			
			_select_cur_result(i, subindex);
			scrollToSelected();
		}
		
		private void _select_cur_result(int i, int subindex) {
			_select_cur_result(i, subindex, false);
		}
		
		private void _select_cur_result(int i, int subindex, bool matchToTop) {
			if (subindex == -1) subindex = _state_hits.positions(i).Count - 1;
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
			
			_results_subindex[i] = subindex;
			_resultLinesDict.Remove(i);
			ResultListEntry resultEntry = EntryForHit(i, true);
			_resultLinesDict[i] = resultEntry;
			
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
		
		public void PreviousResult() {
			if (_state == ResultsListState.RESULTS && resultsList.VirtualListSize > 0) {
				if (!_cur_result_selected()) {
					select_cur_result(resultsList.VirtualListSize - 1, -1);
				} else {
					int subresult = 0;
					_results_subindex.TryGetValue(_cur_result_index(), out subresult);
					if (subresult > 0) {
						select_cur_result(_cur_result_index(), subresult-1);
					} else {
						if (_cur_result_index() > 0) select_cur_result(_cur_result_index() - 1, -1);
					}
				}
			}
		}
		
		public void NextResult() {
			if (_state == ResultsListState.RESULTS && resultsList.VirtualListSize > 0) {
				if (!_cur_result_selected()) {
					select_cur_result(0, 0);
				} else {
					int subresult = 0;
					_results_subindex.TryGetValue(_cur_result_index(), out subresult);
					if (subresult < _state_hits.positions(_cur_result_index()).Count-1) {
						select_cur_result(_cur_result_index(), subresult+1);
					} else {
						if (_cur_result_index() < resultsList.VirtualListSize - 1) select_cur_result(_cur_result_index() + 1, 0);
					}
				}
			}
		}
		
		public void PreviousFile() {
			if (_state == ResultsListState.RESULTS && resultsList.VirtualListSize > 0) {
				if (!_cur_result_selected()) {
					int i = resultsList.VirtualListSize-1;
					while (!_state_hits.isFirstForFile(i)) { i--; }
					select_cur_result(i, 0);
				} else {
					if (_cur_result_index() > 0) {
						int i = _cur_result_index()-1;
						while (!_state_hits.isFirstForFile(i)) { i--; }
						select_cur_result(i, 0);
					}
				}
			}
		}
		
		public void NextFile() {
			int len = resultsList.VirtualListSize;
			if (_state == ResultsListState.RESULTS && len > 0) {
				if (!_cur_result_selected()) {
					select_cur_result(0, 0);
				} else {
					if (_cur_result_index() < len - 1) {
						int i = _cur_result_index()+1;
						while (i < len && !_state_hits.isFirstForFile(i)) { i++; }
						if (i < len) select_cur_result(i, 0);
					}
				}
			}
		}
		
		private void suggestThread() {
			if (!UIGuard.isSuspended) {
				try {
					while (true) {
						_log.Info("suggest thread, waiting..");
						
						WaitHandle[] handles = { _abortSuggestThread, _abortSuggestThreadReader };
						int n = WaitHandle.WaitAny(handles, 1000 * PluginConstants.suggestReaderIdleSeconds);
						
						if (n == WaitHandle.WaitTimeout) {
							index.closeSuggestThreadReader();
						} else {
							if (n == 1 || _abortSuggestThreadReader.WaitOne(0, false)) {
								_log.Info("suggest thread, ABORT");
								_abortSuggestThreadReader.Reset();
								break;
							}

							_abortSuggestThread.Reset();

							SuggestRequest request = _nextRequestedSuggestRequest;
							List<string> suggestions = null;
							try {
								suggestions = index.buildSuggestions(request, _abortSuggestThread);
							} catch (System.IO.IOException) {
							} catch (System.OutOfMemoryException) {
							}

							if (suggestions == null) {
								_haveSuggestionsCollector = false;
							} else {
								if (!_newSuggestionsRequested.WaitOne(0, false)) {
									if (!_abortSuggestThreadReader.WaitOne(0, false)) {
										displaySuggestions del = new displaySuggestions(displaySuggestions_internal);
										try {
											this.Invoke(del, new object[] { suggestions });
										} catch (System.InvalidOperationException) { }
									}
								}
							}
						}
					}
				} catch (System.Exception ex) {
					UIGuard.reportException(ex);
				}
			}
			index.closeSuggestThreadReader();
			_log.Info("suggest thread, CLOSING");
			_suggestThreadFinished.Set();
		}

		private EnvDTE.Document getActiveDocument() {
			try {
				return _dte.ActiveDocument;
			} catch {
				return null;
			}
		}

		private void doSearchNow() {
			performSearch(searchBox.Text, Globals.sortOrder, false);
		}
		
		private void doSearchNowInNewTab(bool isNewTab) {
			if (isNewTab) {
				TabPage currTab = _tabControl.SelectedTab;
				string previousQuery = _state_hits != null ? _state_hits.queryText() : "";
				detachFromSearchContext();
				SearchContext cx = currTab.Tag as SearchContext;
				cx.query = previousQuery;
				cx.querySelectionStart = previousQuery.Length;
				cx.querySelectionLength = 0;
			}
			performSearch(searchBox.Text, Globals.sortOrder, true);
		}
		
		private void performSearch(String queryText, SortOrder sortOrder, bool allowAutoOpen) {
			performSearch(queryText, sortOrder, allowAutoOpen, getActiveTabId());
		}
		
		private void performSearch(String queryText, SortOrder sortOrder, bool allowAutoOpen, int tabId) {
			if (_searchNowTimer != null) {
				_searchNowTimer.Stop();
				_searchNowTimer = null;
			}
			if (_searching) {
				index.cancelSearch(tabId);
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
							using (IndexReader r = IndexReader.Open(fsDir, false)) {
							}
						}
					}
				}

				if (!Globals.indexExists()) {
					_log.Info("performQuery : no index ;\n");
					return;
				}

				if (index == null) {
					MessageBox.Show(this, "Please create a search index using PelneLin > Options.", PluginConstants.pluginName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					setResultsListState(ResultsListState.NO_INDEX);
					return;
				}
				
				if (queryText.Trim() == "") {
					setResultsListState(ResultsListState.NO_QUERY);
					return;
				}

				try {
					loadEditorFont(_dte);

					_newSuggestionsRequested.Set();
					hideSuggestions();
					updateUIToClearSearch();
		
					Update();
		
					string currentPath = "";
					EnvDTE.Document currentDoc = getActiveDocument();
					if (currentDoc != null && currentDoc.FullName != null && currentDoc.FullName != "") currentPath = currentDoc.FullName;
					onLongActivity();

					if (tabId == getActiveTabId()) showSpinnerAndStopButton();
					
					bool makeHighlights = Globals.workLikeGrep;
					ESSQueryParser parser = new ESSQueryParser(boolButton.Checked, esiOption.Checked, escClearsOption.Checked, AndOrNotOption.Checked);

					System.DateTime startTime = new System.DateTime();
					startTime = System.DateTime.Now;
					
					Thread thread = new Thread(delegate() {
						doSearch_thread(tabId, currentPath, queryText, sortOrder, allowAutoOpen, startTime, makeHighlights, parser);
					});
					thread.Start();
				} catch (System.OutOfMemoryException) {
					doSearch_callback(0, null, "", "", false, System.DateTime.Now, 1);
					hideSpinnerAndStopButton(true);
				}
			}
		}
		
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
					if (!queryText.Contains("&") && queryText.Contains("*") && !Globals.regexOn) msg += "\n\nThe narrowest wildcards are one or two character wildcards e.g. ?L* or ?LD? (anchor/scm and bdld/scm/crlt).";
					MessageBox.Show(msg, "Out Of Memory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				return;
			}
			
			bool doUpdate = false;
			if (!_tabControl.Visible && tabId == 0) doUpdate = true;
			else if (_tabControl.Visible && tabId == getActiveTabId()) doUpdate = true;
			
			if (!doUpdate) {
				foreach (TabPage tp in _tabControl.TabPages) {
					SearchContext tag = tp.Tag as SearchContext;
					if (tag.id == tabId) {
						tag.isRunning = false;
						tag.hits = newHits;
						tag.resultListState = (newHits == null || newHits.length() == 0) ? ResultsListState.NO_HITS : ResultsListState.RESULTS;
						tag.resultsSelectedIndex = -1;
						tag.resultsTopIndex = 0;
						tag.numHitsText = numHitsString(newHits, System.DateTime.Now.Ticks - startTime.Ticks);
						if (outOfMemoryCount > 0) tag.warningMessage = "Out of memory, results incomplete";
						else tag.warningMessage = queryWarning;
						pushSearchHistory(ref tag.history, ref tag.numForwards, queryText);
						
						startSearch(tabId, queryText);
						return;
					}
				}				
			} else {
			
				_suppressLastResultUpdates = true;
				try {
	
					nullHits();
					_state_hits = newHits;
					_state_warning = queryWarning;
					
					if (Globals.sortOrder != newHits.sortOrder()) {
						Globals.beforeUpdateSortOrder();
						Globals.sortOrder = newHits.sortOrder();
						Globals.updateRegSortOrder();
					}
	
					hideSuggestions();
					
					if (_state_hits == null || _state_hits.length() == 0) {
						setResultsListState(ResultsListState.NO_HITS);
					} else {
						setResultsListState(ResultsListState.RESULTS);
					
						// show time taken:
						_state_numHitsText = numHitsString(_state_hits, System.DateTime.Now.Ticks - startTime.Ticks);
					}
		
					pushSearchHistory(ref _lastQueryHistory, ref _lastQueryHistoryForwards, queryText);
					updateLastQueryButtons();
		
					startSearch(tabId, queryText);

					if (outOfMemoryCount > 0) {
						_state_warning = "Out of memory, results incomplete";
						_suppressLastResultUpdates = false;
						resultsList.Invalidate();
						string msg = "Sorry, the .NET framework was unable to allocate enough memory to display all of the results, so some results are missing.";
						msg += "\n\nThe narrowest wildcards are one or two character wildcards e.g. ?L* or ?LD? (anchor/scm and bdld/scm/crlt).";
						MessageBox.Show(msg, "Out Of Memory", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
	
					if (_state_hits != null && _state_hits.length() == 1 && allowAutoOpen) {
						if ((_state_hits.isIgnoringPositions() && Globals.autoOpenOnIgnorePositionsOption) || (!_state_hits.isIgnoringPositions() && Globals.autoOpenOnCaseClasses)) {
							select_cur_result(0, 0);
						}
					}
				} finally {
					_suppressLastResultUpdates = false;
					resultsList.Invalidate();
				}
			}
		}
		
		private void searchTimer_tick(object sender, System.EventArgs ev) {
			if (!UIGuard.shouldSkip(UIGuardMode.JustReEnable)) {
				try {
					cancelTooltip();
					performSearch(searchBox.Text, Globals.sortOrder, true);
				} catch (System.Exception x) {
					UIGuard.reportException(x);
				}
			}
		}
		
		private void searchButton_click(object sender, System.EventArgs ev) {
			if (!UIGuard.shouldSkip(UIGuardMode.JustReEnable)) {
				try {
					doSearchNowInNewTab(true);
				} catch (System.Exception x) {
					UIGuard.reportException(x);
				}
			}
		}
		
		private void clearButton_click(object sender, System.EventArgs ev) {
			_log.Debug("entered cancel button action\n");
			
			if (!UIGuard.shouldSkip(UIGuardMode.JustReEnable)) {
				try {
					onActivity();
					
					if (_searching) index.cancelSearch(getActiveTabId());
					else clearResults();
				} catch (System.Exception x) {
					UIGuard.reportException(x);
				}
			}
		}
		
		public void nullHits() {
			int n = _state_hits == null ? 0 : _state_hits.totalHitCount();
			_state_hits = null;
			if (n > 100000) System.GC.Collect();
		}
		
		public void clearResults() {
			cancelTooltip();
			updateUIToClearSearch();
			_state_warning = "";
			setResultsListState(ResultsListState.BLANK);
			nullHits();
		}
		
		public void showSpinnerAndStopButton() {
			if (!_searching) {
				clearButton.Image = Properties.Resources.stop;
				clearButton.Enabled = true;

				_searchTimer.Stop();
				float zoomFactor = getZoomFactor();
				spinnerBox.Left = extFilterDropdown.Bounds.Left + extFilterDropdown.Bounds.Width - (int)(19f * zoomFactor / 96d);
				spinnerBox.Top = toolStrip1.Top + extFilterDropdown.Bounds.Top + (int)(3f * zoomFactor / 96d);
				spinnerBox.BackColor = (_isDark ? _darkToolbarBG : System.Drawing.SystemColors.Window);
				spinnerBox.Image = _isDark ? Properties.Resources.search_spinner_dark : Properties.Resources.search_spinner;
				spinnerBox.Show();

				_searching = true;

			}
		}
		
		public void hideSpinnerAndStopButton(bool delayClearResults) {
			if (_searching) {
				try {
					spinnerBox.Hide();
					clearButton.Image = _isDark ? Properties.Resources.dark_clear_search : Properties.Resources.table_delete_modified;
					if (delayClearResults) {
						clearButton.Enabled = false;
						_searchTimer.Start();
					} else {
						clearButton.Enabled = true;
					}
				} finally {
					_searching = false;
				}
			}
		}
		
		private void goSearchPrevious() {
			if (clearPrevButton.Enabled) {
				string text = _lastQueryHistory[_lastQueryHistory.Count - _lastQueryHistoryForwards - 2];
				hideSuggestions();
				searchBox_setText(text, text.Length);
				_lastQueryHistoryForwards++;
				updateLastQueryButtons();
			}
		}
		
		private void goSearchForwards() {
			if (clearForwardButton.Enabled) {
				string text = _lastQueryHistory[_lastQueryHistory.Count - _lastQueryHistoryForwards];
				hideSuggestions();
				searchBox_setText(text, text.Length);
				_lastQueryHistoryForwards--;
				updateLastQueryButtons();
			}
		}
		
		private void stripOpsOutsideFilters() {
            int whitespaceLength = searchBox.Text.Length - searchBox.Text.TrimStart().Length;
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
				_suppressTextChanged = true;
				try {
					searchBox.SelectAll();
					searchBox.SelectedText = text;
					searchBox.Select(cursorPos, 0);
					searchBox.Colourise();
				} finally {
					_suppressTextChanged = false;
				}
			}
		}
		
		private void searchBox_setText(string text) { searchBox_setText(text, -1, -1); }
		private void searchBox_setText(string text, int newSelectionPos) { searchBox_setText(text, newSelectionPos, 0); }
		private void searchBox_setText(string text, int newSelectionPos, int newSelectionLength) {
			// don't register as activity!
			_suppressTextChanged = true;
			try {
				searchBox.Text = text;
				if (newSelectionPos != -1) searchBox.Select(newSelectionPos, newSelectionLength);
			} finally {
				_suppressTextChanged = false;
			}
		}
		
		private static void pushSearchHistory(ref List<string> history, ref int numForwards, string queryText) {
			if (history.Count > 0 && queryText == history[history.Count - numForwards - 1]) numForwards++;
			else numForwards = 0;
			history.Add(queryText);
		}
		
		private void updateLastQueryButtons() { refreshHistoryButtons(); }
		
	}
}
