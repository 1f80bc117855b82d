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
        private void optionsButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                OptionsForm optionsForm = new OptionsForm(zz2f2z());
                string oldInclusions = optionsForm.zz14az.Text;
                string oldExclusions = optionsForm.zz153z.Text;
                if (zz17dz.zz18bz(optionsForm) == DialogResult.OK)
                {
                    if (zz128z != null && (optionsForm.zz14az.Text != oldInclusions || optionsForm.zz153z.Text != oldExclusions))
                        zz128z.onNewClusions();
                }
                this.setUpColours(zz1dcz);
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void refreshIndex(int index_i, bool evenUnchanged = false)
        {
            Index index = zz128z.getIndex(index_i);

            if (index.isReadOnly() == true)
            {
                MessageBox.Show(zz558z.zz1af4zz("TWFibBl iZ 11e cRlibBloaV 5nGWteWl 0 ma GdlcicZGU1o GWteX2teb GEZY m 0lGW l lXlpsXhlubF4ZWhlPYmxuWmUZTG1uXWJo GWJnbG1aZ1xeGW1 hWm0 ZYV psG WJtG W hpXmcZX2hrGXBrYm1iZ2An"), zz3e1z.zz3e2z, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            index.ForceRefresh(evenUnchanged);
        }

        private void refreshIndexMenuItem_Click(object sender, EventArgs e)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                int n = (int)((ToolStripMenuItem)sender).Tag;
                if (zz128z.numIndexes() == 1)
                    refreshIndex(0);
                else if (n != -1)
                    refreshIndex(n);
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }

        private void refreshIndexAllMenuItem_Click(object sender, EventArgs e)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                int n = (int)((ToolStripMenuItem)sender).Tag;
                if (zz128z.numIndexes() == 1)
                    refreshIndex(0, true);
                else if (n != -1)
                    refreshIndex(n, true);
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }        

        private void indexPropertiesMenuItem_Click(object sender, EventArgs e)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                int n = (int)((ToolStripMenuItem)sender).Tag;
                Index index = null;
                if (zz128z.numIndexes() == 1)
                {
                    n = 0;
                    index = zz128z.getIndex(0);
                }
                else if (n != -1)
                    index = zz128z.getIndex(n);

                if (index != null)
                {
                    IndexPropertiesFull propsForm = new IndexPropertiesFull(index, zz1dbz.currentSolutionPathname);
                    if (zz17dz.zz18bz(propsForm) == DialogResult.OK)
                    {
                        string indexPathname = index.primaryIndexPathname();
                        bool readOnly = propsForm.readOnlyRadioButton.Checked;
                        string indexPrefix = propsForm.indexPrefixTextBox.Text;
                        string resultsPrefix = propsForm.resultsPrefixTextBox.Text;

                        // load disk copies of settings again so that other instances
                        //  in the IDE have changes reflected here
                        zz57bz.zz5c7z();
                        if (n == 0)
                        {
                            zz57bz.zz58az[zz1dbz.currentSolutionPathname].isReadOnly = readOnly;
                            zz57bz.zz58az[zz1dbz.currentSolutionPathname].indexPrefix = indexPrefix;
                            zz57bz.zz58az[zz1dbz.currentSolutionPathname].resultsPrefix = resultsPrefix;
                        }
                        else
                        {
                            SecondaryIndexEntry sie = zz57bz.zz5c9z(zz1dbz.currentSolutionPathname, indexPathname);
                            sie.properties.isReadOnly = readOnly;
                            sie.properties.indexPrefix = indexPrefix;
                            sie.properties.resultsPrefix = resultsPrefix;
                        }
                        zz57bz.zz5c5z();

                        if (readOnly != index.isReadOnly())
                        {
                            this.clearResults();
                            zz128z.closeIndex(n);
                            try
                            {
                                SolutionIndex si = new SolutionIndex(indexPathname, readOnly, indexPrefix, resultsPrefix);
                                Index newindex = new Index(this, si);
                                zz128z.addIndex(newindex, n == 0 ? true : false);
                                index = newindex;
                            }
                            catch (ESSIndexException)
                            {
                                this.onIndexChanged();
                                return;
                            }
                        }
                        if (indexPrefix != resultsPrefix)
                            this.clearResults();
                        string[] roots = propsForm.rootsEdit.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                        index.onNewIndexProperties(new List<string>(roots), propsForm.inclusionsEdit.Lines, propsForm.ignoreGlobalInclusionsCheckbox.Checked,
                            propsForm.exclusionsEdit.Lines, propsForm.ignoreGlobalExclusionsCheckbox.Checked, indexPrefix, resultsPrefix);
                        this.updatePartialResultsWarning();
                    }
                }
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }
        
        private void previousResultShortcut_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                this.PreviousResult();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void quoteButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                zz285z.Image = zz285z.Checked ? Properties.Resources.velvotec_quote_yes : Properties.Resources.velvotec_quote;

                if (!zz1ddz)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    zz57bz.zz5c7z();

                    zz57bz.zz59bz = zz285z.Checked;

                    zz57bz.zz5c5z();

                    searchBox.Colourise();
                    if (zz128z != null)
                        zz2c4z();
                }


            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void matchCaseButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                zz223z.Image = zz223z.Checked ? Properties.Resources.match_case_yes : Properties.Resources.font;

                if (!zz1ddz)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    zz57bz.zz5c7z();

                    zz57bz.zz59dz = zz223z.Checked;

                    zz57bz.zz5c5z();

                    if (zz128z != null && !zz1ddz)
                        zz2c4z();
                }


            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void approxButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                zz27fz.Image = zz27fz.Checked ? Properties.Resources.velvotec_approx_yes : Properties.Resources.velvotec_approx;

                if (!zz1ddz)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    zz57bz.zz5c7z();

                    zz57bz.zz59cz = zz27fz.Checked;

                    zz57bz.zz5c5z();

                    if (zz128z != null && !zz1ddz)
                        zz2c4z();
                }
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void fuzzyButton_CheckedChanged(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                onActivity();
                cancelTooltip();

                zz280z.Image = zz280z.Checked ? Properties.Resources.velvotec_fuzzy_yes : Properties.Resources.velvotec_fuzzy;

                if (!zz1ddz)
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    zz57bz.zz5c7z();

                    zz57bz.zz59ez = zz280z.Checked;

                    zz57bz.zz5c5z();

                    if (zz128z != null && !zz1ddz)
                        zz2c4z();
                }

            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void searchForm_Resize(object sender, EventArgs ev)
        {
            if (zz59z.zz5bz)
                return;

            try
            {
                int winUIZoom = 0;
                if (zz1fcz == true && zz17dz.zz1a3z(this.Handle, ref winUIZoom))
                {
                    int controlBarHeight = (int)(27 * (winUIZoom / 96.0));
                    int newerVersionAvailableHeight = zz290z.Visible ? zz290z.Height + 2 : 0;

                    zz21fz.Size = new System.Drawing.Size(this.Width, controlBarHeight);
                    zz21cz.Location = new System.Drawing.Point(0, controlBarHeight + newerVersionAvailableHeight);
                    zz21cz.Size = new System.Drawing.Size(this.Width, this.Height - controlBarHeight - newerVersionAvailableHeight);
                }
                this.resizeHitColumn();
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }

        private void resultsList_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs ev)
        {
            if (zz59z.zz5bz)
                return;

            try
            {
                if (zz1dez == false)
                {
                    this.resizeHitColumn();
                    if (zz57bz.zz5a6z != zz21cz.Columns[(int)Cols.FILE].Width ||
                        zz57bz.zz5a5z != zz21cz.Columns[(int)Cols.FOLDER].Width ||
                        zz57bz.zz5a7z != zz21cz.Columns[(int)Cols.LINE].Width)
                    {
                        // load disk copies of settings again so that other instances
                        //  in the IDE have changes reflected here
                        zz57bz.zz5c7z();

                        zz57bz.zz5a6z = zz21cz.Columns[(int)Cols.FILE].Width;
                        zz57bz.zz5a5z = zz21cz.Columns[(int)Cols.FOLDER].Width;
                        zz57bz.zz5a7z = zz21cz.Columns[(int)Cols.LINE].Width;

                        zz57bz.zz5c5z();
                    }
                }
                zz2b1z();
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }

        private void resizeHitColumn()
        {
            zz1dez = true;
            int pad = 3;
            if ((((int)zz40az.GetWindowLong(zz21cz.Handle, -16)) & 0x200000) != 0)
                pad += SystemInformation.VerticalScrollBarWidth;
            zz21cz.Columns[(int)Cols.HIT].Width = this.Width - zz21cz.Columns[(int)Cols.FOLDER].Width - zz21cz.Columns[(int)Cols.FILE].Width - zz21cz.Columns[(int)Cols.LINE].Width - pad;
            zz1dez = false;
        }

        private void searchForm_FontChanged(object sender, EventArgs ev)
        {
            if (zz59z.zz5bz)
                return;

            try
            {
                zz1dez = false;
                updateFonts();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void updateFonts()
        {
            // dispose of Fonts. so that they'll be recreated
            if (zz1f7z != null)
                zz1f7z.Dispose();
            if (zz1f9z != null)
                zz1f9z.Dispose();
            int winUIZoom = zz2a7z();
            double scale = winUIZoom / 96.0;
            zz1f7z = new Font(zz558z.zz1af4zz("Omt iWmU."), (int)(11 * scale), FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            zz1f9z = new Font(zz558z.zz1af4zz("OmtiWmU."), (int)(7 * scale), FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 0);
            zz1f8z = zz1f7z.ToHfont();
            zz1faz = zz1f9z.ToHfont();

            ImageList il = new ImageList();
            il.ImageSize = new System.Drawing.Size(1, this.Font.Height + 1);    // 1 = not important
            zz21cz.SmallImageList = il;

            this.loadEditorFont(zz1dcz);

            zz27dz.zz89z(zz21fz, zz2a7z());

            zz25ez.Size = new System.Drawing.Size((int)(zz206z * zz2a7z() / 96.0), 20);
            zz290z.Width = this.Width - 2;
            zz290z.zz7ez(zz2a7z());
            zz28ez.Width = (int)(zz207z * zz2a7z() / 96.0);
            zz28ez.Height = (int)(zz208z * zz2a7z() / 96.0);
            zz1ffz = this.Font.ToHfont();

            this.zz2aaz();
        }

        private void nextResultButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.NextResult();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void previousResultButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.PreviousResult();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void nextFileButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.NextFile();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void previousFileButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                this.cancelTooltip();
                this.PreviousFile();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void searchBox_TextChanged(object sender, EventArgs ev)
        {
            if (zz59z.zz5bz)
                return;

            try
            {
                onActivity();
                cancelTooltip();
                this.zz366z();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void cancelTooltip_Event(object sender, EventArgs ev)
        {
            if (zz59z.zz5bz)
                return;

            try
            {
                this.cancelTooltip();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void indexSolutionButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                if (!zz1dcz.Solution.IsOpen)
                    MessageBox.Show(zz558z.zz1af4zz("Um huGWFab 1 4Z bWgZY Vp vXh laGWxoZW5tYmhnGW hpXm cZW15faGteGXJo bhlcW mcZXmd aW2VeG Ux obmtcXhlMXlprXGEn"), zz3e1z.zz3e2z, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if (zz128z != null)
                    MessageBox.Show(zz558z.zz1af4zz("T Ghua1 x eGUxeW mtcYRli bB l aZWteWl1yG V5nWltlXl 0 ZX2hrGW 1hYmw ZbGhl bm1 iaGc nGRlSaG4ZX F pnGW5s XhltYV4ZaG1hXms ZXGhmZlpnXWwZaGcZbWFeG UZoa14 ZZl5nbhltaBldYmxaW2 Ve GWJtGWhrG Vxh WmdgXhltYV4ZcFpyGWJtGXBoa2RsJw.."),
                        zz3e1z.zz3e2z, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else if (!zz1dbz.checkSolutionOK())
                    zz17dz.zz18bz(new NoSavedSolution());
                else if (!zz1dbz.zz1c9z())
                    zz1dbz.unindexedSolutionPrompt();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void resetIndexButton_Click(object sender, EventArgs ev)
        {
            try
            {
                if (!zz1dcz.Solution.IsOpen)
                    MessageBox.Show(zz558z.zz1af4zz("TWFea14 gb Bl naBlsaGVu b WJoZxloaV5 nJRlsaBlt Y V5rXiB sGWdobWFiZ2 AZbWgZXWJsWltlXic."), zz3e1z.zz3e2z, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                {
                    // load disk copies of settings again so that other instances
                    //  in the IDE have changes reflected here
                    zz57bz.zz5c7z();

                    string indexPath = null;
                    string indexLucenePath = null;

                    if (zz128z != null)
                    {
                        indexPath = zz128z.primaryIndexPathname();
                        indexLucenePath = zz128z.primaryIndexLucenePathame();
                    }
                    if (indexPath == null && zz1dcz.Solution!=null && zz1dcz.Solution.FullName!=null && zz1dcz.Solution.FullName!="")
                    {
                        string solutionPathname = zz17dz.zz19cz(zz1dcz.Solution.FullName);
                        SolutionIndex entry;
                        if (zz57bz.zz58az.TryGetValue(solutionPathname, out entry) && entry.indexPathname != zz558z.zz1af4zz("P WhnIG0 Z YmddXnE."))
                        {
                            indexPath = entry.indexPathname;
                            indexLucenePath = entry.indexPathname + zz558z.zz1af4zz("VVh iZ1 1ecQ..");
                        }
                    }
                    if (indexPath == null)
                    {
                        MessageBox.Show(zz558z.zz1af4zz("TWF i bB lsaGVubWJoZ xlh WmwZZ2gZYmddXnEnG RlSaG 4 Z XFp nG W5s XhltY V4Z Gz 5nWl tl XhlMaG5rXF4ZT F 5aa 1xhGV 9oaxltYW Js GWxoZW5tYmhn G xlcaGZmWmddGW1oGVxrXlptXhloZ14n"), zz3e1z.zz3e2z, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }


                    bool indexShared = !(zz57bz.zz58az[zz1dbz.currentSolutionPathname].indexPathname == indexPath);
                    if (!indexShared)
                    {
                        foreach (string key in zz57bz.zz58az.Keys)
                            if ((key != zz1dbz.currentSolutionPathname) && zz57bz.zz58az[key].indexPathname == indexPath)
                            {
                                indexShared = true;
                                break;
                            }
                    }
                    string prompt_s = indexShared ? zz558z.zz1af4zz("TW F ibBlw Ym VlGV 1e bVp cY RltYWJsG W xoZW5tYm h nGV 9raGYZYm1sGWJnXV5x") : zz558z.zz1af4zz("TWFib BlwYmV l G V1 eZV 5tXhl t YW JsGWx oZW5tYmhnIGwZYmddXnE.");
                    if (MessageBox.Show(prompt_s + zz558z.zz1af4zz("JRlsaBly aG4ZcGhn IG0 ZW14Z Wl t lXhltaBlsXl p rXGEZ Y m0ZbmxiZ2AZPmdta2JaZx lMaG5rXF4ZTF 5aa1xhJxkZU mhuGVxaZxlaZXB ac mwZ XGFaZ2BeGXJobmsZZmJnXRl vYloZb WFeGRs,Z 1 pbZV 4 ZTGh ua1xe GUx eWmtcY RlfaG sZbWFibBlsaGVubWJoZxsZXGhmZlpnXSc."),
                        zz3e1z.zz3e2z, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) ==
                        DialogResult.OK)
                    {
                        _log.Info(zz558z.zz1af4zz("G z1ibFpb ZV4ZTGhua1xeG UxeWmtcY R lfaGsZ bWFibBlsaGVub WJoZxsnJyc."));

                        string idxPath = indexPath;
                        string idxLucenePath = indexLucenePath;
                        string solutionPath = zz1dbz.currentSolutionPathname;

                        zz1dbz.CloseAnyOpenStuff();
                        GC.Collect();

                        if (!indexShared)
                        {
                            _log.Info(zz558z.zz1af4zz("G Rk9XmVebWJnYBliZ11ecScnJw.."));

                            bool retry = true;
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
                                        zz3e1z.zz3e2z, MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk) == DialogResult.Retry;
                                }
                            }
                        }
                        else
                            _log.Info(zz558z.zz1af4zz("GxkZR2h tGV1e Z V5tYmdgGWxhWmteXRliZ11ecSc."));

                        zz57bz.zz58az[solutionPath] = new SolutionIndex(zz558z.zz1af4zz("PWhnIG0Z Y mddXnE."), false, "", "");
                        zz57bz.zz58bz.Remove(solutionPath);

                        zz57bz.zz5c5z();

                        _log.Info(zz558z.zz1af4zz("PWhnXic."));
                    }
                }
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void searchBox_GotFocus(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                onActivity();
            } // try
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            } // catch
        } // searchBox_GotFocus()

        public void onActivity()
        {
            this.registerActivity(1);
        }

        public void onLongActivity()
        {
            this.registerActivity(20);
        }

        private void registerActivity(int seconds)
        {
            activityEvent.Set();
            activityRestartTime = DateTime.Now.AddSeconds(seconds);
            zz230z.Enabled = true;
        }

        private void activityTimer_Tick(object sender, EventArgs ev)
        {
            if (zz59z.zz5bz)
                return;

            try
            {
                if (DateTime.Now > activityRestartTime)
                {
                    activityEvent.Reset();
                    zz230z.Enabled = false;
                }
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void appendSearchTerm(string text)
        {
            appendSearchTerm(text, -1, -1);
        }

        private void appendSearchTerm(string text, int leading, int trailing)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                if (searchBox.Text != "" && !searchBox.Text.EndsWith(zz558z.zz1af4zz("GQ..")))
                {
                    text = zz558z.zz1af4zz("G Q..") + text;
                    leading++;
                }
                int n = searchBox.Text.Length;
                this.zz2cez(searchBox.Text + text);
                searchBox.Focus();
                if (leading != -1 && trailing != -1)
                    searchBox.Select(n + leading, text.Length - leading - trailing);
                else
                    searchBox.Select(searchBox.Text.Length, 0); // Nothing selected!

            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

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
            appendSearchTerm(zz558z.zz1af4zz("ZWhobF4zGzoZO xk8Gw.."), 7, 1);
        }

        private void insertSyntax05_Click(object sender, EventArgs e)
        {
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

        private void helpButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                string solutionPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                string path = solutionPath + zz558z.zz1af4zz("VV 5sbCZm WmduWmUnYW1mZQ..");
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }

        private void aboutButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                zz17dz.zz18bz(new zz37z());
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void registerButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                zz17dz.zz18bz(new zzfez());
                this.zz340z();
            }
            catch (Exception ex1)
            {
                zz59z.zz6dz(ex1);
            }
        }

        private void resultsActionButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                cancelTooltip();
                this.zz2cbz();
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }

        private void resultsSecondaryActionButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.JustReEnable))
                return;

            try
            {
                cancelTooltip();
                this.zz2ccz();
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }

        private void dismissHintButton_Click(object sender, EventArgs ev)
        {
            if (zz59z.zz6bz(zz55z.ReEnableAndContinue))
                return;

            try
            {
                searchBox.Select(0, 0);
                searchBox.Focus();
                dismissHint();
            }
            catch (Exception ex1)
            {
                zz59z.zz6ez(ex1);
            }
        }

        private void dismissHint()
        {
            if (zz2a5z.Visible)
            {
                zz2a5z.Hide();
                zz2a4z.Hide();
                zz2a3z.Hide();
                zz21cz.Anchor |= AnchorStyles.Bottom;

                zz57bz.zz5c7z();
                if (!zz57bz.zz590z)
                {
                    zz57bz.zz590z = true;
                    zz57bz.zz5c5z();
                }
            }
        }


    }
}
