/*
 * A Windows Forms search panel: a toolbar with a search box and option buttons, a row of tabs that
 * each hold a saved search, and a results list, all fed by a CompositeIndex. The constructor
 * builds the controls, loads option states and column widths from Globals, and stores toolbar and
 * search-box widths at a 96-DPI scale so that layoutToolStrip can rescale them on each resize.
 * setIndex attaches an index, rebuilds the tabs from a JSON history file kept per index, and
 * starts a suggestion thread. closeAllIndexes undoes this in reverse: it stops the thread, writes
 * the tab history back, and clears the tabs, caches and menus. The events, caches and
 * SearchContext objects stored in tab Tags are shared across these calls, so the two methods have
 * to alternate.
 */
using PelneLin;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Newtonsoft.Json;
using Process = System.Diagnostics.Process;
using Thread = System.Threading.Thread;
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Threading;
using log4net;
using ESSInterfaces;
using System.Xml;

namespace PelneLin
{
    public partial class SearchForm : UserControlWithSensibleFont
    {
        /// <summary>
        /// When Integration.Inactive is set, the constructor returns before InitializeComponent
        /// runs, so every designer-created field stays null. Any exception during setup is passed
        /// to Integration.ReportException and not rethrown, so the control can be left only partly
        /// wired.
        /// </summary>
        public SearchForm()
        {
            if (Integration.Inactive)
                return;

            try
            {
                // The logger is created only while _log is still null, so later instances reuse
                // the first one.
                if (_log == null) _log = LogManager.GetLogger(this.GetType());
                _log.Info(StringDecoder.Decode("TF5aa1x hP2hrZhlb XmJnYBl c a15abV5dJw.."));

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // With per-monitor DPI awareness the results list is anchored only at top-left, so
                // Windows Forms anchoring stops stretching it when the control is resized.
                perMonitorDpiAware = DpiHelper.IsPerMonitorDpiAware();
                if (perMonitorDpiAware)
                    resultsList.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                this.tabPage1.Text = GetResourceString(this.tabPage1.Text);
                // Every tab page carries its SearchContext in Tag. closeAllIndexes reads the
                // contexts back from there with "as SearchContext" when it saves the history.
                tabControl1.TabPages[0].Tag = new SearchContext(0);
                tabControl1.TabPages[0].ToolTipText = TAB_TOOLTIP;

                // This is a one-shot delay. Its tick handler stops the timer, re-enables
                // refreshButton and refreshes, so starting it gives a refresh 660 ms later.
                refreshButtonTimer = new System.Windows.Forms.Timer();
                refreshButtonTimer.Tick += new System.EventHandler(this.refreshButtonTimer_Tick);
                refreshButtonTimer.Interval = 660;

                // Get our special searchBox out of the ToolStrip and into a member variable
                searchBox = searchBoxHost.TextBox; 
                // The text box is taken from its ToolStrip host and kept in searchBox, so the
                // handlers attach to the inner TextBox rather than to the host item.
                searchBox.SetRelations(this, searchBoxHost);
                searchBox.KeyDown += new KeyEventHandler(searchBox_KeyDown);
                searchBox.PreviewKeyDown += new PreviewKeyDownEventHandler(searchBox_PreviewKeyDown);
                searchBox.Click += new EventHandler(searchBox_Click);
                searchBox.TextChanged += new EventHandler(searchBox_TextChanged);

                // The width is divided by DPI/96 to store it at 96-DPI scale. At 144 DPI a
                // 300-pixel box is stored as 200, and layoutToolStrip multiplies it back by the
                // current DPI.
                searchBoxBaseWidth = (int)(searchBox.Size.Width / ((double)GetDpi() / 96.0));

                clearPictureBaseWidth = (int)(clearSearchPicture.Size.Width / ((double)GetDpi() / 96.0));
                clearPictureBaseHeight = (int)(clearSearchPicture.Size.Height / ((double)GetDpi() / 96.0));

                // The slider is built in code rather than by the designer, and it is inserted
                // straight after tabSizeLabel. Its 70-pixel width is scaled the other way: at 120
                // DPI it becomes (int)(70*120/96.0) = 87.
                tabSizeSlider = new TabSizeSlider();
                tabSizeSlider.Name = StringDecoder.Decode("XGhnbV5x bU1r WlxkO1pr");
                tabSizeSlider.Minimum = Globals.slider_min;
                tabSizeSlider.Maximum = Globals.slider_max;
                tabSizeSlider.Value = Globals.slider_val;
                tabSizeSlider.Size = new System.Drawing.Size((int)(tabSizeSliderWidth * GetDpi() / 96.0), 20);
                tabSizeSlider.ToolTipText = tabSizeLabel.ToolTipText;
                tabSizeSlider.GotFocus += new System.EventHandler(this.tabSizeSlider_GotFocus);
                tabSizeSlider.ValueChanged += new System.EventHandler(this.tabSizeSlider_ValueChanged);
                tabSizeSlider.Leave += new System.EventHandler(this.tabSizeSlider_Leave);
                // MouseUp is routed to the Leave handler as well, so the settings are saved at the
                // end of a mouse drag and not only when focus leaves the slider.
                tabSizeSlider.MouseUp += new MouseEventHandler(this.tabSizeSlider_Leave);
                tabSizeSlider.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
                tabSizeSlider.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
                tabSizeSlider.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
                toolStrip.Items.Insert(toolStrip.Items.IndexOf(tabSizeLabel) + 1, tabSizeSlider);

                // The flag is true only while the buttons are loaded from Globals, so any handler
                // that reads it can tell these assignments apart from user clicks.
                updatingOptionButtons = true;
                matchCaseButton.Checked = Globals.siSearchMatchCase;
                wholeWordButton.Checked = Globals.siSearchMatchWholeWord;
                regexButton.Checked = Globals.siSearchUseRegEx;
                includeReferencesButton.Checked = Globals.siSearchIncludeReferences;
                updatingOptionButtons = false;

                toolStrip.Resize += new EventHandler(toolStrip_Resize);

                // Both totals include the slider, because it was inserted above. In the compact
                // total, items of the same type as toolStripButton7 or toolStripDropDownButton2
                // count at toolStripButton7's width. tabSizeLabel's own width is added by the loop
                // and cancelled by the starting value, which matches the label being hidden in
                // compact mode.
                fullToolbarWidth = 30;
                compactToolbarWidth = 60 - tabSizeLabel.Width;
                foreach (ToolStripItem item in toolStrip.Items)
                {
                    fullToolbarWidth += item.Width;
                    compactToolbarWidth += (item.GetType() == toolStripButton7.GetType() || item.GetType() == toolStripDropDownButton2.GetType()) ? toolStripButton7.Width : item.Width;
                }
                // Like the search box width, both totals are stored at 96-DPI scale so that
                // layoutToolStrip can compare them with the tool strip's current width at any DPI.
                fullToolbarWidth = (int)(fullToolbarWidth / ((float)GetDpi() / 96.0));
                compactToolbarWidth = (int)(compactToolbarWidth / ((float)GetDpi() / 96.0));

                resultsList.Top = toolStrip.Bottom;

                searchBox.GotFocus += new System.EventHandler(this.searchBox_GotFocus);
                toolStrip.GotFocus += new System.EventHandler(this.toolStrip_GotFocus);
                resultsList.GotFocus += new System.EventHandler(this.resultsList_GotFocus);

                // The results list spans from its left edge to 3 pixels short of the control's
                // right edge.
                resultsList.Size = new Size(this.Size.Width - resultsList.Location.X - 3, resultsList.Size.Height);
                visibilityInitialised = true;

                // Saved column widths are applied first, and then applyColumnLayout arranges the
                // columns.
                pathColumn.Width = Globals.resultsPathColWidth;
                dateColumn.Width = Globals.resultsDateColWidth;
                textColumn.Width = Globals.resultsTextColWidth;

                applyColumnLayout();

                searchBox.LostFocus += new System.EventHandler(this.searchBox_LostFocus);

                // Each string in this fixed list is decoded and registered with addKnownFileType.
                foreach (string s in new string[]{
                                     StringDecoder.Decode("J1xs"),
                                     StringDecoder.Decode("J29b"),
                                     StringDecoder.Decode("J29j"),
                                     StringDecoder.Decode("J2Na b1o."),
                                     StringDecoder.Decode("J 2Ns"),
                                     StringDecoder.Decode("J 1w."),
                                     StringDecoder.Decode("J 1x paQ.."),
                                     StringDecoder.Decode("J1xxcQ.."),
                                     StringDecoder.Decode("J2E."),
                                     StringDecoder.Decode("J2FpaQ.."),
                                     StringDecoder.Decode("J2FxcQ.."),
                                     StringDecoder.Decode("J 1xd"),
                                     StringDecoder.Decode("J2tebHE."),
                                     StringDecoder.Decode("J2tebA.."),
                                     StringDecoder.Decode("J2tc"),
                                     StringDecoder.Decode("J2F tZmU."),
                                     StringDecoder.Decode("J2FtZg.."),
                                     StringDecoder.Decode("J1xsb A.."),
                                     StringDecoder.Decode("J3FmZQ.."),
                                     StringDecoder.Decode("J3FsZ Q.."),
                                     StringDecoder.Decode("J3FsZ W0."),
                                     StringDecoder.Decode("J1psaQ.."),
                                     StringDecoder.Decode("J1psaXE."),
                                     StringDecoder.Decode("J2JdZQ.."),
                                     StringDecoder.Decode("J2h dZQ.."),
                                     StringDecoder.Decode("J2 1xbQ.."),
                                     StringDecoder.Decode("J1 1 oXA.."),
                                     StringDecoder.Decode("J11scA.."),
                                     StringDecoder.Decode("J1 1saQ.."),
                                     StringDecoder.Decode("J2xlZw.."),
                                     StringDecoder.Decode("J2 9caWtoYw.."),
                                     StringDecoder.Decode("J1xsaWtoYw.."),
                                     StringDecoder.Decode("J29ba W toYw.."),
                                     StringDecoder.Decode("J2 9jbGlraGM.")
                                 })
                    addKnownFileType(s);

                updateSearchControls();

                // A child window handle is requested from the results list. When it is non-zero,
                // it gets the same message and the same two arguments that are sent to the tab
                // control's tooltip window below. A zero handle skips the call.
                IntPtr hTextBox = NativeMethods.SendMessage(resultsList.Handle, 0x104E, IntPtr.Zero, IntPtr.Zero);
                if (hTextBox != IntPtr.Zero)
                    NativeMethods.SendMessage(hTextBox, 0x403, (IntPtr)2, (IntPtr)15000);

                IntPtr hTabControl = NativeMethods.SendMessage(tabControl1.Handle, 4909, IntPtr.Zero, IntPtr.Zero); // 4909 == TCM_GETTOOLTIPS
                if (hTabControl != IntPtr.Zero)
                    NativeMethods.SendMessage(hTabControl, 0x403, (IntPtr)2, (IntPtr)15000);

                // Tab grouping is switched on here only when the saved setting asks for it.
                if (Globals.siTabGroupingShowTabs)
                    enableTabGrouping();

                updateAppearance();

                // Gives the results list a back-reference to this form.
                resultsList.SetOwner(this);

                // The tab timer is only configured here with a 100 ms interval. Nothing in this
                // constructor starts it.
                tabTimer = new System.Windows.Forms.Timer();
                tabTimer.Interval = 100;
                tabTimer.Tick += new System.EventHandler(this.tabTimer_Tick);

                // _instanceCount is static, since an instance field initialiser may not read
                // instance fields. instanceNumber's initialiser has already incremented it, so on
                // a single UI thread this suffix is instanceNumber + 1, which gives each instance
                // its own tracker keys.
                string sss = StringDecoder.Decode("T F 5aa 1x hP2hrZhk.") + _instanceCount.ToString();

                // Five collections are registered with the tracker under the per-instance prefix:
                // specs, the two doc-line caches, file entries and search history.
                DevStudio.tracker.track(sss + StringDecoder.Decode("GWxtWm 1ubF5s"), (System.Collections.ICollection)specs);
                DevStudio.tracker.track(sss + StringDecoder.Decode("GWt ebG5lbWwZXF p cYV4."), (System.Collections.ICollection)docLines);
                DevStudio.tracker.track(sss + StringDecoder.Decode("GWxuW2 te bG5lbWw."), (System.Collections.ICollection)docLineCounts);
                DevStudio.tracker.track(sss + StringDecoder.Decode("GVxh b m d kGVxaXGFe"), (System.Collections.ICollection)fileEntries);
                DevStudio.tracker.track(sss + StringDecoder.Decode("GWFi bG1o a3I."), (System.Collections.ICollection)searchHistory);
            }
            catch (Exception ex)
            {
                Integration.ReportException(ex);
            }
        }

        /// <summary>
        /// Returns the window's own DPI when per-monitor awareness is on and DpiHelper can read it.
        /// Otherwise it returns the horizontal DPI of a Graphics made for the desktop (handle
        /// zero). A new Graphics is created on every fallback call.
        /// </summary>
        private int GetDpi()
        {
            int dpi = 0;
            if (perMonitorDpiAware && DpiHelper.TryGetWindowDpi(this.Handle, ref dpi))
                return dpi;

            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero)) {
                return (int)g.DpiX;
            }
        }

        /// <summary>
        /// The timer is stopped first so that the refresh happens once per start, not on every
        /// interval.
        /// </summary>
        private void refreshButtonTimer_Tick(object sender, EventArgs e)
        {
            refreshButtonTimer.Stop();
            refreshButton.Enabled = true;
            refreshResults();
        }

        /// <summary>
        /// The finalizer runs on the finalizer thread and releases only fontHandle through GDI.
        /// </summary>
        ~SearchForm()
        {
            Gdi32.DeleteObject(fontHandle);
        }

        private void toolStrip_Resize(object sender, EventArgs e)
        {
            layoutToolStrip();
        }

        /// <summary>
        /// Example at 96 DPI, with full width 800, compact width 500 and search base 150. A
        /// 700-pixel strip is narrower than 800, so it uses image-only style and the search box
        /// gets 150 + max(0, min(200, 275)) = 350. A 1000-pixel strip keeps text and gets 150 +
        /// min(200, 300) = 350.
        /// </summary>
        private void layoutToolStrip()
        {
            float dpi = GetDpi();
            int fullWidth = (int)(fullToolbarWidth * dpi / 96.0);
            int compactWidth = (int)(compactToolbarWidth * dpi / 96.0);
            int searchWidth = (int)(searchBoxBaseWidth * dpi / 96.0);
            ToolStripItemDisplayStyle style;
            if (toolStrip.Size.Width < fullWidth)
            {
                style = ToolStripItemDisplayStyle.Image;
                // In compact mode the extra width is capped at 275 scaled pixels and clamped at
                // zero. A strip narrower than the compact width leaves the search box at its base
                // width.
                searchWidth += Math.Max(0, Math.Min(toolStrip.Size.Width - compactWidth, (int)(275f * dpi / 96.0)));
            }
            else
            {
                style = ToolStripItemDisplayStyle.ImageAndText;
                // This branch runs only when the strip is at least fullWidth, so the extra is
                // never negative. It is capped at 300 scaled pixels.
                searchWidth += Math.Min(toolStrip.Size.Width - fullWidth, (int)(300f * dpi / 96.0));
            }
            searchBoxHost.Width = searchWidth;
            searchBoxHost.UpdateLayout(toolStrip, GetDpi());
            // toolStripDropDownButton2's style serves as the record of the current mode, so the
            // buttons are restyled only when the mode actually flips. tabSizeLabel is shown only
            // when text is shown.
            if (style != toolStripDropDownButton2.DisplayStyle)
            {
                toolStripDropDownButton2.DisplayStyle = style;
                toolStripButton1.DisplayStyle = style;
                toolStripButton4.DisplayStyle = style;
                matchCaseButton.DisplayStyle = style;
                regexButton.DisplayStyle = style;
                wholeWordButton.DisplayStyle = style;
                includeReferencesButton.DisplayStyle = style;
                tabSizeLabel.Visible = style == ToolStripItemDisplayStyle.ImageAndText;
            }
            // The clear picture sits 19 scaled pixels in from the search box's right edge.
            // searchBoxHost.Bounds is relative to the tool strip, so its top is offset by
            // toolStrip.Top.
            clearSearchPicture.Left = searchBoxHost.Bounds.Left + searchBoxHost.Bounds.Width - (int)(19f * dpi / 96.0);
            clearSearchPicture.Top = toolStrip.Top + searchBoxHost.Bounds.Top + (int)(3f * dpi / 96.0);
        }

        /// <summary>
        /// Focusing the tool strip brings the add-in's tool window forward, but only once an addin
        /// is set.
        /// </summary>
        private void toolStrip_GotFocus(object sender, EventArgs ev)
        {
            if (Integration.Inactive)
                return;

            try
            {
                if (addin != null)
                    addin.showAndActivateToolWindow();
            }
            catch (Exception ex)
            {
                Integration.ReportException(ex);
            }
        }

        private void resultsList_GotFocus(object sender, EventArgs ev)
        {
            if (Integration.Inactive)
                return;

            try
            {
                if (addin != null)
                    addin.showAndActivateToolWindow();
            }
            catch (Exception ex)
            {
                Integration.ReportException(ex);
            }
        }

        /// <summary>
        /// Reloads the settings from store before activating the window, so the slider starts from
        /// current values.
        /// </summary>
        private void tabSizeSlider_GotFocus(object sender, EventArgs ev)
        {
            if (Integration.Inactive)
                return;

            try
            {
                Globals.RefreshSettings();
                if (addin != null)
                    addin.showAndActivateToolWindow();
            }
            catch (Exception ex)
            {
                Integration.ReportException(ex);
            }
        }

        /// <summary>
        /// Only docLines is dropped here; docLineCounts is kept. The results list is then repainted
        /// so the rows are drawn again after the tab-size value changes.
        /// </summary>
        private void tabSizeSlider_ValueChanged(object sender, EventArgs e)
        {
            Globals.slider_val = tabSizeSlider.Value;
            clearDocLinesAndRefresh();
        }

        /// <summary>
        /// Also called from the slider's MouseUp, so the value is saved both after dragging and on
        /// focus loss.
        /// </summary>
        private void tabSizeSlider_Leave(object sender, EventArgs e)
        {
            Globals.SaveSettings();
        }

        /// <summary>
        /// Unlike clearDocLinesAndRefresh, this clears both caches and doesn't repaint.
        /// </summary>
        private void clearDocLineCaches()
        {
            docLines.Clear();
            docLineCounts.Clear();
        }

        private void clearDocLinesAndRefresh()
        {
            docLines.Clear();
            resultsList.Refresh();
        }

        /// <summary>
        /// The steps run in order: take the index, blank the list, update the menus, and drop all
        /// tabs but one. Next the saved tabs are restored; an IOException (including a missing
        /// file) or a JsonException leaves that single tab in place. The suggestion thread starts
        /// last, so it only ever sees the new index.
        /// </summary>
        public void setIndex(CompositeIndex index)
        {
            this.index = index;
            lastSuggestQuery = "";
            // Builds a log entry from decoded strings, the primary index path and the number of
            // indexes.
            _log.Info(StringDecoder.Decode("TF5 aa1xhP2h rZhlab W1aXGFi Z2AZbWgZ") + this.index.primaryIndexPathname()
                + StringDecoder.Decode("G SFaZ10Z") + this.index.numIndexes().ToString() + StringDecoder.Decode("GWZoa14i"));
            setResultsListState(ResultsListState.BLANK);
            onIndexChanged();
            clearSearchHistory();

            try
            {
                System.IO.StreamReader reader = System.IO.File.OpenText(historyFilePath(this.index.primaryIndexPathname()));
                SavedHistory saved;
                try
                {
                    saved = JsonConvert.DeserializeObject<SavedHistory>(reader.ReadToEnd());
                }
                finally
                {
                    reader.Close();
                }
                // An empty or null result is turned into a JsonSerializationException so it takes
                // the same silent path as malformed JSON.
                if (saved == null || saved.history == null)
                    throw new JsonSerializationException();

                // Set to -1 while the pages are cleared and rebuilt, then set to the restored
                // index once it is selected.
                _priorSelectedTabIndex = -1;
                tabControl1.TabPages.Clear();
                // Example: a history with three contexts and currentTab 1 gives three tabs titled
                // by each context's query, with the second one selected.
                for (int i = 0; i < saved.history.Count; i++)
                {
                    SearchContext context = new SearchContext(saved.history[i]);
                    tabControl1.TabPages.Add(GetResourceString(context.query));
                    tabControl1.TabPages[tabControl1.TabPages.Count - 1].Tag = context;
                    tabControl1.TabPages[tabControl1.TabPages.Count - 1].ToolTipText = TAB_TOOLTIP;
                }

                try
                {
                    // The flag is raised around the programmatic selection and lowered in finally,
                    // so it cannot stay set if the assignment throws.
                    selectingTabInternally = true;
                    tabControl1.SelectedIndex = saved.currentTab;
                    _priorSelectedTabIndex = saved.currentTab;
                }
                finally
                {
                    selectingTabInternally = false;
                }

                updateTabAppearance();
                // The tab strip is shown only when restoring produced more than one tab and it is
                // currently hidden.
                if (!tabControl1.Visible && tabControl1.TabPages.Count > 1)
                    showTabControl();
            }
            catch (System.IO.IOException)
            {
            }
            catch (JsonException)
            {
            }

            updateSearchControls();
            // A new thread is started on each call. closeAllIndexes signals it to stop through
            // stopSuggestEvent.
            suggestThread = new Thread(new ThreadStart(suggestThreadProc));
            suggestThread.Start();
        }

        /// <summary>
        /// Removes tab 0 until one page is left, so the last tab always survives. It also resets
        /// the history list and its position.
        /// </summary>
        private void clearSearchHistory()
        {
            searchHistory.Clear();
            searchHistoryPosition = 0;
            while (tabControl1.TabCount > 1)
                removeTab(0);
        }

        /// <summary>
        /// The path is the roaming application-data folder, then a decoded folder name, then only
        /// the file name of the index path, then a decoded suffix. Two indexes whose paths end in
        /// the same file name therefore share one history file.
        /// </summary>
        private static string historyFilePath(string indexPathname)
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + System.IO.Path.DirectorySeparatorChar.ToString()
                + StringDecoder.Decode("P mdta 2JaZ xlMaG5rXF4ZT F5aa1xh")
                + System.IO.Path.DirectorySeparatorChar.ToString()
                + System.IO.Path.GetFileName(indexPathname)
                + StringDecoder.Decode("J2FibG1o a3I nY2xoZw..");
        }

        public bool hasIndex()
        {
            return index != null;
        }

        /// <summary>
        /// Forces a garbage collection after the add-in closes its open items.
        /// </summary>
        public void Addin_CloseAnyOpenStuff()
        {
            addin.CloseAnyOpenStuff();
            GC.Collect();
        }

        public void Addin_PretendSolutionOpened()
        {
            addin.SolutionOpened();
        }

        /// <summary>
        /// Does nothing when no index is attached. The history file name is worked out before index
        /// is cleared, because the save below still needs it.
        /// </summary>
        public void closeAllIndexes()
        {
            if (index == null)
                return;

            // When there is no primary index, a decoded placeholder replaces the pathname in the
            // log line and the history file name.
            string indexPathname = index.primaryIndex() == null ? StringDecoder.Decode("IW du ZWUi") : index.primaryIndexPathname();
            _log.Info(StringDecoder.Decode("T F5aa1xhP2h rZid cZV5aa0Jn XV5xMxk.") + indexPathname
                + StringDecoder.Decode("GSFaZ10Z") + (index.numIndexes() - 1).ToString() + StringDecoder.Decode("GWZoa14i"));

            StopSuggestThread();
            index.stopIndexing();
            stopSuggestEvent.Set();
            // Waits at most one second for the suggestion thread to signal. The result is ignored,
            // so closing goes on either way, and all four events are then reset so the next
            // setIndex starts with them clear.
            suggestStoppedEvent.WaitOne(1000);
            stopSuggestEvent.Reset();
            suggestStoppedEvent.Reset();
            suggestRequestedEvent.Reset();

            setResultsListState(ResultsListState.BLANK);
            hitCollector = null;
            index.closeSearcher();
            index = null;
            suggestRequest = null;
            lastSuggestQuery = "";
            if (suggestionList != null)
                suggestionList.Items.Clear();

            try
            {
                SavedHistory saved = new SavedHistory();
                // The selected tab's live state is written into its context by saveCurrentContext
                // before serialising. Other tabs are saved as they stand in their Tags.
                saved.currentTab = tabControl1.SelectedIndex;
                saved.history = new List<SavedSearchContext>();
                for (int i = 0; i < tabControl1.TabCount; i++)
                {
                    SearchContext context = tabControl1.TabPages[i].Tag as SearchContext;
                    if (i == tabControl1.SelectedIndex)
                        saveCurrentContext(context);
                    saved.history.Add(new SavedSearchContext(context));
                }
                string json = JsonConvert.SerializeObject(saved, Newtonsoft.Json.Formatting.Indented);
                // Only IOException is caught here. A failed write leaves the previous history
                // file, or none.
                System.IO.StreamWriter writer = System.IO.File.CreateText(historyFilePath(indexPathname));
                writer.Write(json);
                writer.Close();
            }
            catch (System.IO.IOException)
            {
            }

            // History and specs are cleared only after the save, because the save reads the tab
            // contexts.
            clearSearchHistory();
            specs.Clear();
            setStatus("", SearchFormStatusText.NO_INDEX_LOADED);
            onIndexChanged();
            _log.Info(StringDecoder.Decode("P WhnXic."));
        }

        /// <summary>
        /// The status label, tooltip and specs are reset. The index and filter menus are enabled
        /// only while an index is attached. The history menu's enabled state is whatever
        /// populateMenu returns. Each filter menu gets Tag -1 before it is repopulated.
        /// </summary>
        public void onIndexChanged()
        {
            indexStatusLabel.Text = StringDecoder.Decode("S 15aXXI.");
            indexStatusLabel.ToolTipText = "";
            specs.Clear();

            ToolStripMenuItem item = indexMenuItem;
            item.Enabled = index != null;

            item = historyMenuItem;
            item.Enabled = populateMenu(item, new EventHandler(historyMenuItem_Click), false);

            item = filterMenuItem1;
            item.Enabled = index != null;
            item.Tag = -1;
            populateMenu(item, new EventHandler(filterMenuItem1_Click), true);

            item = filterMenuItem2;
            item.Enabled = index != null;
            item.Tag = -1;
            populateMenu(item, new EventHandler(filterMenuItem2_Click), true);

            item = filterMenuItem3;
            item.Enabled = index != null;
            item.Tag = -1;
            populateMenu(item, new EventHandler(filterMenuItem3_Click), true);
        }

        /// <summary>
        /// ANSI ShellExecute import from shell32. The last argument is the window show command.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        public static extern IntPtr ShellExecuteA(IntPtr hwnd, string operation, string file, string paramaters, string directory, int showCmd);

        public ESSTextBox searchBox;
        /// <summary>
        /// Taken from the static counter at construction, so each instance gets a different number.
        /// </summary>
        private int instanceNumber = _instanceCount++;
        private bool visibilityInitialised = true;
        /// <summary>
        /// Starts at the standard 96 DPI.
        /// </summary>
        private int currentDpi = 96;
        private Addin addin;
        private EnvDTE80.DTE2 dte = null;
        private CompositeIndex index = null;
        private bool updatingOptionButtons = false;
        SuggestListView suggestionList;
        private int suggestionIndex = 0;
        private bool suggestionPending = false;
        private Point lastMousePosition = new Point(0, 0);
        SuggestRequest suggestRequest;
        Thread suggestThread;
        /// <summary>
        /// These four manual-reset events coordinate the suggestion thread. They stay signalled
        /// until they are reset, which is why closeAllIndexes resets them after stopping the
        /// thread.
        /// </summary>
        ManualResetEvent suggestRequestedEvent = new ManualResetEvent(false);
        ManualResetEvent suggestCompletedEvent = new ManualResetEvent(false);
        ManualResetEvent stopSuggestEvent = new ManualResetEvent(false);
        ManualResetEvent suggestStoppedEvent = new ManualResetEvent(false);
        ESSHitCollector hitCollector = null;
        /// <summary>
        /// Cleared whenever the index changes or is closed.
        /// </summary>
        Dictionary<string, Spec> specs = new Dictionary<string, Spec>();
        private bool searchPending = false;
        private string lastSearchText = "";
        /// <summary>
        /// Both caches are keyed by int. The slider handler clears only docLines, while
        /// clearDocLineCaches clears both.
        /// </summary>
        Dictionary<int, DocLines> docLines = new Dictionary<int, DocLines>();
        Dictionary<int, int> docLineCounts = new Dictionary<int, int>();

        /// <summary>
        /// Only sets the stop event. It doesn't wait for the thread; closeAllIndexes does the
        /// waiting.
        /// </summary>
        public void StopSuggestThread() { stopSuggestEvent.Set(); }

        private ResultsListState resultsListState;
        private bool lastQueryValid = false;
        private bool lastSuggestQueryValid = false;
        private string lastQuery = "";
        private string lastSuggestQuery = "";
        private bool fontsCreated = false;
        private System.Drawing.Font boldFont = null;
        private IntPtr boldFontHandle = IntPtr.Zero;
        private Dictionary<string, Icon> fileIcons = new Dictionary<string, Icon>();
        private System.Drawing.Font italicFont = null;
        private IntPtr italicFontHandle = IntPtr.Zero;
        private bool perMonitorDpiAware = false;
        private System.Drawing.Font underlineFont = null;
        private Dictionary<string, FileEntry> fileEntries = new Dictionary<string, FileEntry>();
        private System.Windows.Forms.Timer hoverTimer;
        private IntPtr fontHandle = IntPtr.Zero;
        private IntPtr headerFontHandle = IntPtr.Zero;
        public ManualResetEvent activityEvent = new ManualResetEvent(false);
        public System.DateTime activityRestartTime = System.DateTime.Now;
        private System.Windows.Forms.Timer refreshButtonTimer;
        private int activityCount = 0;
        private int tabSizeSliderWidth = 70;
        /// <summary>
        /// Static, so every instance shares it.
        /// </summary>
        public static bool _isDark = false;
        private ToolStripItem pressedToolStripItem = null;
        /// <summary>
        /// These toolbar, search-box and clear-picture widths are kept at 96-DPI scale and
        /// multiplied by the current DPI when they are used.
        /// </summary>
        private int fullToolbarWidth = 0;
        private int compactToolbarWidth = 0;
        protected int searchBoxBaseWidth = 0;
        private int clearPictureBaseWidth = 0;
        private int clearPictureBaseHeight = 0;
        private int searchHistoryPosition = 0;
        private List<string> searchHistory = new List<string>();
        private const int tabTopOffset = 2;
        private const int tabLeftOffset = 2;
        /// <summary>
        /// Set to -1 while setIndex rebuilds the tabs, then to the restored tab index.
        /// </summary>
        public int _priorSelectedTabIndex = 0;
        private SearchContext currentContext;
        private bool closingTab = false;
        /// <summary>
        /// True only while setIndex selects the restored tab in code.
        /// </summary>
        private bool selectingTabInternally = false;
        private System.Windows.Forms.Timer tabTimer;
        private Point tabMouseDownLocation;
        private UInt32 lastTickCount;
        private string pendingStatusText = "";
        private List<int> selectedLines = new List<int>();
        private bool layoutPending = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader dateColumn;
        private System.Windows.Forms.ColumnHeader lineColumn;
        private System.Windows.Forms.ColumnHeader pathColumn;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Timer timer1;
        internal ResultsListView resultsList;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Timer timer3;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton regexButton;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem filterMenuItem1;
        private System.Windows.Forms.ToolStripLabel indexStatusLabel;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Timer timer4;
        private System.Windows.Forms.ToolStripButton refreshButton;
        private System.Windows.Forms.Timer timer5;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem15;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem16;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem18;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem19;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem20;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem21;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem23;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem24;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem26;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem27;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem28;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem29;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem30;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem31;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem32;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ColumnHeader textColumn;
        private TabSizeSlider tabSizeSlider;
        private System.Windows.Forms.ToolStripLabel tabSizeLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.Timer timer6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem33;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem34;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem35;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem36;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem37;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem38;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem39;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem40;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem41;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem42;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem43;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem44;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem45;
        public System.Windows.Forms.ToolStripLabel hiddenLabelForHeader;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem46;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem47;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem filterMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem filterMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        /// <summary>
        /// Host for searchBox. The constructor takes its TextBox, and layoutToolStrip sets its
        /// width and calls its UpdateLayout.
        /// </summary>
        internal ToolStripSearchBox searchBoxHost;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem48;
        private System.Windows.Forms.ToolStripButton wholeWordButton;
        private System.Windows.Forms.ToolStripButton includeReferencesButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem49;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem51;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem52;
        private System.Windows.Forms.ToolStripButton matchCaseButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem53;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem54;
        private System.Windows.Forms.ToolStripMenuItem indexMenuItem;
        private System.Windows.Forms.ToolStripMenuItem historyMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem55;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem56;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        /// <summary>
        /// Positioned by layoutToolStrip over the right end of the search box. Its base size is
        /// stored at 96-DPI scale.
        /// </summary>
        private System.Windows.Forms.PictureBox clearSearchPicture;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
        /// <summary>
        /// Each page's Tag holds the SearchContext that setIndex restores and closeAllIndexes
        /// saves.
        /// </summary>
        private SearchTabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem57;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem58;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem59;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem60;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem61;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem62;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem63;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem64;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem65;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem66;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem67;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem68;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem69;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem70;
    }
}
