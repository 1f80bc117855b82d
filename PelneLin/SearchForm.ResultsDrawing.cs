/*
 * Paints the SearchForm's owner-drawn virtual results list and keeps it in step with the search
 * state. setResultsListState clears the per-result maps and sizes the list to no rows, one
 * placeholder row or the collector's result count, then refreshes the header captions and control
 * states. The header, item and sub-item draw handlers paint sort arrows, summaries, icons, line
 * numbers and the matched line with coloured highlight blocks. They mix Graphics calls with raw
 * GDI calls on a device context taken from the Graphics object, and release that context before
 * the next Graphics drawing. resultsSummary formats hit counts and timing, and highlightColourFor
 * picks a highlight colour per query number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZetaLongPaths;

namespace PelneLin
{
    public partial class SearchForm : UserControlWithSensibleFont
    {
        #region functions for outputting results
        /// <returns>Filename, folder or extension of the item's file, according to the current sort order.</returns>
        string sortKeyForItem(int itemIndex)
        {
            // The key follows Settings.sortOrder: both file orders give the file name and both
            // folder orders give the directory. Every other order, including the two extension
            // orders, falls through to the extension.
            string filePath = _suggestTopDocCollector.path(itemIndex);
            if ((Settings.sortOrder == SortOrder.FileAscending) || (Settings.sortOrder == SortOrder.FileDescending)) return ZlpPathHelper.GetFileNameFromFilePath(filePath);
            if ((Settings.sortOrder == SortOrder.FolderAscending) || (Settings.sortOrder == SortOrder.FolderDescending)) return ZlpPathHelper.GetDirectoryPathNameFromFilePath(filePath);
            else return ZlpPathHelper.GetExtension(filePath);
        }

        private SearchFormResultItem getResultsListItem(int itemIndex, bool allowRecursion)
        {
            // TryGetValue sets captureGroup to 0 when itemIndex has no entry, so an unmapped item
            // is built with capture group 0.
            int captureGroup = 0;
            _searchResultIndexByDocNum.TryGetValue(itemIndex, out captureGroup);
            // Both per-document maps go along with the verbosity setting, and allowRecursion is
            // passed on unchanged.
            return SearchResults.buildSingleResultText(_suggestTopDocCollector, itemIndex, captureGroup, allowRecursion, Settings.verbosity, _pathnameToResultsSettings, _searchResultByDocNum);
        }

        void setResultsListState(ResultsListState newState)
        {
            // The state must be stored first: the list-size choice, the _terms reset and
            // updatePartialResultsWarning below all read _resultsListState.
            _resultsListState = newState;

            // Items are about to be re-requested for the new state, so cached entries keyed by
            // document number must not outlive the results they came from.
            _clearSearchResultMaps();

            // This flag is raised only while the virtual size changes, and the finally block
            // lowers it even if resizing throws.
            resultsList.mouseWillHideText = true;
            try
            {
                // Setting the size to zero first means the list really changes size even when the
                // new count equals the old one, so it asks again for every row.
                resultsList.VirtualListSize = 0;
                // BLANK shows no rows. Each message state (no hits, no index, no query, filters
                // only, out of memory) shows a single row, which the draw handlers leave to
                // default drawing. RESULTS and any other state use the collector's length; for
                // example, 250 results give 250 rows.
                resultsList.VirtualListSize = _resultsListState == ResultsListState.BLANK ? 0 :
                    _resultsListState == ResultsListState.NO_HITS ? 1 :
                    _resultsListState == ResultsListState.NO_INDEX ? 1 :
                    _resultsListState == ResultsListState.NO_QUERY ? 1 :
                    _resultsListState == ResultsListState.NO_QUERY_JUST_FILTERS ? 1 :
                    _resultsListState == ResultsListState.OUT_OF_MEMORY ? 1 :
                    _suggestTopDocCollector.length();
            }
            finally
            {
                resultsList.mouseWillHideText = false;
            }

            // The header hit summary is drawn only while _terms is non-empty, so clearing it here
            // removes the summary from every non-result state.
            if (_resultsListState != ResultsListState.RESULTS) _terms = "";
            resultsList.Invalidate();
            // Message 0x101F is sent to the list, and the window handle it returns is invalidated
            // without erasing, so that window repaints along with the list itself.
            var itemsHandle = NativeMethods.SendMessage(resultsList.Handle, 0x101F, IntPtr.Zero, IntPtr.Zero);
            NativeMethods.InvalidateRect(itemsHandle, IntPtr.Zero, false);

            // The column is resized only after VirtualListSize is final.
            resizeHitColumn();

            // This scrolls back to the first row, but only when there is a row to scroll to.
            if (resultsList.VirtualListSize > 0) resultsList.EnsureVisible(0);

            if (_resultsListState == ResultsListState.RESULTS)
            {
                // A collector that ignores positions yields only file names, so the LINE and HIT
                // headers are blanked instead of labelled.
                bool ignoresPositions = _suggestTopDocCollector.isIgnoringPositions();
                resultsList.Columns[(int)Cols.LINE].Text = ignoresPositions ? "" : zz558z.zz1af4zz("RWJnX g..");
                resultsList.Columns[(int)Cols.HIT].Text = ignoresPositions ? "" : zz558z.zz1af4zz("QWJt");
                clear_cur_result();
            }

            _updateControlStates();
            // Runs last because it reads the newly stored state, and it may call
            // _updateControlStates a second time.
            updatePartialResultsWarning();
        }
        #endregion

        /// <summary>
        /// The summary is built from fixed pieces returned by zz558z.zz1af4zz. Each count is
        /// formatted with a format string, and plural endings are chosen from the counts. Elapsed
        /// time is appended only when positions are tracked.
        /// </summary>
        static string resultsSummary(ESSHitCollector hits, long ticks)
        {
            int numHits = hits.totalHitCount();
            int numFiles = hits.numDocs();
            bool isJustListOfFilenames = hits.isIgnoringPositions();
            // The plural ending is appended for every count except exactly one, so zero hits also
            // get it.
            string s = zz558z.zz1af4zz("IQ..") + numHits.ToString(zz558z.zz1af4zz("Zyk.")) + (isJustListOfFilenames ? zz558z.zz1af4zz("G V9 iZV4.") : zz558z.zz1af4zz("GWFibQ..")) + (numHits == 1 ? "" : zz558z.zz1af4zz("bA.."));

            // The breakdown by lines and by files is added only when there are at least two hits
            // and the collector tracks positions.
            if ((numHits > 1) && !isJustListOfFilenames)
            {
                // In grep-like mode the collector's length is shown as a second count, with a
                // plural ending when it is above 1.
                if (hits.isWorkLikeGrep()) s += zz558z.zz1af4zz("GWh nGQ..") + hits.length().ToString(zz558z.zz1af4zz("Zyk.")) + zz558z.zz1af4zz("GWVi Z14.") + ((hits.length() > 1) ? zz558z.zz1af4zz("bA..") : "");
                // The file count is added whenever the collector holds more than one result, with
                // a plural ending unless numFiles is 1.
                if (hits.length() > 1) s += zz558z.zz1af4zz("G WJnGQ..") + numFiles.ToString(zz558z.zz1af4zz("Zyk.")) + zz558z.zz1af4zz("GV9iZV4.") + ((numFiles == 1) ? "" : zz558z.zz1af4zz("bA.."));
            }

            if (isJustListOfFilenames)
            {
                s += zz558z.zz1af4zz("Ig..");
            }
            else
            {
                s += zz558z.zz1af4zz("JRk.");
                // Ticks are converted to seconds using TimeSpan.TicksPerSecond (10,000,000). For
                // example, 25,000,000 ticks become 2.5.
                float seconds = ticks / (float)(TimeSpan.TicksPerSecond);

                // round to cleaner-looking number.
                if (seconds >= 1)
                {
                    // One second or more uses this format string.
                    s += seconds.ToString(zz558z.zz1af4zz("Zyo.")); // seconds
                }
                else if (seconds >= 0.016)
                {
                    // From 0.016 up to just under one second, a second format string is used.
                    s += seconds.ToString(zz558z.zz1af4zz("Zys.")); // milliseconds
                }
                else
                {
                    // Below 0.016 seconds no number is printed at all; for example, 100,000 ticks
                    // (0.01 s) land here and get this fixed text instead.
                    s += zz558z.zz1af4zz("KScpK g..");
                }
                // Inside this branch isJustListOfFilenames is false, so the conditional always
                // appends its second string.
                s += zz558z.zz1af4zz("G WxeX GhnXWw.") + (isJustListOfFilenames ? "" : zz558z.zz1af4zz("I g.."));
            }
            return s;
        }
        /// <summary>
        /// Partial results means an index exists but is not yet built, while the list shows results
        /// or no hits.
        /// </summary>
        public void updatePartialResultsWarning()
        {
            bool old = _partialResults;
            _partialResults = (_index != null &&
                      _index.isntYetBuilt() && (_resultsListState == ResultsListState.RESULTS || _resultsListState == ResultsListState.NO_HITS));
            // Control states are refreshed only when the flag flips. Invoke runs
            // _updateControlStates on the control's UI thread and waits for it to finish.
            if (old != _partialResults) this.Invoke(new MethodInvoker(() => _updateControlStates()));
        }

        /// <summary>
        /// Does nothing once CrashDialog.Disabled is set. Unlike the draw handlers, an exception
        /// here is reported as fatal.
        /// </summary>
        void indexTimer_Tick(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled) return;
            try {
                if (_index != null) _index.onIndexTimer();
            } catch (Exception ex) { CrashDialog.ReportFatal(ex); }
        }

        /// <summary>
        /// Draws s through GDI with y as the text baseline, because TA_BASELINE is always OR'd with
        /// the caller's TA_Flags. Without bg, the background mode is set to transparent; with bg,
        /// an opaque background colour is set. Every changed setting is put back before the device
        /// context is released. Callers must not already hold a device context from g.
        /// </summary>
        void drawTextGdi(string s, Graphics g, IntPtr hFont, Color fg, Color? bg, int x, int y, int TA_Flags)
        {
            var hDC = g.GetHdc();
            var prevFont = GDI.SelectObject(hDC, hFont);
            var prevTextAlignMode = GDI.SetTextAlign(hDC, (uint)(GDI.TA_BASELINE | TA_Flags));
            var prevTextColour = GDI.SetTextColor(hDC, Misc.lColorRef(fg));
            uint prevBkColor = 0; int prevBkMode = 0;
            // Only one of background colour or background mode is changed, and the matching one is
            // restored after drawing.
            if (bg != null) prevBkColor = GDI.SetBkColor(hDC, Misc.lColorRef(bg.Value));
            else            prevBkMode  = GDI.SetBkMode(  hDC, 1); // transparent
            // No options and no clip rectangle are given; the length passed is the UTF-16
            // character count of s.
            GDI.ExtTextOut(hDC, x, y, 0, IntPtr.Zero, s, (uint)s.Length, IntPtr.Zero);
            if (bg != null) GDI.SetBkColor(hDC, prevBkColor); else GDI.SetBkMode(hDC, prevBkMode);
            GDI.SetTextColor(hDC, prevTextColour);
            // Settings are restored in reverse order of setting them, ending with the original
            // font being selected back in.
            GDI.SetTextAlign(hDC, prevTextAlignMode);
            GDI.SelectObject(hDC, prevFont);
            g.ReleaseHdc();
        }

        /// <summary>
        /// Paints every header cell itself: the background, sort triangles, column search text,
        /// caption, partial-results warning, the hit summary from _terms, and Settings.licensedTo
        /// in the HIT column.
        /// </summary>
        void items_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs ev)
        {
            var ev_bounds = new Rectangle(ev.Bounds.Left, ev.Bounds.Top, ev.Bounds.Width, ev.Bounds.Height);
            // scale is the control font's size in pixels: points / 72 × dpi. A 9 pt font at 96 dpi
            // gives 12.
            float scale = this.Font.Size / 72 * _getDpi();
            // drawTextGdi positions by baseline, so the baseline sits at the cell's vertical
            // middle plus scale/2.5. With scale 12 that is 4.8, truncated to 4 px.
            int yy = ev_bounds.Top + ev_bounds.Height/2 + (int)(scale/2.5);
            // Colors.
            if (_isDark)
            {
                using (Brush brush = new SolidBrush(_darkControlBG))
                using (Brush brush2 = new SolidBrush(_darkToolstripSeparator)) { 
                    ev.Graphics.FillRectangle(brush, new Rectangle(ev_bounds.Left, ev_bounds.Top, ev_bounds.Width, ev_bounds.Height));
                    // In dark mode a 1 px separator is drawn at the right edge of each column
                    // whose enum value is below HIT.
                    if (ev.ColumnIndex < (int)Cols.HIT) ev.Graphics.FillRectangle(brush2, new Rectangle(ev_bounds.Right - 1, ev_bounds.Top, 1, ev_bounds.Height));
                }
            }
            else ev.DrawBackground();
            var bg = SystemColors.ButtonFace;
            var fg = SystemColors.GrayText;
            // The colour moves a third of the way from GrayText toward ButtonFace in each channel.
            // For example, fg 109 and bg 240 give 109 + 131/3 = 152.
            var fgg = Color.FromArgb(fg.R + (bg.R - fg.R) / 3,
                                     fg.G + (bg.G - fg.G) / 3,
                                     fg.B + (bg.B - fg.B) / 3);
            // Draw triangles showing sorting order.
            var hDC = ev.Graphics.GetHdc();
            var prevFont = GDI.SelectObject(hDC, _creditsHeadingHFont);
            GDI.SIZE sizeDownTriangleCenter, sizeDot;
            // The triangle and dot widths are measured in the heading font so the FILE column can
            // place its second arrow to the left of the first and the dot.
            GDI.GetTextExtentPoint32(hDC, "▼", 1, out sizeDownTriangleCenter);
            GDI.GetTextExtentPoint32(hDC, zz558z.zz1af4zz("Jw.."), 1, out sizeDot);
            GDI.SelectObject(hDC, prevFont);
            ev.Graphics.ReleaseHdc();
            if (ev.ColumnIndex == (int)Cols.FOLDER)
            {
                // The folder arrow is filled only when a folder sort is active and points down for
                // FolderDescending; any other sort draws it hollow.
                drawSortArrow(ev.Graphics, ev_bounds.Right - 6, yy, fgg, Settings.sortOrder == SortOrder.FolderDescending, (Settings.sortOrder != SortOrder.FolderAscending && Settings.sortOrder != SortOrder.FolderDescending));
            } else if (ev.ColumnIndex == (int)Cols.FILE) {
                // The FILE header holds two arrows. The rightmost one is for extension sorting;
                // the one left of it, past the dot, is for file-name sorting.
                drawSortArrow(ev.Graphics, ev_bounds.Right - 6, yy, fgg, Settings.sortOrder == SortOrder.ExtensionDescending, (Settings.sortOrder != SortOrder.ExtensionAscending && Settings.sortOrder != SortOrder.ExtensionDescending));
                // The dot uses the same alignment flag as the arrows, so its x is measured the
                // same way, just left of the extension arrow.
                drawTextGdi(zz558z.zz1af4zz("Jw.."), ev.Graphics, _creditsHeadingHFont, fgg, null, ev_bounds.Right - 6 - sizeDownTriangleCenter.cx, yy, 2); // faintly seperate the two
                drawSortArrow(ev.Graphics, ev_bounds.Right - 6 - sizeDownTriangleCenter.cx - sizeDot.cx, yy, fgg, Settings.sortOrder == SortOrder.FileDescending,   (Settings.sortOrder != SortOrder.FileAscending   && Settings.sortOrder != SortOrder.FileDescending));
            }

            // Draw column search box(es).
            bool hasColumnSearchBox = ((ev.ColumnIndex == (int)Cols.FOLDER && ((Settings.sortOrder == SortOrder.FolderAscending) || (Settings.sortOrder == SortOrder.FolderDescending))) ||
                                       (ev.ColumnIndex == (int)Cols.FILE   && ((Settings.sortOrder == SortOrder.FileAscending)   || (Settings.sortOrder == SortOrder.FileDescending) || (Settings.sortOrder == SortOrder.ExtensionAscending) || (Settings.sortOrder == SortOrder.ExtensionDescending))));
            // The prefix is shown only in the column being sorted and only while it is non-empty.
            // It is drawn on a fixed pale-yellow background, indented scale×4 px.
            if (hasColumnSearchBox && _suggestionPrefix != "")
                drawTextGdi(zz558z.zz1af4zz("GQ..") + _suggestionPrefix + zz558z.zz1af4zz("GQ.."), ev.Graphics, _linkHFont, SystemColors.InfoText, Color.FromArgb(255, 255, 180), ev_bounds.Left + (int)(scale*4), yy, 0);

            // Hdr text.
            var textColour = _isDark ? _darkToolbarFG : ev.ForeColor;
            var hdrCaption = ev.Header.Text;
            // The LINE caption gets the same suffix string that line-number cells append, and it
            // is drawn from the right edge (flag 2) so the two line up.
            if (ev.ColumnIndex == (int)Cols.LINE) hdrCaption += zz558z.zz1af4zz("GQ..");
            drawTextGdi(hdrCaption, ev.Graphics, _linkHFont, textColour, null, ev.ColumnIndex == (int)Cols.LINE ? ev_bounds.Right - 4 : ev_bounds.Left + 5, yy,
                ev.ColumnIndex == (int)Cols.LINE ? 2 : 0);
            // The red text reuses the FOLDER caption's indent. _lastSearchText wins when set;
            // otherwise fixed text is shown while results are partial.
            if (ev.ColumnIndex == (int)Cols.FOLDER && (_partialResults || _lastSearchText != "")) // indicate to user that the list might be limited
            {
                string warn = _lastSearchText != "" ? _lastSearchText : zz558z.zz1af4zz("IU laa21iWm UZa15sbmVtbB kmGWJnXGhmaWV ebV4ZYmddXnEi");
                drawTextGdi(warn, ev.Graphics, _linkHFont, Color.FromArgb(255, 32, 0), null, ev_bounds.Left + (int)(scale*4), yy, 0);
            }
            // Number of hits.
            var sizeHdrCaption = TextRenderer.MeasureText(ev.Graphics, ev.Header.Text, this.Font);
            // Later header text starts 4 px after the caption, measured with the control font.
            var x = ev_bounds.Left + sizeHdrCaption.Width + 4;
            // The summary goes in the FILE header when the collector ignores positions, and in the
            // HIT header otherwise, including when no collector exists yet.
            if ((_suggestTopDocCollector != null && _suggestTopDocCollector.isIgnoringPositions() && ev.ColumnIndex == (int)Cols.FILE) || ((_suggestTopDocCollector == null || !_suggestTopDocCollector.isIgnoringPositions()) && ev.ColumnIndex == (int)Cols.HIT))
                if (_terms != "")
                {
                    drawTextGdi(_terms, ev.Graphics, _linkHFont, SystemColors.GrayText, null, ev_bounds.Left + sizeHdrCaption.Width + 4, yy, 0);
                    var sizeResultsSummary = TextRenderer.MeasureText(ev.Graphics, _terms, this.Font);
                    // x moves past the summary plus a 6 px gap, so the licensedTo text cannot
                    // start on top of it.
                    x += sizeResultsSummary.Width + 6;
                }
            if (ev.ColumnIndex == (int)Cols.HIT)
            {
                var sizeLastSearch = TextRenderer.MeasureText(ev.Graphics, Settings.licensedTo, this.Font);
                // licensedTo is right-aligned 16 px from the column's right edge, but Math.Max
                // keeps it from starting before x. When space is short it runs off the right
                // instead of overlapping.
                var xLastSearch = ev_bounds.Left + ev_bounds.Width - sizeLastSearch.Width - 16;
                drawTextGdi(Settings.licensedTo, ev.Graphics, _linkHFont, SystemColors.GrayText, null, System.Math.Max(x, xLastSearch), yy, 0);
            }
        }

        /// <summary>
        /// A filled arrow is drawn once in GrayText. A hollow arrow is first drawn in hollowColour
        /// with the heading font, then overdrawn in ButtonFace with _creditsItemHFont, shifted 2 px
        /// left and 1 px up, so only the uncovered part of the first glyph stays visible.
        /// </summary>
        private void drawSortArrow(Graphics g, int x, int y, Color hollowColour, bool isDescending, bool isHollow)
        {
            string s = isDescending ? "▼" : "▲";
            var drawColour = isHollow ? hollowColour : SystemColors.GrayText;
            drawTextGdi(s, g, _creditsHeadingHFont, drawColour, null, x, y, 2);
            if (isHollow)
            {
                drawTextGdi(s, g, _creditsItemHFont, SystemColors.ButtonFace, null, x-2, y-1, 2);
            }
        }

        void items_DrawSubItem(object sender, DrawListViewSubItemEventArgs ev)
        {
            // Every custom cell painter is here. Non-result states fall back to default drawing,
            // and any exception is caught so a single bad cell cannot end painting.
            if (CrashDialog.Disabled) return;
            var b = ev.Bounds;
            try
            {
                if (_resultsListState != ResultsListState.RESULTS)
                {
                    // The single placeholder row of a message state is drawn by the list itself.
                    ev.DrawDefault = true;
                    return;
                }
                // While searchAsYouType is set the handler returns before any drawing and leaves
                // DrawDefault unchanged.
                if (searchAsYouType) return;

                // Cell bounds are rebuilt from x = 0 by adding the widths of all columns shown to
                // the left, by DisplayIndex, so reordered columns still land correctly. For
                // example, columns 200 and 80 px wide to the left give a left edge of 280.
                b = new Rectangle(0, ev.Bounds.Top, ev.Bounds.Width, ev.Bounds.Height);
                var left = resultsList.Columns[ev.ColumnIndex].DisplayIndex;
                foreach (ColumnHeader columnz in resultsList.Columns) if (columnz.DisplayIndex < left) b.Offset(columnz.Width, 0);
                // Format results and prepare to draw it.
                var item = _searchResultByDocNum[ev.ItemIndex];
                var backColour = _colours[Colour.PlainTextBackground];
                // A background counts as dark when every channel is at most 160;
                // highlightColourFor uses this to pick its colours.
                var bg_is_dark = backColour.R <= 160 && backColour.G <= 160 && backColour.B <= 160;
                // Only the row that is the current result, and only while a result is selected,
                // gets the selection background.
                var isSelected = _cur_result_selected() && ev.ItemIndex == _cur_result_index();
                if (isSelected)
                {
                    var wasBack = _colours[Colour.PlainTextBackground];
                    // Very dark themes, with every channel below 64, use the fixed
                    // _darkSelectedText colour instead of a blend.
                    if (wasBack.R < 64 && wasBack.G < 64 && wasBack.B < 64)
                    {
                        backColour = _darkSelectedText;
                    }
                    else
                    {
                        var useHighlightColour = Color.FromArgb(174, 175, 210); 
                        // Each channel is pulled toward (174,175,210) by its own percentage:
                        // 2900/81 = 35, 2600/80 = 32 and 600/45 = 13.
                        int rSubAmount = 2900 / (255 - useHighlightColour.R);
                        int gSubAmount = 2600 / (255 - useHighlightColour.G);
                        int bSubAmount =  600 / (255 - useHighlightColour.B);
                        // On a white background this gives R = 255 − 81×35/100 = 227, G = 255 −
                        // 80×32/100 = 230 and B = 255 − 45×13/100 = 250.
                        backColour = Color.FromArgb(wasBack.R - (wasBack.R - useHighlightColour.R) * rSubAmount / 100,
                                                    wasBack.G - (wasBack.G - useHighlightColour.G) * gSubAmount / 100,
                                                    wasBack.B - (wasBack.B - useHighlightColour.B) * bSubAmount / 100);
                    }
                    // When the list lacks focus, the selection colour moves 40% back toward the
                    // plain background. For example, R 227 on white becomes 227 + 28×40/100 = 238.
                    if (!resultsList.Focused) backColour = Color.FromArgb(backColour.R + (wasBack.R - backColour.R) * 40 / 100,
                                                                    backColour.G + (wasBack.G - backColour.G) * 40 / 100,
                                                                    backColour.B + (wasBack.B - backColour.B) * 40 / 100);
                }
                #region Col.FILE
                // File.
                if (ev.ColumnIndex == (int)Cols.FILE) // Filename/path.
                {
                    // Only a file's first row uses the plain text colour; following rows from the
                    // same file are greyed.
                    var fileColour = item.isFirstForFile ? _colours[Colour.PlainText] : _greyText;
                    var g = ev.Graphics;
                    using (Brush brush = new SolidBrush(backColour))
                    {
                        // Built-in image-list icons are treated as 16 px wide and centred
                        // vertically within the row height.
                        var eachIconWidth = 16;
                        var yy = b.Top + System.Math.Max(0, b.Height - eachIconWidth) / 2;
                        g.FillRectangle(brush, new Rectangle(b.Left, b.Top, b.Width, b.Height));
                        var iconPath = item.extension;
                        // Five fixed extension strings map to image-list entries 1, 2 and 3, with
                        // entries 2 and 3 each shared by two strings. Every other extension gets
                        // an icon from _getToolchIconFromExtension.
                        if (iconPath == zz558z.zz1af4zz("J1xs")) imageList.Draw(g, b.Left + 1, yy, 1);
                        else if (iconPath == zz558z.zz1af4zz("J1xpaQ..")) imageList.Draw(g, b.Left + 1, yy, 2);
                        else if (iconPath == zz558z.zz1af4zz("J1xxcQ..")) imageList.Draw(g, b.Left + 1, yy, 2);
                        else if (iconPath == zz558z.zz1af4zz("J2Nab 1o.")) imageList.Draw(g, b.Left + 1, yy, 3);
                        else if (iconPath == zz558z.zz1af4zz("J2NsZQ..")) imageList.Draw(g, b.Left + 1, yy, 3);
                        else
                        {
                            var icon = _getToolchIconFromExtension(item.extension);
                            // For those icons, the real icon width and height replace the 16 px
                            // assumption, so the text offset and vertical centring follow the
                            // icon.
                            eachIconWidth = icon.Width;
                            yy = b.Top + System.Math.Max(0, b.Height - icon.Height) / 2;
                            g.DrawIcon(icon, b.Left + 1, yy);
                        }
                        // Text starts 2 px after the icon and keeps a 6 px right margin.
                        var textBounds = new Rectangle(b.Left + eachIconWidth + 2, b.Top + 1, b.Width - (eachIconWidth + 2 + 6), b.Height - 1);
                        TextRenderer.DrawText(g, ev.SubItem.Text, this.Font, textBounds, fileColour, backColour, TextFormatFlags.PathEllipsis);
                    }
                }
                #endregion
                #region Col.FOLDER
                // Folder/extension.
                else if (ev.ColumnIndex == (int)Cols.FOLDER)
                {
                    // While resultsList.countRecursive is non-zero, the FOLDER cell is neither
                    // painted here nor left to default drawing.
                    if (resultsList.countRecursive != 0)
                    {
                        ev.DrawDefault = false;
                        return;
                    }
                    // Only a folder's first row uses the plain text colour; following rows from
                    // the same folder are greyed.
                    var textColour = item.isFirstForFolder ? _colours[Colour.PlainText] : _greyText;
                    var g = ev.Graphics;
                    using( Brush brush = new SolidBrush(backColour)) {
                        g.FillRectangle(brush, new Rectangle(b.Left, b.Top, b.Width, b.Height)); 
                        var textBounds = new Rectangle(b.Left, b.Top + 1, b.Width - 6, b.Height-1);
                        // The path is shortened to the cell width with Misc.lEllipsisPath before
                        // drawing, and PathEllipsis is still passed to TextRenderer.
                        string withEllipses = Misc.lEllipsisPath(ev.SubItem.Text, textBounds.Width, g, this.Font);
                        TextRenderer.DrawText(g, withEllipses, this.Font, textBounds, textColour, Color.Transparent, TextFormatFlags.PathEllipsis);
                    };
                }
                #endregion
                #region Col.LINE
                // Line number.
                else if (ev.ColumnIndex == (int)Cols.LINE)
                {
                    var text = ev.SubItem.Text;
                    // An empty match, where start equals end, hides the line number.
                    if (item.matchStartChar == item.matchEndChar) text = "";
                    var colour = item.isFirstForLine ? _colours[Colour.PlainText] : _greyText;
                    var g = ev.Graphics;
                    using (Brush brush = new SolidBrush(backColour))
                    {
                        // The suffix is appended before right-aligned drawing, matching the LINE
                        // header suffix.
                        text += zz558z.zz1af4zz("GQ..");
                        g.FillRectangle(brush, new Rectangle(b.Left, b.Top, b.Width, b.Height));
                        var textBounds = new Rectangle(b.Left, b.Top+1, b.Width, b.Height-1);
                        TextRenderer.DrawText(g, text, this.Font, textBounds, colour, Color.Transparent, TextFormatFlags.PathEllipsis | TextFormatFlags.Right);
                        // When other capture groups exist, a group-count label is right-aligned in
                        // the space left of the line number. Its width comes from GDI measurement
                        // scaled by dpi/96.
                        if (item.otherSubresults != null)
                        {
                            var hDC = ev.Graphics.GetHdc();
                            GDI.SIZE size_text;
                            GDI.GetTextExtentPoint32(hDC, text, text.Length, out size_text);
                            ev.Graphics.ReleaseHdc();
                            textBounds = new Rectangle(b.Left, b.Top + 1, b.Width - (int)(size_text.cx * _getDpi() / 96), b.Height - 1);
                            // The count includes the main match, so two other subresults show 3.
                            string regexGroup = string.Format(zz558z.zz1af4zz("d Cl2Mxk."), item.otherSubresults.Count+1);
                            TextRenderer.DrawText(g, regexGroup, this.Font, textBounds, _greyText, Color.Transparent, TextFormatFlags.Right);
                        }
                    }
                }
                #endregion
                #region Col.HIT
                // Hit: the matched line, with matched terms highlighted.
                else if (ev.ColumnIndex == (int)Cols.HIT)
                {
                    // bg
                    using( Brush brush = new SolidBrush(backColour))
                    ev.Graphics.FillRectangle(brush, b);
                    // text
                    var textBounds = new Rectangle(b.Left + 6, b.Top + 1, b.Width - 6, b.Height - 1);
                    // When the collector tracks positions but this item has no hits, fixed grey
                    // text is drawn in place of a line.
                    if (!_suggestTopDocCollector.isIgnoringPositions() && !item.hasHits())
                    {
                        var g = ev.Graphics;
                        {
                            string text = zz558z.zz1af4zz("IU1hYmwZX2J lXhl hWm wZW15eZxlrXiZiZ11ecV5dGWxiZ1xeGXJobhlrWmcZbWFibBlsXl p rXGE 0GWl l Xlp sXhlrbmcZbWFeGWxeWmtcYRlaYFpiZyci");
                            TextRenderer.DrawText(g, text, this.Font, textBounds, _greyText, Color.Transparent, TextFormatFlags.PathEllipsis); 
                        }
                    }
                    else if (item.matchStartChar != item.matchEndChar)
                    {
                        var text = ev.SubItem.Text;

                        var         startPosInLine  = item.matchStartChar;
                        var         endPosInLine    = item.matchEndChar;
                        var         queryNumber     = item.queryNumber;
                        // Phrases, colours and capture arrays are copied because the code below
                        // trims, inserts and shifts them. Cloning each int[] keeps
                        // item.otherSubresults unchanged.
                        var         allPhrases      = new List<string>(item.matchTokens);
                        var allColoursPhrases= new List<Colour>(item.matchColours);
                        List<int[]> allCaptures     = null;
                        if (item.otherSubresults != null)
                        {
                            allCaptures = new List<int[]>();
                            for (int i = 0; i < item.otherSubresults.Count; i++) allCaptures.Add((int[])item.otherSubresults[i].Clone());
                        }

                        // Nothing below reads item; every value needed was copied above.
                        item = null;

                        if (Settings.stripResultLeadingSpace)
                        {
                            // Stripping leading whitespace shifts the match and every capture left
                            // by the removed count. For example, four leading spaces turn a match
                            // at 4..7 into 0..3.
                            var charsRemovedFromThisLine = text.Length - text.TrimStart().Length;
                            if (charsRemovedFromThisLine > 0)
                            {
                                text = text.TrimStart();
                                startPosInLine -= charsRemovedFromThisLine;
                                endPosInLine   -= charsRemovedFromThisLine;
                                // The first phrase holds the start of the line, so it is trimmed
                                // too, keeping the joined phrases equal to the trimmed text.
                                allPhrases[0]  = allPhrases[0].TrimStart();
                                if (allCaptures != null)
                                {
                                    for (int i=0; i<allCaptures.Count; i++)
                                    {
                                        allCaptures[i][0] -= charsRemovedFromThisLine;
                                        allCaptures[i][1] -= charsRemovedFromThisLine;
                                    }
                                }
                            }
                        }
                        
                        // Get x position of beginning of highlight
                        IntPtr hDC = ev.Graphics.GetHdc();
                        IntPtr prevHFont = IntPtr.Zero;
                        // The font chosen for measuring is the same one selected later for
                        // drawing, so measured widths match what is drawn.
                        if (Settings.hitFont == HitFont.Editor && _boldHFont != IntPtr.Zero)
                        {
                            prevHFont = GDI.SelectObject(hDC, _boldHFont);
                        }
                        else prevHFont = GDI.SelectObject(hDC, _linkHFont);

                        var  prevString = text.Substring(0, startPosInLine);
                        // The prefix and the hit get the same string replacement as each phrase at
                        // drawing time, so measured text equals drawn text.
                        prevString = prevString.Replace(zz558z.zz1af4zz("Ag.."), zz558z.zz1af4zz("GRk."));

                        var  hitString  = text.Substring(startPosInLine, endPosInLine - startPosInLine);
                        hitString = hitString.Replace(zz558z.zz1af4zz("Ag.."), zz558z.zz1af4zz("GRk."));

                        GDI.SIZE preSize2, hitSize; // only cx is used
                        GDI.GetTextExtentPoint32(hDC, prevString, prevString.Length, out preSize2);
                        GDI.GetTextExtentPoint32(hDC, hitString, hitString.Length, out hitSize);

                        GDI.SIZE[] subSectionParts = null;         // only the cx property is relevant
                        GDI.SIZE[] subSectionHighlights = null;    // only the cx property is relevant
                        if (allCaptures != null)
                        {
                            subSectionParts = new GDI.SIZE[allCaptures.Count];
                            subSectionHighlights = new GDI.SIZE[allCaptures.Count];
                            for (int i = 0; i < allCaptures.Count; i++)
                            {
                                var subSectionCaptureGroup = allCaptures[i];
                                // Each capture is {start, end, query number}. The text before and
                                // inside the capture is measured to place its highlight block.
                                var subSectionPart    = text.Substring(0, subSectionCaptureGroup[0]);
                                var subSectionHighlight = text.Substring(subSectionCaptureGroup[0], subSectionCaptureGroup[1] - subSectionCaptureGroup[0]);
                                subSectionPart      = subSectionPart     .Replace(zz558z.zz1af4zz("Ag.."), zz558z.zz1af4zz("GRk."));
                                subSectionHighlight = subSectionHighlight.Replace(zz558z.zz1af4zz("A g.."), zz558z.zz1af4zz("GRk."));
                                GDI.GetTextExtentPoint32(hDC, subSectionPart, subSectionPart.Length, out subSectionParts[i]);
                                GDI.GetTextExtentPoint32(hDC, subSectionHighlight, subSectionHighlight.Length, out subSectionHighlights[i]);
                                // Prefix widths are reduced by 1 and highlight widths increased by
                                // 2, so each block extends 1 px past the text on both sides.
                                subSectionParts[i] .cx -= 1;
                                subSectionHighlights[i].cx = subSectionHighlights[i].cx + 2;
                            }
                        }
                        preSize2 .cx = preSize2.cx - 1;
                        hitSize.cx = hitSize.cx + 2;

                        // Cut substring to visible
                        var sizePreCutOff = preSize2; var sizeHitCutOff = hitSize;
                        // While prefix + hit + 10 px is wider than the cell, the prefix is
                        // shortened. The marker string is inserted as a phrase once, using the
                        // first phrase's colour, and then whole phrases after it are cut from the
                        // prefix one at a time. hitSize never changes here, so the loop cannot
                        // shrink a long hit.
                        while (preSize2.cx + hitSize.cx + 10 > textBounds.Width)
                        {
                            if (allPhrases[0] != zz558z.zz1af4zz("Jycn"))
                            {
                                prevString = zz558z.zz1af4zz("Jycn") + prevString;
                                allPhrases.Insert(0, zz558z.zz1af4zz("Jycn"));
                                allColoursPhrases.Insert(0, allColoursPhrases[0]);
                            }

                            // Try to remove whole words first
                            try
                            {
                                int removeLength = allPhrases[1].Replace(zz558z.zz1af4zz("Ag.."), zz558z.zz1af4zz("GRk.")).Length;
                                // The leading characters are kept, and the next phrase's length is
                                // cut after them. When no phrase is left, or the prefix is too
                                // short, Substring throws and the loop stops.
                                prevString = prevString.Substring(0, 3) + prevString.Substring(3+removeLength);
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                break;
                            }
                            allPhrases.RemoveAt(1);
                            allColoursPhrases.RemoveAt(1);
                            GDI.GetTextExtentPoint32(hDC, prevString, prevString.Length, out preSize2);
                        }

                        // Update capture groups accordingly
                        if (allCaptures != null)
                        {
                            // Capture offsets move left by the same width the prefix lost while
                            // being cut.
                            for (int i = 0; i < allCaptures.Count; i++)
                                subSectionParts[i].cx -= (sizePreCutOff.cx - preSize2.cx);
                        }

                        // Release
                        if (prevHFont != IntPtr.Zero) GDI.SelectObject(hDC, prevHFont);
                        ev.Graphics.ReleaseHdc();

                        var highlightColour = highlightColourFor(queryNumber, bg_is_dark);

                        #region Highlight matched-phrase blocks
                        {
                            if (allCaptures != null)
                                for (int i = 0; i < allCaptures.Count; i++)
                                {
                                    // A capture's colour comes from its third element. On a
                                    // selected row it is blended 3:2 with the selection colour;
                                    // for example, 200 and 230 give (600+460)/5 = 212.
                                    var cGColour = highlightColourFor(allCaptures[i][2], bg_is_dark);
                                    if (isSelected)
                                    {
                                        var rSubAmount = (cGColour.R * 3 + backColour.R * 2) / 5;
                                        var gSubAmount = (cGColour.G * 3 + backColour.G * 2) / 5;
                                        var bSubAmount = (cGColour.B * 3 + backColour.B * 2) / 5;
                                        cGColour = Color.FromArgb(rSubAmount, gSubAmount, bSubAmount);
                                    }
                                    using( var cgHighlightBrush = new SolidBrush(cGColour))
                                    { 
                                        var x = textBounds.Left + subSectionParts[i].cx;
                                        var cgHitWidth = subSectionHighlights[i].cx;
                                        // The part of a block left of the text area is cut off,
                                        // and a block lying wholly to the left is skipped.
                                        var cgLeftPastBoundary = System.Math.Max(0, textBounds.Left - x);
                                        if (cgLeftPastBoundary < cgHitWidth)
                                        {
                                            x += cgLeftPastBoundary;
                                            cgHitWidth -= cgLeftPastBoundary;
                                            ev.Graphics.FillRectangle(cgHighlightBrush, x, b.Top, cgHitWidth, b.Height);
                                        }
                                    }
                                } 

                            // Highlight for matched term(s).
                            using( var highlightBrush = new SolidBrush(highlightColour))
                            {
                                var x = textBounds.Left + preSize2.cx;
                                // The main highlight is clipped to the width left in the text area
                                // after the prefix.
                                var hitWidth = System.Math.Min(hitSize.cx, textBounds.Width-preSize2.cx);
                                ev.Graphics.FillRectangle(highlightBrush, x, b.Top, hitWidth, b.Height);
                            };
                        }
                        #endregion

                        #region Plain text and Hit text
                        // A) Plain (non-hit) text
                        var backlitTextColour = _colours[Colour.PlainText];

                        hDC = ev.Graphics.GetHdc();
                        IntPtr prevHFont2 = IntPtr.Zero;
                        if (Settings.hitFont == HitFont.Editor && _boldHFont != IntPtr.Zero)
                        {
                            prevHFont2 = GDI.SelectObject(hDC, _boldHFont);
                            // With the bold editor font, the text area moves up 1 px and grows 1
                            // px taller.
                            textBounds = new Rectangle(textBounds.Left, textBounds.Top - 1, textBounds.Width, textBounds.Height + 1);
                        }
                        else prevHFont2 = GDI.SelectObject(hDC, _linkHFont);

                        // Consecutive phrases with the same colour are collected into prevThingy
                        // and drawn in a single ExtTextOut when the colour changes or the list
                        // ends. For example, colours A, A, B give two calls: the first two phrases
                        // in A, then the third in B.
                        bool done_up_to_lastPhraseI = false;
                        string prevThingy = "";
                        for (int phraseI = 0; phraseI < allPhrases.Count; phraseI++)
                        {
                            var phrase = allPhrases[phraseI];
                            phrase = phrase.Replace(zz558z.zz1af4zz("A g.."), zz558z.zz1af4zz("GRk."));
                            var colourEnumType = allColoursPhrases[phraseI];
                            backlitTextColour = _colours[colourEnumType];
                            prevThingy += phrase;
                            if (phraseI == allPhrases.Count - 1 || allColoursPhrases[phraseI + 1] != colourEnumType)
                            {
                                // Draw text
                                GDI.SetTextAlign(hDC, (uint)GDI.TA_UPDATECP);
                                // TA_UPDATECP makes each run start where the last ended, and the
                                // transparent background lets the highlight blocks show through.
                                // MoveToEx sets the start only before the first run.
                                GDI.SetBkMode(hDC, 1);
                                if (!done_up_to_lastPhraseI) GDI.MoveToEx(hDC, textBounds.Left, textBounds.Top, IntPtr.Zero);
                                uint prevColor = GDI.SetTextColor(hDC, Misc.lColorRef(backlitTextColour));
                                var rect = GDI.RECT.FromRectangle(textBounds);
                                // ETO_CLIPPED keeps each run inside textBounds.
                                GDI.ExtTextOut(hDC, textBounds.Left, textBounds.Top, (uint)GDI.ETO.ETO_CLIPPED, ref rect, prevThingy, (uint)prevThingy.Length, null);
                                done_up_to_lastPhraseI = true;
                                prevThingy = "";
                            }
                        }

                        if (prevHFont2 != IntPtr.Zero) GDI.SelectObject(hDC, prevHFont2);
                        ev.Graphics.ReleaseHdc();
                        #endregion
                    }
                }
                #endregion

                // All column paths reaching here have painted the cell themselves, so default
                // drawing is turned off.
                ev.DrawDefault = false;
            }
            catch (OutOfMemoryException)
            {
                // On out-of-memory, any device context still held is released, with errors
                // ignored, and a fixed message is drawn black on white across the cell.
                var g = ev.Graphics; // might be partially complete
                {
                    ev.DrawDefault = false;
                    try { g.ReleaseHdc(); }
                    catch (Exception)
                    { }
                    TextRenderer.DrawText(g, zz558z.zz1af4zz("SG5tGUh fGUZeZmhrcho."), this.Font, b, Color.Black, Color.White, TextFormatFlags.Default);
                }
            }
            catch (Exception ex)
            {
                // Any other exception is reported as non-fatal and does not end painting.
                CrashDialog.ReportNonFatal(ex);
            }
        }

        /// <summary>
        /// Highlight colours cycle through three entries by queryNumber % 3; for example, query 4
        /// uses entry 1. Backgrounds with every channel below 64 use phraseColoursDark as is. Other
        /// dark backgrounds pick a palette from the text colour and blend it 3:2 with the
        /// background. Light backgrounds use phraseColoursLight.
        /// </summary>
        static Color highlightColourFor(int queryNumber, bool isDarkBackground)
        {
            Color highlightColour;
            var btcolour = _colours[Colour.PlainTextBackground];
            if (btcolour.R < 64 && btcolour.G < 64 && btcolour.B < 64)
            {
                highlightColour = phraseColoursDark[queryNumber % 3];
            }
            else if (isDarkBackground)
            {
                var ptcolour = _colours[Colour.PlainText];
                // Dark text, with every channel at most 160, selects the light palette; otherwise
                // the dark palette is used.
                var phrColour = (ptcolour.R <= 160 && ptcolour.G <= 160 && ptcolour.B <= 160) ? phraseColoursLight : phraseColoursDark;
                highlightColour = phrColour[queryNumber % 3];
                // 3 parts highlight to 2 parts background. For example, highlight 255 over
                // background 100 gives (765+200)/5 = 193.
                int rSubAmount = (highlightColour.R * 3 + btcolour.R * 2) / 5;
                int gSubAmount = (highlightColour.G * 3 + btcolour.G * 2) / 5;
                int bSubAmount = (highlightColour.B * 3 + btcolour.B * 2) / 5;
                highlightColour = Color.FromArgb(rSubAmount, gSubAmount, bSubAmount);
            }
            else
            {
                highlightColour = phraseColoursLight[queryNumber % 3];
            }
            return highlightColour;
        }

        void items_DrawItem(object sender, DrawListViewItemEventArgs ev)
        {
            if (CrashDialog.Disabled) return;
            try
            {
                // Outside RESULTS, a 4 px strip of plain-text background is painted, placed from
                // this control's Bounds, and the list then draws the row. In RESULTS, DrawDefault
                // is left alone and the sub-item handler paints each cell.
                if (_resultsListState != ResultsListState.RESULTS)
                {
                    using( Brush brush = new SolidBrush(_colours[Colour.PlainTextBackground]))
                    {
                        var left = new Rectangle(this.Bounds.Left, this.Bounds.Top, 4, this.Bounds.Height);
                        ev.Graphics.FillRectangle(brush, left);
                    };
                    ev.DrawDefault = true;
                }
            }
            catch (Exception ex)
            {
                CrashDialog.ReportNonFatal(ex);
            }
        }

        void onLocationOrSizeChanged(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled) return;
            try
            {
                // The suggestion box stays open only while the search box has focus and the screen
                // point of Location still equals _lastMousePosition.
                if (!searchBox.Focused || this.PointToScreen(this.Location) != _lastMousePosition) _closeSuggestionBox();
            }
            catch (Exception ex)
            {
                CrashDialog.ReportNonFatal(ex);
            }
        }

        private bool indexesAreAllReadOnly()
        { 
            // Reports false when no index exists.
            if (_index != null) return _index.allIndexesAreReadOnly();
            return false;
        }
    }
}
