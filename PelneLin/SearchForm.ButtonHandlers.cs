/*
 * Handles the search pane's toolbar, menu and control events. Most handlers first return if
 * CrashDialog reports the add-in disabled, then do their work in a try block that sends any
 * exception to CrashDialog as fatal or non-fatal. Option toggles and column resizes reload the
 * static Settings, change them and save them, then rerun the search through doSearchNow. Index
 * commands take a target index number from the clicked menu item's Tag and act through _index:
 * they reopen an index when its read-only mode changes, or delete its folders on reset. Layout
 * code rescales to the window's DPI, and activity handlers keep activityEvent set until timer4
 * sees the restart time pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.IO;
using Newtonsoft.Json;
using EnvDTE;
using EnvDTE80;
using System.Media;

namespace PelneLin
{
    public partial class SearchForm : UserControlWithSensibleFont
    {
        /// <summary>
        /// Opens the indexing options dialog, tells the open index when its path lists change, and
        /// reapplies colours.
        /// </summary>
        private void optionsButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                // The dialog is told whether every open index is read-only, so it can adapt to
                // that case.
                IndexingOptions optionsForm = new IndexingOptions(indexesAreAllReadOnly());
                // The text boxes are read before the dialog is shown, so their values can be
                // compared with what the user leaves after pressing OK.
                string oldInclusions = optionsForm.tbIncludePaths.Text;
                string oldExclusions = optionsForm.tbIndexPaths.Text;
                if (Misc.lShowDialog(optionsForm) == DialogResult.OK)
                {
                    // onNewClusions runs only if an index is open and one of the two path boxes
                    // changed; a cancelled dialog or unchanged text triggers nothing.
                    if (_index != null && (optionsForm.tbIncludePaths.Text != oldInclusions || optionsForm.tbIndexPaths.Text != oldExclusions))
                        _index.onNewClusions();
                }
                // Colours are set up again whether the dialog was accepted or cancelled.
                this.setUpColours(dte);
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Refreshes one index by position; evenUnchanged is passed through to ForceRefresh, and
        /// the "all" menu item sets it to true.
        /// </summary>
        private void refreshIndex(int index_i, bool evenUnchanged = false)
        {
            Index index = _index.getIndex(index_i);

            // A read-only index is never refreshed: the user gets a message box and the method
            // returns before ForceRefresh.
            if (index.isReadOnly() == true)
            {
                MessageBox.Show(zz558z.zz1af4zz("TWFibBl iZ 11e cRlibBloaV 5nGWteWl 0 ma GdlcicZGU1o GWteX2teb GEZY m 0lGW l lXlpsXhlubF4ZWhlPYmxuWmUZTG1uXWJo GWJnbG1aZ1xeGW1 hWm0 ZYV psG WJtG W hpXmcZX2hrGXBrYm1iZ2An"), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            index.ForceRefresh(evenUnchanged);
        }

        /// <summary>
        /// Refreshes the index chosen from the menu, by the number stored in the item's Tag.
        /// </summary>
        private void refreshIndexMenuItem_Click(object sender, EventArgs e)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                // The Tag must hold a boxed int, or the cast throws and ReportNonFatal handles it.
                int n = (int)((ToolStripMenuItem)sender).Tag;
                // With a single index the Tag is ignored and index 0 is used; with several, a Tag
                // of -1 means no index, so nothing happens.
                if (_index.numIndexes() == 1)
                    refreshIndex(0);
                else if (n != -1)
                    refreshIndex(n);
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }

        /// <summary>
        /// Works like refreshIndexMenuItem_Click but passes evenUnchanged = true, so unchanged
        /// content is refreshed too.
        /// </summary>
        private void refreshIndexAllMenuItem_Click(object sender, EventArgs e)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                int n = (int)((ToolStripMenuItem)sender).Tag;
                if (_index.numIndexes() == 1)
                    refreshIndex(0, true);
                else if (n != -1)
                    refreshIndex(n, true);
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }        

        /// <summary>
        /// Shows the properties dialog for the chosen index, saves the edited settings, reopens the
        /// index if its read-only mode changed, and applies the new roots and path lists.
        /// </summary>
        private void indexPropertiesMenuItem_Click(object sender, EventArgs e)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                int n = (int)((ToolStripMenuItem)sender).Tag;
                Index index = null;
                if (_index.numIndexes() == 1)
                {
                    // With a single index, n is forced to 0 so the code below treats it as the
                    // primary index stored under the solution entry.
                    n = 0;
                    index = _index.getIndex(0);
                }
                else if (n != -1)
                    index = _index.getIndex(n);

                // index stays null when several indexes exist and the Tag is -1; the dialog is
                // then skipped.
                if (index != null)
                {
                    IndexPropertiesFull propsForm = new IndexPropertiesFull(index, _addin.currentSolutionPathname);
                    if (Misc.lShowDialog(propsForm) == DialogResult.OK)
                    {
                        // The values are read before Settings.Load so the dialog's results don't
                        // depend on what the reload brings in.
                        string indexPathname = index.primaryIndexPathname();
                        bool readOnly = propsForm.readOnlyRadioButton.Checked;
                        string indexPrefix = propsForm.indexPrefixTextBox.Text;
                        string resultsPrefix = propsForm.resultsPrefixTextBox.Text;

                        // load disk copies of settings again so that other instances
                        //  in the IDE have changes reflected here
                        Settings.Load();
                        // Index 0 is the primary index, whose properties live on the current
                        // solution's Settings.solutions entry; other indexes are found as
                        // secondary entries by their pathname.
                        if (n == 0)
                        {
                            Settings.solutions[_addin.currentSolutionPathname].isReadOnly = readOnly;
                            Settings.solutions[_addin.currentSolutionPathname].indexPrefix = indexPrefix;
                            Settings.solutions[_addin.currentSolutionPathname].resultsPrefix = resultsPrefix;
                        }
                        else
                        {
                            SecondaryIndexEntry sie = Settings.FindSecondaryIndex(_addin.currentSolutionPathname, indexPathname);
                            sie.properties.isReadOnly = readOnly;
                            sie.properties.indexPrefix = indexPrefix;
                            sie.properties.resultsPrefix = resultsPrefix;
                        }
                        // Save follows right after Load and the edits, which keeps the window for
                        // another instance's writes to be lost small.
                        Settings.Save();

                        // The read-only mode can't be changed on an open index: it is closed and a
                        // new Index is built on a fresh SolutionIndex for the same path, taking
                        // the same slot.
                        if (readOnly != index.isReadOnly())
                        {
                            // Results are cleared before the close so no result shown still refers
                            // to the closed index.
                            this.clearResults();
                            _index.closeIndex(n);
                            try
                            {
                                SolutionIndex si = new SolutionIndex(indexPathname, readOnly, indexPrefix, resultsPrefix);
                                Index newindex = new Index(this, si);
                                // The second argument is true only for the primary slot (n == 0).
                                _index.addIndex(newindex, n == 0 ? true : false);
                                index = newindex;
                            }
                            catch (ESSIndexException)
                            {
                                // If the index can't be reopened, the form is told the index set
                                // changed and the new roots and path lists are never applied.
                                this.onIndexChanged();
                                return;
                            }
                        }
                        // Differing prefixes make the shown results stale, so they are cleared
                        // before the new properties take effect.
                        if (indexPrefix != resultsPrefix)
                            this.clearResults();
                        // Roots are one per line; blank lines are dropped. For example,
                        // "C:\a\r\n\r\nC:\b" gives two roots.
                        string[] roots = propsForm.rootsEdit.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                        index.onNewIndexProperties(new List<string>(roots), propsForm.inclusionsEdit.Lines, propsForm.ignoreGlobalInclusionsCheckbox.Checked,
                            propsForm.exclusionsEdit.Lines, propsForm.ignoreGlobalExclusionsCheckbox.Checked, indexPrefix, resultsPrefix);
                        // Runs last, after the index has its new properties.
                        this.updatePartialResultsWarning();
                    }
                }
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }
        
        /// <summary>
        /// Keyboard shortcut for the previous result; unlike the button, it doesn't cancel the
        /// tooltip first.
        /// </summary>
        private void previousResultShortcut_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                this.PreviousResult();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// The four option toggles share one pattern: register activity, drop the tooltip, swap the
        /// button image to its checked or unchecked form, and, unless settings are being loaded
        /// into the controls, save the flag and search again.
        /// </summary>
        private void quoteButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                // The image is swapped even while _loadingSettings is set, so the button's look
                // always matches its checked state.
                optionButton1.Image = optionButton1.Checked ? Properties.Resources.velvotec_quote_yes : Properties.Resources.velvotec_quote;

                // While _loadingSettings is true, a change comes from settings being applied to
                // the controls, not from the user, so nothing is saved and no search runs.
                if (!_loadingSettings)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    Settings.Load();

                    Settings.isPhrase = optionButton1.Checked;

                    Settings.Save();

                    // Only the phrase toggle recolours the search box text, before the new search.
                    searchBox.Colourise();
                    if (_index != null)
                        doSearchNow();
                }


            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Sets case-sensitive matching from optionButton3.
        /// </summary>
        private void matchCaseButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                optionButton3.Image = optionButton3.Checked ? Properties.Resources.match_case_yes : Properties.Resources.font;

                if (!_loadingSettings)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    Settings.Load();

                    Settings.isCaseSensitive = optionButton3.Checked;

                    Settings.Save();

                    if (_index != null && !_loadingSettings)
                        doSearchNow();
                }


            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Sets loose matching (isLoose) from optionButton2.
        /// </summary>
        private void approxButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                optionButton2.Image = optionButton2.Checked ? Properties.Resources.velvotec_approx_yes : Properties.Resources.velvotec_approx;

                if (!_loadingSettings)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    Settings.Load();

                    Settings.isLoose = optionButton2.Checked;

                    Settings.Save();

                    if (_index != null && !_loadingSettings)
                        doSearchNow();
                }
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Sets fuzzy matching from optionButton4.
        /// </summary>
        private void fuzzyButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                optionButton4.Image = optionButton4.Checked ? Properties.Resources.velvotec_fuzzy_yes : Properties.Resources.velvotec_fuzzy;

                if (!_loadingSettings)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    Settings.Load();

                    Settings.isFuzzy = optionButton4.Checked;

                    Settings.Save();

                    if (_index != null && !_loadingSettings)
                        doSearchNow();
                }

            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Lays out the toolbar, banner tab control and results list by hand when per-monitor DPI
        /// is active and the window's DPI can be read; otherwise only the hit column is resized.
        /// </summary>
        private void searchForm_Resize(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                int winUIZoom = 0;
                if (_perMonitorDpi == true && Misc.lGetWindowDpi(this.Handle, ref winUIZoom))
                {
                    // The toolbar is 27 pixels at 96 DPI and scales with it: at 144 DPI, 27 × 1.5
                    // = 40.5, cast down to 40.
                    int controlBarHeight = (int)(27 * (winUIZoom / 96.0));
                    // A hidden tabControl takes no space; a visible one takes its height plus a
                    // 2-pixel gap.
                    int newerVersionAvailableHeight = tabControl.Visible ? tabControl.Height + 2 : 0;

                    toolStrip.Size = new System.Drawing.Size(this.Width, controlBarHeight);
                    tabControl.Width = this.Width - 2;
                    // The results list starts below the toolbar and any visible tabControl, and
                    // fills the rest of the height.
                    resultsList.Location = new System.Drawing.Point(0, controlBarHeight + newerVersionAvailableHeight);
                    resultsList.Size = new System.Drawing.Size(this.Width, this.Height - controlBarHeight - newerVersionAvailableHeight);
                }
                this.resizeHitColumn();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }

        /// <summary>
        /// Saves user changes to the file, folder and line column widths, and makes the hit column
        /// fill the remaining width.
        /// </summary>
        private void resultsList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                // resizeHitColumn sets the hit column's width, which raises this event again. The
                // flag makes that nested event skip the resize and save instead of recursing.
                if (_resizingHitColumn == false)
                {
                    this.resizeHitColumn();
                    // Settings are written only when a saved width differs, so events that change
                    // nothing cause no disk write.
                    if (Settings.columnWidthFile != resultsList.Columns[(int)Cols.FILE].Width ||
                        Settings.columnWidthFolder != resultsList.Columns[(int)Cols.FOLDER].Width ||
                        Settings.columnWidthNumber != resultsList.Columns[(int)Cols.LINE].Width)
                    {
                        // load disk copies of settings again so that other instances
                        //  in the IDE have changes reflected here
                        Settings.Load();

                        Settings.columnWidthFile = resultsList.Columns[(int)Cols.FILE].Width;
                        Settings.columnWidthFolder = resultsList.Columns[(int)Cols.FOLDER].Width;
                        Settings.columnWidthNumber = resultsList.Columns[(int)Cols.LINE].Width;

                        Settings.Save();
                    }
                }
                // Runs whether or not a user resize was handled, including during the nested event
                // raised by resizeHitColumn.
                _clearResultsList();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }

        /// <summary>
        /// Gives the hit column whatever width the other three columns leave, minus padding.
        /// _resizingHitColumn is set for the duration so the width change it causes is not treated
        /// as a user resize.
        /// </summary>
        private void resizeHitColumn()
        {
            _resizingHitColumn = true;
            int pad = 3;
            // Index -16 reads the window style (GWL_STYLE); if the list shows a vertical scroll
            // bar, its width is reserved too.
            if ((((int)NativeMethods.GetWindowLong(resultsList.Handle, -16)) & (int)WindowStyles.WS_VSCROLL) != 0)
                pad += SystemInformation.VerticalScrollBarWidth;
            resultsList.Columns[(int)Cols.HIT].Width = Math.Max(0, this.Width - resultsList.Columns[(int)Cols.FOLDER].Width - resultsList.Columns[(int)Cols.FILE].Width - resultsList.Columns[(int)Cols.LINE].Width - pad);
            _resizingHitColumn = false;
        }

        private void searchForm_FontChanged(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                // The flag is cleared before rebuilding so the resize at the end of updateFonts
                // runs normally.
                _resizingHitColumn = false;
                updateFonts();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Rebuilds the DPI-dependent fonts, handles and sizes, then lays the form out again; it
        /// runs on font changes.
        /// </summary>
        private void updateFonts()
        {
            // dispose of Fonts. so that they'll be recreated
            if (_creditsHeadingFont != null)
                _creditsHeadingFont.Dispose();
            if (_creditsItemFont != null)
                _creditsItemFont.Dispose();
            // The sizes below are given for 96 DPI and scaled by the current DPI: at 120 DPI the
            // heading font is (int)(11 × 1.25) = 13 pixels and the item font (int)(7 × 1.25) = 8.
            int winUIZoom = _getDpi();
            double scale = winUIZoom / 96.0;
            _creditsHeadingFont = new Font(zz558z.zz1af4zz("Omt iWmU."), (int)(11 * scale), FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            _creditsItemFont = new Font(zz558z.zz1af4zz("OmtiWmU."), (int)(7 * scale), FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            // ToHfont makes GDI font handles from the new Font objects, so these must be taken
            // after the fonts are rebuilt.
            _creditsHeadingHFont = _creditsHeadingFont.ToHfont();
            _creditsItemHFont = _creditsItemFont.ToHfont();

            ImageList il = new ImageList();
            // Small images set the list's row height, so a 1-pixel-wide image one pixel taller
            // than the form font sets the row height.
            il.ImageSize = new System.Drawing.Size(1, this.Font.Height + 1);    // 1 = not important
            resultsList.SmallImageList = il;

            this.loadEditorFont(dte);

            searchBoxHost.setToolStrip(toolStrip, _getDpi());

            // The track bar width scales from its 96-DPI value: a base of 100 becomes 150 at 144
            // DPI. Its height stays fixed at 20.
            zoomTrackBar.Size = new System.Drawing.Size((int)(_zoomTrackBarWidth96 * _getDpi() / 96.0), 20);
            tabControl.Width = this.Width - 2;
            tabControl.setDpi(_getDpi());
            searchBoxPicture.Width = (int)(_searchBoxPictureWidth96 * _getDpi() / 96.0);
            searchBoxPicture.Height = (int)(_searchBoxPictureHeight96 * _getDpi() / 96.0);
            _linkHFont = this.Font.ToHfont();

            // Layout runs last, once every size above reflects the new DPI and font.
            this._resizeHandler();
        }

        /// <summary>
        /// The four navigation buttons cancel any tooltip and then move to the next or previous
        /// result or file.
        /// </summary>
        private void nextResultButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.NextResult();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        private void previousResultButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.PreviousResult();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        private void nextFileButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.NextFile();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        private void previousFileButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.PreviousFile();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Each edit counts as activity, drops the tooltip, and hands the new text to
        /// _onSearchTextChanged.
        /// </summary>
        private void searchBox_TextChanged(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                onActivity();
                cancelTooltip();
                this._onSearchTextChanged();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Shared handler for events that only need the tooltip dismissed.
        /// </summary>
        private void cancelTooltip_Event(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                this.cancelTooltip();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Checks the cases in order and acts on the first that applies: no open solution, an index
        /// already open, a solution that fails checkSolutionOK (shown the NoSavedSolution dialog),
        /// or an index that can't be opened (the user is prompted about the unindexed solution).
        /// </summary>
        private void indexSolutionButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                if (!dte.Solution.IsOpen)
                    MessageBox.Show(zz558z.zz1af4zz("Um huGWFab 1 4Z bWgZY Vp vXh laGWxoZW5tYmhnGW hpXm cZW15faGteGXJo bhlcW mcZXmd aW2VeG Ux obmtcXhlMXlprXGEn"), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if (_index != null)
                    MessageBox.Show(zz558z.zz1af4zz("T Ghua1 x eGUxeW mtcYRli bB l aZWteWl1yG V5nWltlXl 0 ZX2hrGW 1hYmw ZbGhl bm1 iaGc nGRlSaG4ZX F pnGW5s XhltYV4ZaG1hXms ZXGhmZlpnXWwZaGcZbWFeG UZoa14 ZZl5nbhltaBldYmxaW2 Ve GWJtGWhrG Vxh WmdgXhltYV4ZcFpyGWJtGXBoa2RsJw.."),
                        Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if (!_addin.checkSolutionOK())
                    Misc.lShowDialog(new NoSavedSolution());
                else if (!_addin.openSolutionIndex())
                    _addin.unindexedSolutionPrompt();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Deletes the current solution's index folders after confirmation, unless another solution
        /// uses the same index, and resets the solution's Settings entry to a new SolutionIndex
        /// with no index.
        /// </summary>
        private void resetIndexButton_Click(object sender, EventArgs ev)
        {
            try
            {
                if (!dte.Solution.IsOpen)
                    MessageBox.Show(zz558z.zz1af4zz("TWFea14 gb Bl naBlsaGVu b WJoZxloaV5 nJRlsaBlt Y V5rXiB sGWdobWFiZ2 AZbWgZXWJsWltlXic."), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    Settings.Load();

                    string indexPath = null;
                    string indexLucenePath = null;

                    // The open index's path is preferred; the Settings entry is used only when no
                    // index is open.
                    if (_index != null)
                    {
                        indexPath = _index.primaryIndexPathname();
                        indexLucenePath = _index.primaryIndexLucenePathame();
                    }
                    // Falls back to the Settings entry for the saved solution, whose FullName must
                    // be non-empty. An entry whose indexPathname equals the compared string is
                    // treated as having no index.
                    if (indexPath == null && dte.Solution!=null && dte.Solution.FullName!=null && dte.Solution.FullName!="")
                    {
                        string solutionPathname = Misc.lpathname_x(dte.Solution.FullName);
                        SolutionIndex entry;
                        if (Settings.solutions.TryGetValue(solutionPathname, out entry) && entry.indexPathname != zz558z.zz1af4zz("P WhnIG0 Z YmddXnE."))
                        {
                            indexPath = entry.indexPathname;
                            indexLucenePath = Path.Combine(entry.indexPathname, Index.LUCENE_FOLDERNAME);
                        }
                    }
                    if (indexPath == null)
                    {
                        MessageBox.Show(zz558z.zz1af4zz("TWF i bB lsaGVubWJoZ xlh WmwZZ2gZYmddXnEnG RlSaG 4 Z XFp nG W5s XhltY V4Z Gz 5nWl tl XhlMaG5rXF4ZT F 5aa 1xhGV 9oaxltYW Js GWxoZW5tYmhn G xlcaGZmWmddGW1oGVxrXlptXhloZ14n"), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }


                    // The index counts as shared when the current solution's own entry points
                    // elsewhere, or when any other solution's entry points to the same path.
                    bool indexShared = !(Settings.solutions[_addin.currentSolutionPathname].indexPathname == indexPath);
                    if (!indexShared)
                    {
                        foreach (string key in Settings.solutions.Keys)
                            if ((key != _addin.currentSolutionPathname) && Settings.solutions[key].indexPathname == indexPath)
                            {
                                indexShared = true;
                                break;
                            }
                    }
                    // The prompt differs for a shared index, and the confirm step adds more text
                    // to it; anything other than OK leaves everything unchanged.
                    string prompt_s = indexShared ? zz558z.zz1af4zz("TW F ibBlw Ym VlGV 1e bVp cY RltYWJsG W xoZW5tYm h nGV 9raGYZYm1sGWJnXV5x") : zz558z.zz1af4zz("TWFib BlwYmV l G V1 eZV 5tXhl t YW JsGWx oZW5tYmhnIGwZYmddXnE.");
                    if (MessageBox.Show(prompt_s + zz558z.zz1af4zz("JRlsaBly aG4ZcGhn IG0 ZW14Z Wl t lXhltaBlsXl p rXGEZ Y m0ZbmxiZ2AZPmdta2JaZx lMaG5rXF4ZTF 5aa1xhJxkZU mhuGVxaZxlaZXB ac mwZ XGFaZ2BeGXJobmsZZmJnXRl vYloZb WFeGRs,Z 1 pbZV 4 ZTGh ua1xe GUx eWmtcY RlfaG sZbWFibBlsaGVubWJoZxsZXGhmZlpnXSc."),
                        Const.messageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) ==
                        DialogResult.OK)
                    {
                        _log.Info(zz558z.zz1af4zz("G z1ibFpb ZV4ZTGhua1xeG UxeWmtcY R lfaGsZ bWFibBlsaGVub WJoZxsnJyc."));

                        // Paths are copied to locals because CloseAnyOpenStuff below can change
                        // the form's index and add-in state.
                        string idxPath = indexPath;
                        string idxLucenePath = indexLucenePath;
                        string solutionPath = _addin.currentSolutionPathname;

                        _addin.CloseAnyOpenStuff();
                        // A garbage collection is forced after closing and before the folders are
                        // deleted.
                        GC.Collect();

                        // A shared index's folders are never deleted, because another solution
                        // still uses them; only the settings are reset.
                        if (!indexShared)
                        {
                            _log.Info(zz558z.zz1af4zz("G Rk9XmVebWJnYBliZ11ecScnJw.."));

                            bool retry = true;
                            // The Lucene folder is deleted before the index folder that contains
                            // it. On failure the user can retry as often as needed; Cancel leaves
                            // whatever wasn't deleted.
                            while (retry)
                            {
                                try
                                {
                                    Directory.Delete(idxLucenePath, true);
                                    Directory.Delete(idxPath, true);
                                    retry = false;
                                }
                                catch (Exception ex1)
                                {
                                    retry = MessageBox.Show(zz558z.zz1af4zz("Pmtra G sZ XV5lXm1iZ2AZIA..") + idxPath + zz558z.zz1af4zz("IDMZ") + ex1.Message,
                                        Const.messageCaption, MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk) == DialogResult.Retry;
                                }
                            }
                        }
                        else
                            _log.Info(zz558z.zz1af4zz("GxkZR2h tGV1e Z V5tYmdgGWxhWmteXRliZ11ecSc."));

                        // The entry is reset with read-only false and empty prefixes, and the
                        // solution's secondary indexes are dropped, whether or not the folders
                        // were deleted.
                        Settings.solutions[solutionPath] = new SolutionIndex(zz558z.zz1af4zz("PWhnIG0Z Y mddXnE."), false, "", "");
                        Settings.secondaryIndexes.Remove(solutionPath);

                        Settings.Save();

                        _log.Info(zz558z.zz1af4zz("PWhnXic."));
                    }
                }
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        private void searchBox_GotFocus(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                onActivity();
            } // try
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            } // catch
        } // searchBox_GotFocus()

        /// <summary>
        /// Keeps activityEvent set for one second after a short user action.
        /// </summary>
        public void onActivity()
        {
            this.registerActivity(1);
        }

        /// <summary>
        /// Same as onActivity but holds activityEvent set for 20 seconds.
        /// </summary>
        public void onLongActivity()
        {
            this.registerActivity(20);
        }

        /// <summary>
        /// Each call moves the restart time forward, so repeated activity keeps the event set.
        /// Example: calls at t = 0 and t = 0.8 s keep it set until t = 1.8 s.
        /// </summary>
        private void registerActivity(int seconds)
        {
            activityEvent.Set();
            activityRestartTime = DateTime.Now.AddSeconds(seconds);
            timer4.Enabled = true;
        }

        /// <summary>
        /// The timer clears activityEvent and stops itself once the restart time has passed; until
        /// then each tick does nothing.
        /// </summary>
        private void activityTimer_Tick(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                if (DateTime.Now > activityRestartTime)
                {
                    activityEvent.Reset();
                    timer4.Enabled = false;
                }
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// Appends text and places the caret at the end, with nothing selected.
        /// </summary>
        private void appendSearchTerm(string text)
        {
            appendSearchTerm(text, -1, -1);
        }

        /// <summary>
        /// Appends text to the search box and selects part of it; leading and trailing count the
        /// characters left unselected at each end.
        /// </summary>
        private void appendSearchTerm(string text, int leading, int trailing)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                // When the box already has text that doesn't end with the separator, a separator
                // goes before the new text and leading grows by one to skip it.
                if (searchBox.Text != "" && !searchBox.Text.EndsWith(zz558z.zz1af4zz("GQ..")))
                {
                    text = zz558z.zz1af4zz("G Q..") + text;
                    leading++;
                }
                // n is the length before appending, so selection offsets count from the start of
                // the appended text.
                int n = searchBox.Text.Length;
                this.searchBox_setText(searchBox.Text + text);
                searchBox.Focus();
                // Example: n = 5, leading = 2 after the bump, trailing = 1, and 12 characters
                // appended: Select(7, 9). If either count is -1, the caret goes to the end
                // instead.
                if (leading != -1 && trailing != -1)
                    searchBox.Select(n + leading, text.Length - leading - trailing);
                else
                    searchBox.Select(searchBox.Text.Length, 0); // Nothing selected!

            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// The syntax insert items each append a fixed term with counts that select its editable
        /// part. Here 0 and 0 select the whole term.
        /// </summary>
        private void insertSyntax01_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("cGhrX Q.."), 0, 0);
        }

        private void insertSyntax02_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("G1oZa WFr WmxeGw.."), 1, 1);
        }

        private void insertSyntax03_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("Wh lpYWt abF4."), 1, 1);
        }

        private void insertSyntax04_Click(object sender, EventArgs e)
        {
            // Leaves the first 7 characters and the last 1 unselected.
            appendSearchTerm(zz558z.zz1af4zz("ZWhobF4zGzoZO xk8Gw.."), 7, 1);
        }

        private void insertSyntax05_Click(object sender, EventArgs e)
        {
            // Leaves 5 characters before the selection and 8 after it.
            appendSearchTerm(zz558z.zz1af4zz("ZWho bF4uKTMbOhk7GTwb"), 5, 8);
        }

        private void insertSyntax06_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("cGJ lXSM."), 0, 1);
        }

        private void insertSyntax07_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("G21hY mwZIxltYVptGw.."), 8, 1);
        }

        private void insertSyntax08_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("G21 hYmwZI z M qKRltYVptGw.."), 8, 6);
        }

        private void insertSyntax09_Click(object sender, EventArgs e)
        {
            // With trailing 0 the selection runs from the fifth character to the end of the term.
            appendSearchTerm(zz558z.zz1af4zz("XWJrM2ZyKF1iaw.."), 4, 0);
        }

        private void insertSyntax10_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("X 2JlX jN nWmZe"), 5, 0);
        }

        private void insertSyntax11_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("Xn FtM1xpaQ.."), 4, 0);
        }

        private void insertSyntax12_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("Wm BeMyth"), 4, 0);
        }

        private void insertSyntax13_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("JlpgXjMrYQ.."), 5, 0);
        }

        private void insertSyntax14_Click(object sender, EventArgs e)
        {
            // Skips only the first character and selects the rest.
            appendSearchTerm(zz558z.zz1af4zz("J H Boa10."), 1, 0);
        }

        private void insertSyntax15_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("JBt aGW lh a 1psXhs."), 2, 1);
        }

        private void insertSyntax16_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("Jl1iaz NmcihdYms."), 5, 0);
        }

        private void insertSyntax17_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("J l 9iZV4zZ1pmXg.."), 6, 0);
        }

        private void insertSyntax18_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("Jl5 xbTNcaWk."), 5, 0);
        }

        private void insertSyntax19_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("JnBo a10."), 1, 0);
        }

        private void insertSyntax20_Click(object sender, EventArgs e)
        {
            appendSearchTerm(zz558z.zz1af4zz("JhtaGWlha1psXhs."), 2, 1);
        }

        /// <summary>
        /// Opens the HTML manual found in the same directory as the executing assembly.
        /// </summary>
        private void helpButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                string solutionPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string path = Path.Combine(solutionPath, "ess-manual.html");
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    ShellExecuteA(IntPtr.Zero, "open", path, "", "", 4);   // Mono's Process.Start opens no document
                else
                    System.Diagnostics.Process.Start(path);
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }

        private void aboutButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                Misc.lShowDialog(new About());
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        private void registerButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                // Shows CachePathDialog, then refreshes the enabled and visible state of the
                // controls whatever the dialog returned.
                Misc.lShowDialog(new CachePathDialog());
                this._updateControlStates();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportFatal(ex1);
            }
        }

        /// <summary>
        /// The main results button searches backwards; the secondary button searches forwards.
        /// </summary>
        private void resultsActionButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                cancelTooltip();
                this.goSearchPrevious();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }

        private void resultsSecondaryActionButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.JustReEnable))
                return;

            try
            {
                cancelTooltip();
                this.goSearchForwards();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }

        /// <summary>
        /// Clears any selection, returns focus to the search box, and dismisses the docking hint.
        /// </summary>
        private void dismissHintButton_Click(object sender, EventArgs ev)
        {
            if (CrashDialog.WarnIfDisabled(ReEnableChoice.ReEnableAndContinue))
                return;

            try
            {
                searchBox.Select(0, 0);
                searchBox.Focus();
                dismissHint();
            }
            catch (Exception ex1)
            {
                CrashDialog.ReportNonFatal(ex1);
            }
        }

        /// <summary>
        /// Hides the hint label, button and panel once. Anchoring the results list to the bottom
        /// lets it stretch into the space the panel took.
        /// </summary>
        private void dismissHint()
        {
            if (label1.Visible)
            {
                label1.Hide();
                button1.Hide();
                panel1.Hide();
                resultsList.Anchor |= AnchorStyles.Bottom;

                Settings.Load();
                // The flag is saved only the first time, so later calls don't rewrite the settings
                // file.
                if (!Settings.seenDockHint)
                {
                    Settings.seenDockHint = true;
                    Settings.Save();
                }
            }
        }


    }
}
