using System;
using System.Windows.Forms;
using System.Security;
using System.Drawing;
using System.Security.Permissions;

namespace PelneLin
{
    /// <summary>
    /// The suggestion list under the search box. On Windows it is a popup that never takes
    /// activation, so the search box keeps the focus.
    /// </summary>
    class SuggestListView : DoubleBufferedListView, IMessageFilter // This is a ListView that catches mouse clicks and sends them to the mother ship
    {
        /// <summary>
        /// Must be set before the handle is created, since CreateParams reads it.
        /// </summary>
        static public IntPtr parentHandle = (IntPtr)0;
        Point lastMousePosition;
        SearchForm searchForm;

        public SuggestListView(SearchForm searchForm)
        {
            this.searchForm = searchForm;
            if (Environment.OSVersion.Platform == PlatformID.Unix) Application.AddMessageFilter(this);
        }

        // Off Windows, where the list is a child of the search window and gets no WM_MOUSEACTIVATE, a click on its
        // items is taken and eaten here, before it can move the focus from the search box (which closes the list).
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            Control clicked = Control.FromHandle(m.HWnd);
            if (m.Msg != 0x201/*WM_LBUTTONDOWN*/ || clicked == null || (clicked != this && clicked.Parent != this)) return false;
            // The click's LParam holds x in its low word and y in its high word, in the clicked
            // control's client space. Going through screen space turns them into this list's
            // coordinates when a child was hit.
            lastMousePosition = PointToClient(clicked.PointToScreen(new Point((int)m.LParam & 0xFFFF, ((int)m.LParam >> 16) & 0xFFFF)));
            // The click is replayed as WM_MOUSEACTIVATE through WndProc, so both platforms share
            // one selection path. Returning true eats the original click.
            System.Windows.Forms.Message activate = System.Windows.Forms.Message.Create(Handle, 33/*WM_MOUSEACTIVATE*/, IntPtr.Zero, IntPtr.Zero);
            WndProc(ref activate);
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            Application.RemoveMessageFilter(this);
            base.Dispose(disposing);
        }

        // A borderless list without headers, drawn double-buffered.
        public void setupAppearance()
        {
            HeaderStyle = ColumnHeaderStyle.None;
            BorderStyle = BorderStyle.FixedSingle;
            MultiSelect = false;
            HideSelection = false;
            EnableDoubleBuffering();
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                if (Environment.OSVersion.Platform == PlatformID.Unix) return cp; // off Windows the list is a child of the search window (Mono leaves this popup unmapped)
                cp.Parent = parentHandle; // Attach our window to our Parent on creation.
                // As WS_POPUP it is a top-level window owned by parentHandle, so it can reach past
                // the edge of the search form.
                cp.Style = unchecked((int)(WindowStyles.WS_POPUP | WindowStyles.LVS_NOCOLUMNHEADER | WindowStyles.LVS_SHOWSELALWAYS | WindowStyles.LVS_REPORT));
                cp.ExStyle = 512;
                return cp;
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // While this is set, every message is dropped, painting included.
            if (CrashDialog.Disabled) return;
            try
            {
                if (m.Msg == 33/*WM_MOUSEACTIVATE*/)
                {
                    // The click is eaten and the window not activated, so the selection is made
                    // here from the last known mouse position.
                    m.Result = (IntPtr)4 /*MA_NOACTIVATEANDEAT*/;
                    ListViewItem lvi = this.HitTest(lastMousePosition).Item;
                    if (lvi != null)
                    {
                        this.Hide();
                        searchForm._onSuggestSelect(lvi.Text, true);
                    }
                }
                else if (m.Msg == 512)
                {
                    // This point is what the activate branch hit-tests, since that message carries
                    // no coordinates.
                    lastMousePosition.X = (int)m.LParam & 0xFFFF;
                    lastMousePosition.Y = ((int)m.LParam >> 16) & 0xFFFF;
                    base.WndProc(ref m);
                }
                else base.WndProc(ref m);
            }
            catch (Exception ee)
            {
                // Any exception is reported here rather than leaving WndProc.
                CrashDialog.ReportFatal(ee);
            }
        }
    }
}
