/*
 * Subclasses a list view's header control and handles background erasing, scrolling and key
 * routing for the SearchForm that hosts it. On WM_CREATE it swaps the header's window procedure
 * for NewWndFunc, which turns header clicks, entry and leaving into calls on SearchForm's tool
 * strip handlers. On WM_CREATE it also installs a thread-wide WH_GETMESSAGE hook unless an
 * instance already has one. ESS_GetMsgProc swallows certain key combinations aimed at the search
 * or filter box and reposts them as a registered message to the hooking list view, whose WndProc
 * passes them to SearchForm.onSearchBoxKeyMessage. attachSearchForm must run first, since the hook
 * reads the static box references it stores. WM_DESTROY undoes the subclassing and, on the
 * installing instance, removes the hook.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
    // A derived list view class that tracks mouse activity on its header and filters special case key combinations
    class SearchTextBox : DoubleBufferedListView
    {
        private const int WM_CREATE = 0x0001;
        private const int WM_DESTROY = 0x0002;
        private const int WM_ERASEBKGND = 0x0014;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_VSCROLL = 0x0115;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_MOUSEHOVER = 0x02A1;
        private const int WM_MOUSELEAVE = 0x02A3;
        /// <summary>
        /// Both are offsets from LVM_FIRST 0x1000: 0x101F is +31 and 0x1027 is +39.
        /// </summary>
        private const uint LVM_GETHEADER = 0x101F;
        private const int LVM_GETTOPINDEX = 0x1027;
        /// <summary>
        /// Index passed to SetWindowLong to replace a window procedure.
        /// </summary>
        private const int GWL_WNDPROC = -4;
        private const int WH_GETMESSAGE = 3;

        private SearchForm searchForm;
        /// <summary>
        /// Above zero only while base handling of WM_MOUSEHOVER or WM_MOUSEMOVE is running, nested
        /// calls included.
        /// </summary>
        public int countRecursive;
        /// <summary>
        /// While true, LVM_GETTOPINDEX is answered with 0 without reaching the base list view.
        /// </summary>
        public bool mouseWillHideText;
        /// <summary>
        /// Holding the delegate in a field stops the garbage collector from freeing it while the
        /// native header still calls through it.
        /// </summary>
        private NativeMethods.WndProcDelegate callbackDelegate;
        /// <summary>
        /// Set on the first header mouse move and cleared on WM_MOUSELEAVE, so MouseEnter fires
        /// once per visit rather than once per move.
        /// </summary>
        private bool mouseIsMovingOutsideClientArea;

        /// <summary>
        /// Header's previous window procedure; every header message is forwarded to it, and
        /// WM_DESTROY puts it back.
        /// </summary>
        private IntPtr origProc = IntPtr.Zero;

        public SearchTextBox()
        {
        }

        /// <summary>
        /// Header-relative coordinates of the last left click, -1 until the first click.
        /// </summary>
        public int mouseX = -1;
        public int mouseY = -1;

        /// <summary>
        /// Static, so every instance shares a single hook; actualHWND is the list view that
        /// installed it and receives the reposted keys.
        /// </summary>
        private static int g_hhookMsg = 0;
        private static IntPtr actualHWND = IntPtr.Zero;
        private static Control s_searchBox = null;
        private static Control s_filterBox = null;
        private static NativeMethods.HookProc messageFilterDelegate = null;
        /// <summary>
        /// Registering by name gives a message ID outside the standard range, so it cannot clash
        /// with real window messages.
        /// </summary>
        private static uint messageFromOffset = NativeMethods.RegisterWindowMessage("SearchTextBox_KeyFromHook");
        /// <summary>
        /// MSG time stamp of the last reposted key; a second match with the same time is still
        /// swallowed but not posted again.
        /// </summary>
        private static uint lastMessageSent = 0;

        /// <summary>
        /// The box references are static, so the last call decides which boxes the hook checks for
        /// all instances.
        /// </summary>
        public void attachSearchForm(SearchForm searchForm)
        {
            this.searchForm = searchForm;
            s_searchBox = this.searchForm.searchBox;
            s_filterBox = this.searchForm.filterBox;
        }

        protected IntPtr NewWndFunc(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
        {
            if (Msg == WM_LBUTTONDOWN)
            {
                // The low word is x and the high word is y: lParam 0x00140032 gives x 50 and y 20.
                mouseX = ((int)lParam) & 0xffff;
                mouseY = ((int)lParam) >> 16 & 0xffff;
                if (searchForm != null)
                {
                    // Passing hiddenLabelForHeader as sender makes SearchForm treat header events
                    // as if they came from that tool strip item.
                    searchForm.toolStripItem_MouseDown(searchForm.hiddenLabelForHeader, null);
                }
            }
            else if (Msg == WM_MOUSEMOVE)
            {
                if (!mouseIsMovingOutsideClientArea)
                {
                    mouseIsMovingOutsideClientArea = true;
                    if (searchForm != null)
                    {
                        searchForm.toolStripItem_MouseEnter(searchForm.hiddenLabelForHeader, null);
                    }
                }
            }
            else if (Msg == WM_MOUSELEAVE)
            {
                mouseIsMovingOutsideClientArea = false;
                if (searchForm != null)
                {
                    searchForm.toolStripItem_MouseLeave(searchForm.hiddenLabelForHeader, null);
                }
            }

            // Every message, handled or not, still reaches the original procedure, so the header
            // keeps its normal behaviour.
            return NativeMethods.CallWindowProc(origProc, hWnd, Msg, wParam, lParam);
        }

        protected override void WndProc(ref Message m)
        {
            // With crash reporting disabled, all custom handling is skipped: no header
            // subclassing, no hook, no custom erase or key routing.
            if (CrashDialog.Disabled)
            {
                base.WndProc(ref m);
                return;
            }

            try
            {
                if (m.Msg == WM_CREATE)
                {
                    // Base runs first so the window and its header exist before LVM_GETHEADER asks
                    // for the header.
                    base.WndProc(ref m);

                    // Redirect the header control's WndProc function to this class
                    IntPtr WndProcReplacementTargetHandle = NativeMethods.SendMessage(this.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
                    if (WndProcReplacementTargetHandle != IntPtr.Zero)
                    {
                        callbackDelegate = new NativeMethods.WndProcDelegate(NewWndFunc);
                        // SetWindowLong returns the procedure it replaced, which becomes origProc.
                        origProc = NativeMethods.SetWindowLong(WndProcReplacementTargetHandle, GWL_WNDPROC, callbackDelegate);
                    }
                    if (messageFilterDelegate == null)
                    {
                        messageFilterDelegate = new NativeMethods.HookProc(SearchTextBox.ESS_GetMsgProc);
                        // The hook is limited to this UI thread, so the module handle is zero and
                        // it sees only messages this thread retrieves.
                        g_hhookMsg = NativeMethods.SetWindowsHookEx_GetMessage(
                            WH_GETMESSAGE,
                            SearchTextBox.messageFilterDelegate,
                            IntPtr.Zero,
                            AppDomain.GetCurrentThreadId());

                        actualHWND = this.Handle;
                    }
                }
                else if (m.Msg == WM_DESTROY)
                {
                    // Put back the original proc
                    IntPtr WndProcReplacementTargetHandle =
                        NativeMethods.SendMessage(this.Handle, LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);

                    if (WndProcReplacementTargetHandle != IntPtr.Zero)
                    {
                        NativeMethods.SetWindowLong(WndProcReplacementTargetHandle, GWL_WNDPROC, origProc);
                    }

                    // Only the installing instance removes the hook; afterwards the next instance
                    // created can install it again.
                    if (g_hhookMsg != 0 && actualHWND == this.Handle)
                    {
                        NativeMethods.UnhookWindowsHookEx(g_hhookMsg);
                        g_hhookMsg = 0;
                        messageFilterDelegate = null;
                        actualHWND = IntPtr.Zero;
                    }

                    base.WndProc(ref m);
                }
                else if (m.Msg == WM_ERASEBKGND)
                {
                    if (SearchForm._colours.Count == 0)
                        SearchForm.loadVSColours(null);
                    GDI.RECT rc;
                    NativeMethods.GetClientRect(this.Handle, out rc);
                    Rectangle clientRect = rc.ToRectangle();

                    // Base is not called, so the area under the items is never erased; only the
                    // strip right of the columns and below the last item is filled.
                    using (Graphics graphics = Graphics.FromHwnd(this.Handle))
                    {
                        using (Brush windowBackgroundBrush = new SolidBrush(SearchForm._colours[Colour.PlainTextBackground]))
                        {
                            if (Items.Count == 0)
                                graphics.FillRectangle(windowBackgroundBrush, clientRect);
                            else
                            {
                                // Example: columns of 100, 200, 50 and 300 give 650, so with an
                                // 800-pixel client width a 150-pixel strip from x = 650 is filled.
                                int columnsWidth =
                                    this.Columns[Cols.FOLDER].Width +
                                    this.Columns[Cols.FILE].Width +
                                    this.Columns[Cols.LINE].Width +
                                    this.Columns[Cols.HIT].Width;
                                if (columnsWidth < clientRect.Width)
                                    graphics.FillRectangle(windowBackgroundBrush, columnsWidth, 0, clientRect.Width - columnsWidth, clientRect.Height);
                                var lastItemRect = this.GetItemRect(this.Items.Count - 1);
                                if (lastItemRect.Bottom < clientRect.Bottom)
                                    graphics.FillRectangle(windowBackgroundBrush, 0, lastItemRect.Bottom, clientRect.Width, clientRect.Height - lastItemRect.Bottom);
                            }
                        }
                    }
                }
                else if ((m.Msg == WM_VSCROLL) ||
                         (m.Msg == WM_KEYDOWN) ||
                         (m.Msg == WM_MOUSEWHEEL))
                {
                    // Scrolling, keys and the wheel all count as activity on the parent, which
                    // must be a SearchForm; a scrollbar action also takes focus so that later keys
                    // reach the list.
                    if (m.Msg == WM_VSCROLL)
                    {
                        if (!this.Focused)
                            this.Focus();
                    }
                    ((SearchForm)this.Parent).onActivity();

                    base.WndProc(ref m);
                }
                else if (m.Msg == LVM_GETTOPINDEX && mouseWillHideText)
                {
                    // Callers asking for the top visible row get 0 while mouseWillHideText is set.
                    m.Result = IntPtr.Zero;
                }
                else if (m.Msg == messageFromOffset && this.searchForm != null)
                {
                    // WParam carries the virtual key and LParam the modifier bits posted by the
                    // hook (1 Alt, 2 Ctrl, 4 Shift).
                    this.searchForm.onSearchBoxKeyMessage((Keys)(int)m.WParam, m.LParam);
                }
                else
                {
                    bool needDecrement = false;

                    if (m.Msg == WM_MOUSEHOVER || m.Msg == WM_MOUSEMOVE)
                    {
                        needDecrement = true;
                        countRecursive++;
                    }

                    base.WndProc(ref m);

                    if (needDecrement)
                    {
                        countRecursive--;
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is reported and swallowed, so the message may not have reached
                // base handling.
                CrashDialog.ReportNonFatal(exception);
            }
        }

        /// <summary>
        /// Runs for every message this thread takes from its queue, before the message is
        /// dispatched.
        /// </summary>
        public static int ESS_GetMsgProc(int nCode, IntPtr wParam, ref NativeMethods.MSG Msg)
        {
            // A negative nCode means the message must be passed on untouched.
            if (nCode >= 0)   // HC_ACTION
            {
                IntPtr pressedKey = Msg.WPARAM;
                // GetKeyState sets the high bit, making the result negative, when the key is down.
                bool altDown = NativeMethods.GetKeyState(NativeMethods.VK.VK_MENU) < 0;
                bool controlDown = NativeMethods.GetKeyState(NativeMethods.VK.VK_CONTROL) < 0;
                bool shiftDown = NativeMethods.GetKeyState(NativeMethods.VK.VK_SHIFT) < 0;
                // Because && binds tighter than ||, the search-box focus test covers the first
                // five groups together: Alt+Shift+P/Z/C/L, Alt+Delete, Ctrl+[ ] J K H L X, plain
                // F2 and plain Esc. The last group also matches when the filter box has focus. For
                // example, Ctrl+J is caught only in the search box, while Ctrl+PageUp is caught in
                // either box.
                if (((Msg.message == Msgs.WM_SYSKEYDOWN && ((pressedKey == (IntPtr)Keys.P) ||
                                                            (pressedKey == (IntPtr)Keys.Z) ||
                                                            (pressedKey == (IntPtr)Keys.C) ||
                                                            (pressedKey == (IntPtr)Keys.L))
                                    && !controlDown && shiftDown && altDown)
                        ||
                    (Msg.message == Msgs.WM_SYSKEYDOWN && (pressedKey == (IntPtr)Keys.Delete)
                                    && !controlDown && !shiftDown && altDown)
                        ||
                    (Msg.message == Msgs.WM_KEYDOWN && ((pressedKey == (IntPtr)Keys.OemOpenBrackets) ||
                                                        (pressedKey == (IntPtr)Keys.OemCloseBrackets) ||
                                                        (pressedKey == (IntPtr)Keys.J) ||
                                                        (pressedKey == (IntPtr)Keys.K) ||
                                                        (pressedKey == (IntPtr)Keys.H) ||
                                                        (pressedKey == (IntPtr)Keys.L) ||
                                                        (pressedKey == (IntPtr)Keys.X))
                                    && controlDown && !shiftDown && !altDown)
                        ||
                    (Msg.message == Msgs.WM_KEYDOWN && (pressedKey == (IntPtr)Keys.F2) && !controlDown && !shiftDown && !altDown)
                        ||
                    (Msg.message == Msgs.WM_KEYDOWN && (pressedKey == (IntPtr)Keys.Escape) && !controlDown && !shiftDown && !altDown))
                    && (s_searchBox != null && s_searchBox.Focused)
                    ||
                    (Msg.message == Msgs.WM_KEYDOWN
                    && ((s_searchBox != null && s_searchBox.Focused) || (s_filterBox != null && s_filterBox.Focused))
                    && ((controlDown && shiftDown && !altDown && (pressedKey == (IntPtr)Keys.F4))
                    || (controlDown && !shiftDown && !altDown &&
                          ((pressedKey == (IntPtr)Keys.T)
                        || (pressedKey == (IntPtr)Keys.F4)
                        || (pressedKey == (IntPtr)Keys.D0)
                        || (pressedKey == (IntPtr)Keys.NumPad0)
                        || (pressedKey == (IntPtr)Keys.Prior) // Page up
                        || (pressedKey == (IntPtr)Keys.Next) // Page down
                    )
                    ))))
                {
                    // Mark the message for deletion.
                    Msg.message = Msgs.WM_NULL;
                    // A message the hook sees more than once, with the same time stamp, is posted
                    // only once.
                    if (lastMessageSent != Msg.TIME)
                    {
                        lastMessageSent = Msg.TIME;
                        // Example: Ctrl+Shift gives 2 | 4 = 6.
                        int modifierFlags =
                            ((altDown ? 1 : 0) |
                            (shiftDown ? 4 : 0) |
                            (controlDown ? 2 : 0));
                        NativeMethods.PostMessage(actualHWND, messageFromOffset, pressedKey, (IntPtr)modifierFlags);
                    }
                }
            }
            // The hook chain is always continued; a swallowed message goes on as WM_NULL, which no
            // window acts on.
            return NativeMethods.CallNextHookEx_GetMessage(g_hhookMsg, nCode, wParam, ref Msg);
        }
    }
}
