/*
 * Turns an index status code and its numbers into the search window's status-label text and
 * tooltip, and supplies the colours for the dark theme's tool strip and menus.
 * IndexStateForSearchPanel holds the same four values that showStatus takes, so a kept state can
 * be passed straight back to it. The dark renderer's colour table gives no colour of its own: each
 * property returns one of SearchForm's static colour fields whenever it is read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	// One index's last reported status, as the search window's status label summarises them.
	internal class IndexStateForSearchPanel
	{
		/// <summary>
		/// These fields hold showStatus's arguments in the same order: _textArg1 goes into the
		/// label text, and _tipArg1 and _tipArg2 go into the tooltip.
		/// </summary>
		public SearchFormStatusText _stType;
		public int _textArg1;
		public int _tipArg1;
		public int _tipArg2;
	}

	/////////////////////////////////////////////////////////////////////////////////////////
	// SearchFormStatus
	//
	// Description:
	//   The status label's text and tooltip for an index status.
	/////////////////////////////////////////////////////////////////////////////////////////
	internal class SearchFormStatus
	{
		/// <summary>
		/// Every case sets both strings. Only some cases use the numbers: textArg1 is read for
		/// AWAITING_DISK_SPACE and INEXCLUDING, and tipArg1 and tipArg2 for SCANNING and INDEXING.
		/// </summary>
		public static void showStatus(SearchFormStatusText which, int textArg1, int tipArg1, int tipArg2, ref string statusText, ref string toolTipText)
		{
			switch (which)
			{
				case SearchFormStatusText.NO_INDEX_LOADED:
					statusText = "No index";
					toolTipText = "No index is open for this solution.";
					break;
				case SearchFormStatusText.INDEX_OPENED:
					statusText = "Index opened";
					toolTipText = "The index is open and is being checked against the files.";
					break;
				case SearchFormStatusText.UP_TO_DATE:
					statusText = "Up to date";
					toolTipText = "The index holds every file.";
					break;
				case SearchFormStatusText.AWAITING_DISK_SPACE:
					statusText = "Waiting for disk space";
					// textArg1 is shown in megabytes, so 500 gives "until 500 MB of disk space is
					// free."
					toolTipText = "Indexing has paused until " + textArg1 + " MB of disk space is free.";
					break;
				case SearchFormStatusText.RETRYING:
					statusText = "Retrying";
					toolTipText = "The index could not be written to; trying again.";
					break;
				case SearchFormStatusText.OPTIMIZING_INDEX:
					statusText = "Optimizing";
					toolTipText = "The index is being optimized.";
					break;
				case SearchFormStatusText.INDEX_OPTIMIZED:
					statusText = "Optimized";
					toolTipText = "The index has been optimized.";
					break;
				case SearchFormStatusText.SCANNING:
					statusText = "Scanning...";
					toolTipText = "Looking for changed files: " + tipArg1 + " found, " + tipArg2 + " checked.";
					break;
				case SearchFormStatusText.INDEXING:
					statusText = "Indexing...";
					// For example, tipArg1 3 and tipArg2 7 give "Indexing changed files: 3 done, 7
					// to go."
					toolTipText = "Indexing changed files: " + tipArg1 + " done, " + tipArg2 + " to go.";
					break;
				case SearchFormStatusText.INEXCLUDING:
					// The percentage goes into the label itself rather than the tooltip, so
					// textArg1 40 shows "Updating inclusions 40%".
					statusText = "Updating inclusions " + textArg1 + "%";
					toolTipText = "Applying the changed inclusions and exclusions.";
					break;
				// Any value not listed above falls back to "Ready" with an empty tooltip.
				default:
					statusText = "Ready";
					toolTipText = "";
					break;
			}
		}
	}

	// The tool strip's look in the dark theme.
	internal class DarkToolStripRenderer : ToolStripProfessionalRenderer
	{
		public DarkToolStripRenderer()
			: base(new DarkColours())
		{
			// The strip is drawn with square corners against its flat dark background.
			RoundedEdges = false;
		}

		/// <summary>
		/// The text colour is replaced before the base class draws the text, so every toolbar and
		/// menu item uses the dark foreground whatever its own ForeColor is.
		/// </summary>
		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			e.TextColor = SearchForm._darkToolbarFG;
			base.OnRenderItemText(e);
		}

		/// <summary>
		/// Each gradient's begin, middle and end return the same colour, so the gradients paint
		/// flat.
		/// </summary>
		private class DarkColours : ProfessionalColorTable
		{
			public override Color ToolStripGradientBegin { get { return SearchForm._darkToolbarBG; } }
			public override Color ToolStripGradientMiddle { get { return SearchForm._darkToolbarBG; } }
			public override Color ToolStripGradientEnd { get { return SearchForm._darkToolbarBG; } }
			public override Color ToolStripBorder { get { return SearchForm._darkToolbarBG; } }
			public override Color ToolStripDropDownBackground { get { return SearchForm._darkMenuBG; } }
			public override Color ImageMarginGradientBegin { get { return SearchForm._darkMenuBG; } }
			public override Color ImageMarginGradientMiddle { get { return SearchForm._darkMenuBG; } }
			public override Color ImageMarginGradientEnd { get { return SearchForm._darkMenuBG; } }
			public override Color MenuItemSelected { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color MenuItemBorder { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color ButtonSelectedHighlight { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color ButtonSelectedGradientBegin { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color ButtonSelectedGradientMiddle { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color ButtonSelectedGradientEnd { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color ButtonCheckedGradientBegin { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color ButtonCheckedGradientMiddle { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color ButtonCheckedGradientEnd { get { return SearchForm._darkMenuSelectedBG; } }
			public override Color SeparatorDark { get { return SearchForm._darkToolstripSeparator; } }
			public override Color SeparatorLight { get { return SearchForm._darkToolstripSeparator; } }
		}
	}
}
