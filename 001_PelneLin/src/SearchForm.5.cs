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
            string filePath = zz1ebz.path(itemIndex);
            if ((zz57bz.zz594z == SortOrder.FileAscending) || (zz57bz.zz594z == SortOrder.FileDescending)) return ZlpPathHelper.GetFileNameFromFilePath(filePath);
            if ((zz57bz.zz594z == SortOrder.FolderAscending) || (zz57bz.zz594z == SortOrder.FolderDescending)) return ZlpPathHelper.GetDirectoryPathNameFromFilePath(filePath);
            else return ZlpPathHelper.GetExtension(filePath);
        }

        private zz569z getResultsListItem(int itemIndex, bool allowRecursion)
        {
            int captureGroup = 0;
            zz1efz.TryGetValue(itemIndex, out captureGroup);
            return zz576z.zz577z(zz1ebz, itemIndex, captureGroup, allowRecursion, zz57bz.zz595z, zz1fbz, zz1eez);
        }

        void setResultsListState(ResultsListState newState)
        {
            zz1f0z = newState;

            zz2b0z();

            zz21cz.zz133z = true;
            try
            {
                zz21cz.VirtualListSize = 0;
                zz21cz.VirtualListSize = zz1f0z == ResultsListState.BLANK ? 0 :
                    zz1f0z == ResultsListState.NO_HITS ? 1 :
                    zz1f0z == ResultsListState.NO_INDEX ? 1 :
                    zz1f0z == ResultsListState.NO_QUERY ? 1 :
                    zz1f0z == ResultsListState.NO_QUERY_JUST_FILTERS ? 1 :
                    zz1f0z == ResultsListState.OUT_OF_MEMORY ? 1 :
                    zz1ebz.length();
            }
            finally
            {
                zz21cz.zz133z = false;
            }

            if (zz1f0z != ResultsListState.RESULTS) zz1ecz = "";
            zz21cz.Invalidate();
            var itemsHandle = zz40az.SendMessage(zz21cz.Handle, 0x101F, IntPtr.Zero, IntPtr.Zero);
            zz40az.InvalidateRect(itemsHandle, IntPtr.Zero, false);

            zz2ffz();

            if (zz21cz.VirtualListSize > 0) zz21cz.EnsureVisible(0);

            if (zz1f0z == ResultsListState.RESULTS)
            {
                bool ignoresPositions = zz1ebz.isIgnoringPositions();
                zz21cz.Columns[(int)Cols.LINE].Text = ignoresPositions ? "" : zz558z.zz1af4zz("RWJnX g..");
                zz21cz.Columns[(int)Cols.HIT].Text = ignoresPositions ? "" : zz558z.zz1af4zz("QWJt");
                zz2c1z();
            }

            zz340z();
            updatePartialResultsWarning();
        }
        #endregion

        static string resultsSummary(ESSHitCollector hits, long ticks)
        {
            int numHits = hits.totalHitCount();
            int numFiles = hits.numDocs();
            bool isJustListOfFilenames = hits.isIgnoringPositions();
            string s = zz558z.zz1af4zz("IQ..") + numHits.ToString(zz558z.zz1af4zz("Zyk.")) + (isJustListOfFilenames ? zz558z.zz1af4zz("G V9 iZV4.") : zz558z.zz1af4zz("GWFibQ..")) + (numHits == 1 ? "" : zz558z.zz1af4zz("bA.."));

            if ((numHits > 1) && !isJustListOfFilenames)
            {
                if (hits.isWorkLikeGrep()) s += zz558z.zz1af4zz("GWh nGQ..") + hits.length().ToString(zz558z.zz1af4zz("Zyk.")) + zz558z.zz1af4zz("GWVi Z14.") + ((hits.length() > 1) ? zz558z.zz1af4zz("bA..") : "");
                if (hits.length() > 1) s += zz558z.zz1af4zz("G WJnGQ..") + numFiles.ToString(zz558z.zz1af4zz("Zyk.")) + zz558z.zz1af4zz("GV9iZV4.") + ((numFiles == 1) ? "" : zz558z.zz1af4zz("bA.."));
            }

            if (isJustListOfFilenames)
            {
                s += zz558z.zz1af4zz("Ig..");
            }
            else
            {
                s += zz558z.zz1af4zz("JRk.");
                float seconds = ticks / (float)(TimeSpan.TicksPerSecond);

                // round to cleaner-looking number.
                if (seconds >= 1)
                {
                    s += seconds.ToString(zz558z.zz1af4zz("Zyo.")); // seconds
                }
                else if (seconds >= 0.016)
                {
                    s += seconds.ToString(zz558z.zz1af4zz("Zys.")); // milliseconds
                }
                else
                {
                    s += zz558z.zz1af4zz("KScpK g..");
                }
                s += zz558z.zz1af4zz("G WxeX GhnXWw.") + (isJustListOfFilenames ? "" : zz558z.zz1af4zz("I g.."));
            }
            return s;
        }
        public void updatePartialResultsWarning()
        {
            bool old = zz1f2z;
            zz1f2z = (zz128z != null &&
                      zz128z.isntYetBuilt() && (zz1f0z == ResultsListState.RESULTS || zz1f0z == ResultsListState.NO_HITS));
            if (old != zz1f2z) this.Invoke(new MethodInvoker(() => zz340z()));
        }

        void indexTimer_Tick(object sender, EventArgs ev)
        {
            if (zz59z.zz5bz) return;
            try {
                if (zz128z != null) zz128z.onIndexTimer();
            } catch (Exception ex) { zz59z.zz6dz(ex); }
        }

        void drawTextGdi(string s, Graphics g, IntPtr hFont, Color fg, Color? bg, int x, int y, int TA_Flags)
        {
            var hDC = g.GetHdc();
            var prevFont = zz463z.SelectObject(hDC, hFont);
            var prevTextAlignMode = zz463z.SetTextAlign(hDC, (uint)((int)zz463z.TA_.BASELINE | TA_Flags));
            var prevTextColour = zz463z.SetTextColor(hDC, zz17dz.zz1a6z(fg));
            uint prevBkColor = 0; int prevBkMode = 0;
            if (bg != null) prevBkColor = zz463z.SetBkColor(hDC, zz17dz.zz1a6z(bg.Value));
            else            prevBkMode  = zz463z.SetBkMode(  hDC, 1); // transparent
            zz463z.ExtTextOut(hDC, x, y, 0, IntPtr.Zero, s, (uint)s.Length, IntPtr.Zero);
            if (bg != null) zz463z.SetBkColor(hDC, prevBkColor); else zz463z.SetBkMode(hDC, prevBkMode);
            zz463z.SetTextColor(hDC, prevTextColour);
            zz463z.SetTextAlign(hDC, prevTextAlignMode);
            zz463z.SelectObject(hDC, prevFont);
            g.ReleaseHdc();
        }

        void items_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs ev)
        {
            var ev_bounds = new Rectangle(ev.Bounds.Left, ev.Bounds.Top, ev.Bounds.Width, ev.Bounds.Height);
            float scale = this.Font.Size / 72 * zz2a7z();
            int yy = ev_bounds.Top + ev_bounds.Height/2 + (int)(scale/2.5);
            // Colors.
            if (_isDark)
            {
                using (Brush brush = new SolidBrush(_darkControlBG))
                using (Brush brush2 = new SolidBrush(_darkToolstripSeparator)) { 
                    ev.Graphics.FillRectangle(brush, new Rectangle(ev_bounds.Left, ev_bounds.Top, ev_bounds.Width, ev_bounds.Height));
                    if (ev.ColumnIndex < (int)Cols.HIT) ev.Graphics.FillRectangle(brush2, new Rectangle(ev_bounds.Right - 1, ev_bounds.Top, 1, ev_bounds.Height));
                }
            }
            else ev.DrawBackground();
            var bg = SystemColors.ButtonFace;
            var fg = SystemColors.GrayText;
            var fgg = Color.FromArgb(fg.R + (bg.R - fg.R) / 3,
                                     fg.G + (bg.G - fg.G) / 3,
                                     fg.B + (bg.B - fg.B) / 3);
            // Draw triangles showing sorting order.
            var hDC = ev.Graphics.GetHdc();
            var prevFont = zz463z.SelectObject(hDC, zz1f8z);
            zz463z.zz46az sizeDownTriangleCenter, sizeDot;
            zz463z.GetTextExtentPoint32(hDC, "▼", 1, out sizeDownTriangleCenter);
            zz463z.GetTextExtentPoint32(hDC, zz558z.zz1af4zz("Jw.."), 1, out sizeDot);
            zz463z.SelectObject(hDC, prevFont);
            ev.Graphics.ReleaseHdc();
            if (ev.ColumnIndex == (int)Cols.FOLDER)
            {
                drawSortArrow(ev.Graphics, ev_bounds.Right - 6, yy, fgg, zz57bz.zz594z == SortOrder.FolderDescending, (zz57bz.zz594z != SortOrder.FolderAscending && zz57bz.zz594z != SortOrder.FolderDescending));
            } else if (ev.ColumnIndex == (int)Cols.FILE) {
                drawSortArrow(ev.Graphics, ev_bounds.Right - 6, yy, fgg, zz57bz.zz594z == SortOrder.ExtensionDescending, (zz57bz.zz594z != SortOrder.ExtensionAscending && zz57bz.zz594z != SortOrder.ExtensionDescending));
                drawTextGdi(zz558z.zz1af4zz("Jw.."), ev.Graphics, zz1f8z, fgg, null, ev_bounds.Right - 6 - sizeDownTriangleCenter.zz46bz, yy, 2); // faintly seperate the two
                drawSortArrow(ev.Graphics, ev_bounds.Right - 6 - sizeDownTriangleCenter.zz46bz - sizeDot.zz46bz, yy, fgg, zz57bz.zz594z == SortOrder.FileDescending,   (zz57bz.zz594z != SortOrder.FileAscending   && zz57bz.zz594z != SortOrder.FileDescending));
            }

            // Draw column search box(es).
            bool hasColumnSearchBox = ((ev.ColumnIndex == (int)Cols.FOLDER && ((zz57bz.zz594z == SortOrder.FolderAscending) || (zz57bz.zz594z == SortOrder.FolderDescending))) ||
                                       (ev.ColumnIndex == (int)Cols.FILE   && ((zz57bz.zz594z == SortOrder.FileAscending)   || (zz57bz.zz594z == SortOrder.FileDescending) || (zz57bz.zz594z == SortOrder.ExtensionAscending) || (zz57bz.zz594z == SortOrder.ExtensionDescending))));
            if (hasColumnSearchBox && zz214z != "")
                drawTextGdi(zz558z.zz1af4zz("GQ..") + zz214z + zz558z.zz1af4zz("GQ.."), ev.Graphics, zz1ffz, SystemColors.InfoText, Color.FromArgb(255, 255, 180), ev_bounds.Left + (int)(scale*4), yy, 0);

            // Hdr text.
            var textColour = _isDark ? _darkToolbarFG : ev.ForeColor;
            var hdrCaption = ev.Header.Text;
            if (ev.ColumnIndex == (int)Cols.LINE) hdrCaption += zz558z.zz1af4zz("GQ..");
            drawTextGdi(hdrCaption, ev.Graphics, zz1ffz, textColour, null, ev.ColumnIndex == (int)Cols.LINE ? ev_bounds.Right - 4 : ev_bounds.Left + 5, yy,
                ev.ColumnIndex == (int)Cols.LINE ? 2 : 0);
            if (ev.ColumnIndex == (int)Cols.FOLDER && (zz1f2z || zz1f3z != "")) // indicate to user that the list might be limited
            {
                string warn = zz1f3z != "" ? zz1f3z : zz558z.zz1af4zz("IU laa21iWm UZa15sbmVtbB kmGWJnXGhmaWV ebV4ZYmddXnEi");
                drawTextGdi(warn, ev.Graphics, zz1ffz, Color.FromArgb(255, 32, 0), null, ev_bounds.Left + (int)(scale*4), yy, 0);
            }
            // Number of hits.
            var sizeHdrCaption = TextRenderer.MeasureText(ev.Graphics, ev.Header.Text, this.Font);
            var x = ev_bounds.Left + sizeHdrCaption.Width + 4;
            if ((zz1ebz != null && zz1ebz.isIgnoringPositions() && ev.ColumnIndex == (int)Cols.FILE) || ((zz1ebz == null || !zz1ebz.isIgnoringPositions()) && ev.ColumnIndex == (int)Cols.HIT))
                if (zz1ecz != "")
                {
                    drawTextGdi(zz1ecz, ev.Graphics, zz1ffz, SystemColors.GrayText, null, ev_bounds.Left + sizeHdrCaption.Width + 4, yy, 0);
                    var sizeResultsSummary = TextRenderer.MeasureText(ev.Graphics, zz1ecz, this.Font);
                    x += sizeResultsSummary.Width + 6;
                }
            if (ev.ColumnIndex == (int)Cols.HIT)
            {
                var sizeLastSearch = TextRenderer.MeasureText(ev.Graphics, zz57bz.zz592z, this.Font);
                var xLastSearch = ev_bounds.Left + ev_bounds.Width - sizeLastSearch.Width - 16;
                drawTextGdi(zz57bz.zz592z, ev.Graphics, zz1ffz, SystemColors.GrayText, null, System.Math.Max(x, xLastSearch), yy, 0);
            }
        }

        private void drawSortArrow(Graphics g, int x, int y, Color hollowColour, bool isDescending, bool isHollow)
        {
            string s = isDescending ? "▼" : "▲";
            var drawColour = isHollow ? hollowColour : SystemColors.GrayText;
            drawTextGdi(s, g, zz1f8z, drawColour, null, x, y, 2);
            if (isHollow)
            {
                drawTextGdi(s, g, zz1faz, SystemColors.ButtonFace, null, x-2, y-1, 2);
            }
        }

        void items_DrawSubItem(object sender, DrawListViewSubItemEventArgs ev)
        {
            if (zz59z.zz5bz) return;
            var b = ev.Bounds;
            try
            {
                if (zz1f0z != ResultsListState.RESULTS)
                {
                    ev.DrawDefault = true;
                    return;
                }
                if (zz1f5z) return;

                b = new Rectangle(0, ev.Bounds.Top, ev.Bounds.Width, ev.Bounds.Height);
                var left = zz21cz.Columns[ev.ColumnIndex].DisplayIndex;
                foreach (ColumnHeader columnz in zz21cz.Columns) if (columnz.DisplayIndex < left) b.Offset(columnz.Width, 0);
                // Format results and prepare to draw it.
                var item = zz1eez[ev.ItemIndex];
                var backColour = _colours[Colour.PlainTextBackground];
                var bg_is_dark = backColour.R <= 160 && backColour.G <= 160 && backColour.B <= 160;
                var isSelected = zz2bfz() && ev.ItemIndex == zz2c0z();
                if (isSelected)
                {
                    var wasBack = _colours[Colour.PlainTextBackground];
                    if (wasBack.R < 64 && wasBack.G < 64 && wasBack.B < 64)
                    {
                        backColour = _darkSelectedText;
                    }
                    else
                    {
                        var useHighlightColour = Color.FromArgb(174, 175, 210); 
                        int rSubAmount = 2900 / (255 - useHighlightColour.R);
                        int gSubAmount = 2600 / (255 - useHighlightColour.G);
                        int bSubAmount =  600 / (255 - useHighlightColour.B);
                        backColour = Color.FromArgb(wasBack.R - (wasBack.R - useHighlightColour.R) * rSubAmount / 100,
                                                    wasBack.G - (wasBack.G - useHighlightColour.G) * gSubAmount / 100,
                                                    wasBack.B - (wasBack.B - useHighlightColour.B) * bSubAmount / 100);
                    }
                    if (!zz21cz.Focused) backColour = Color.FromArgb(backColour.R + (wasBack.R - backColour.R) * 40 / 100,
                                                                    backColour.G + (wasBack.G - backColour.G) * 40 / 100,
                                                                    backColour.B + (wasBack.B - backColour.B) * 40 / 100);
                }
                #region Col.FILE
                // File.
                if (ev.ColumnIndex == (int)Cols.FILE) // Filename/path.
                {
                    var fileColour = item.zz4c0z ? _colours[Colour.PlainText] : _greyText;
                    using (var g = ev.Graphics)
                    using (Brush brush = new SolidBrush(backColour))
                    {
                        var eachIconWidth = 16;
                        var yy = b.Top + System.Math.Max(0, b.Height - eachIconWidth) / 2;
                        g.FillRectangle(brush, new Rectangle(b.Left, b.Top, b.Width, b.Height));
                        var iconPath = item.zz573z;
                        if (iconPath == zz558z.zz1af4zz("J1xs")) zz21az.Draw(g, b.Left + 1, yy, 1);
                        else if (iconPath == zz558z.zz1af4zz("J1xpaQ..")) zz21az.Draw(g, b.Left + 1, yy, 2);
                        else if (iconPath == zz558z.zz1af4zz("J1xxcQ..")) zz21az.Draw(g, b.Left + 1, yy, 2);
                        else if (iconPath == zz558z.zz1af4zz("J2Nab 1o.")) zz21az.Draw(g, b.Left + 1, yy, 3);
                        else if (iconPath == zz558z.zz1af4zz("J2NsZQ..")) zz21az.Draw(g, b.Left + 1, yy, 3);
                        else
                        {
                            var icon = zz2e1z(item.zz573z);
                            eachIconWidth = icon.Width;
                            yy = b.Top + System.Math.Max(0, b.Height - icon.Height) / 2;
                            g.DrawIcon(icon, b.Left + 1, yy);
                        }
                        var textBounds = new Rectangle(b.Left + eachIconWidth + 2, b.Top + 1, b.Width - (eachIconWidth + 2 + 6), b.Height - 1);
                        TextRenderer.DrawText(g, ev.SubItem.Text, this.Font, textBounds, fileColour, backColour, TextFormatFlags.PathEllipsis);
                    }
                }
                #endregion
                #region Col.FOLDER
                // Folder/extension.
                else if (ev.ColumnIndex == (int)Cols.FOLDER)
                {
                    if (zz21cz.zz132z != 0)
                    {
                        ev.DrawDefault = false;
                        return;
                    }
                    var textColour = item.zz4c1z ? _colours[Colour.PlainText] : _greyText;
                    using (var g = ev.Graphics)
                    using( Brush brush = new SolidBrush(backColour)) {
                        g.FillRectangle(brush, new Rectangle(b.Left, b.Top, b.Width, b.Height)); 
                        var textBounds = new Rectangle(b.Left, b.Top + 1, b.Width - 6, b.Height-1);
                        string withEllipses = zz17dz.zz198z(ev.SubItem.Text, textBounds.Width, g, this.Font);
                        TextRenderer.DrawText(g, withEllipses, this.Font, textBounds, textColour, Color.Transparent, TextFormatFlags.PathEllipsis);
                    };
                }
                #endregion
                #region Col.LINE
                // Line number.
                else if (ev.ColumnIndex == (int)Cols.LINE)
                {
                    var text = ev.SubItem.Text;
                    if (item.zz56dz == item.zz56ez) text = "";
                    var colour = item.zz572z ? _colours[Colour.PlainText] : _greyText;
                    using (var g = ev.Graphics)
                    using (Brush brush = new SolidBrush(backColour))
                    {
                        text += zz558z.zz1af4zz("GQ..");
                        g.FillRectangle(brush, new Rectangle(b.Left, b.Top, b.Width, b.Height));
                        var textBounds = new Rectangle(b.Left, b.Top+1, b.Width, b.Height-1);
                        TextRenderer.DrawText(g, text, this.Font, textBounds, colour, Color.Transparent, TextFormatFlags.PathEllipsis | TextFormatFlags.Right);
                        if (item.zz574z != null)
                        {
                            var hDC = ev.Graphics.GetHdc();
                            zz463z.zz46az size_text;
                            zz463z.GetTextExtentPoint32(hDC, text, text.Length, out size_text);
                            ev.Graphics.ReleaseHdc();
                            textBounds = new Rectangle(b.Left, b.Top + 1, b.Width - (int)(size_text.zz46bz * zz2a7z() / 96), b.Height - 1);
                            string regexGroup = string.Format(zz558z.zz1af4zz("d Cl2Mxk."), item.zz574z.Count+1);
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
                    if (!zz1ebz.isIgnoringPositions() && !item.zz575z())
                    {
                        using (var g = ev.Graphics)
                        {
                            string text = zz558z.zz1af4zz("IU1hYmwZX2J lXhl hWm wZW15eZxlrXiZiZ11ecV5dGWxiZ1xeGXJobhlrWmcZbWFibBlsXl p rXGE 0GWl l Xlp sXhlrbmcZbWFeGWxeWmtcYRlaYFpiZyci");
                            TextRenderer.DrawText(g, text, this.Font, textBounds, _greyText, Color.Transparent, TextFormatFlags.PathEllipsis); 
                        }
                    }
                    else if (item.zz56dz != item.zz56ez)
                    {
                        var text = ev.SubItem.Text;

                        var         startPosInLine  = item.zz56dz;
                        var         endPosInLine    = item.zz56ez;
                        var         queryNumber     = item.zz56fz;
                        var         allPhrases      = new List<string>(item.zz56bz);
                        var allColoursPhrases= new List<Colour>(item.zz56cz);
                        List<int[]> allCaptures     = null;
                        if (item.zz574z != null)
                        {
                            allCaptures = new List<int[]>();
                            for (int i = 0; i < item.zz574z.Count; i++) allCaptures.Add((int[])item.zz574z[i].Clone());
                        }

                        item = null;

                        if (zz57bz.zz5a0z)
                        {
                            var charsRemovedFromThisLine = text.Length - text.TrimStart().Length;
                            if (charsRemovedFromThisLine > 0)
                            {
                                text = text.TrimStart();
                                startPosInLine -= charsRemovedFromThisLine;
                                endPosInLine   -= charsRemovedFromThisLine;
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
                        if (zz57bz.zz597z == HitFont.Editor && zz1fez != IntPtr.Zero)
                        {
                            prevHFont = zz463z.SelectObject(hDC, zz1fez);
                        }
                        else prevHFont = zz463z.SelectObject(hDC, zz1ffz);

                        var  prevString = text.Substring(0, startPosInLine);
                        prevString = prevString.Replace(zz558z.zz1af4zz("Ag.."), zz558z.zz1af4zz("GRk."));

                        var  hitString  = text.Substring(startPosInLine, endPosInLine - startPosInLine);
                        hitString = hitString.Replace(zz558z.zz1af4zz("Ag.."), zz558z.zz1af4zz("GRk."));

                        zz463z.zz46az preSize2, hitSize; // only cx is used
                        zz463z.GetTextExtentPoint32(hDC, prevString, prevString.Length, out preSize2);
                        zz463z.GetTextExtentPoint32(hDC, hitString, hitString.Length, out hitSize);

                        zz463z.zz46az[] subSectionParts = null;         // only the cx property is relevant
                        zz463z.zz46az[] subSectionHighlights = null;    // only the cx property is relevant
                        if (allCaptures != null)
                        {
                            subSectionParts = new zz463z.zz46az[allCaptures.Count];
                            subSectionHighlights = new zz463z.zz46az[allCaptures.Count];
                            for (int i = 0; i < allCaptures.Count; i++)
                            {
                                var subSectionCaptureGroup = allCaptures[i];
                                var subSectionPart    = text.Substring(0, subSectionCaptureGroup[0]);
                                var subSectionHighlight = text.Substring(subSectionCaptureGroup[0], subSectionCaptureGroup[1] - subSectionCaptureGroup[0]);
                                subSectionPart      = subSectionPart     .Replace(zz558z.zz1af4zz("Ag.."), zz558z.zz1af4zz("GRk."));
                                subSectionHighlight = subSectionHighlight.Replace(zz558z.zz1af4zz("A g.."), zz558z.zz1af4zz("GRk."));
                                zz463z.GetTextExtentPoint32(hDC, subSectionPart, subSectionPart.Length, out subSectionParts[i]);
                                zz463z.GetTextExtentPoint32(hDC, subSectionHighlight, subSectionHighlight.Length, out subSectionHighlights[i]);
                                subSectionParts[i] .zz46bz -= 1;
                                subSectionHighlights[i].zz46bz = subSectionHighlights[i].zz46bz + 2;
                            }
                        }
                        preSize2 .zz46bz = preSize2.zz46bz - 1;
                        hitSize.zz46bz = hitSize.zz46bz + 2;

                        // Cut substring to visible
                        var sizePreCutOff = preSize2; var sizeHitCutOff = hitSize;
                        while (preSize2.zz46bz + hitSize.zz46bz + 10 > textBounds.Width)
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
                                prevString = prevString.Substring(0, 3) + prevString.Substring(3+removeLength);
                            }
                            catch (System.ArgumentOutOfRangeException)
                            {
                                break;
                            }
                            allPhrases.RemoveAt(1);
                            allColoursPhrases.RemoveAt(1);
                            zz463z.GetTextExtentPoint32(hDC, prevString, prevString.Length, out preSize2);
                        }

                        // Update capture groups accordingly
                        if (allCaptures != null)
                        {
                            for (int i = 0; i < allCaptures.Count; i++)
                                subSectionParts[i].zz46bz -= (sizePreCutOff.zz46bz - preSize2.zz46bz);
                        }

                        // Release
                        if (prevHFont != IntPtr.Zero) zz463z.SelectObject(hDC, prevHFont);
                        ev.Graphics.ReleaseHdc();

                        var highlightColour = highlightColourFor(queryNumber, bg_is_dark);

                        #region Highlight matched-phrase blocks
                        {
                            if (allCaptures != null)
                                for (int i = 0; i < allCaptures.Count; i++)
                                {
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
                                        var x = textBounds.Left + subSectionParts[i].zz46bz;
                                        var cgHitWidth = subSectionHighlights[i].zz46bz;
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
                                var x = textBounds.Left + preSize2.zz46bz;
                                var hitWidth = System.Math.Min(hitSize.zz46bz, textBounds.Width-preSize2.zz46bz);
                                ev.Graphics.FillRectangle(highlightBrush, x, b.Top, hitWidth, b.Height);
                            };
                        }
                        #endregion

                        #region Plain text and Hit text
                        // A) Plain (non-hit) text
                        var backlitTextColour = _colours[Colour.PlainText];

                        hDC = ev.Graphics.GetHdc();
                        IntPtr prevHFont2 = IntPtr.Zero;
                        if (zz57bz.zz597z == HitFont.Editor && zz1fez != IntPtr.Zero)
                        {
                            prevHFont2 = zz463z.SelectObject(hDC, zz1fez);
                            textBounds = new Rectangle(textBounds.Left, textBounds.Top - 1, textBounds.Width, textBounds.Height + 1);
                        }
                        else prevHFont2 = zz463z.SelectObject(hDC, zz1ffz);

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
                                zz463z.SetTextAlign(hDC, (uint)zz463z.TA_.UPDATECP);
                                zz463z.SetBkMode(hDC, 1);
                                if (!done_up_to_lastPhraseI) zz463z.MoveToEx(hDC, textBounds.Left, textBounds.Top, IntPtr.Zero);
                                uint prevColor = zz463z.SetTextColor(hDC, zz17dz.zz1a6z(backlitTextColour));
                                var rect = zz463z.zz43cz.zz469z(textBounds);
                                zz463z.ExtTextOut(hDC, textBounds.Left, textBounds.Top, (uint)zz463z.ETO_.CLIPPED, ref rect, prevThingy, (uint)prevThingy.Length, null);
                                done_up_to_lastPhraseI = true;
                                prevThingy = "";
                            }
                        }

                        if (prevHFont2 != IntPtr.Zero) zz463z.SelectObject(hDC, prevHFont2);
                        ev.Graphics.ReleaseHdc();
                        #endregion
                    }
                }
                #endregion

                ev.DrawDefault = false;
            }
            catch (OutOfMemoryException)
            {
                using (var g = ev.Graphics) // might be partially complete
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
                zz59z.zz6ez(ex);
            }
        }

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
                var phrColour = (ptcolour.R <= 160 && ptcolour.G <= 160 && ptcolour.B <= 160) ? phraseColoursLight : phraseColoursDark;
                highlightColour = phrColour[queryNumber % 3];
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
            if (zz59z.zz5bz) return;
            try
            {
                if (zz1f0z != ResultsListState.RESULTS)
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
                zz59z.zz6ez(ex);
            }
        }

        void onLocationOrSizeChanged(object sender, EventArgs ev)
        {
            if (zz59z.zz5bz) return;
            try
            {
                if (!searchBox.Focused || this.PointToScreen(this.Location) != zz1e3z) zz2e0z();
            }
            catch (Exception ex)
            {
                zz59z.zz6ez(ex);
            }
        }

        private bool indexesAreAllReadOnly()
        { 
            if (zz128z != null) return zz128z.allIndexesAreReadOnly();
            return false;
        }
    }
}
