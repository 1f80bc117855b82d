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
			if( ApplicationBackgroundForm.closing )
				return;
			try
			{
				SearchContext context = zz290z.TabPages[zz290z.SelectedIndex].Tag as SearchContext;

				onActivity();

				if( ev.KeyCode == Keys.Escape
					||
					( ev.KeyCode == Keys.Up &&
						( !hasSelection() || selectedIndex() == 0 ) )
					)
				{
					searchBox.Focus();
					deferMessages();
				}
				else if( ev.KeyCode == Keys.Return || ( ev.KeyCode == Keys.Space && zz214z == "" ) )
				{
					if( zz1f0z == ResultsListState.RESULTS && hasSelection() )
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
					deferMessages();
				}
				else if( ev.KeyCode == Keys.C && ev.Control && !ev.Alt && !ev.Shift && zz1f0z == ResultsListState.RESULTS && hasSelection() )
				{
					copySelectedHitToClipboard();
				}
				else if( ev.KeyCode == Keys.C && ev.Control && ev.Alt && !ev.Shift )
				{
					CopyAllHitsToClipboard();
				}
				else if( ev.KeyCode == Keys.Delete && !ev.Alt
						&& !context.isLocked
						&& zz1f0z == ResultsListState.RESULTS && hasSelection()
						)
				{
					Int32 si = selectedIndex();
					_clearResultItemCache();
					Boolean removeOccurrence = ev.Control && !ev.Shift;
					Boolean removeFile = ev.Control && ev.Shift;
					si = zz1ebz.delete( si, removeOccurrence, removeFile );
					zz21cz.VirtualListSize = zz1ebz.length();
					_refreshResultItems();
					if( zz21cz.VirtualListSize > 0 )
					{
						_selectHitAndColumn( Math.Min( si, zz21cz.VirtualListSize - 1 ), 0, false );
					}
					else
					{
						showMessageResults( ResultsListState.BLANK );
					}
				}
			}
			catch( Exception e )
			{
				Debug.Assert( false );
				ApplicationBackgroundForm.CrashAndBurn( e );
			}
		}

		private void _resultsListView_DoubleClick( object sender, EventArgs ev )
		{
			if( ApplicationBackgroundForm.shouldSkipEvent( ReEnableMode.JustReEnable ) )
				return;

			try
			{
				if( zz1f0z == ResultsListState.RESULTS && hasSelection() )
				{
					_gotoFileLine();
				}
			}
			catch( Exception e )
			{
				Debug.Assert( false );
				ApplicationBackgroundForm.CrashAndBurn( e );
			}

		}

		private void _gotoFileLine()
		{
			onActivity();

			Int32 hitIdx = selectedIndex();
			String path = zz1ebz.path( hitIdx );
			if( !FileUtil.exists( path ) )
			{
				MessageBox.Show( "File seems to be missing: " + path, ss.friendlyName, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
			else
			{
                Int32 line = -1;
				Int32 column = -1;
				Int32 k = -1;
				SimpleLuceneHit hit;

				if( !zz1eez.TryGetValue( hitIdx, out hit ) )
				{
					hit = _getSimpleLuceneHitFromItemIndex( hitIdx, true );
					zz1eez[hitIdx] = hit;
				}
				try
				{
					String filepath = path;
					if( filepath.StartsWith( @"UNC\" ) )
						filepath = filepath.Substring( 4 ); // skip invalid UNC prefix

					Window w = null;
					ESSPreviewTabScope _previewTabScope = null;
					try
					{
						_previewTabScope = new ESSPreviewTabScope(filepath);

						try
						{
							w = zz1dcz.ItemOperations.OpenFile (filepath, EnvDTE.Constants.vsViewKindTextView);
						}
						catch (Exception openError)
						{
							_previewTabScope.GiveUp ();


							// try twice because otherwise the way VS handles "already open" files / preview tabs makes opening the
							// file a second time fail on the first try in various circumstances.
							try
							{
								w = zz1dcz.ItemOperations.OpenFile (filepath, EnvDTE.Constants.vsViewKindTextView);
							}
							catch (Exception)
							{
								foreach (Window win in zz1dcz.Windows)
									if (win.Document != null && win.Document.FullName != null && win.Document.FullName.ToLowerInvariant () == filepath.ToLowerInvariant ())
									{
										w = win;
										break;
									}
							}

							if (w == null)
							{
								var msg = "Cannot show file \"" + filepath + "\"; it might be of an unrecognized type." + openError.Message;
								if (filepath.Length > 260)
									msg += "BgMGAyF Ja2 hbWltlchltYWJsGWJsGVteXFpubF 4 ZbWFeG Wl abWFnWmZeGWJsGWVoZ 2 Beax ltYVp nGW1hXhk rLy kmXGFaa1pcbV5rGWViZmJtJyI.";

								MessageBox.Show (msg);

								return;
							}
						}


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

					if( !zz1ebz.isIgnoringPositions() && hit.hasValidLine() )
					{
						TextSelection ts = (TextSelection)w.Document.Selection;
						k = hit.length - hit.startIndex; // length of search term itself
						String displayedText = hit.item.SubItems[Cols.HIT].Text;
						Int32 startOffset = hit.startOffset;
						Int32 endOffset = hit.endOffset;

						// Get rid of added result stuff
						// 1. remove the end marker of secondary hits
						if( displayedText.EndsWith( ss.SECONDARY_HIT_END_MARKER ) )
						{
							displayedText = displayedText.Substring( 0, displayedText.Length - ss.SECONDARY_HIT_END_MARKER.Length );
							endOffset -= 2;
							k -= 2;
						}

						// 2. remove the leading marker.
						if( displayedText.StartsWith( "¶¶¶" ) && startOffset >= 3 )
						{
							displayedText = displayedText.Substring( 3);
							startOffset -= 3;
							endOffset -= 3;
						}

						// Second half of the above
						if( displayedText.EndsWith( "¶¶¶" ) && displayedText.Length - endOffset >= 3 )
						{
							displayedText = displayedText.Substring( 0, displayedText.Length - 3 );
						}

						displayedText = displayedText.TrimEnd();

						// Search around for the displayed hit text.

						Boolean preferSearchHitForVisibleText = false;
						Boolean triedSearchHitText = false;
						Int32 hitText;
						while( true )
						{
							hitText = -1;
							// the hit might actually be to either side of the expected line,
							// but we assume it won't be more than 15 lines away
							for( Int32 l = 0; l < 30 ; l++ )
							{
								// go +0, -0, +1, -1, +2, -2 etc around the stored line number
								Int32 ld = ( l % 2 == 0 ) ? 1 : -1;
								line = hit.line + ld * ( l / 2 );
								try
								{
									ts.MoveToLineAndOffset( line, 1 );
									ts.MoveToLineAndOffset( line, 1000000, true );
									hitText = ts.Text.IndexOf( displayedText );
									ts.MoveToLineAndOffset( line, 1 );
									if( hitText != -1 )
									{
										preferSearchHitForVisibleText = l == 0 && !triedSearchHitText;
										break;
									}
								}
								catch( System.ArgumentException )
								{
									// happens if we go outside the bounds of the file
								}
							}

							if( hitText != -1 || triedSearchHitText )
							{
								break;
							}
							// fall back on moving to the position of the unaltered search term
							displayedText = hit.item.SubItems[( int )Cols.HIT].Text.Substring( hit.startOffset, k );
							startOffset = 0;
							endOffset = k;
							triedSearchHitText = true;
						}

						if( hitText == -1 )
						{
							// couldn't find hit text near that line
							line = hit.line;
							hitText = hit.startIndex;
						}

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
						ts.ActivePoint.CreateEditPoint().TryToShow( vsPaneShowHow.vsPaneShowCentered, null );


						// If the displayed text wasn't found on the expected line of a saved
						// document, ask the indexer to handle this file first.
						if( !preferSearchHitForVisibleText && w.Document.Saved )
						{
							zz1ebz.index( hitIdx ).IndexEnqueue( FileUtil.fileName( filepath ), JobQueue.EnqueueAt.Start );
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

		private void _searchBox_TextChanged( object sender, EventArgs ev )
		{
			if( ApplicationBackgroundForm.closing )
				return;

			try
			{
				cancelTooltip();
				if( zz128z != null && !zz1ddz )
				{
					if( searchBox.Text == "" )
					{
						if( zz1dfz != null )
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
				ApplicationBackgroundForm.CrashAndBurn( e );
			}
		}

		private void _requestSuggestions( bool highlightFirstTerm )
		{
			if( searchBox.Text != "" && zz128z != null )
			{
				SuggestRequest request = new SuggestRequest();
				request.suggestKey = "";
				int caret = searchBox.SelectionStart;
				caret -= searchBox.Text.Length - searchBox.Text.TrimStart().Length;
				List<ESSQueryPart> parts = _getQueryParts( searchBox.Text );
				ESSQueryPart caretPart = null;
				foreach( ESSQueryPart part in parts )
				{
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
				if( request.suggestKey != "" )
				{
					request.suggestField = caretPart.field;
					zz1e4z = request;
					zz1edz = highlightFirstTerm;
					_ensureSuggestionBox();
					zz1e7z.Reset();
					zz1e6z.Set();
					return;
				}
				_closeSuggestionBox();
			}
		}

		public void _onSuggestSelect( string suggestion, bool andSearch )
		{
			onActivity();
			_setSearchText( searchBox.Text.Substring( 0, zz1e4z.suggestTokenStart ) + suggestion + searchBox.Text.Substring( zz1e4z.suggestTokenStart + zz1e4z.suggestTokenLength ),
							zz1e4z.suggestTokenStart + suggestion.Length );
			_closeSuggestionBox();
			if( andSearch )
				_search( searchBox.Text, SearchSettings.sortOrder, true );
		}

		public void onSearchBoxKeyMessage( Keys key, IntPtr lParam )
		{
			if( ApplicationBackgroundForm.closing )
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
								zz1dcz.ExecuteCommand( Strings.Decode( "U GJnXWh wJzpc bW Jv Wm1e PWhc bmZeZ21QYmddaHA." ), "" );
							}
							catch( COMException )
							{
								// command not available
							}
							break;
						case Keys.F2:
							if( zz1e2z )
								_closeSuggestionBox();
							else
								_requestSuggestions( false );
							break;
						case Keys.Tab:
							if( zz1e2z && zz1dfz.SelectedIndices.Count > 0 )
								_onSuggestSelect( zz1dfz.Items[zz1dfz.SelectedIndices[0]].Text, false );
							else
								zz21cz.Focus();
							break;
					}
				}
				else if( ( flags & 1 ) != 0 && ( flags & 4 ) != 0 )
				{
					switch( key )
					{
						case Keys.P:
							zz285z.Checked = !zz285z.Checked;
							break;
						case Keys.C:
							zz223z.Checked = !zz223z.Checked;
							break;
						case Keys.L:
							zz27fz.Checked = !zz27fz.Checked;
							break;
						case Keys.Z:
							zz280z.Checked = !zz280z.Checked;
							break;
					}
				}
				else if( ( flags & 1 ) != 0 )
				{
					if( key == Keys.Delete )
						_clearSearch();
				}
				else if( ( flags & 2 ) != 0 )
				{
					SearchContext context;
					switch( key )
					{
						case Keys.H:
						case Keys.OemOpenBrackets:
							_previousSearch();
							break;
						case Keys.L:
						case Keys.OemCloseBrackets:
							_nextSearch();
							break;
						case Keys.J:
							if( zz1e2z )
								_selectNextSuggestion();
							else
								_requestSuggestions( false );
							break;
						case Keys.K:
							if( zz1e2z )
								_selectPreviousSuggestion();
							break;
						case Keys.X:
							searchBox.Cut();
							break;
						case Keys.T:
							_newTab();
							break;
						case Keys.D0:
						case Keys.NumPad0:
							context = zz290z.TabPages[zz290z.SelectedIndex].Tag as SearchContext;
							context.isLocked = !context.isLocked;
							_updateTabLockDisplay( zz290z.SelectedIndex );
							break;
						case Keys.F4:
							if( zz290z.TabCount < 2 )
								break;
							if( ( flags & 4 ) != 0 )
							{
								int selected = zz290z.SelectedIndex;
								for( int tab = zz290z.TabCount - 1; tab >= 0; tab-- )
								{
									if( tab != selected )
									{
										context = zz290z.TabPages[tab].Tag as SearchContext;
										if( !context.isLocked )
											_closeTab( tab );
									}
								}
								break;
							}
							context = zz290z.TabPages[zz290z.SelectedIndex].Tag as SearchContext;
							if( !context.isLocked )
								_closeTab( zz290z.SelectedIndex );
							break;
						case Keys.Prior:
							zz290z.SelectedIndex = Math.Max( 0, zz290z.SelectedIndex - 1 );
							break;
						case Keys.Next:
							zz290z.SelectedIndex = Math.Min( zz290z.TabCount - 1, zz290z.SelectedIndex + 1 );
							break;
					}
				}
			}
			catch( Exception e )
			{
				ApplicationBackgroundForm.ReportException( e );
			}
		}

		private static bool _isQuerySeparator( string query, int i )
		{
			if( !char.IsPunctuation( query, i ) && !char.IsSeparator( query, i ) )
				return char.IsWhiteSpace( query, i );
			return true;
		}

		private void _searchBox_KeyDown( object sender, KeyEventArgs ev )
		{
			if( ApplicationBackgroundForm.closing )
				return;

			try
			{
				onActivity();
				cancelTooltip();
				if( !ev.Alt && !ev.Control )
					_onSearchTextEdit();

				switch( ev.KeyCode )
				{
					case Keys.Tab:
					case Keys.Return:
						ev.SuppressKeyPress = true;
						SearchContext context = zz290z.TabPages[zz290z.SelectedIndex].Tag as SearchContext;
						if( !context.isLocked )
						{
							if( zz1e2z && zz1dfz.SelectedIndices.Count > 0 )
								_onSuggestSelect( zz1dfz.Items[zz1dfz.SelectedIndices[0]].Text, ev.KeyCode == Keys.Return );
							else
								_startSearch( ev.Control );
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
				ApplicationBackgroundForm.CrashAndBurn( e );
			}
		}

		private void _searchBox_PreviewKeyDown( object sender, PreviewKeyDownEventArgs ev )
		{
			if( ApplicationBackgroundForm.closing )
				return;

			try
			{
				if( ev.KeyCode == Keys.Tab && zz1e2z && zz1dfz.SelectedIndices.Count > 0 )
					ev.IsInputKey = true;
			}
			catch( Exception e )
			{
				ApplicationBackgroundForm.CrashAndBurn( e );
			}
		}

		private void _selectNextSuggestion()
		{
			_ensureSuggestionBox();
			if( zz1e2z )
			{
				if( zz1dfz.SelectedIndices.Count == 0 )
				{
					zz1dfz.Items[0].Selected = true;
					return;
				}
				int selected = zz1dfz.SelectedIndices[0];
				if( selected >= zz1dfz.Items.Count - 1 )
					return;
				zz1dfz.Items[selected].Selected = false;
				zz1dfz.Items[selected + 1].Selected = true;
				return;
			}
			if( zz1f0z == ResultsListState.RESULTS && zz21cz.Items.Count > 0 )
			{
				if( !hasSelection() )
					_selectHitAndColumn( 0, 0 );
				zz21cz.Focus();
			}
		}

		private void _selectPreviousSuggestion()
		{
			_ensureSuggestionBox();
			if( zz1e2z && zz1dfz.Items.Count > 0 )
			{
				if( zz1dfz.SelectedIndices.Count == 0 )
				{
					zz1dfz.Items[zz1dfz.Items.Count - 1].Selected = true;
					return;
				}
				int selected = zz1dfz.SelectedIndices[0];
				zz1dfz.Items[selected].Selected = false;
				if( selected > 0 )
					zz1dfz.Items[selected - 1].Selected = true;
			}
		}

		private void _showSuggestions( List<string> combinedTerms )
		{
			if( searchBox.Text == "" )
			{
				zz1edz = false;
				return;
			}
			if( combinedTerms.Count == 0 )
			{
				_closeSuggestionBox();
				zz1edz = false;
				return;
			}
			_ensureSuggestionBox();
			zz1dfz.BeginUpdate();
			zz1dfz.Items.Clear();
			int maxCountLength = 0;
			int maxTermWidth = 0;
			int maxCountWidth = 0;
			using( Graphics graphics = Graphics.FromHwnd( zz1dfz.Handle ) )
			{
				Font font = zz1dfz.Font;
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
				zz1dfz.Items.Add( new ListViewItem( new string[] { term, count.PadLeft( maxCountLength, '0' ) + Strings.Decode( "GV9i ZV4." ) + ( count == Strings.Decode( "Kg.." ) ? "" : Strings.Decode( "b A.." ) ) } ) );
			}
			zz1dfz.Height = zz1e1z * combinedTerms.Count + 4;
			zz1dfz.Width = Math.Max( zz27dz.Width, 2 + maxTermWidth + 5 + maxCountWidth + 5 + 4 + 2 );
			zz1dfz.Columns[0].Width = maxTermWidth + 5;
			zz1dfz.Columns[1].Width = 5;
			zz1dfz.EndUpdate();
			zz1dfz.Columns[0].Width = Math.Max( zz1dfz.Columns[0].Width, zz1dfz.Width - zz1dfz.Columns[1].Width - 8 );
			if( zz1edz )
				zz1dfz.Items[0].Selected = true;
			zz1dfz.Show();
			zz1e2z = true;
			zz1e3z = this.PointToScreen( this.Location );
			zz21dz.Enabled = true;
		}

		private void _ensureSuggestionBox()
		{
			if( zz1dfz != null && zz1e0z != _currentDpi() )
			{
				zz1dfz.Dispose();
				zz1dfz = null;
			}
			if( zz1dfz == null )
			{
				_log.Info( Strings.Decode( "TF5aa1xhP 2 hr Zhlca15ab WJ nYB lpaGluaSc." ) );
				SuggestionListView.ownerHandle = this.Handle;
				zz1dfz = new SuggestionListView( this );
				float scale = _currentDpi() / 96f;
				zz1dfz.Font = SystemInformation.FontSmoothingType == 2
					? new Font( Strings.Decode( "TF5ga F4ZTkI." ), 9f * scale )
					: new Font( Strings.Decode( "RmJ ca 2hsa F 9 tGUxaZ2wZTF5rYl8." ), 8.25f * scale );
				zz1dfz.CreateControl();
				zz1dfz.View = View.Details;
				zz1dfz.FullRowSelect = true;
				zz1dfz.setupAppearance();
				zz1dfz.Columns.Add( "", 120 );
				zz1dfz.Columns.Add( "", 70 );
				zz1dfz.Size = new Size( ( int )( 200f * scale ), ( int )( 50f * scale ) );
				zz1dfz.OwnerDraw = true;
				zz1dfz.BackColor = _isDark ? _darkMenuBG : SystemColors.ControlLightLight;
				zz1dfz.DrawSubItem += new DrawListViewSubItemEventHandler( _suggestionBox_DrawSubItem );

				// measure the row height with two sample rows
				zz1dfz.Items.AddRange( new ListViewItem[] {
					new ListViewItem( new string[] { Strings.Decode( "SWJnYA.." ), Strings.Decode( "S GJk" ) } ),
					new ListViewItem( new string[] { Strings.Decode( "SWhnY A.." ), Strings.Decode( "T1p rZ m JnbQ.." ) } )
				} );
				Rectangle first = zz1dfz.GetItemRect( 0 );
				Rectangle second = zz1dfz.GetItemRect( 1 );
				zz1e1z = second.Top - first.Top;
				zz1dfz.Items.Clear();
				zz1e2z = false;
				zz1e0z = _currentDpi();
			}
			zz1dfz.Location = this.PointToScreen( new Point( this.Location.X + zz27dz.Bounds.Left, this.Location.Y + zz21fz.Top + zz27dz.Bounds.Bottom - 1 ) );
		}

		private void _suggestionBox_DrawSubItem( object sender, DrawListViewSubItemEventArgs ev )
		{
			if( ApplicationBackgroundForm.closing )
				return;

			try
			{
				string text = ev.SubItem.Text;
				Rectangle bounds = new Rectangle( ev.Bounds.X, ev.Bounds.Y, ev.Bounds.Width, ev.Bounds.Height );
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
					ev.Graphics.DrawString( shown, zz1dfz.Font, foreground, bounds );
					if( _isDark )
						background.Dispose();
					if( _isDark )
						foreground.Dispose();
				}
			}
			catch( Exception e )
			{
				ApplicationBackgroundForm.ReportException( e );
			}
		}

		private void _suggestionSearchBox_GotFocus( object sender_might_be_null, EventArgs ev_might_be_null )
		{
			if( ApplicationBackgroundForm.closing )
				return;

			try
			{
				if( zz1dbz != null )
					zz1dbz.showAndActivateToolWindow();
				searchBox.SelectAll();
			}
			catch( Exception e )
			{
				Debug.Assert( false );
				ApplicationBackgroundForm.CrashAndBurn( e );
			}

		}

		private void SearchForm_VisibleChanged( object sender, EventArgs ev )
		{
			if( ApplicationBackgroundForm.closing )
				return;

			try
			{
				zz210z.Start();
				_closeSuggestionBox();
			}
			catch( Exception e )
			{
				Debug.Assert( false );
				ApplicationBackgroundForm.CrashAndBurn( e );
			}

		}

		private void _closeSuggestionBox()
		{
			if( zz1dfz != null )
			{
				zz1dfz.Hide();
				zz1dfz.Dispose();
				zz1dfz = null;
				zz1e2z = false;
				zz21dz.Enabled = false;
			}
		}

		private Icon _getToolchIconFromExtension(string extension)
		{
				Icon icon = null;
				if( !zz1f6z.TryGetValue( extension, out icon ) )
				{
					icon = ShellIcons.getAssociatedIcon( Strings.Decode( "aWhg" ) + extension );

					if( icon == null )
						icon = Icon.FromHandle( ( ( Bitmap )zz21az.Images[4] ).GetHicon() );
					zz1f6z.Add( extension, icon );
				}
				return icon;
		}


		private ListViewItem itemWithoutHits( String message, int icon ) { return itemWithoutHits( message, "", icon ); }
		private ListViewItem itemWithoutHits( String message, String extraMessage, int icon )
		{
			String[] names = { message, extraMessage, "", "" };
			return new ListViewItem( names, icon );
		}

		private void _resultsListView_RetrieveVirtualItem( object sender, RetrieveVirtualItemEventArgs ev )
		{

			if( ApplicationBackgroundForm.closing )
			{
				ev.Item = itemWithoutHits( Strings.Decode( "TGh ua1xeG Ux eWmtcY RlhWmwZX G tabGFeXRo." ), Strings.Decode( "S15s bVprbRlPYmxuWmUZT G1 uXWJ oGW1oGV t r YmdgGWJtGVtaXGQn" ), zz1d7z );
				return;
			}
			try
			{
				if( zz1f0z == ResultsListState.NO_HITS )
				{
					String message = "No hits for '" + searchBox.Text + "' (case " + ( SearchSettings.matchCase ? Strings.Decode( "SGc." ) : Strings.Decode( "SF9f" ) )
											+ Strings.Decode( "JRkZSWFrWmxeGQ.." ) + ( SearchSettings.matchWholeTerms ? Strings.Decode( "SGc." ) : Strings.Decode( "SF9f" ) ) + Strings.Decode( "Ig.." );
					ev.Item = itemWithoutHits( message, zz1d7z );
				}
				else if( zz1f0z == ResultsListState.NO_INDEX )
					ev.Item = itemWithoutHits( "No index created", zz1d7z );
				else if( zz1f0z == ResultsListState.NO_QUERY )
					ev.Item = itemWithoutHits( "Type text for query.", zz1d7z );
				else if( zz1f0z == ResultsListState.NO_QUERY_JUST_FILTERS )
					ev.Item = itemWithoutHits( "Type text for query to use filters.", zz1d7z );
				else if( zz1f0z == ResultsListState.OUT_OF_MEMORY )
					ev.Item = itemWithoutHits( "Out of memory.", zz1d7z );
				else if( zz1f0z == ResultsListState.RESULTS )
				{
					SimpleLuceneHit simpleLuceneHit = null;
					if( !zz1eez.TryGetValue( ev.ItemIndex, out simpleLuceneHit ) )
					{
						if( zz1f5z )
						{
							ev.Item = itemWithoutHits( "Log file cannot be read", zz1d7z );
							return;
						}
						else
						{
							simpleLuceneHit = _getSimpleLuceneHitFromItemIndex( ev.ItemIndex, true );

							zz1eez[ev.ItemIndex] = simpleLuceneHit;
						}
					}
					ev.Item = simpleLuceneHit.item;
				}
			}
			#region catch( Exception e ) - retrieve virtual item

			catch( OutOfMemoryException )
			{
				ev.Item = itemWithoutHits( "Out of memory!", "Please increase the page file size in the PC's Control Panel.", zz1d7z );
			}
			catch( System.Exception e )
			{
				ApplicationBackgroundForm.CrashAndBurn( e );
			}
			#endregion
		}

		bool _searchForPrefix( string prefix )
		{
			int j = _searchForPrefixFromIndex( prefix );
			if( j >= 0 )
			{
				Int32 column = 0;
				if( zz1efz.TryGetValue( j, out column ) )
					_selectHitAndColumn( j, column, true );
				else
					_selectHitAndColumn( j, 0, true );

				return true;
			}
			return false;
		}

		private Int32 _searchForPrefixFromIndex( string prefix )
		{
			prefix = prefix.ToLower().Replace( "_", " " );
			int start = hasSelection() ? selectedIndex() : 0;

			if( prefix.Length == 1 && start < zz1ebz.length() - 1 )
				start++;

			if( SearchSettings.sortOrder == SortOrder.FolderAscending || SearchSettings.sortOrder == SortOrder.FolderDescending )
			{
				for( int j = start; j < zz1ebz.length(); j++ )
				{
					if( !zz1ebz.isFirstForFolder( j ) )
						continue;
					String ci = _getExactFileDisplayName( j ).ToLower();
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

				Int32 order =
					( SearchSettings.sortOrder == SortOrder.FileAscending || SearchSettings.sortOrder == SortOrder.FolderAscending || SearchSettings.sortOrder == SortOrder.ExtensionAscending
						? 1 : -1 );

				int low = start;
				int high = zz1ebz.length();
				int mid = low + ( ( high - low ) / 2 );

				do
				{
					var test = _getExactFileDisplayName( mid );
					var testlow = test.Substring( 0, Math.Min(test.Length, prefix.Length) ).ToLower();
					int cmp = prefix.CompareTo( testlow ) * order;

					if( cmp == 0 && mid > 0 )
					{
						if( mid > start )
						{
							// if we got a match, keep going lower until we *don't* get a match to make
							// sure we're on the first one - BSearch only promises to find *a* match,
							// but in this case we want to make sure we pick the same match every time
							// so it won't flip around as we type more letters

							test = _getExactFileDisplayName( mid - 1 );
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
