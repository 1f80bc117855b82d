using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// SearchTabControl
	//
	// Description:
	//   The search tabs above the results; each TabPage's Tag is its SearchContext.
	/////////////////////////////////////////////////////////////////////////////////////////
	public class SearchTabControl : TabControl
	{
		public SearchTabControl()
		{
			ShowToolTips = true;
			SizeMode = TabSizeMode.Normal;
		}

		// Tab padding for the display's DPI.
		public void setDpi(int dpi)
		{
			// Padding scales with DPI by integer division, so at 144 DPI it becomes (9, 4), the
			// 4.5 truncated.
			Padding = new Point(6 * dpi / 96, 3 * dpi / 96);
		}
	}
}
