/*
 * Handles keyboard, mouse and suggestion behaviour for a search tool window that opens hits in
 * Visual Studio through EnvDTE. Keys and double-clicks on the virtual results list open the hit's
 * file and select the matched text near its stored line. Keys in the search box drive a drop-down
 * suggestion list, tab commands and option toggles. Text edits find the token under the caret and
 * pass a SuggestRequest to a background thread through _suggestRequest and the _resultsReady and
 * _searchThreadStarted signals; _showSuggestions later fills the list from the returned terms. The
 * suggestion list is built lazily by _ensureSuggestionBox and disposed by _closeSuggestionBox,
 * while result rows are built on demand and cached in _searchResultByDocNum.
 */
using PelneLin;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;


namespace PelneLin
{
	public partial class SearchForm : UserControlWithSensibleFont
	{
		#region Private stuff
		private void _resultsListView_KeyDown( object sender, KeyEventArgs ev )
		{
			if( CrashDialog.Disabled )
				return;
			try
			{
				// The tab's context is read up front but only the Delete branch uses it, to refuse
				// deletions on a locked tab.
				SearchContext context = tabControl.TabPages[tabControl.SelectedIndex].Tag as SearchContext;

				onActivity();

				// Escape, or Up when nothing is selected or the first row is selected, hands focus
				// back to the search box.
				if( ev.KeyCode == Keys.Escape
					||
					( ev.KeyCode == Keys.Up &&
						( !_cur_result_selected() || _cur_result_index() == 0 ) )
					)
				{
					searchBox.Focus();
					deferMessages();
				}
				else if( ev.KeyCode == Keys.Return || ( ev.KeyCode == Keys.Space && _suggestionPrefix == "" ) )
				{
					if( _resultsListState == ResultsListState.RESULTS && _cur_result_selected() )
					{
						_gotoFileLine();

						deferMessages();
					}
				}
				else if( ev.KeyCode == Keys.Up
							|| ev.KeyCode == Keys.Down
							|| ev.KeyCode == Keys.Prior
							|| ev.KeyCode == Keys.Next
							|| ev.KeyCode == Keys.Home
							|| ev.KeyCode == Keys.End
							)
				{
					// Navigation keys are not handled here; the list view still moves the
					// selection itself, and only message handling is deferred.
					deferMessages();
				}
				else if( ev.KeyCode == Keys.C && ev.Control && !ev.Alt && !ev.Shift && _resultsListState == ResultsListState.RESULTS && _cur_result_selected() )
				{
					// Ctrl+C needs a selected result row, while Ctrl+Alt+C below copies all hits
					// whatever is selected.
					copySelectedHitToClipboard();
				}
				else if( ev.KeyCode == Keys.C && ev.Control && ev.Alt && !ev.Shift )
				{
					CopyAllHitsToClipboard();
				}
				else if( ev.KeyCode == Keys.Delete && !ev.Alt
						&& !context.isLocked
						&& _resultsListState == ResultsListState.RESULTS && _cur_result_selected()
						)
				{
					// Delete without Alt removes the selected hit: plain Delete passes both flags
					// false, Ctrl removes the occurrence and Ctrl+Shift removes the whole file.
					Int32 si = _cur_result_index();
					// Cached rows are keyed by row index, and deletion shifts indices, so the
					// cache is emptied before the collector changes.
					_clearSearchResultMaps();
					Boolean removeOccurrence = ev.Control && !ev.Shift;
					Boolean removeFile = ev.Control && ev.Shift;
					si = _suggestTopDocCollector.delete( si, removeOccurrence, removeFile );
					resultsList.VirtualListSize = _suggestTopDocCollector.length();
					_clearResultsList();
					if( resultsList.VirtualListSize > 0 )
					{
						// The index returned by delete is clamped to the new last row; for
						// example, if it returns 4 and four rows remain, row 3 is selected.
						_select_cur_result( Math.Min( si, resultsList.VirtualListSize - 1 ), 0, false );
					}
					else
					{
						// With no rows left, the list switches to its blank state instead of
						// selecting anything.
						setResultsListState( ResultsListState.BLANK );
					}
				}
			}
			catch( Exception e )
			{
				// Failures stop in debug builds and are reported as fatal.
				Debug.Assert( false );
				CrashDialog.ReportFatal( e );
			}
		}

		/// <summary>
		/// Unlike the key handler, a disabled crash dialog here offers to re-enable and then drops
		/// the click; opening needs the results state and a selected row.
		/// </summary>
		private void _resultsListView_DoubleClick( object sender, EventArgs ev )
		{
			if( CrashDialog.WarnIfDisabled( ReEnableChoice.JustReEnable ) )
				return;

			try
			{
				if( _resultsListState == ResultsListState.RESULTS && _cur_result_selected() )
				{
					_gotoFileLine();
				}
			}
			catch( Exception e )
			{
				Debug.Assert( false );
				CrashDialog.ReportFatal( e );
			}

		}

		/// <summary>
		/// Opens the current hit's file in the editor and selects the match. The row comes from the
		/// cache or is built and cached. The file is opened inside a preview-tab scope, with a
		/// retry and a scan of open windows if opening fails. The matched text is then searched for
		/// near the stored line, and the result is selected and centred.
		/// </summary>
		private void _gotoFileLine()
		{
			onActivity();

			Int32 hitIdx = _cur_result_index();
			String path = _suggestTopDocCollector.path( hitIdx );
			// A path that no longer exists only shows a message; nothing is opened.
			if( !System.IO.File.Exists( path ) )
			{
				MessageBox.Show( "File seems to be missing: " + path, Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			else
			{
                Int32 line = -1;
				Int32 column = -1;
				Int32 k = -1;
				SearchFormResultItem hit;

				// This is the same lookup-or-build-and-cache step that
				// _resultsListView_RetrieveVirtualItem uses, so both share one row object per
				// index.
				if( !_searchResultByDocNum.TryGetValue( hitIdx, out hit ) )
				{
					hit = getResultsListItem( hitIdx, true );
					_searchResultByDocNum[hitIdx] = hit;
				}
				try
				{
					String filepath = path;
					// A leading "UNC\" is four characters, so Substring(4) keeps the rest of the
					// path.
					if( filepath.StartsWith( @"UNC\" ) )
						filepath = filepath.Substring( 4 ); // skip invalid UNC prefix

					Window w = null;
					ESSPreviewTabScope _previewTabScope = null;
					try
					{
						// The scope wraps the open calls, and the finally below disposes it on
						// every path, including the early return.
						_previewTabScope = new ESSPreviewTabScope(filepath);

						try
						{
							w = dte.ItemOperations.OpenFile (filepath, EnvDTE.Constants.vsViewKindTextView);
						}
						catch (Exception openError)
						{
							// After the first failure the scope gives up before the retry, so the
							// second attempt runs outside the preview-tab handling.
							_previewTabScope.GiveUp ();


							// try twice because otherwise the way VS handles "already open" files / preview tabs makes opening the
							// file a second time fail on the first try in various circumstances.
							try
							{
								w = dte.ItemOperations.OpenFile (filepath, EnvDTE.Constants.vsViewKindTextView);
							}
							catch (Exception)
							{
								// If both opens throw, an already open window is reused when its
								// document's full name matches the path, ignoring case.
								foreach (Window win in dte.Windows)
									if (win.Document != null && win.Document.FullName != null && win.Document.FullName.ToLowerInvariant () == filepath.ToLowerInvariant ())
									{
										w = win;
										break;
									}
							}

							// When no window was found, the user is told and the method returns;
							// the finally still disposes the scope.
							if (w == null)
							{
								var msg = "Cannot show file \"" + filepath + "\"; it might be of an unrecognized type." + openError.Message;
								if (filepath.Length > 260)
									msg += "BgMGAyF Ja2 hbWltlchltYWJsGWJsGVteXFpubF 4 ZbWFeG Wl abWFnWmZeGWJsGWVoZ 2 Beax ltYVp nGW1hXhk rLy kmXGFaa1pcbV5rGWViZmJtJyI.";

								MessageBox.Show (msg);

								return;
							}
						}


						// HTML windows are switched to their source tab so that the text selection
						// below applies to the markup.
						if (w.Object is HTMLWindow)
						{
							var win_object = (HTMLWindow)w.Object;
							win_object.CurrentTab = vsHTMLTabs.vsHTMLTabsSource;
						}
					}
					finally
					{
						if(_previewTabScope != null)	_previewTabScope.Dispose();
					}

					// Search for the "currently-displayed-text" in or near the text of the file,
					// falling back on moving the cursor/selection to the position of the unaltered search term itself.

					if( !_suggestTopDocCollector.isIgnoringPositions() && hit.hasHits() )
					{
						// k starts as the length of the matched term in the source file and is the
						// number of characters finally selected.
						TextSelection ts = (TextSelection)w.Document.Selection;
						k = hit.sourceEndChar - hit.sourceStartChar; // length of search term itself
						String displayedText = hit.listItem.SubItems[Cols.HIT].Text;
						Int32 startOffset = hit.matchStartChar;
						Int32 endOffset = hit.matchEndChar;

						// Get rid of added result stuff
						// 1. remove the end marker of secondary hits
						if( displayedText.EndsWith( Const.moreMarker ) )
						{
							// Removing the trailing marker also shrinks endOffset and k by 2.
							displayedText = displayedText.Substring( 0, displayedText.Length - Const.moreMarker.Length );
							endOffset -= 2;
							k -= 2;
						}

						// 2. remove the leading marker.
						if( displayedText.StartsWith( "¶¶¶" ) && startOffset >= 3 )
						{
							// A leading "¶¶¶" is dropped only when the match starts at least three
							// characters in, and both offsets move left by 3; for example, a
							// startOffset of 10 becomes 7.
							displayedText = displayedText.Substring( 3);
							startOffset -= 3;
							endOffset -= 3;
						}

						// Second half of the above
						if( displayedText.EndsWith( "¶¶¶" ) && displayedText.Length - endOffset >= 3 )
						{
							// A trailing "¶¶¶" is dropped only when at least three characters
							// follow the match end, so the match itself is never cut.
							displayedText = displayedText.Substring( 0, displayedText.Length - 3 );
						}

						displayedText = displayedText.TrimEnd();

						// Search around for the displayed hit text.

						Boolean preferSearchHitForVisibleText = false;
						Boolean triedSearchHitText = false;
						Int32 hitText;
						// There are at most two passes: the first looks for the cleaned displayed
						// text, and the second for just the bare matched term.
						while( true )
						{
							hitText = -1;
							// the hit might actually be to either side of the expected line,
							// but we assume it won't be more than 15 lines away
							for( Int32 l = 0; l < 30 ; l++ )
							{
								// go +0, -0, +1, -1, +2, -2 etc around the stored line number
								Int32 ld = ( l % 2 == 0 ) ? 1 : -1;
								line = hit.lineNumber + ld * ( l / 2 );
								try
								{
									// The whole line is selected by extending from offset 1 to a
									// huge offset, its text is searched, and the selection is
									// collapsed back to the line start.
									ts.MoveToLineAndOffset( line, 1 );
									ts.MoveToLineAndOffset( line, 1000000, true );
									hitText = ts.Text.IndexOf( displayedText );
									ts.MoveToLineAndOffset( line, 1 );
									if( hitText != -1 )
									{
										// This stays true only when the text turned up on the
										// stored line itself during the first pass; any nearby
										// line or the fallback pass leaves it false.
										preferSearchHitForVisibleText = l == 0 && !triedSearchHitText;
										break;
									}
								}
								catch( System.ArgumentException )
								{
									// happens if we go outside the bounds of the file
								}
							}

							// The loop stops once the text is found, or after the fallback pass
							// has been tried.
							if( hitText != -1 || triedSearchHitText )
							{
								break;
							}
							// fall back on moving to the position of the unaltered search term
							displayedText = hit.listItem.SubItems[( int )Cols.HIT].Text.Substring( hit.matchStartChar, k );
							startOffset = 0;
							endOffset = k;
							triedSearchHitText = true;
						}

						if( hitText == -1 )
						{
							// couldn't find hit text near that line
							line = hit.lineNumber;
							// If neither pass found anything, the stored line and the source start
							// character are used as they are.
							hitText = hit.sourceStartChar;
						}

						// column is zero-based, and the +1 in the calls below converts it for
						// MoveToLineAndOffset's one-based offsets.
						column = hitText + startOffset;

						// if the selection fails, step up a line and retry (at most 20 times)
						for( Int32 bumps = 0; bumps < 20 && line >= 0; bumps++ )
						{
							try
							{
								ts.MoveToLineAndOffset( line, column + 1, false );
								ts.MoveToLineAndOffset( line, column + k + 1, true );
								break;
							}
							catch( Exception )
							{
								// bump up a line and retry the selection
								line--;
							}
						}
						// The view is centred on the end of the selection.
						ts.ActivePoint.CreateEditPoint().TryToShow( vsPaneShowHow.vsPaneShowCentered, null );


						// If the displayed text wasn't found on the expected line of a saved
						// document, ask the indexer to handle this file first.
						if( !preferSearchHitForVisibleText && w.Document.Saved )
						{
							// A saved document whose text did not match the stored line is queued
							// for indexing at the front of the job queue.
							_suggestTopDocCollector.index( hitIdx ).IndexEnqueue( System.IO.Path.GetFullPath( filepath ), JobQueue.EnqueueAt.Start );
						}
					}
				}
				catch( Exception )
				{
					// couldn't find it
				}
			}

			return;
		}

		/// <summary>
		/// Edits are ignored while there is no index or settings are loading; empty text closes the
		/// suggestion box, and any other text requests suggestions.
		/// </summary>
		private void _searchBox_TextChanged( object sender, EventArgs ev )
		{
			if( CrashDialog.Disabled )
				return;

			try
			{
				cancelTooltip();
				if( _index != null && !_loadingSettings )
				{
					if( searchBox.Text == "" )
					{
						if( _suggestionList != null )
							_closeSuggestionBox();
					}
					else
					{
						_requestSuggestions( false );
					}
				}
			}
			catch( Exception e )
			{
				CrashDialog.ReportFatal( e );
			}
		}

		/// <summary>
		/// Finds the query token under the caret and, if one is found, hands it to the search
		/// thread as a suggestion request; otherwise the box is closed.
		/// </summary>
		private void _requestSuggestions( bool highlightFirstTerm )
		{
			if( searchBox.Text != "" && _index != null )
			{
				SuggestRequest request = new SuggestRequest();
				request.suggestKey = "";
				int caret = searchBox.SelectionStart;
				// The caret is moved left by the number of leading whitespace characters; for "
				// foo" with the caret at 5, it becomes 3.
				caret -= searchBox.Text.Length - searchBox.Text.TrimStart().Length;
				List<ESSQueryPart> parts = _getQueryParts( searchBox.Text );
				ESSQueryPart caretPart = null;
				foreach( ESSQueryPart part in parts )
				{
					// Both ends are inclusive, so a caret just after a part's last character still
					// belongs to it; the part at 4 with "abc" covers carets 4 to 7.
					if( part.startChar <= caret && caret <= part.startChar + part.text.Length )
					{
						caretPart = part;
						break;
					}
				}
				if( caretPart != null )
				{
					foreach( ESSQueryPartToken token in caretPart.tokens )
					{
						// Token offsets are relative to their part, so the caret is made relative
						// to the part too.
						int caretInPart = caret - caretPart.startChar;
						if( token.startChar <= caretInPart && caretInPart <= token.startChar + token.text.Length )
						{
							request.suggestKey = token.text;
							request.suggestTokenStart = caretPart.startChar + token.startChar;
							request.suggestTokenLength = token.text.Length;
							break;
						}
					}
				}
				// If no token matched, the request is dropped and the box closed. Otherwise the
				// request is published, _resultsReady is reset, and then the search thread is
				// signalled. highlightFirstTerm travels in _searchAllFiles so that
				// _showSuggestions preselects the first row.
				if( request.suggestKey != "" )
				{
					request.suggestField = caretPart.field;
					_suggestRequest = request;
					_searchAllFiles = highlightFirstTerm;
					_ensureSuggestionBox();
					_resultsReady.Reset();
					_searchThreadStarted.Set();
					return;
				}
				_closeSuggestionBox();
			}
		}

		public void _onSuggestSelect( string suggestion, bool andSearch )
		{
			onActivity();
			// Replaces the requested token span with the suggestion and puts the caret after it;
			// for example, "foo ba" with start 4, length 2 and suggestion "bar" gives "foo bar"
			// with the caret at 7.
			searchBox_setText( searchBox.Text.Substring( 0, _suggestRequest.suggestTokenStart ) + suggestion + searchBox.Text.Substring( _suggestRequest.suggestTokenStart + _suggestRequest.suggestTokenLength ),
							_suggestRequest.suggestTokenStart + suggestion.Length );
			_closeSuggestionBox();
			if( andSearch )
				performSearch( searchBox.Text, Settings.sortOrder, true );
		}

		/// <summary>
		/// lParam carries flag bits, and zero means plain keys. The test for bits 1 and 4 together
		/// comes first, so that combination never reaches the bit-1-only or bit-2 branches.
		/// </summary>
		public void onSearchBoxKeyMessage( Keys key, IntPtr lParam )
		{
			if( CrashDialog.Disabled )
				return;

			try
			{
				onActivity();
				cancelTooltip();
				int flags = lParam.ToInt32();
				if( lParam == IntPtr.Zero )
				{
					switch( key )
					{
						case Keys.Escape:
							try
							{
								// The command is run through DTE; a COMException means it is not
								// available and is ignored.
								dte.ExecuteCommand( Strings.Decode( "U GJnXWh wJzpc bW Jv Wm1e PWhc bmZeZ21QYmddaHA." ), "" );
							}
							catch( COMException )
							{
								// command not available
							}
							break;
						case Keys.F2:
							// F2 toggles the suggestion box: it closes the box when shown,
							// otherwise it requests suggestions.
							if( _shouldSuggest )
								_closeSuggestionBox();
							else
								_requestSuggestions( false );
							break;
						case Keys.Tab:
							// Tab accepts the selected suggestion without searching; with none
							// selected, focus moves to the results list.
							if( _shouldSuggest && _suggestionList.SelectedIndices.Count > 0 )
								_onSuggestSelect( _suggestionList.Items[_suggestionList.SelectedIndices[0]].Text, false );
							else
								resultsList.Focus();
							break;
					}
				}
				else if( ( flags & 1 ) != 0 && ( flags & 4 ) != 0 )
				{
					switch( key )
					{
						case Keys.P:
							// Each of these keys flips one option button.
							optionButton1.Checked = !optionButton1.Checked;
							break;
						case Keys.C:
							optionButton3.Checked = !optionButton3.Checked;
							break;
						case Keys.L:
							optionButton2.Checked = !optionButton2.Checked;
							break;
						case Keys.Z:
							optionButton4.Checked = !optionButton4.Checked;
							break;
					}
				}
				else if( ( flags & 1 ) != 0 )
				{
					if( key == Keys.Delete )
						clearResults();
				}
				else if( ( flags & 2 ) != 0 )
				{
					SearchContext context;
					switch( key )
					{
						case Keys.H:
						case Keys.OemOpenBrackets:
							goSearchPrevious();
							break;
						case Keys.L:
						case Keys.OemCloseBrackets:
							goSearchForwards();
							break;
						case Keys.J:
							// J steps to the next suggestion when the box is shown, otherwise it
							// requests suggestions; K only acts on a shown box.
							if( _shouldSuggest )
								_selectNextSuggestion();
							else
								_requestSuggestions( false );
							break;
						case Keys.K:
							if( _shouldSuggest )
								_selectPreviousSuggestion();
							break;
						case Keys.X:
							searchBox.Cut();
							break;
						case Keys.T:
							createNewTab();
							break;
						case Keys.D0:
						case Keys.NumPad0:
							context = tabControl.TabPages[tabControl.SelectedIndex].Tag as SearchContext;
							// Toggles the lock on the current tab; locked tabs refuse Delete,
							// Return and F4 closing.
							context.isLocked = !context.isLocked;
							_updateTabLockDisplay( tabControl.SelectedIndex );
							break;
						case Keys.F4:
							// F4 does nothing while fewer than two tabs exist.
							if( tabControl.TabCount < 2 )
								break;
							if( ( flags & 4 ) != 0 )
							{
								int selected = tabControl.SelectedIndex;
								// With bit 4 set, every unlocked tab except the selected one is
								// closed. The loop walks from the last index down so that removals
								// never shift tabs not yet visited.
								for( int tab = tabControl.TabCount - 1; tab >= 0; tab-- )
								{
									if( tab != selected )
									{
										context = tabControl.TabPages[tab].Tag as SearchContext;
										if( !context.isLocked )
											_removeTab( tab );
									}
								}
								break;
							}
							context = tabControl.TabPages[tabControl.SelectedIndex].Tag as SearchContext;
							// Without bit 4, only the current tab is closed, and only if it is
							// unlocked.
							if( !context.isLocked )
								_removeTab( tabControl.SelectedIndex );
							break;
						case Keys.Prior:
							// Page Up and Page Down move between tabs, clamped at the first and
							// last tab.
							tabControl.SelectedIndex = Math.Max( 0, tabControl.SelectedIndex - 1 );
							break;
						case Keys.Next:
							tabControl.SelectedIndex = Math.Min( tabControl.TabCount - 1, tabControl.SelectedIndex + 1 );
							break;
					}
				}
			}
			catch( Exception e )
			{
				// Errors here are reported as non-fatal, unlike the other key handlers.
				CrashDialog.ReportNonFatal( e );
			}
		}

		private static bool _isQuerySeparator( string query, int i )
		{
			// Punctuation, Unicode separator and whitespace characters all count as query
			// separators.
			if( !char.IsPunctuation( query, i ) && !char.IsSeparator( query, i ) )
				return char.IsWhiteSpace( query, i );
			return true;
		}

		private void _searchBox_KeyDown( object sender, KeyEventArgs ev )
		{
			if( CrashDialog.Disabled )
				return;

			try
			{
				onActivity();
				cancelTooltip();
				// Only keys pressed without Alt or Ctrl count as edits of the search text.
				if( !ev.Alt && !ev.Control )
					_onSearchTextEdit();

				switch( ev.KeyCode )
				{
					case Keys.Tab:
					case Keys.Return:
						ev.SuppressKeyPress = true;
						SearchContext context = tabControl.TabPages[tabControl.SelectedIndex].Tag as SearchContext;
						// On a locked tab, Tab and Return are swallowed and do nothing else.
						// Otherwise a selected suggestion is accepted, and only Return also
						// searches; with none selected, a search runs in a new tab, with Ctrl
						// passed through.
						if( !context.isLocked )
						{
							if( _shouldSuggest && _suggestionList.SelectedIndices.Count > 0 )
								_onSuggestSelect( _suggestionList.Items[_suggestionList.SelectedIndices[0]].Text, ev.KeyCode == Keys.Return );
							else
								doSearchNowInNewTab( ev.Control );
						}
						break;
					case Keys.Escape:
						ev.SuppressKeyPress = true;
						_closeSuggestionBox();
						break;
					case Keys.Down:
						ev.SuppressKeyPress = true;
						_selectNextSuggestion();
						break;
					case Keys.Up:
						ev.SuppressKeyPress = true;
						_selectPreviousSuggestion();
						break;
					case Keys.C:
						if( ev.Control && ev.Alt && !ev.Shift )
							CopyAllHitsToClipboard();
						break;
					case Keys.Back:
					case Keys.Home:
					case Keys.Left:
						// Back, Home and Left are suppressed at the start of the text when nothing
						// is selected; End and Right are suppressed when the selection starts at
						// the end.
						if( searchBox.SelectionStart == 0 && searchBox.SelectionLength == 0 )
							ev.SuppressKeyPress = true;
						break;
					case Keys.End:
					case Keys.Right:
						if( searchBox.SelectionStart == searchBox.TextLength )
							ev.SuppressKeyPress = true;
						break;
				}
			}
			catch( Exception e )
			{
				CrashDialog.ReportFatal( e );
			}
		}

		private void _searchBox_PreviewKeyDown( object sender, PreviewKeyDownEventArgs ev )
		{
			if( CrashDialog.Disabled )
				return;

			try
			{
				// Marking Tab as an input key makes it reach _searchBox_KeyDown for accepting a
				// suggestion, instead of moving focus.
				if( ev.KeyCode == Keys.Tab && _shouldSuggest && _suggestionList.SelectedIndices.Count > 0 )
					ev.IsInputKey = true;
			}
			catch( Exception e )
			{
				CrashDialog.ReportFatal( e );
			}
		}

		private void _selectNextSuggestion()
		{
			// _ensureSuggestionBox may create an empty box with _shouldSuggest false, which leads
			// to the results-list branch. When _shouldSuggest is true the list holds at least one
			// item, because _showSuggestions closes the box on an empty result.
			_ensureSuggestionBox();
			if( _shouldSuggest )
			{
				if( _suggestionList.SelectedIndices.Count == 0 )
				{
					_suggestionList.Items[0].Selected = true;
					return;
				}
				int selected = _suggestionList.SelectedIndices[0];
				// At the last suggestion the selection stays put rather than wrapping.
				if( selected >= _suggestionList.Items.Count - 1 )
					return;
				_suggestionList.Items[selected].Selected = false;
				_suggestionList.Items[selected + 1].Selected = true;
				return;
			}
			// Without suggestions, Down moves into the results list and selects the first row if
			// none is selected.
			if( _resultsListState == ResultsListState.RESULTS && resultsList.Items.Count > 0 )
			{
				if( !_cur_result_selected() )
					_select_cur_result( 0, 0 );
				resultsList.Focus();
			}
		}

		private void _selectPreviousSuggestion()
		{
			_ensureSuggestionBox();
			if( _shouldSuggest && _suggestionList.Items.Count > 0 )
			{
				if( _suggestionList.SelectedIndices.Count == 0 )
				{
					// With nothing selected, Up starts from the last suggestion.
					_suggestionList.Items[_suggestionList.Items.Count - 1].Selected = true;
					return;
				}
				int selected = _suggestionList.SelectedIndices[0];
				_suggestionList.Items[selected].Selected = false;
				// At the first suggestion the selection is removed rather than wrapping.
				if( selected > 0 )
					_suggestionList.Items[selected - 1].Selected = true;
			}
		}

		/// <summary>
		/// Each entry is split on spaces: field 1 is the term and field 2 its count. Terms of 200
		/// or more characters are shortened to 197 plus "¶¶¶" for measuring. Widths are measured
		/// first so that the columns and box fit the widest term and count.
		/// </summary>
		private void _showSuggestions( List<string> combinedTerms )
		{
			if( searchBox.Text == "" )
			{
				_searchAllFiles = false;
				return;
			}
			if( combinedTerms.Count == 0 )
			{
				_closeSuggestionBox();
				_searchAllFiles = false;
				return;
			}
			_ensureSuggestionBox();
			_suggestionList.BeginUpdate();
			_suggestionList.Items.Clear();
			int maxCountLength = 0;
			int maxTermWidth = 0;
			int maxCountWidth = 0;
			using( Graphics graphics = Graphics.FromHwnd( _suggestionList.Handle ) )
			{
				Font font = _suggestionList.Font;
				foreach( string combined in combinedTerms )
				{
					string[] fields = combined.Split( ' ' );
					string term = fields[1];
					if( term.Length >= 200 )
						term = term.Substring( 0, 197 ) + "¶¶¶";
					maxCountLength = Math.Max( maxCountLength, fields[2].Length );
					maxTermWidth = Math.Max( maxTermWidth, ( int )graphics.MeasureString( term, font ).Width );
					maxCountWidth = Math.Max( maxCountWidth, ( int )graphics.MeasureString( fields[2] + Strings.Decode( "X2JlXmw." ), font ).Width );
				}
			}
			foreach( string combined in combinedTerms )
			{
				string[] fields = combined.Split( ' ' );
				string term = fields[1];
				string count = fields[2];
				// Counts are zero-padded to the longest count's length; with counts "7" and "123",
				// the first becomes "007".
				_suggestionList.Items.Add( new ListViewItem( new string[] { term, count.PadLeft( maxCountLength, '0' ) + Strings.Decode( "GV9i ZV4." ) + ( count == Strings.Decode( "Kg.." ) ? "" : Strings.Decode( "b A.." ) ) } ) );
			}
			// The height fits every row exactly, using the row height measured when the box was
			// built, plus 4.
			_suggestionList.Height = _suggestionRowHeight * combinedTerms.Count + 4;
			_suggestionList.Width = Math.Max( searchBoxHost.Width, 2 + maxTermWidth + 5 + maxCountWidth + 5 + 4 + 2 );
			_suggestionList.Columns[0].Width = maxTermWidth + 5;
			_suggestionList.Columns[1].Width = 5;
			_suggestionList.EndUpdate();
			// After the update, column 0 is widened to fill whatever the box width leaves beside
			// the narrow second column.
			_suggestionList.Columns[0].Width = Math.Max( _suggestionList.Columns[0].Width, _suggestionList.Width - _suggestionList.Columns[1].Width - 8 );
			if( _searchAllFiles )
				_suggestionList.Items[0].Selected = true;
			_suggestionList.Show();
			_shouldSuggest = true;
			// Showing the box records a position and starts timer2; _closeSuggestionBox stops the
			// timer again.
			_lastMousePosition = this.PointToScreen( this.Location );
			timer2.Enabled = true;
		}

		private void _ensureSuggestionBox()
		{
			// A box built for another DPI is thrown away and rebuilt, so fonts, sizes and row
			// height match the current scale.
			if( _suggestionList != null && _suggestionBoxDpi != _getDpi() )
			{
				_suggestionList.Dispose();
				_suggestionList = null;
			}
			if( _suggestionList == null )
			{
				_log.Info( Strings.Decode( "TF5aa1xhP 2 hr Zhlca15ab WJ nYB lpaGluaSc." ) );
				SuggestListView.parentHandle = this.Handle;
				_suggestionList = new SuggestListView( this );
				// On Unix the box is a hidden child control of the form; elsewhere it is created
				// with parentHandle set and not added to Controls.
				if( Environment.OSVersion.Platform == PlatformID.Unix )
				{
					_suggestionList.Visible = false;
					Controls.Add( _suggestionList );
					_suggestionList.BringToFront();
				}
				float scale = _getDpi() / 96f;
				// A FontSmoothingType of 2 (ClearType) picks a 9-point font, otherwise an
				// 8.25-point one, both scaled by DPI / 96.
				_suggestionList.Font = SystemInformation.FontSmoothingType == 2
					? new Font( Strings.Decode( "TF5ga F4ZTkI." ), 9f * scale )
					: new Font( Strings.Decode( "RmJ ca 2hsa F 9 tGUxaZ2wZTF5rYl8." ), 8.25f * scale );
				_suggestionList.CreateControl();
				_suggestionList.View = View.Details;
				_suggestionList.FullRowSelect = true;
				_suggestionList.setupAppearance();
				_suggestionList.Columns.Add( "", 120 );
				_suggestionList.Columns.Add( "", 70 );
				_suggestionList.Size = new Size( ( int )( 200f * scale ), ( int )( 50f * scale ) );
				_suggestionList.OwnerDraw = true;
				_suggestionList.BackColor = _isDark ? _darkMenuBG : SystemColors.ControlLightLight;
				_suggestionList.DrawSubItem += new DrawListViewSubItemEventHandler( _suggestionBox_DrawSubItem );

				// measure the row height with two sample rows
				_suggestionList.Items.AddRange( new ListViewItem[] {
					new ListViewItem( new string[] { Strings.Decode( "SWJnYA.." ), Strings.Decode( "S GJk" ) } ),
					new ListViewItem( new string[] { Strings.Decode( "SWhnY A.." ), Strings.Decode( "T1p rZ m JnbQ.." ) } )
				} );
				// Row height is the distance between the tops of two sample rows, which are then
				// removed before real terms are added.
				Rectangle first = _suggestionList.GetItemRect( 0 );
				Rectangle second = _suggestionList.GetItemRect( 1 );
				_suggestionRowHeight = second.Top - first.Top;
				_suggestionList.Items.Clear();
				_shouldSuggest = false;
				_suggestionBoxDpi = _getDpi();
			}
			// The box is placed just under the search box in screen coordinates; when it is a
			// child control, the position is redone in client coordinates.
			_suggestionList.Location = this.PointToScreen( new Point( this.Location.X + searchBoxHost.Bounds.Left, this.Location.Y + toolStrip.Top + searchBoxHost.Bounds.Bottom - 1 ) );
			if( _suggestionList.Parent == this )
				_suggestionList.Location = this.PointToClient( searchBoxHost.Control.PointToScreen( new Point( 0, searchBoxHost.Control.Height - 1 ) ) );
		}

		private void _suggestionBox_DrawSubItem( object sender, DrawListViewSubItemEventArgs ev )
		{
			if( CrashDialog.Disabled )
				return;

			try
			{
				string text = ev.SubItem.Text;
				Rectangle bounds = new Rectangle( ev.Bounds.X, ev.Bounds.Y, ev.Bounds.Width, ev.Bounds.Height );
				// Only column 0 is painted here; the count column gets no drawing from this
				// handler.
				if( ev.ColumnIndex == 0 )
				{
					Brush background = _isDark
						? new SolidBrush( ev.Item.Selected ? _darkMenuSelectedBG : _darkMenuBG )
						: ( ev.Item.Selected ? SystemBrushes.Highlight : SystemBrushes.Window );
					ev.Graphics.FillRectangle( background, bounds );
					Brush foreground = _isDark
						? new SolidBrush( _darkToolbarFG )
						: ( ev.Item.Selected ? SystemBrushes.HighlightText : SystemBrushes.WindowText );
					string shown = text;
					if( shown.Length >= 200 )
						shown = shown.Substring( 0, 197 ) + "¶¶¶";
					ev.Graphics.DrawString( shown, _suggestionList.Font, foreground, bounds );
					// Only brushes created for dark mode are disposed; system brushes are shared
					// and left alone.
					if( _isDark )
						background.Dispose();
					if( _isDark )
						foreground.Dispose();
				}
			}
			catch( Exception e )
			{
				CrashDialog.ReportNonFatal( e );
			}
		}

		private void _suggestionSearchBox_GotFocus( object sender_might_be_null, EventArgs ev_might_be_null )
		{
			if( CrashDialog.Disabled )
				return;

			try
			{
				// Shows and activates the tool window when an add-in is attached, then selects the
				// whole query so typing replaces it.
				if( _addin != null )
					_addin.showAndActivateToolWindow();
				searchBox.SelectAll();
			}
			catch( Exception e )
			{
				Debug.Assert( false );
				CrashDialog.ReportFatal( e );
			}

		}

		private void SearchForm_VisibleChanged( object sender, EventArgs ev )
		{
			if( CrashDialog.Disabled )
				return;

			try
			{
				// Any visibility change starts the deferred timer and closes the suggestion box.
				_deferredTimer.Start();
				_closeSuggestionBox();
			}
			catch( Exception e )
			{
				Debug.Assert( false );
				CrashDialog.ReportFatal( e );
			}

		}

		private void _closeSuggestionBox()
		{
			// Does nothing when no box exists; otherwise it resets _shouldSuggest and stops timer2
			// along with disposing the box.
			if( _suggestionList != null )
			{
				_suggestionList.Hide();
				_suggestionList.Dispose();
				_suggestionList = null;
				_shouldSuggest = false;
				timer2.Enabled = false;
			}
		}

		private Icon _getToolchIconFromExtension(string extension)
		{
				Icon icon = null;
				// Icons are cached per extension, including the fallback, so the shell is asked
				// once per extension; image 4 of imageList serves when the shell returns none.
				if( !_iconForExt.TryGetValue( extension, out icon ) )
				{
					icon = ShellIcons.getAssociatedIcon( Strings.Decode( "aWhg" ) + extension );

					if( icon == null )
						icon = Icon.FromHandle( ( ( Bitmap )imageList.Images[4] ).GetHicon() );
					_iconForExt.Add( extension, icon );
				}
				return icon;
		}


		private ListViewItem itemWithoutHits( String message, int icon ) { return itemWithoutHits( message, "", icon ); }
		/// <summary>
		/// Message rows fill four columns: the message, an optional extra text and two empty cells.
		/// </summary>
		private ListViewItem itemWithoutHits( String message, String extraMessage, int icon )
		{
			String[] names = { message, extraMessage, "", "" };
			return new ListViewItem( names, icon );
		}

		private void _resultsListView_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs ev )
		{

			if( CrashDialog.Disabled )
			{
				// While crash reporting is disabled, every row shows a fixed message instead of
				// data.
				ev.Item = itemWithoutHits( Strings.Decode( "TGh ua1xeG Ux eWmtcY RlhWmwZX G tabGFeXRo." ), Strings.Decode( "S15s bVprbRlPYmxuWmUZT G1 uXWJ oGW1oGV t r YmdgGWJtGVtaXGQn" ), _messageRowImageIndex );
				return;
			}
			try
			{
				if( _resultsListState == ResultsListState.NO_HITS )
				{
					String message = "No hits for '" + searchBox.Text + "' (case " + ( Settings.isCaseSensitive ? Strings.Decode( "SGc." ) : Strings.Decode( "SF9f" ) )
											+ Strings.Decode( "JRkZSWFrWmxeGQ.." ) + ( Settings.isPhrase ? Strings.Decode( "SGc." ) : Strings.Decode( "SF9f" ) ) + Strings.Decode( "Ig.." );
					ev.Item = itemWithoutHits( message, _messageRowImageIndex );
				}
				else if( _resultsListState == ResultsListState.NO_INDEX )
					ev.Item = itemWithoutHits( "No index created", _messageRowImageIndex );
				else if( _resultsListState == ResultsListState.NO_QUERY )
					ev.Item = itemWithoutHits( "Type text for query.", _messageRowImageIndex );
				else if( _resultsListState == ResultsListState.NO_QUERY_JUST_FILTERS )
					ev.Item = itemWithoutHits( "Type text for query to use filters.", _messageRowImageIndex );
				else if( _resultsListState == ResultsListState.OUT_OF_MEMORY )
					ev.Item = itemWithoutHits( "Out of memory.", _messageRowImageIndex );
				else if( _resultsListState == ResultsListState.RESULTS )
				{
					SearchFormResultItem simpleLuceneHit = null;
					if( !_searchResultByDocNum.TryGetValue( ev.ItemIndex, out simpleLuceneHit ) )
					{
						// An uncached row is not built during search-as-you-type; a message row is
						// shown in its place.
						if( searchAsYouType )
						{
							ev.Item = itemWithoutHits( "Log file cannot be read", _messageRowImageIndex );
							return;
						}
						else
						{
							simpleLuceneHit = getResultsListItem( ev.ItemIndex, true );

							_searchResultByDocNum[ev.ItemIndex] = simpleLuceneHit;
						}
					}
					ev.Item = simpleLuceneHit.listItem;
				}
			}
			#region catch( Exception e ) - retrieve virtual item

			catch( OutOfMemoryException )
			{
				// Running out of memory while building a row shows a message row instead of
				// failing.
				ev.Item = itemWithoutHits( "Out of memory!", "Please increase the page file size in the PC's Control Panel.", _messageRowImageIndex );
			}
			catch( System.Exception e )
			{
				CrashDialog.ReportFatal( e );
			}
			#endregion
		}

		/// <summary>
		/// Selects the row found for the prefix, at its recorded column if
		/// _searchResultIndexByDocNum has one and column 0 otherwise, and reports whether a row was
		/// found.
		/// </summary>
		bool _searchForPrefix( string prefix )
		{
			int j = _searchForPrefixFromIndex( prefix );
			if( j >= 0 )
			{
				Int32 column = 0;
				if( _searchResultIndexByDocNum.TryGetValue( j, out column ) )
					_select_cur_result( j, column, true );
				else
					_select_cur_result( j, 0, true );

				return true;
			}
			return false;
		}

		private Int32 _searchForPrefixFromIndex( string prefix )
		{
			// Matching ignores case, and underscores in the prefix match spaces in sort keys.
			prefix = prefix.ToLower().Replace( "_", " " );
			int start = _cur_result_selected() ? _cur_result_index() : 0;

			// A one-character prefix starts one row past the current one, unless the current row
			// is the last.
			if( prefix.Length == 1 && start < _suggestTopDocCollector.length() - 1 )
				start++;

			if( Settings.sortOrder == SortOrder.FolderAscending || Settings.sortOrder == SortOrder.FolderDescending )
			{
				// With folder sorting, only each folder's first row is checked, and a match may
				// start the key or follow a space; for example, "my docs" matches "do".
				for( int j = start; j < _suggestTopDocCollector.length(); j++ )
				{
					if( !_suggestTopDocCollector.isFirstForFolder( j ) )
						continue;
					String ci = sortKeyForItem( j ).ToLower();
					if( ci.StartsWith( prefix ) )
						return j;
					String wordPrefix = " " + prefix;
					if( ci.IndexOf( wordPrefix ) != -1 )
						return j;
				}
				return -1;
			}
			else // perform a binary search for the query (folders not visible)
			{
				var result = -1;

				// Ascending sorts compare with order 1 and the rest with -1, so the search
				// direction matches the list order.
				Int32 order =
					( Settings.sortOrder == SortOrder.FileAscending || Settings.sortOrder == SortOrder.FolderAscending || Settings.sortOrder == SortOrder.ExtensionAscending
						? 1 : -1 );

				int low = start;
				int high = _suggestTopDocCollector.length();
				int mid = low + ( ( high - low ) / 2 );

				do
				{
					var test = sortKeyForItem( mid );
					var testlow = test.Substring( 0, Math.Min(test.Length, prefix.Length) ).ToLower();
					int cmp = prefix.CompareTo( testlow ) * order;

					// On a match, the previous row is checked too. If it also matches, the search
					// keeps going lower, so the first matching row wins. For keys apple, banana,
					// bar and cat with prefix "ba", bar matches but banana also does, so the
					// search moves on and returns banana at index 1.
					if( cmp == 0 && mid > 0 )
					{
						if( mid > start )
						{
							// if we got a match, keep going lower until we *don't* get a match to make
							// sure we're on the first one - BSearch only promises to find *a* match,
							// but in this case we want to make sure we pick the same match every time
							// so it won't flip around as we type more letters

							test = sortKeyForItem( mid - 1 );
							var testlowlow = test.Substring( 0, Math.Min(test.Length, prefix.Length) ).ToLower();
							if( prefix.CompareTo( testlowlow ) * order == 0 )
								cmp = -1;
						}
					}

					if( cmp == 0 )
					{
						result = mid;
						break;
					}

					if( cmp > 0 )
					{
						low = mid + 1;
						mid = low + ( ( high - low ) / 2 );
					}
					else
					{
						// Moving lower keeps mid inside low to the old mid; the loop ends with -1
						// once low reaches high.
						high = mid;
						mid = low + ( ( mid - low ) / 2 );
					}

				} while( low < high );

				return result;
			}
		}
		#endregion // private
	}
}
