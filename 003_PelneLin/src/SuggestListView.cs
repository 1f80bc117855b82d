using System;
using System.Windows.Forms;
using System.Security;
using System.Drawing;
using System.Security.Permissions;

namespace PelneLin
{
    class SuggestListView : zz75z // This is a ListView that catches mouse clicks and sends them to the mother ship
    {
        static public IntPtr parentHandle = (IntPtr)0;
        Point lastMousePosition;
        SearchForm searchForm;

        public SuggestListView(SearchForm searchForm)
        {
            this.searchForm = searchForm;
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
                cp.Parent = parentHandle; // Attach our window to our Parent on creation.
                cp.Style = unchecked((int)(0x80000000 | 0x4000 | 0x8 | 0x1));
                cp.ExStyle = 512;
                return cp;
            }
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (zz59z.Disabled) return;
            try
            {
                if (m.Msg == 33/*WM_MOUSEACTIVATE*/)
                {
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
                    lastMousePosition.X = (int)m.LParam & 0xFFFF;
                    lastMousePosition.Y = ((int)m.LParam >> 16) & 0xFFFF;
                    base.WndProc(ref m);
                }
                else base.WndProc(ref m);
            }
            catch (Exception ee)
            {
                zz59z.ReportFatal(ee);
            }
        }
    }
}
