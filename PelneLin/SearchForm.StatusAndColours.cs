/*
 * Drives the search panel's chrome: the index drop-down menus, the status bar text, hand-drawn
 * hover tooltips, and the colours, fonts, icons and sizes taken from the IDE. setStatus posts each
 * update to the control's UI thread with BeginInvoke. There setStatusInternal keeps one state per
 * index in _searchCache and shows the highest-ranked state, merging numbers across indexes.
 * Tooltips follow a sequence of mouse enter, cursor at rest, then draw, which shares
 * _lastMouseDownItem, timer6 and _lastMousePosition. setParents stores the DTE, adds key-binding
 * hints and sizes for DPI, while setUpColours loads the static _colours and the editor font before
 * recolouring every control.
 */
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
			// Only two or more indexes justify a menu; with a null index or a single one the
			// drop-down is left empty and false is returned so the caller can tell.
			bool	multipleIndexes	= _index != null && _index.numIndexes() >= 2;

			// Clearing first lets this be called again after the indexes change without stacking
			// duplicate entries.
			command.DropDownItems.Clear();

			if (multipleIndexes)
			{
				if (includeMain)
				{
					// Index 0 is the main index; its entry wraps the name in a resource prefix and
					// ending, and a separator follows it to set it apart from the rest.
					ToolStripMenuItem	mainCmd	= new ToolStripMenuItem(Language.StringResources.searchForm_Commands_mainIndex_menuName + _index.indexName(0) + Language.StringResources.searchForm_Commands_mainIndex_menuNameEnding);
					// The Tag carries the index number so one shared handler can tell which entry
					// was clicked.
					mainCmd.Tag = 0;
					mainCmd.Click	+= handler;
					command.DropDownItems.Add(mainCmd);
					command.DropDownItems.Add(new ToolStripSeparator());
				}

				// Starts at 1 because index 0 is only added above when includeMain is set; e.g.
				// with three indexes and includeMain false, the menu holds entries tagged 1 and 2.
				for (int i = 1; i < _index.numIndexes(); i++)
				{
					ToolStripMenuItem	idxCmd	= new ToolStripMenuItem(_index.indexName(i));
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
            // -1 fills each number argument the caller didn't supply.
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
            // Before the window handle exists BeginInvoke can't be used, so an update sent that
            // early is dropped rather than queued.
            if (IsHandleCreated)
            {
                var	setStatus	= new setStatusD(setStatusInternal);
                // BeginInvoke queues setStatusInternal on the control's UI thread and returns at
                // once, so the caller doesn't wait and the labels are only touched from the thread
                // that owns them.
                BeginInvoke(setStatus, indexId, whichText, textArg1, tipArg1, tipArg2);
            }
        }

        /// <summary>
        /// Records the new state for one index, then decides which state across all indexes to show
        /// and with what numbers. The latest state of each index lives in _searchCache keyed by
        /// indexId, the enum's integer order ranks the states, and the highest rank wins.
        /// </summary>
        void
        setStatusInternal(string indexId, SearchFormStatusText whichText, int textArg1, int tipArg1, int tip5Arg2)
        {
            // READY is the floor: with an empty cache nothing outranks it, so READY is shown.
            SearchFormStatusText	newMaxType	= SearchFormStatusText.READY;

            // An index reporting NO_INDEX_LOADED is removed rather than stored. NO_INDEX_LOADED
            // becomes the starting rank, so it still shows unless another cached index holds a
            // higher-ranked state.
            if (whichText == SearchFormStatusText.NO_INDEX_LOADED)
            {
                newMaxType = SearchFormStatusText.NO_INDEX_LOADED;
                _searchCache.Remove(indexId);
            }
            else
            {
                IndexStateForSearchPanel	state;
                // The first report for an indexId creates its entry; later reports overwrite that
                // same entry, so only the latest state per index is kept.
                if (!_searchCache.TryGetValue(indexId, out state))
                {
                    state = new IndexStateForSearchPanel();
                    _searchCache[indexId] = state;
                }
                // All four fields are replaced on every report, so an argument passed as -1
                // overwrites whatever value was there before.
                state._stType = whichText;
                state._textArg1 = textArg1;
                state._tipArg1 = tipArg1;
                state._tipArg2 = tip5Arg2;
            }

            // Takes the highest-ranked type by its integer value; only the type is kept here, and
            // the numbers are gathered again below if needed.
            foreach (IndexStateForSearchPanel	stateToCheck in _searchCache.Values)
                if ((int)stateToCheck._stType > (int)newMaxType)
                    newMaxType = stateToCheck._stType;

            // if the highest priority index state is a general one, summarise the related statuses
            switch (newMaxType) {
            // Several indexes can be in these states at once, so their numbers are merged over
            // every index in the winning state. The passed-in arguments are reset to 0 and rebuilt
            // from the cache, which already holds this call's values.
            case SearchFormStatusText.AWAITING_DISK_SPACE:
            case SearchFormStatusText.INDEXING:
            case SearchFormStatusText.SCANNING:
            case SearchFormStatusText.INEXCLUDING:
                int	newCount	= 0;
                textArg1	= 0;
                tipArg1	= 0;
                tip5Arg2	= 0;

                foreach (IndexStateForSearchPanel	stateToCheck in _searchCache.Values)
                    if (stateToCheck._stType == newMaxType) {
                            // newCount ends at least 1, because newMaxType can only be one of
                            // these states if some cached entry holds it; that keeps the division
                            // below from dividing by zero.
                            newCount++;

                            switch (newMaxType)
                            {
                                case SearchFormStatusText.AWAITING_DISK_SPACE:
                                    // Waiting for disk space shows the largest value among the
                                    // waiting indexes.
                                    textArg1	= Math.Max(textArg1, stateToCheck._textArg1);
                                    break;

                                case SearchFormStatusText.INEXCLUDING:
                                    // Summed here and divided by the count after the loop to give
                                    // an average; e.g. two indexes at 40 and 60 give 100 / 2 = 50,
                                    // using integer division.
                                    textArg1	+= stateToCheck._textArg1;
                                    break;

                                // combine the values shown in the tooltip
                                case SearchFormStatusText.SCANNING:
                                case SearchFormStatusText.INDEXING:
                                    // Tooltip figures are totals across all indexes in the same
                                    // state.
                                    tipArg1	+= stateToCheck._tipArg1;
                                    tip5Arg2	+= stateToCheck._tipArg2;
                                    break;
                            }
                        }

                if (newMaxType == SearchFormStatusText.INEXCLUDING)
                    textArg1	/= newCount;
                break;
            }

            // SearchFormStatus.showStatus turns the state and its numbers into the label text and
            // tooltip text, filling both strings through ref.
            string	statusLeftText	= "", statusHitAreaText	= "";
            SearchFormStatus.showStatus(newMaxType, textArg1, tipArg1, tip5Arg2,
                                        ref statusLeftText, ref statusHitAreaText);
            indexLabel.Text			= statusLeftText;
            indexLabel.ToolTipText	= statusHitAreaText;
        }



        /// <summary>
        /// called once our plugin is connected to the DTE
        /// </summary>
        public void
        setParents(DTE2 dte2, Addin addin)
        {
            // Stored before anything else, since the command lookups below read dte.
            dte	= dte2;
            _addin	= addin;

            // hasToolTips and commandOrToolTips are parallel arrays, so entry i of one pairs with
            // entry i of the other. Both must keep the same length, 19 each, and the same order.
            // An item listed more than once gets each of its additions in turn.
            ToolStripItem[]	hasToolTips =
            {
                toolStripButton8,
                    searchBoxHost,
                toolStripButton6, toolStripButton7,
                toolStripButton1, toolStripButton2, toolStripButton1, toolStripButton2,
                toolStripButton3, toolStripButton4,
                    optionButton1, optionButton3,
                    optionButton2, optionButton4,
                searchBoxHost, toolStripButton1, toolStripButton2, toolStripButton3, toolStripButton4,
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

            // The IDE's command collection, used to look up each command's keyboard shortcut.
            Commands2	cmds	= (Commands2) dte.Commands;

            for (int i = 0; i < hasToolTips.Length; i++)
            {
                ToolStripItem item        = hasToolTips[i];
                string        commandName = commandOrToolTips[i];

                // A pair whose string is one of the tooltip keys gets a fixed resource ending
                // appended. Any other string is treated as an IDE command name, and that command's
                // shortcut is appended instead.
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
                        // Item throws for a name the IDE doesn't know; the exception is swallowed
                        // and cmd stays null, leaving the tooltip as it was.
                        cmd = cmds.Item(commandName, 0);
                    }
                    catch (Exception)
                    {
                    }

                    if (cmd != null)
                    {
                        // Bindings come back as an object array holding one string per shortcut
                        // assigned to the command.
                        object[]	bindings	= (object[])cmd.Bindings;

                        if (bindings != null && bindings.Length > 0)
                        {
                            // Of several shortcuts, the shortest string is chosen; on equal
                            // lengths the first one wins.
                            string	keyboardCommand	= bindings[0].ToString();
                            for (int j = 1; j < bindings.Length; j++)
                                if (bindings[j].ToString().Length < keyboardCommand.Length)
                                    keyboardCommand	= bindings[j].ToString();

                            // Bindings take the form scope::keys, e.g. "Global::Ctrl+F"; splitting
                            // on ':' yields "Global", "" and "Ctrl+F", and the last piece is the
                            // key text.
                            string[]	svi	= keyboardCommand.Split(':', ':');
                            string		key	= svi[svi.Length-1];

                            // A binding ending in ':' leaves an empty last piece, and then nothing
                            // is added.
                            if (key.Length > 0)
                            {
                                // If the tooltip already ends with the suffix, its last two
                                // characters are cut off, then the extra prefix, the key and the
                                // suffix are appended. Otherwise the key is appended after a
                                // hyphen resource and followed by the suffix.
                                if (item.ToolTipText.EndsWith(Language.StringResources.searchForm_Control_hiddenLabels_extraSuffix))
                                    item.ToolTipText	= item.ToolTipText.Substring(0, item.ToolTipText.Length - 2) + Language.StringResources.searchForm_Control_hiddenLabels_extraPrefix + key + Language.StringResources.searchForm_Control_hiddenLabels_extraSuffix;
                                else
                                    item.ToolTipText	= item.ToolTipText + Language.StringResources.searchForm_Control_hiddenLabels_hyphen + key + Language.StringResources.searchForm_Control_hiddenLabels_extraSuffix;
                            }
                        }
                    }
                }
            }

            // The Graphics object is made only so its DpiX can be read in the last size band
            // below; the using block disposes it.
            using (Graphics gfxTest = this.CreateGraphics())
            {
                // zoom is the DPI relative to 96; e.g. 144 DPI gives 1.5.
                double	zoom		= (float)_getDpi() / 96;
				// Integer division rounds the zoom down to a multiple of 0.5: 1.25 becomes 125,
				// and 125 / 50 * 50 = 100, giving 1.0, while 1.5 stays 150 and gives 1.5. Icons
				// therefore scale only in half steps.
				double	rounded		= (int)Math.Floor(zoom * 100) / 50 * 50 / 100.0;
                int		smallSize	= (int)(16 * rounded);
                // Both sizes use the same 16-pixel base, so icons stay square; e.g. a rounded zoom
                // of 1.5 gives 24 by 24.
                int		bigSize		= (int)(16 * rounded);

                // At a rounded zoom of 1 the toolstrip keeps its default image size and its
                // auto-sizing.
                if (rounded > 1)
                {
                    toolStrip.ImageScalingSize	= new Size(smallSize, bigSize);
                    toolStrip.AutoSize			= false;
                }

                bool	haveAdjustedSizeOfSearchBox	= false;

                // The search box is sized by the unrounded zoom in bands, largest first: at least
                // 3, above 2, above 1.6, above 1. E.g. 120 DPI gives 1.25 and the 271 by 28 size.
                if (zoom >= 3)
                {
                    searchBoxHost.Size	= new Size(700, 55);
                    searchBoxHost.TextBox.Size	= new Size(700, 55);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (zoom > 2)
                {
                    searchBoxHost.Size	= new Size(500, 44);
                    searchBoxHost.TextBox.Size	= new Size(500, 44);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (zoom > 1.6)
                {
                    searchBoxHost.Size	= new Size(375, 37);
                    searchBoxHost.TextBox.Size	= new Size(375, 37);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (zoom > 1)
                {
                    searchBoxHost.Size	= new Size(271, 28);
                    searchBoxHost.TextBox.Size	= new Size(271, 28);
                    haveAdjustedSizeOfSearchBox	= true;
                }
                else if (_perMonitorDpi && _getDpi() < 100 && gfxTest.DpiX > 100)
                {
                    searchBoxHost.Size	= new Size(200, 22);
                    searchBoxHost.TextBox.Size	= new Size(200, 22);
                    haveAdjustedSizeOfSearchBox	= true;
                }

                // _searchBoxWidth96 stores the chosen width scaled back to 96 DPI; e.g. 271 at 120
                // DPI gives 271 / 1.25 = 216.8, truncated to 216. It is left untouched when no
                // band matched.
                if (haveAdjustedSizeOfSearchBox)
                    _searchBoxWidth96	= (int)(searchBoxHost.TextBox.Size.Width / (_getDpi() / 96.0));
            }
        }

        void
        _mainMenu_MouseMove(object sender, EventArgs ev)
        {
            // Skipped entirely once CrashDialog is disabled; otherwise any exception is passed to
            // CrashDialog.ReportFatal.
            if (!CrashDialog.Disabled)
            {
                try
                {
                    Point	mpos;
                    // Cursor position in screen coordinates, compared with the position stored on
                    // the previous call or on mouse enter.
                    NativeMethods.GetCursorPos(out mpos);

                    // Movement only records the new position; the tooltip is shown only on a call
                    // where the cursor hasn't moved since the last one.
                    if (mpos != _lastMousePosition)
                        _lastMousePosition	= mpos;
                    else
                    {
                        // the mouse has stayed still, so show the tooltip ourselves
                        if (_lastMouseDownItem != null && _lastMouseDownItem.ToolTipText != null) {

                            // take the first part of any tooltips with filenames on

                            string[]	split	= _lastMouseDownItem.ToolTipText.Split(new string[] { Language.StringResources.searchForm_Control_toolTip_filenameEnd }, StringSplitOptions.RemoveEmptyEntries);
                            string		toolTipMsg;

                            // Exactly two pieces means the text held a filename part, and only the
                            // part before it is shown here; any other count shows the whole text.
                            if (split.Length == 2)
                                toolTipMsg	= split[0];
                            else
                                toolTipMsg	= _lastMouseDownItem.ToolTipText;

                            if (toolTipMsg != "")
                            {
                                // add some indentation to match the rendering of this tooltip
                                Point	mposInMainMenu	= toolStrip.PointToClient(mpos);
                                toolTipMsg	= Language.StringResources.searchForm_Control_toolTip_indentStart + toolTipMsg + Language.StringResources.searchForm_Control_toolTip_indentEnd;

                                // indexLabel's tooltip is placed 150 pixels left of the label.
                                // Other tooltips follow the cursor, 2 pixels to its right, and sit
                                // 8 pixels below the item, or 30 pixels for hiddenLabelForHeader.
                                if (_lastMouseDownItem == indexLabel)
                                    toolTip.Show(toolTipMsg, toolStrip,  indexLabel.Bounds.Left - 150, _lastMouseDownItem.Bounds.Height + 8);
                                else
                                    toolTip.Show(toolTipMsg, toolStrip, mposInMainMenu.X + 2, _lastMouseDownItem.Bounds.Height + (_lastMouseDownItem == hiddenLabelForHeader ? 30 : 8));

                                // timer6 is switched off after the tooltip shows for every item
                                // except indexLabel, whose timer keeps running.
                                if (_lastMouseDownItem != indexLabel)
                                    timer6.Enabled	= false;
                            }
                            else
                                toolTip.Hide(toolStrip);
                        }
                    }
				}
                catch (Exception e)
                {
                    CrashDialog.ReportFatal(e);
                }
            }
        }



        /// <summary>
        /// remembers which item the mouse is over and starts the tooltip timer
        /// </summary>
        public void
		toolStripItem_MouseEnter(object sender, EventArgs e)
		{
			// sender is cast with as, so a sender that isn't a ToolStripItem stores null, and the
			// mouse-move handler's null check then shows nothing.
			OnToolstripItemMouseEnter(sender as ToolStripItem);
		}

		public void
		OnToolstripItemMouseEnter(ToolStripItem item)
		{
			// The shared hover item: the mouse-move handler and the tooltip drawing read its text,
			// image and identity.
			_lastMouseDownItem	= item;

			timer6.Enabled	= true;
			// indexLabel's tooltip comes up after 100 ms, every other item's after 400 ms.
			timer6.Interval	= _lastMouseDownItem == indexLabel ? 100 : 400;

			// Storing the cursor now means a later call that finds it at the same spot treats the
			// mouse as having rested.
			NativeMethods.GetCursorPos(out _lastMousePosition);
		}



		/// <summary>
		/// complements the above, cancelling the tooltip system when you leave the control
		/// </summary>
        public void
		toolStripItem_MouseLeave(object sender, EventArgs ev)
        {
            // Guarded like the mouse-move handler: skipped once CrashDialog is disabled, with any
            // failure reported as fatal.
            if (!CrashDialog.Disabled)
            {
                try
                {
                    cancelTooltip();
                }
                catch (Exception e)
                {
                    CrashDialog.ReportFatal(e);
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
			// A click ends the hover, so no tooltip for a resting cursor appears over the pressed
			// item.
			cancelTooltip();
        }



        /// <summary>
        /// Clears the shared hover item, stops timer6 and hides the tooltip. With
        /// _lastMouseDownItem null, the mouse-move handler has nothing to show until the next mouse
        /// enter.
        /// </summary>
        public void
		cancelTooltip()
        {
            _lastMouseDownItem = null;
            timer6.Enabled = false;
            toolTip.Hide(toolStrip);
        }


        /// <summary>
        /// what this looks like
        /// </summary>
        void
        _statusBarToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Paints the hover tooltip by hand: a vertical gradient, a border, the item's icon, a
            // bold title with optional grey text beside it, and body text below. It reads
            // _lastMouseDownItem, so that must be set whenever the tooltip is drawn.
            LinearGradientBrush	brushIfNeeded	= new LinearGradientBrush(e.Bounds, _isDark ? Color.Black : Color.White, _isDark ? Color.FromArgb(64,64,64) : Color.FromArgb(235, 241, 254), LinearGradientMode.Vertical);

            // make the gradient happen
            e.Graphics.FillRectangle(brushIfNeeded, e.Bounds);

            Pen		borderPen	= new Pen(_isDark ? Color.FromArgb(220,220,220) : Color.FromArgb(192, 192, 160));
            // Right - 1 and Bottom - 1 keep the one-pixel outline inside the bounds.
            Rectangle border	= new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
            e.Graphics.DrawRectangle(borderPen, border);

            Image image	= _lastMouseDownItem.Image;

            // Items without an icon of their own borrow the split button's image.
            if (image == null)
                image	= toolStripSplitButton1.Image;

            e.Graphics.DrawImage(image, 11, 10);

            string[]   svi		= _lastMouseDownItem.ToolTipText.Split(new string[] { Language.StringResources.searchForm_Control_toolTip_filenameEnd }, StringSplitOptions.RemoveEmptyEntries);
            string  addition, bold;

            // If the filename marker splits the text into exactly two pieces, the first becomes
            // the body and the second the grey addition, with trailing spaces and ')' trimmed.
            // Otherwise the whole text is the body.
            if (svi.Length == 2)
            {
                addition	= svi[1].TrimEnd(new char[] { ' ', ')' });
                bold		= svi[0];
            }
            else
            {
                addition	= "";
                bold		= _lastMouseDownItem.ToolTipText;
            }

            string	boldTitle;

            // The bold title comes from a fixed resource for each known item and falls back to the
            // item's own Text.
            if (_lastMouseDownItem == searchBoxHost)
            {
                boldTitle	= Language.StringResources.searchForm_Control_toolTip_searchBoxBold;
                addition	+= Language.StringResources.searchForm_Control_toolTip_statusFilenameExtraPart + addition + Language.StringResources.searchForm_Control_toolTip_statusFilenameExtraPartEnding;
            }
            else if (_lastMouseDownItem == toolStripSplitButton1)
            {
                boldTitle	= Language.StringResources.searchForm_Control_toolTip_searchBold;
                addition	+= Language.StringResources.searchForm_Control_toolTip_indexTitleLabelExtra;
            }
            else if (_lastMouseDownItem == toolStripButton5)
            {
                // While searching, toolStripButton5 also gets replacement body text.
                if (_searching)
                {
                    boldTitle	= Language.StringResources.searchForm_Control_toolTip_definitionTitleBold;
                    bold		= Language.StringResources.searchForm_Control_toolTip_definitionTitleExtra;                
                }
                else
                    boldTitle	= Language.StringResources.searchForm_Control_toolTip_linkTitleBold;
            }
            else if (_lastMouseDownItem == toolStripButton8)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_indexes;
            else if (_lastMouseDownItem == toolStripButton6)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_next;
            else if (_lastMouseDownItem == toolStripButton7)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_previous;
            else if (_lastMouseDownItem == zoomLabel ||
                     _lastMouseDownItem == zoomTrackBar)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_nextPrev;
            else if (_lastMouseDownItem == optionButton1)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_nextSame;
            else if (_lastMouseDownItem == optionButton3)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_prevSame;
            else if (_lastMouseDownItem == optionButton2)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_nextFileShowDef;
            else if (_lastMouseDownItem == optionButton4)	boldTitle	= Language.StringResources.searchForm_Control_toolTipBold_prevFileShowDef;
            else boldTitle	= _lastMouseDownItem.Text;

            SolidBrush boldBrush        = new SolidBrush(_isDark ? Color.FromArgb(220,220,220) : SystemColors.InfoText);
            Font       fileBoldFont     = new Font(e.Font, FontStyle.Bold);
            e.Graphics.DrawString(boldTitle, fileBoldFont, boldBrush, 31, 11);

            if (addition != "")
            {
                // The grey addition starts just after the measured width of the bold title, at x =
                // 32 + width + 2.
                int width            = (int)e.Graphics.MeasureString(boldTitle, fileBoldFont).Width;
                SolidBrush brushAdd  = new SolidBrush(_isDark ? Color.FromArgb(192,192,192) : Color.FromArgb(96, 96, 96));
                e.Graphics.DrawString(addition, e.Font, brushAdd, (32+width+2), 11);
                brushAdd.Dispose();
            }

            // The body sits at y 29, or lower when the DPI is above 100; e.g. 144 DPI gives 11 +
            // 18 * 144 / 100 = 11 + 25 = 36 in integer arithmetic.
            int    topOfBody = 29;
            if (_getDpi() > 100)
                topOfBody    = 11 + (18 * _getDpi() / 100);

            e.Graphics.DrawString(bold, e.Font, boldBrush, 31, topOfBody);

            // Every brush, pen and font created in this handler is disposed, since they hold GDI
            // resources and the handler runs on every draw.
            brushIfNeeded.Dispose();
            borderPen.Dispose();
            boldBrush.Dispose();
            fileBoldFont.Dispose();
        }



		/// <summary>
		/// Reads one colour from the IDE's font and colour items, trying name first and then
		/// altName if altName isn't empty. defaultColor is kept if both lookups fail or items is
		/// null, and isForeground picks which of the entry's two colours is read. Failures are
		/// logged, not thrown.
		/// </summary>
		private static Color
		toColour(FontsAndColorsItems items, string name, string altName, uint defaultColor, bool isForeground)
		{
			// defaultColor uses the same layout as the IDE value, with blue in the high byte and
			// red in the low one; e.g. 0x123456 becomes red 0x56, green 0x34 and blue 0x12, with
			// full alpha.
			uint	dw	= defaultColor;

			if (items != null)
			{
				try
				{
					dw = isForeground ? items.Item(name).Foreground : items.Item(name).Background;
				}
				catch
				{
					// An empty altName means there is no second name to try.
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

		/// <summary>
		/// Fills the static _colours table shared by every SearchForm; with a null dte2, every
		/// entry gets its default. Raw strings fall back to the string entry, and HTML attribute
		/// names to an alternative name.
		/// </summary>
		public static
		void					loadVSColours(DTE2 dte2)
		{
			FontsAndColorsItems	items	= null;

			// The items object comes from the text editor's font and colour properties.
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
			// The only entry read as a background colour; all the others are foregrounds.
			_colours[Colour.PlainTextBackground] = toColour(items, Language.StringResources.searchForm_Control_toColour_plainBackgroundColour, "", 0xFFFFFF, false);
		}

		/// <summary>
		/// Applies the hit font setting. For the editor choice it rebuilds _boldFont and its GDI
		/// handle from the IDE's editor font at Settings.hitFontSize; for any other choice only
		/// indexLabel changes, to 8 points.
		/// </summary>
		public void
		loadEditorFont(DTE2 dte2)
		{
			if (Settings.hitFont == HitFont.Editor)
			{
				// The previous handle and font are released before being replaced, so calling this
				// again doesn't leave old GDI objects behind.
				if (_boldHFont != IntPtr.Zero)
					NativeMethods.DeleteObject(_boldHFont);
				_boldHFont	= IntPtr.Zero;

				if (_boldFont != null)
					_boldFont.Dispose();
				_boldFont	= null;

				// Failures are swallowed, and both fields then stay cleared as null and
				// IntPtr.Zero, so code that uses them must allow for that.
				try
				{
					// get the user's font preferences
					string	fontname	= (string) dte2.get_Properties(Language.StringResources.searchForm_Control_loadEditorFont_fontsAndTextProp, Language.StringResources.searchForm_Control_loadEditorFont_textEditorProp).Item(Language.StringResources.searchForm_Control_loadEditorFont_fontPassForVisualStudio).Value;

					// make our own font based on the user's choices
					_boldFont	= new Font(fontname, Settings.hitFontSize);
					// _boldHFont is a GDI handle made from _boldFont and is freed with
					// DeleteObject at the top of the next call.
					_boldHFont		= _boldFont.ToHfont();
				}
				catch
				{
				}

				// The status label is 2 points smaller than the hit font but never under 8; e.g.
				// 12 gives 10, and 9 gives 8.
				float	size	= Math.Max(8, Settings.hitFontSize - 2);
				indexLabel.Font	= new Font(indexLabel.Font.FontFamily, size);
			}
			else
				indexLabel.Font	= new Font(indexLabel.Font.FontFamily, 8);
		}



		/// <summary>
		/// Reloads colours and font from the IDE, then recolours the whole panel for a light or
		/// dark theme. loadVSColours must run first, since everything below reads _colours.
		/// </summary>
		public void
		setUpColours(DTE2 dte2)
		{
			loadVSColours(dte2);
			loadEditorFont(dte2);

			// update both their existing colours
            resultsList.BackColor = _colours[Colour.PlainTextBackground];
            resultsList.ForeColor = _colours[Colour.PlainText];

            // Invalidate makes the list repaint with the new colours.
            resultsList.Invalidate();

			// decide if the IDE has a dark theme
			Color	ideBackColor	= _colours[Colour.PlainTextBackground];
			// Dark is judged two ways. From IDE major version 11 on, the editor background must
			// have red, green and blue all under 128; with no DTE or an older version, the system
			// control colour is checked the same way. E.g. version "17.0" splits to "17", and a
			// background of (30, 30, 30) counts as dark.
			_isDark	= dte2 != null && int.Parse(dte2.Version.Split(new char[]{' ', '.', ','})[0]) >= 11 && ideBackColor.R < 128 && ideBackColor.G < 128 && ideBackColor.B < 128 ||
					  (dte2 == null || int.Parse(dte2.Version.Split(new char[]{' ', '.', ','})[0]) < 11) && SystemColors.Control.R < 128 && SystemColors.Control.G < 128 && SystemColors.Control.B < 128;

			// set this form up to run the right way
			Color	background	= _isDark ? _darkToolbarBG : SystemColors.Control;
			Color	foreground	= _isDark ? _darkToolbarFG : SystemColors.ControlText;

			this.BackColor							= background;
            this.ForeColor							= foreground;
			contextMenuStrip1.ForeColor	= foreground;
			contextMenuStrip1.BackColor	= _isDark ? _darkMenuBG : SystemColors.Control;

            // blend in the form nicely
			toolStrip.RenderMode	= _isDark ? ToolStripRenderMode.Professional : ToolStripRenderMode.System;
			// A new renderer is set on every call, so switching theme takes effect.
			toolStrip.Renderer		= _isDark ? (ToolStripRenderer) new DarkToolStripRenderer() : (ToolStripRenderer) new ToolStripSystemRenderer();
			toolStrip.BackColor		= background;
			toolStrip.ForeColor		= foreground;

			// Top-level items take the panel colours, and drop-down buttons also recolour their
			// child items.
			foreach (ToolStripItem item in toolStrip.Items)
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
				else if (item == indexLabel && !_isDark)
					item.ForeColor	= SystemColors.GrayText;	// don't display blue grey - looks like a link
			}

			contextMenuStrip2.ForeColor		= foreground;
			contextMenuStrip2.BackColor		= _isDark ? _darkMenuBG : SystemColors.Menu;
            searchBoxHost.Panel.ForeColor= foreground;
            searchBoxHost.Panel.BackColor= background;

			searchBox.BackColor				= _isDark ? _darkControlBG : SystemColors.ControlLightLight;
			searchBox.Colourise();

			// light theme and dark theme icons
			toolStripButton8.Image			= _isDark ? Resources.dark_tab					: Resources.tab;
			toolStripSplitButton1.Image			= _isDark ? Resources.dark_magnifier			: Resources.magnifier;
			toolStripButton5.Image	= _isDark ? Resources.dark_clear_search			: Resources.table_delete_modified;
			toolStripLabel1.Image		= _isDark ? Resources.dark_lightbulb			: Resources.lightbulb;
			toolStripButton1.Image			= _isDark ? Resources.dark_velvotec_next_single		: Resources.velvotec_next_single;
			toolStripButton2.Image		= _isDark ? Resources.dark_velvotec_previous_single	: Resources.velvotec_previous_single;
			toolStripButton3.Image		= _isDark ? Resources.dark_velvotec_next_double		: Resources.velvotec_next_double;
			toolStripButton4.Image		= _isDark ? Resources.dark_velvotec_previous_double	: Resources.velvotec_previous_double;
			toolStripDropDownButton2.Image	= _isDark ? Resources.dark_cog					: Resources.cog;

            // label1 stays black unless Windows high-contrast mode is on, in which case it follows
            // the theme foreground.
            label1.ForeColor	= System.Windows.Forms.SystemInformation.HighContrast ? foreground : Color.Black;
        }

	}
}
