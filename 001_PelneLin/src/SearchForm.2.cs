using System;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using EnvDTE80;
using EnvDTE;
using System.Drawing.Text;
using PelneLin.Properties;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace PelneLin
{
	public partial class SearchForm : UserControlWithSensibleFont
	{
		// gets the full list of indexes from the IndexLists (for showing in the menu)
		private bool
		setupIndexMenu			(ToolStripMenuItem command, EventHandler handler, bool includeMain)
		{
			bool	multipleIndexes	= _indexes != null && _indexes.numIndexes() >= 2;

			command.DropDownItems.Clear();

			if (multipleIndexes)
			{
				if (includeMain)
				{
					ToolStripMenuItem	mainCmd	= new ToolStripMenuItem(Language.StringResources.searchForm_Commands_mainIndex_menuName + _indexes.indexName(0) + Language.StringResources.searchForm_Commands_mainIndex_menuNameEnding);
					mainCmd.Tag = 0;
					mainCmd.Click	+= handler;
					command.DropDownItems.Add(mainCmd);
					command.DropDownItems.Add(new ToolStripSeparator());
				}

				for (int i = 1; i < _indexes.numIndexes(); i++)
				{
					ToolStripMenuItem	idxCmd	= new ToolStripMenuItem(_indexes.indexName(i));
					idxCmd.Tag = i;
					idxCmd.Click	+= handler;
					command.DropDownItems.Add(idxCmd);
				}
			}

			return multipleIndexes;
		}


        /// <summary>
        /// sets the kind of text shown in the status bar at the bottom of the Source Search... panel
        /// </summary>
        public void setStatus(string indexId, SearchFormStatusText whichText)
        {
            setStatus(indexId, whichText, -1, -1, -1);
        }

        /// <summary>
        /// sets the kind of text shown in the status bar at the bottom of the Source Search... panel
        /// </summary>
        public void
        setStatus(string indexId, SearchFormStatusText whichText, int textArg1)
        {
            setStatus(indexId, whichText, textArg1, -1, -1);
        }

        /// <summary>
        /// sets the kind of text shown in the status bar at the bottom of the Source Search... panel
        /// </summary>
        public void
        setStatus(string indexId, SearchFormStatusText whichText, int textArg1, int tipArg1, int tipArg2)
        {
            if (IsHandleCreated)
            {
                var	setStatus	= new setStatusD(setStatusInternal);
                BeginInvoke(setStatus, indexId, whichText, textArg1, tipArg1, tipArg2);
            }
        }

        void
        setStatusInternal(string indexId, SearchFormStatusText whichText, int textArg1, int tipArg1, int tip5Arg2)
        {
            SearchFormStatusText	newMaxType	= SearchFormStatusText.READY;

            if (whichText == SearchFormStatusText.NO_INDEX_LOADED)
            {
                newMaxType = SearchFormStatusText.NO_INDEX_LOADED;
                _indexStates.Remove(indexId);
            }
            else
            {
                IndexStateForSearchPanel	state;
                if (!_indexStates.TryGetValue(indexId, out state))
                {
                    state = new IndexStateForSearchPanel();
                    _indexStates[indexId] = state;
                }
                state._stType = whichText;
                state._textArg1 = textArg1;
                state._tipArg1 = tipArg1;
                state._tipArg2 = tip5Arg2;
            }

            foreach (IndexStateForSearchPanel	stateToCheck in _indexStates.Values)
                if ((int)stateToCheck._stType > (int)newMaxType)
                    newMaxType = stateToCheck._stType;

            // if the highest priority index state is a general one, summarise the related statuses
            switch (newMaxType) {
            case SearchFormStatusText.AWAITING_DISK_SPACE:
            case SearchFormStatusText.INDEXING:
            case SearchFormStatusText.SCANNING:
            case SearchFormStatusText.INEXCLUDING:
                int	newCount	= 0;
                textArg1	= 0;
                tipArg1	= 0;
                tip5Arg2	= 0;

                foreach (IndexStateForSearchPanel	stateToCheck in _indexStates.Values)
                    if (stateToCheck._stType == newMaxType) {
                            newCount++;

                            switch (whichText)
                            {
                                case SearchFormStatusText.AWAITING_DISK_SPACE:
                                    textArg1	= Math.Max(textArg1, stateToCheck._textArg1);
                                    break;

                                case SearchFormStatusText.INEXCLUDING:
                                    textArg1	+= stateToCheck._textArg1;
                                    break;

                                // combine the values shown in the tooltip
                                case SearchFormStatusText.SCANNING:
                                case SearchFormStatusText.INDEXING:
                                    tipArg1	+= stateToCheck._tipArg1;
                                    tip5Arg2	+= stateToCheck._tipArg2;
                                    break;
                            }
                        }

                if (whichText == SearchFormStatusText.INEXCLUDING)
                    textArg1	/= newCount;
                break;
            }

            string	statusLeftText	= "", statusHitAreaText	= "";
            SearchFormStatus.showStatus(whichText, textArg1, tipArg1, tip5Arg2,
                                        ref statusLeftText, ref statusHitAreaText);
            _statusLabel.Text			= statusLeftText;
            _statusLabel.ToolTipText	= statusHitAreaText;
        }



        /// <summary>
        /// called once our plugin is connected to the DTE
        /// </summary>
        public void
        setParents(DTE2 dte2, Addin addin)
        {
            _dte2	= dte2;
            _addin	= addin;

            ToolStripItem[]	hasToolTips =
            {
                _mainMenu_indexes,
                    _searchControlsStrip,
                _mainMenu_nextLabel, _mainMenu_previousLabel,
                _mainMenu_next, _mainMenu_previous, _mainMenu_next, _mainMenu_previous,
                _mainMenu_nextFile, _mainMenu_prevFile,
                    _mainMenu_nextSame, _mainMenu_prevSame,
                    _nextFile_showDef, _prevFile_showDef,
                _searchControlsStrip, _mainMenu_next, _mainMenu_previous, _mainMenu_nextFile, _mainMenu_prevFile,
            };
            string[]	commandOrToolTips =
            {
                Language.StringResources.searchForm_Control_indexesDropDownButton_toolTip_andWasNamed,
                Language.StringResources.searchForm_Control_searchControlsStrip_toolTip_andWasNamed,
                Language.StringResources.searchForm_Control_nextButton_toolTip_andWasNamed,
                Language.StringResources.searchForm_Control_previousButtonButton_toolTip_andWasNamed,
                Language.StringResources.searchForm_Control_nextButton_builtInCommand,
                Language.StringResources.searchForm_Control_previousButton_builtInCommand,
                Language.StringResources.searchForm_Control_nextButton_command,
                Language.StringResources.searchForm_Control_previousButton_command,
                Language.StringResources.searchForm_Control_nextFileButton_toolTip_andWasNamed,
                Language.StringResources.searchForm_Control_prevFileButton_toolTip_andWasNamed,
                    Language.StringResources.searchForm_Control_nextSameButton_toolTip_andWasNamed,
                    Language.StringResources.searchForm_Control_prevSameButton_toolTip_andWasNamed,
                    Language.StringResources.searchForm_Control_nextFileShowDef_toolTip_andWasNamed,
                    Language.StringResources.searchForm_Control_prevFileShowDef_toolTip_andWasNamed,
                Language.StringResources.hiddenLabelsFor_searchForm_Control_searchControlsStrip_toolTip_andWasNamed,
                Language.StringResources.hiddenLabelsFor_searchForm_Control_nextButton_toolTip_andWasNamed,
                Language.StringResources.hiddenLabelsFor_searchForm_Control_previousButton_toolTip_andWasNamed,
                Language.StringResources.hiddenLabelsFor_searchForm_Control_nextFileButton_toolTip_andWasNamed,
                Language.StringResources.hiddenLabelsFor_searchForm_Control_previousFileButton_toolTip_andWasNamed,
            };

            Commands2	cmds	= (Commands2) _dte2.Commands;

            for (int i = 0; i < hasToolTips.Length; i++)
            {
                ToolStripItem item        = hasToolTips[i];
                string        commandName = commandOrToolTips[i];

                if (commandName == Language.StringResources.searchForm_Control_indexesDropDownButton_toolTip_andWasNamed)
                    item.ToolTipText	+= Language.StringResources.searchForm_Control_indexesDropDownButton_toolTipEnding;
                else if (commandName == Language.StringResources.searchForm_Control_nextButton_toolTip_andWasNamed)
                    item.ToolTipText	+= Language.StringResources.searchForm_Control_nextButton_toolTipEnding;
                else if (commandName == Language.StringResources.searchForm_Control_previousButtonButton_toolTip_andWasNamed)
                    item.ToolTipText	+= Language.StringResources.searchForm_Control_previousButtonButton_toolTipEnding;
                else if (commandName == Language.StringResources.searchForm_Control_prevSameButton_toolTip_andWasNamed)
                    item.ToolTipText	+= Language.StringResources.searchForm_Control_prevSameButton_toolTipEnding;
                else if (commandName == Language.StringResources.searchForm_Control_nextSameButton_toolTip_andWasNamed)
                    item.ToolTipText	+= Language.StringResources.searchForm_Control_nextSameButton_toolTipEnding;
                else if (commandName == Language.StringResources.searchForm_Control_nextFileShowDef_toolTip_andWasNamed)
                    item.ToolTipText	+= Language.StringResources.searchForm_Control_nextFileShowDef_toolTipEnding;
                else if (commandName == Language.StringResources.searchForm_Control_prevFileShowDef_toolTip_andWasNamed)
                    item.ToolTipText	+= Language.StringResources.searchForm_Control_prevFileShowDef_toolTipEnding;
                else
                {
                    Command	cmd	= null;

                    try
                    {
                        cmd = cmds.Item(commandName, 0);
                    }
                    catch (Exception)
                    {
                    }

                    if (cmd != null)
                    {
                        object[]	bindings	= (object[])cmd.Bindings;

                        if (bindings != null && bindings.Length > 0)
                        {
                            string	keyboardCommand	= bindings[0].ToString();
                            for (int j = 1; j < bindings.Length; j++)
                                if (bindings[j].ToString().Length < keyboardCommand.Length)
                                    keyboardCommand	= bindings[j].ToString();

                            string[]	svi	= keyboardCommand.Split(':', ':');
                            string		key	= svi[svi.Length-1];

                            if (key.Length > 0)
                            {
                                if (item.ToolTipText.EndsWith(Language.StringResources.searchForm_Control_hiddenLabels_extraSuffix))
                                    item.ToolTipText	= item.ToolTipText.Substring(0, item.ToolTipText.Length - 2) + Language.StringResources.searchForm_Control_hiddenLabels_extraPrefix + key + Language.StringResources.searchForm_Control_hiddenLabels_extraSuffix;
                                else
                                    item.ToolTipText	= item.ToolTipText + Language.StringResources.searchForm_Control_hiddenLabels_hyphen + key + Language.StringResources.searchForm_Control_hiddenLabels_extraSuffix;
                            }
                        }
                    }
                }
            }

            using (Graphics gfxTest = this.CreateGraphics())
            {
                double	zoom		= (float)DPIOfThis() / 96;
				double	rounded		= (int)Math.Floor(zoom * 100) / 50 * 50 / 100.0;
                int		smallSize	= (int)(16 * rounded);
                int		bigSize		= (int)(16 * rounded);

                if (rounded > 1)
                {
                    _mainMenu.ImageScalingSize	= new Size(smallSize, bigSize);
                    _mainMenu.AutoSize			= false;
                }

                bool	haveAdjustedSizeOfSearchBox	= false;

                if (zoom >= 3)
                {
                    _searchControlsStrip.Size	= new Size(700, 55);
                    _searchControlsStrip.TextBox.Size	= new Size(700, 55);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (zoom > 2)
                {
                    _searchControlsStrip.Size	= new Size(500, 44);
                    _searchControlsStrip.TextBox.Size	= new Size(500, 44);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (zoom > 1.6)
                {
                    _searchControlsStrip.Size	= new Size(375, 37);
                    _searchControlsStrip.TextBox.Size	= new Size(375, 37);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (zoom > 1)
                {
                    _searchControlsStrip.Size	= new Size(271, 28);
                    _searchControlsStrip.TextBox.Size	= new Size(271, 28);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (_windowsBugTahomaFontSizingSearchBox && DPIOfThis() < 100 && gfxTest.DpiX > 100)
                {
                    _searchControlsStrip.Size	= new Size(200, 22);
                    _searchControlsStrip.TextBox.Size	= new Size(200, 22);
                    haveAdjustedSizeOfSearchBox	= true;
                }

                if (haveAdjustedSizeOfSearchBox)
                    _searchBoxSetWidth	= (int)(_searchControlsStrip.TextBox.Size.Width / (DPIOfThis() / 96.0));
            }
        }

        void
        _mainMenu_MouseMove(object sender, EventArgs ev)
        {
            if (!DebugHelper._exiting)
            {
                try
                {
                    Point	mpos;
                    NativeMethods.GetCursorPos(out mpos);

                    if (mpos != _tooltipCheckActivityPoints)
                        _tooltipCheckActivityPoints	= mpos;
                    else
                    {
                        // the mouse has stayed still, so show the tooltip ourselves
                        if (_lastToolStripLabelMouseEntered != null && _lastToolStripLabelMouseEntered.ToolTipText != null) {

                            // take the first part of any tooltips with filenames on

                            string[]	split	= _lastToolStripLabelMouseEntered.ToolTipText.Split(new string[] { Language.StringResources.searchForm_Control_toolTip_filenameEnd }, StringSplitOptions.RemoveEmptyEntries);
                            string		toolTipMsg;

                            if (split.Length == 2)
                                toolTipMsg	= split[0];
                            else
                                toolTipMsg	= _lastToolStripLabelMouseEntered.ToolTipText;

                            if (toolTipMsg != "")
                            {
                                // add some indentation to match the rendering of this tooltip
                                Point	mposInMainMenu	= _mainMenu.PointToClient(mpos);
                                toolTipMsg	= Language.StringResources.searchForm_Control_toolTip_indentStart + toolTipMsg + Language.StringResources.searchForm_Control_toolTip_indentEnd;

                                if (_lastToolStripLabelMouseEntered == _statusLabel)
                                    _statusBarToolTip.Show(toolTipMsg, _mainMenu,  _statusLabel.Bounds.Left - 150, _lastToolStripLabelMouseEntered.Bounds.Height + 8);
                                else
                                    _statusBarToolTip.Show(toolTipMsg, _mainMenu, mposInMainMenu.X + 2, _lastToolStripLabelMouseEntered.Bounds.Height + (_lastToolStripLabelMouseEntered == hiddenLabelForHeader ? 30 : 8));

                                if (_lastToolStripLabelMouseEntered != _statusLabel)
                                    _tooltipTimer.Enabled	= false;
                            }
                            else
                                _statusBarToolTip.Hide(_mainMenu);
                        }
                    }
				}
                catch (Exception e)
                {
                    DebugHelper.exceptionDisplay(e);
                }
            }
        }



        /// <summary>
        /// remembers which item the mouse is over and starts the tooltip timer
        /// </summary>
        public void
		toolStripItem_MouseEnter(object sender, EventArgs e)
		{
			OnToolstripItemMouseEnter(sender as ToolStripItem);
		}

		public void
		OnToolstripItemMouseEnter(ToolStripItem item)
		{
			_lastToolStripLabelMouseEntered	= item;

			_tooltipTimer.Enabled	= true;
			_tooltipTimer.Interval	= _lastToolStripLabelMouseEntered == _statusLabel ? 100 : 400;

			NativeMethods.GetCursorPos(out _tooltipCheckActivityPoints);
		}



		/// <summary>
		/// complements the above, cancelling the tooltip system when you leave the control
		/// </summary>
        public void
		toolStripItem_MouseLeave(object sender, EventArgs ev)
        {
            if (!DebugHelper._exiting)
            {
                try
                {
                    cancelTooltip();
                }
                catch (Exception e)
                {
                    DebugHelper.exceptionDisplay(e);
                }
            }            
        }



        /// <summary>
        /// complementing this, we need to handle cancelling the tooltip system should the user click, instead of just moving over
        /// the hit controls
        /// </summary>
        public void
		toolStripItem_MouseDown(object sender, MouseEventArgs e)
        {
			cancelTooltip();
        }



        public void
		cancelTooltip()
        {
            _lastToolStripLabelMouseEntered = null;
            _tooltipTimer.Enabled = false;
            _statusBarToolTip.Hide(_mainMenu);
        }


        /// <summary>
        /// what this looks like
        /// </summary>
        void
        _statusBarToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            LinearGradientBrush	brushIfNeeded	= new LinearGradientBrush(e.Bounds, _isDark ? Color.Black : Color.White, _isDark ? Color.FromArgb(64,64,64) : Color.FromArgb(235, 241, 254), LinearGradientMode.Vertical);

            // make the gradient happen
            e.Graphics.FillRectangle(brushIfNeeded, e.Bounds);

            Pen		borderPen	= new Pen(_isDark ? Color.FromArgb(220,220,220) : Color.FromArgb(192, 192, 160));
            Rectangle border	= new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
            e.Graphics.DrawRectangle(borderPen, border);

            Image image	= _lastToolStripLabelMouseEntered.Image;

            if (image == null)
                image	= _mainMenu_search.Image;

            e.Graphics.DrawImage(image, 11, 10);

            string[]   svi		= _lastToolStripLabelMouseEntered.ToolTipText.Split(new string[] { Language.StringResources.searchForm_Control_toolTip_filenameEnd }, StringSplitOptions.RemoveEmptyEntries);
            string  addition, bold;

            if (svi.Length == 2)
            {
                addition	= svi[1].TrimEnd(new char[] { ' ', ')' });
                bold		= svi[0];
            }
            else
            {
                addition	= "";
                bold		= _lastToolStripLabelMouseEntered.ToolTipText;
            }

            string	boldTitle;

            if (_lastToolStripLabelMouseEntered == _searchControlsStrip)
            {
                boldTitle	= Language.StringResources.searchForm_Control_toolTip_searchBoxBold;
                addition	+= Language.StringResources.searchForm_Control_toolTip_statusFilenameExtraPart + addition + Language.StringResources.searchForm_Control_toolTip_statusFilenameExtraPartEnding;
            }
            else if (_lastToolStripLabelMouseEntered == _mainMenu_search)
            {
                boldTitle	= Language.StringResources.searchForm_Control_toolTip_searchBold;
                addition	+= Language.StringResources.searchForm_Control_toolTip_indexTitleLabelExtra;
            }
            else if (_lastToolStripLabelMouseEntered == _mainMenu_restartSearch)
            {
                if (_isInZone)
                {
                    boldTitle	= Language.StringResources.searchForm_Control_toolTip_definitionTitleBold;
                    bold		= Language.StringResources.searchForm_Control_toolTip_definitionTitleExtra;                
                }
                else
                    boldTitle	= Language.StringResources.searchForm_Control_toolTip_linkTitleBold;
            }
            else if (_lastToolStripLabelMouseEntered == _mainMenu_indexes)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_indexes;
            else if (_lastToolStripLabelMouseEntered == _mainMenu_nextLabel)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_next;
            else if (_lastToolStripLabelMouseEntered == _mainMenu_previousLabel)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_previous;
            else if (_lastToolStripLabelMouseEntered == _hiddenNextItem ||
                     _lastToolStripLabelMouseEntered == _hiddenPrevItem)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_nextPrev;
            else if (_lastToolStripLabelMouseEntered == _mainMenu_nextSame)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_nextSame;
            else if (_lastToolStripLabelMouseEntered == _mainMenu_prevSame)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_prevSame;
            else if (_lastToolStripLabelMouseEntered == _nextFile_showDef)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_nextFileShowDef;
            else if (_lastToolStripLabelMouseEntered == _prevFile_showDef)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_prevFileShowDef;
            else boldTitle	= _lastToolStripLabelMouseEntered.Text;

            SolidBrush boldBrush        = new SolidBrush(_isDark ? Color.FromArgb(220,220,220) : SystemColors.InfoText);
            Font       fileBoldFont     = new Font(e.Font, FontStyle.Bold);
            e.Graphics.DrawString(boldTitle, fileBoldFont, boldBrush, 31, 11);

            if (addition != "")
            {
                int width            = (int)e.Graphics.MeasureString(boldTitle, fileBoldFont).Width;
                SolidBrush brushAdd  = new SolidBrush(_isDark ? Color.FromArgb(192,192,192) : Color.FromArgb(96, 96, 96));
                e.Graphics.DrawString(addition, e.Font, brushAdd, (32+width+2), 11);
                brushAdd.Dispose();
            }

            int    topOfBody = 29;
            if (DPIOfThis() > 100)
                topOfBody    = 11 + (18 * DPIOfThis() / 100);

            e.Graphics.DrawString(bold, e.Font, boldBrush, 31, topOfBody);

            brushIfNeeded.Dispose();
            borderPen.Dispose();
            boldBrush.Dispose();
            fileBoldFont.Dispose();
        }



		private static Color
		toColour(FontsAndColorsItems items, string name, string altName, uint defaultColor, bool isForeground)
		{
			uint	dw	= defaultColor;

			if (items != null)
			{
				try
				{
					dw = isForeground ? items.Item(name).Foreground : items.Item(name).Background;
				}
				catch
				{
					if (altName != "")
					{
						try
						{
							dw	= isForeground ? items.Item(altName).Foreground : items.Item(altName).Background;
						}
						catch
						{
							_log.Info(Language.StringResources.searchForm_Control_toColour_cannotGetIndicatedName + name + Language.StringResources.searchForm_Control_toColour_cannotGetIndicatedNamedAlternativeLead + altName + Language.StringResources.searchForm_Control_toColour_cannotGetIndicatedNamedAlternativeEnd);
						}
					}
					else
						_log.Info(Language.StringResources.searchForm_Control_toColour_cannotGetIndicatedNamedEnd + name + Language.StringResources.searchForm_Control_toColour_cannotGetIndicatedNamedAlternativeEnd);
				}
			}

			// the colours come back as BGR, so swap the red and blue round
			return	Color.FromArgb(
				(int) ((dw >>  0) & 0xFF),
				(int) ((dw >>  8) & 0xFF),
				(int) ((dw >> 16) & 0xFF));
		}

		public static
		void					loadVSColours(DTE2 dte2)
		{
			FontsAndColorsItems	items	= null;

			if (dte2 != null)	items	= (FontsAndColorsItems) dte2.get_Properties(Language.StringResources.searchForm_Control_toColour_colourProperty, Language.StringResources.searchForm_Control_toColour_textEditorProp).Item(Language.StringResources.searchForm_Control_toColour_colourCategories).Object;

			_colours[Colour.PlainText] = toColour(items, Language.StringResources.searchForm_Control_toColour_plainColour, "", 0x000000, true);
			_colours[Colour.Keyword] = toColour(items, Language.StringResources.searchForm_Control_toColour_keywordColour, "", 0xFF0000, true);
			_colours[Colour.String] = toColour(items, Language.StringResources.searchForm_Control_toColour_stringColour, "", 0x1515A3, true);
			_colours[Colour.RawString] = toColour(items, Language.StringResources.searchForm_Control_toColour_rawstringColour, Language.StringResources.searchForm_Control_toColour_stringColour, 0x1515A3, true);
			_colours[Colour.PreprocessorKeyword] = toColour(items, Language.StringResources.searchForm_Control_toColour_PreprocessorKeywordColour, "", 0xFF0000, true);
			_colours[Colour.Comment] = toColour(items, Language.StringResources.searchForm_Control_toColour_commentColour, "", 0x008000, true);
			_colours[Colour.HTMLAttributeName] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLAttributeNameColour, Language.StringResources.searchForm_Control_toColour_HTMLAttributeNameColourAlternative, 0x0000FF, true);
			_colours[Colour.HTMLAttributeValue] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLAttributeValueColour, "", 0xFF0000, true);
			_colours[Colour.HTMLComment] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLCommentColour, "", 0x008000, true);
			_colours[Colour.HTMLElementName] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLElementNameColour, "", 0x1515A3, true);
			_colours[Colour.HTMLEntity] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLEntityColour, "", 0x0000FF, true);
			_colours[Colour.HTMLOperator] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLOperatorColour, "", 0xFF0000, true);
			_colours[Colour.HTMLServerSideScript] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLServerSideScriptColour, "", 0x000000, true);
			_colours[Colour.HTMLTagDelimiter] = toColour(items, Language.StringResources.searchForm_Control_toColour_HTMLTagDelimiterColour, "", 0xFF0000, true);
			_colours[Colour.CSSComment] = toColour(items, Language.StringResources.searchForm_Control_toColour_CSSCommentColour, "", 0x008000, true);
			_colours[Colour.CSSPropertyName] = toColour(items, Language.StringResources.searchForm_Control_toColour_CSSPropertyNameColour, "", 0x0000FF, true);
			_colours[Colour.CSSPropertyValue] = toColour(items, Language.StringResources.searchForm_Control_toColour_CSSPropertyValueColour, "", 0xFF0000, true);
			_colours[Colour.CSSSelector] = toColour(items, Language.StringResources.searchForm_Control_toColour_CSSSelectorColour, "", 0x1515A3, true);
			_colours[Colour.CSSStringValue] = toColour(items, Language.StringResources.searchForm_Control_toColour_CSSStringValueColour, "", 0xFF0000, true);
			_colours[Colour.Definition] = toColour(items, Language.StringResources.searchForm_Control_toColour_definitionColour, "", 0xA0A030, true);
			_colours[Colour.PlainTextBackground] = toColour(items, Language.StringResources.searchForm_Control_toColour_plainBackgroundColour, "", 0xFFFFFF, false);
		}

		public void
		loadEditorFont(DTE2 dte2)
		{
			if (_hitFont == HitFont.Editor)
			{
				if (_editH != IntPtr.Zero)
					NativeMethods.DeleteObject(_editH);
				_editH	= IntPtr.Zero;

				if (_editFont != null)
					_editFont.Dispose();
				_editFont	= null;

				try
				{
					// get the user's font preferences
					string	fontname	= (string) dte2.get_Properties(Language.StringResources.searchForm_Control_loadEditorFont_fontsAndTextProp, Language.StringResources.searchForm_Control_loadEditorFont_textEditorProp).Item(Language.StringResources.searchForm_Control_loadEditorFont_fontPassForVisualStudio).Value;

					// make our own font based on the user's choices
					_editFont	= new Font(fontname, _hitFontSize);
					_editH		= _editFont.ToHfont();
				}
				catch
				{
				}

				float	size	= Math.Max(8, _hitFontSize - 2);
				_statusLabel.Font	= new Font(_statusLabel.Font.FontFamily, size);
			}
			else
				_statusLabel.Font	= new Font(_statusLabel.Font.FontFamily, 8);
		}



		public void
		setUpColours(DTE2 dte2)
		{
			loadVSColours(dte2);
			loadEditorFont(dte2);

			// update both their existing colours
            _searchBox.BackColor = _colours[Colour.PlainTextBackground];
            _searchBox.ForeColor = _colours[Colour.PlainText];

            _searchBox.Invalidate();

			// decide if the IDE has a dark theme
			Color	ideBackColor	= _colours[Colour.PlainTextBackground];
			_isDark	= dte2 != null && int.Parse(dte2.Version.Split(new char[]{' ', '.', ','})[0]) >= 11 && ideBackColor.R < 128 && ideBackColor.G < 128 && ideBackColor.B < 128 ||
					  (dte2 == null || int.Parse(dte2.Version.Split(new char[]{' ', '.', ','})[0]) < 11) && SystemColors.Control.R < 128 && SystemColors.Control.G < 128 && SystemColors.Control.B < 128;

			// set this form up to run the right way
			Color	background	= _isDark ? _darkToolbarBG : SystemColors.Control;
			Color	foreground	= _isDark ? _darkToolbarFG : SystemColors.ControlText;

			this.BackColor							= background;
            this.ForeColor							= foreground;
			_mainMenu_searchIOptionsMenu.ForeColor	= foreground;
			_mainMenu_searchIOptionsMenu.BackColor	= _isDark ? _darkMenuBG : SystemColors.Control;

            // blend in the form nicely
			_mainMenu.RenderMode	= _isDark ? ToolStripRenderMode.Professional : ToolStripRenderMode.System;
			_mainMenu.Renderer		= _isDark ? (ToolStripRenderer) new DarkToolStripRenderer() : (ToolStripRenderer) new ToolStripSystemRenderer();
			_mainMenu.BackColor		= background;
			_mainMenu.ForeColor		= foreground;

			foreach (ToolStripItem item in _mainMenu.Items)
			{
                item.BackColor = background;
                item.ForeColor = foreground;

				if (item is ToolStripDropDownButton)
				{
					ToolStripDropDownButton	btn	= (ToolStripDropDownButton) item;
					foreach (ToolStripItem item2 in btn.DropDownItems)
					{
                        item2.BackColor = _isDark ? _darkMenuBG : SystemColors.ControlLight;
                        item2.ForeColor = foreground;
					}
				}
				else if (item == _statusLabel && !_isDark)
					item.ForeColor	= SystemColors.GrayText;	// don't display blue grey - looks like a link
			}

			_searchDropDownMenu.ForeColor		= foreground;
			_searchDropDownMenu.BackColor		= _isDark ? _darkMenuBG : SystemColors.Menu;
            _searchControlsStrip.Panel.ForeColor= foreground;
            _searchControlsStrip.Panel.BackColor= background;

			searchBox.BackColor				= _isDark ? _darkControlBG : SystemColors.ControlLightLight;
			searchBox.Colourise();

			// light theme and dark theme icons
			_mainMenu_indexes.Image			= _isDark ? Resources.dark_tab					: Resources.tab;
			_mainMenu_search.Image			= _isDark ? Resources.dark_magnifier			: Resources.magnifier;
			_mainMenu_restartSearch.Image	= _isDark ? Resources.dark_clear_search			: Resources.table_delete_modified;
			_noResultsTipMessage.Image		= _isDark ? Resources.dark_lightbulb			: Resources.lightbulb;
			_mainMenu_next.Image			= _isDark ? Resources.dark_velvotec_next_single		: Resources.velvotec_next_single;
			_mainMenu_previous.Image		= _isDark ? Resources.dark_velvotec_previous_single	: Resources.velvotec_previous_single;
			_mainMenu_nextFile.Image		= _isDark ? Resources.dark_velvotec_next_double		: Resources.velvotec_next_double;
			_mainMenu_prevFile.Image		= _isDark ? Resources.dark_velvotec_previous_double	: Resources.velvotec_previous_double;
			_mainMenu_searchOptionsButton.Image	= _isDark ? Resources.dark_cog					: Resources.cog;

            _searchOptHighContrastAttempt.ForeColor	= System.Windows.Forms.SystemInformation.HighContrast ? foreground : Color.Black;
        }

	}
}
