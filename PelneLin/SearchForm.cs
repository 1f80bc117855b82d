/*
 * Hosts a search panel made of a toolstrip with a search box, a results list and a tab control
 * whose pages each carry a SearchContext. setIndex binds a CompositeIndex: it clears the tabs,
 * restores saved tab history from a JSON file in the application-data folder, rebuilds the index
 * menus and starts a new suggestion thread. closeAllIndexes undoes this: it signals the background
 * threads through shared ManualResetEvents, closes the searcher, writes the tab history back to
 * that same JSON path and clears the tabs and caches. Widths are stored in 96-DPI units and scaled
 * by the current DPI whenever the toolstrip resizes. Most event handlers do nothing when
 * CrashDialog.Disabled is set, and send any exception to CrashDialog.ReportFatal.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZetaLongPaths;

using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.QueryParsers;
using Lucene.Net.Index;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using System.Runtime.InteropServices;
using EnvDTE80;
using Newtonsoft.Json;
using System.Security;

using System.IO;

using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using IServiceProvider = System.IServiceProvider;

namespace PelneLin
{
    public partial class SearchForm : UserControlWithSensibleFont
    {
        public ESSTextBox searchBox;

        /// <summary>
        /// Search box width in 96-DPI units, taken once in the constructor. _resizeHandler scales
        /// it back to the current DPI and then adds spare toolstrip space.
        /// </summary>
        protected int _searchBoxWidth96;

        private Addin _addin;
        private DTE2 dte;

        private CompositeIndex _index;

        /// <summary>
        /// True only while the constructor copies the saved option flags from Settings into the
        /// four option buttons.
        /// </summary>
        private bool _loadingSettings;

        private SuggestListView _suggestionList;

        private int _minCharsBeforeSearchingAsYouType;

        private bool _shouldSuggest;

        private SuggestRequest _suggestRequest;

        /// <summary>
        /// A new thread running suggestThread is created and started on every setIndex call.
        /// StopSuggestThread stops it only by setting _shutDownThread.
        /// </summary>
        private System.Threading.Thread _suggestThread;

        private ESSHitCollector _suggestTopDocCollector;

        private bool _searchAllFiles;

        private ResultsListState _resultsListState;

        private bool _useExactMatchSearch;

        private bool _supressCtrlASelectAll;

        /// <summary>
        /// Starts enabled for each new instance.
        /// </summary>
        private bool searchAsYouType = true;

        private Font _creditsHeadingFont;

        /// <summary>
        /// Native font handle, starting as IntPtr.Zero.
        /// </summary>
        private IntPtr _creditsHeadingHFont = IntPtr.Zero;

        private Font _creditsItemFont;

        private IntPtr _creditsItemHFont = IntPtr.Zero;

        private bool _perMonitorDpi;

        private Font _boldFont;

        /// <summary>
        /// Native bold font handle. The finalizer passes it to DeleteObject.
        /// </summary>
        private IntPtr _boldHFont = IntPtr.Zero;

        private IntPtr _linkHFont = IntPtr.Zero;

        private System.Windows.Forms.Timer _hoverTimer;

        private System.Windows.Forms.Timer _buttonReenableTimer;

        /// <summary>
        /// Starts at -1 before any hover has been recorded.
        /// </summary>
        private int _hoverIndex = -1;

        /// <summary>
        /// Static, so one value is shared by every SearchForm instance.
        /// </summary>
        public static bool _isDark;

        private ToolStripItem _lastMouseDownItem;

        /// <summary>
        /// Toolstrip width in 96-DPI units at which items show both image and text. _resizeHandler
        /// switches to image-only below this width.
        /// </summary>
        private int _normalToolStripWidth96;

        /// <summary>
        /// Toolstrip width in 96-DPI units with items counted in their image-only size.
        /// _resizeHandler uses it to share out spare width to the search box in the narrow layout.
        /// </summary>
        private int _reducedToolStripWidth96;

        private int _searchBoxPictureWidth96;

        private int _searchBoxPictureHeight96;

        /// <summary>
        /// Reset to zero together with _openFilePathnames in _removeAllTabs.
        /// </summary>
        private int _openFileCount;

        private const int tabTopOffset = 2;
        private const int tabLeftOffset = 2;

        /// <summary>
        /// setIndex sets this to -1 before clearing the tabs and then to the restored tab number.
        /// It is public so code outside this class can read or change it.
        /// </summary>
        public int _priorSelectedTabIndex;

        SearchContext _priorScopedContext;

        private bool _suppressAutoFocus;

        /// <summary>
        /// True only while setIndex is setting tabControl.SelectedIndex to the restored tab. It is
        /// reset in a finally block.
        /// </summary>
        private bool _openingTab;

        /// <summary>
        /// A 100 ms timer created in the constructor but not started there.
        /// </summary>
        private System.Windows.Forms.Timer _deferredTimer;

        private Point _searchBoxHitPosition;

        private uint _lastTickCount;

        private bool _pendingRefresh;

        /// <summary>
        /// Win32 message ids. The first two fetch the tooltip window of a list view and of a tab
        /// control. TTM_SETDELAYTIME with TTDT_AUTOPOP sets how many milliseconds a tooltip stays
        /// visible.
        /// </summary>
        private const uint LVM_GETTOOLTIPS = 0x104E;
        private const uint TCM_GETTOOLTIPS = 0x132D;
        private const uint TTM_SETDELAYTIME = 0x0403;
        private const int TTDT_AUTOPOP = 2;

        /// <summary>
        /// Designer container for components that need disposing.
        /// </summary>
        private IContainer components;

        private System.Windows.Forms.ColumnHeader lineNumHdr;
        private System.Windows.Forms.ColumnHeader textHdr;
        private System.Windows.Forms.ColumnHeader fileNameHdr;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// The results list, typed as SearchTextBox. The constructor passes this form to it through
        /// attachSearchForm.
        /// </summary>
        internal SearchTextBox resultsList;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.Timer timer3;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripSplitButton toolStripSplitButton1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton optionButton3;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem indexMenuItem3;
        private System.Windows.Forms.ToolStripLabel indexLabel;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Timer timer4;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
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
        private System.Windows.Forms.ToolStripButton toolStripButton6;
        private System.Windows.Forms.ToolStripButton toolStripButton7;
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
        private System.Windows.Forms.ColumnHeader pathNameHdr;
        private ToolStripTrackBar zoomTrackBar;
        private System.Windows.Forms.ToolStripLabel zoomLabel;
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

        public ToolStripLabel hiddenLabelForHeader;

        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem46;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem47;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem indexMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem indexMenuItem4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        /// <summary>
        /// Toolstrip host of the search box. The constructor takes its TextBox as searchBox and
        /// wires the search handlers to it.
        /// </summary>
        internal ESSToolStripTextBox searchBoxHost;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem48;
        private System.Windows.Forms.ToolStripButton optionButton2;
        private System.Windows.Forms.ToolStripButton optionButton4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem49;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem51;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem52;
        private System.Windows.Forms.ToolStripButton optionButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem53;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem54;
        private System.Windows.Forms.ToolStripMenuItem indexMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem indexMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem55;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem56;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private PictureBox searchBoxPicture;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private SearchTabControl tabControl;
        private TabPage firstTabPage;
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
        private Panel panel1;
        private Button button1;
        private Label label1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem70;

        /// <summary>
        /// ANSI entry point of the shell's ShellExecute, so the string arguments are marshalled as
        /// ANSI text.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "ShellExecuteA")]
        public static extern IntPtr ShellExecuteA(IntPtr hwnd, string operation, string file, string paramaters, string directory, int showCmd);

        /// <summary>
        /// Each instance takes the current value of the shared _instanceCount counter and
        /// increments it, so instances get ids 0, 1, 2 and so on in order of creation.
        /// </summary>
        private int _instanceId = _instanceCount++;
        private bool _firstLayout = true;
        /// <summary>
        /// Starts at 96, the baseline DPI that the *96 fields are measured against.
        /// </summary>
        private int _lastDpi = 96;
        private Point _lastMousePosition = new Point(0, 0);
        /// <summary>
        /// Coordination events, all created unsignalled. closeAllIndexes sets _shutDownThread,
        /// waits up to one second on _searchThreadFinished, then resets those two and
        /// _searchThreadStarted.
        /// </summary>
        private System.Threading.ManualResetEvent _searchThreadStarted = new System.Threading.ManualResetEvent(false);
        private System.Threading.ManualResetEvent _resultsReady = new System.Threading.ManualResetEvent(false);
        private System.Threading.ManualResetEvent _shutDownThread = new System.Threading.ManualResetEvent(false);
        private System.Threading.ManualResetEvent _searchThreadFinished = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Cleared whenever the index changes or is closed, so its entries never outlive the index
        /// they came from.
        /// </summary>
        private Dictionary<string, IndexStateForSearchPanel> _searchCache = new Dictionary<string, IndexStateForSearchPanel>();
        private string _terms = "";
        /// <summary>
        /// Result items keyed by document number. _clearResultsList empties only this map, while
        /// _clearSearchResultMaps also empties the index map below.
        /// </summary>
        private Dictionary<int, SearchFormResultItem> _searchResultByDocNum = new Dictionary<int, SearchFormResultItem>();
        private Dictionary<int, int> _searchResultIndexByDocNum = new Dictionary<int, int>();
        private string _lastSearchText = "";
        private string _suggestionPrefix = "";
        /// <summary>
        /// Keyed by a string. The constructor calls _getToolchIconFromExtension for a fixed list of
        /// encoded strings before any results are shown.
        /// </summary>
        private Dictionary<string, Icon> _iconForExt = new Dictionary<string, Icon>();
        private Dictionary<string, ESSIndexResultItem> _pathnameToResultsSettings = new Dictionary<string, ESSIndexResultItem>();

        /// <summary>
        /// Public activity signal, created unsignalled, with the time of the last restart beside
        /// it.
        /// </summary>
        public System.Threading.ManualResetEvent activityEvent = new System.Threading.ManualResetEvent(false);
        public DateTime activityRestartTime = DateTime.Now;

        /// <summary>
        /// Track bar width at 96 DPI. At 144 DPI the constructor makes it 70 * 144 / 96 = 105 px
        /// wide.
        /// </summary>
        private int _zoomTrackBarWidth96 = 70;
        /// <summary>
        /// Cleared in _removeAllTabs together with _openFileCount.
        /// </summary>
        private List<string> _openFilePathnames = new List<string>();
        private string _textEncoding = "";
        private List<int> _tabItemWidths = new List<int>();

        public SearchForm()
        {
            // When crash reporting has disabled the add-in, the constructor returns before
            // InitializeComponent, so none of the designer controls exist.
            if (CrashDialog.Disabled)
                return;

            try
            {
                // The logger is created only if no earlier code has set it.
                if (_log == null)
                    _log = log4net.LogManager.GetLogger(GetType());
                _log.Info(StringCipher.decode("TF5 aa1 xhP2 hrZhlbXmJnYB lca 15abV5dJw.."));

                // Must run before any of the designer fields below are used.
                InitializeComponent();

                _perMonitorDpi = Misc.lIsPerMonitorDpiAware();
                // With per-monitor DPI, the results list keeps only its top-left anchor, so
                // WinForms no longer stretches it when the control is resized.
                if (_perMonitorDpi)
                    resultsList.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                // The first tab gets a truncated title, a fresh SearchContext(0) as its Tag, and
                // the shared tab tooltip. Code that reads Tag as a SearchContext relies on every
                // tab carrying one.
                firstTabPage.Text = _truncatePathnameForDisplay(firstTabPage.Text);
                tabControl.TabPages[0].Tag = new SearchContext(0);
                tabControl.TabPages[0].ToolTipText = TAB_TOOLTIP;

                // One-shot timer: its Tick handler stops it, so toolStripButton5 is enabled again
                // 660 ms after the timer is started.
                _buttonReenableTimer = new System.Windows.Forms.Timer();
                _buttonReenableTimer.Tick += new EventHandler(_buttonReenableTimer_Tick);
                _buttonReenableTimer.Interval = 660;

                // The box's Click event is routed to _suggestionSearchBox_GotFocus, as well as the
                // key and text handlers.
                searchBox = searchBoxHost.TextBox;
                searchBox.SetRelations(this, searchBoxHost);
                searchBox.KeyDown += new KeyEventHandler(_searchBox_KeyDown);
                searchBox.PreviewKeyDown += new PreviewKeyDownEventHandler(_searchBox_PreviewKeyDown);
                searchBox.Click += new EventHandler(_suggestionSearchBox_GotFocus);
                searchBox.TextChanged += new EventHandler(searchBox_TextChanged);

                // Converts designer pixel sizes to 96-DPI units. A 200 px box at 144 DPI is stored
                // as (int)(200 / 1.5) = 133.
                _searchBoxWidth96 = (int)(searchBox.Size.Width / (_getDpi() / 96.0));
                _searchBoxPictureWidth96 = (int)(searchBoxPicture.Size.Width / (_getDpi() / 96.0));
                _searchBoxPictureHeight96 = (int)(searchBoxPicture.Size.Height / (_getDpi() / 96.0));

                // The zoom track bar is built in code. Its range comes from two Settings verbosity
                // constants and its value from Settings.verbosity. Its height stays a fixed 20 px,
                // while its width is scaled by DPI.
                zoomTrackBar = new ToolStripTrackBar();
                zoomTrackBar.Name = StringCipher.decode("XGhnbV5xb U1 rWlxkO1pr");
                zoomTrackBar.Minimum = Settings.verbosityStandardSmallJobs;
                zoomTrackBar.Maximum = Settings.verbosityStandardFastReadyJobs;
                // The value is set before ValueChanged is wired below, so building the control
                // does not clear the results list.
                zoomTrackBar.Value = Settings.verbosity;
                zoomTrackBar.Size = new Size((int)(_zoomTrackBarWidth96 * _getDpi() / 96.0), 20);
                zoomTrackBar.ToolTipText = zoomLabel.ToolTipText;
                zoomTrackBar.GotFocus += new EventHandler(zoomTrackBar_GotFocus);
                zoomTrackBar.ValueChanged += new EventHandler(zoomTrackBar_ValueChanged);
                // One method serves both Leave (EventHandler) and MouseUp (MouseEventHandler),
                // because its (object, EventArgs) signature is compatible with both delegate
                // types.
                zoomTrackBar.Leave += new EventHandler(zoomTrackBar_SaveSettings);
                zoomTrackBar.MouseUp += new MouseEventHandler(zoomTrackBar_SaveSettings);
                zoomTrackBar.MouseDown += new MouseEventHandler(toolStripItem_MouseDown);
                zoomTrackBar.MouseLeave += new EventHandler(toolStripItem_MouseLeave);
                zoomTrackBar.MouseEnter += new EventHandler(toolStripItem_MouseEnter);
                // The track bar is placed immediately after zoomLabel on the toolstrip.
                toolStrip.Items.Insert(toolStrip.Items.IndexOf(zoomLabel) + 1, zoomTrackBar);

                // Bracketing flag, true only while the saved option flags are copied into the
                // option buttons.
                _loadingSettings = true;
                optionButton1.Checked = Settings.isPhrase;
                optionButton2.Checked = Settings.isLoose;
                optionButton3.Checked = Settings.isCaseSensitive;
                optionButton4.Checked = Settings.isFuzzy;
                _loadingSettings = false;

                toolStrip.Resize += new EventHandler(toolStrip_Resize);

                // Normal width is 30 plus every item's width. Reduced width is 60 minus
                // zoomLabel's width plus every item's width, except that items of
                // toolStripButton8's or toolStripDropDownButton2's type are counted at
                // toolStripButton8's width. Both sums are in current-DPI pixels.
                _normalToolStripWidth96 = 30;
                _reducedToolStripWidth96 = 60 - zoomLabel.Width;
                IntPtr tooltipHandle;
                string trackerPrefix;
                foreach (ToolStripItem item in toolStrip.Items)
                {
                    _normalToolStripWidth96 += item.Width;
                    _reducedToolStripWidth96 += (item.GetType() == toolStripButton8.GetType() || item.GetType() == toolStripDropDownButton2.GetType()) ? toolStripButton8.Width : item.Width;
                }
                // Converts the sums to 96-DPI units. A sum of 630 px at 120 DPI becomes (int)(630
                // / 1.25) = 504.
                _normalToolStripWidth96 = (int)(_normalToolStripWidth96 / ((float)_getDpi() / 96.0));
                _reducedToolStripWidth96 = (int)(_reducedToolStripWidth96 / ((float)_getDpi() / 96.0));

                // The results list sits directly under the toolstrip and reaches to 3 px from the
                // control's right edge.
                resultsList.Top = toolStrip.Bottom;
                searchBox.GotFocus += new EventHandler(searchBox_GotFocus);
                toolStrip.GotFocus += new EventHandler(toolStrip_GotFocus);
                resultsList.GotFocus += new EventHandler(resultsList_GotFocus);
                resultsList.Size = new Size(this.Size.Width - resultsList.Location.X - 3, resultsList.Size.Height);

                _firstLayout = true;
                // Column widths are restored from Settings before _updateColumns runs.
                fileNameHdr.Width = Settings.columnWidthFile;
                lineNumHdr.Width = Settings.columnWidthNumber;
                pathNameHdr.Width = Settings.columnWidthFolder;
                _updateColumns();

                searchBox.LostFocus += new EventHandler(onLocationOrSizeChanged);

                // The encoded strings are passed to _getToolchIconFromExtension one by one, all
                // during construction.
                foreach (string ext in new string[] {
                    StringCipher.decode("J1xs"), StringCipher.decode("J29b"), StringCipher.decode("J29j"), StringCipher.decode("J2Nab1o."),
                    StringCipher.decode("J2Ns"), StringCipher.decode("J1w."), StringCipher.decode("J1xpaQ.."), StringCipher.decode("J1 xxcQ.."),
                    StringCipher.decode("J2E."), StringCipher.decode("J2FpaQ.."), StringCipher.decode("J2FxcQ.."), StringCipher.decode("J1xd"),
                    StringCipher.decode("J2te bHE."), StringCipher.decode("J 2tebA.."), StringCipher.decode("J 2tc"), StringCipher.decode("J2F tZmU."),
                    StringCipher.decode("J2FtZg.."), StringCipher.decode("J1xs bA.."), StringCipher.decode("J3Fm ZQ.."), StringCipher.decode("J3Fs ZQ.."),
                    StringCipher.decode("J3FsZW0."), StringCipher.decode("J1 p saQ.."), StringCipher.decode("J 1psaXE."), StringCipher.decode("J2J dZQ.."),
                    StringCipher.decode("J2hdZQ.."), StringCipher.decode("J 2 1xbQ.."), StringCipher.decode("J11oX A.."), StringCipher.decode("J11scA.."),
                    StringCipher.decode("J11saQ.."), StringCipher.decode("J2xl Zw.."), StringCipher.decode("J2 9caWtoYw.."), StringCipher.decode("J1xs aWtoYw.."),
                    StringCipher.decode("J29 b aWt oYw.."), StringCipher.decode("J2 9 jbGl raGM.") })
                    _getToolchIconFromExtension(ext);

                _updateControlStates();

                // Keep the tooltips of the results list and the tabs up for 15 seconds.
                tooltipHandle = NativeMethods.SendMessage(resultsList.Handle, LVM_GETTOOLTIPS, IntPtr.Zero, IntPtr.Zero);
                // A zero handle means the control has no tooltip window, so the delay is set only
                // when one exists.
                if (tooltipHandle != IntPtr.Zero)
                    NativeMethods.SendMessage(tooltipHandle, TTM_SETDELAYTIME, (IntPtr)TTDT_AUTOPOP, (IntPtr)15000);
                tooltipHandle = NativeMethods.SendMessage(tabControl.Handle, TCM_GETTOOLTIPS, IntPtr.Zero, IntPtr.Zero);
                if (tooltipHandle != IntPtr.Zero)
                    NativeMethods.SendMessage(tooltipHandle, TTM_SETDELAYTIME, (IntPtr)TTDT_AUTOPOP, (IntPtr)15000);

                // _onFirstRun runs before _applySettings, so settings it changes are applied in
                // the same pass.
                if (Settings.firstRun)
                    _onFirstRun();
                _applySettings();
                resultsList.attachSearchForm(this);

                // The 100 ms deferred timer is only created here. Its Tick handler runs only after
                // code elsewhere starts it.
                _deferredTimer = new System.Windows.Forms.Timer();
                _deferredTimer.Interval = 100;
                _deferredTimer.Tick += new EventHandler(_deferredTimer_Tick);

                // The prefix uses the shared _instanceCount counter. Each collection below is
                // registered with SizeTracker under that prefix plus an encoded suffix.
                trackerPrefix = StringCipher.decode("TF5a a1xhP2hrZhk.") + _instanceCount.ToString();
                SizeTracker.tracker.track(trackerPrefix + StringCipher.decode("G Wxt Wm1ubF5s"), _searchCache);
                SizeTracker.tracker.track(trackerPrefix + StringCipher.decode("GWte b G5lb WwZXFpcYV4."), _searchResultByDocNum);
                SizeTracker.tracker.track(trackerPrefix + StringCipher.decode("GWxuW2 tebG5 lbWw."), _searchResultIndexByDocNum);
                SizeTracker.tracker.track(trackerPrefix + StringCipher.decode("GVx h bmdkGVxaXGFe"), _pathnameToResultsSettings);
                SizeTracker.tracker.track(trackerPrefix + StringCipher.decode("G WFib G 1oa3I."), _openFilePathnames);
            }
            catch (System.Exception e)
            {
                // Any failure during construction is reported as fatal, which can leave the
                // control only partly built.
                CrashDialog.ReportFatal(e);
            }
        }

        private int _getDpi()
        {
            // With per-monitor DPI, the window's own DPI is used when Misc.lGetWindowDpi succeeds.
            // Otherwise the DPI comes from a Graphics on the desktop (hWnd zero). The result is an
            // integer such as 96, 120 or 144.
            int dpiX = 0;
            if (_perMonitorDpi && Misc.lGetWindowDpi(Handle, ref dpiX))
                return dpiX;

            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return (int)graphics.DpiX;
            }
        }

        private void _buttonReenableTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire only once per Start.
            _buttonReenableTimer.Stop();
            toolStripButton5.Enabled = true;
            _updateButtonStates();
        }

        ~SearchForm()
        {
            // Releases only the native bold font handle, when the finalizer runs.
            NativeMethods.DeleteObject(_boldHFont);
        }

        private void toolStrip_Resize(object sender, EventArgs e)
        {
            _resizeHandler();
        }

        private void _resizeHandler()
        {
            // All widths below are rebuilt from 96-DPI units with the current DPI, so the layout
            // follows DPI changes on every toolstrip resize.
            float dpi = _getDpi();

            int normalWidth = (int)(_normalToolStripWidth96 * dpi / 96.0);
            int reducedWidth = (int)(_reducedToolStripWidth96 * dpi / 96.0);
            int newSearchBoxWidth = (int)(_searchBoxWidth96 * dpi / 96.0);

            ToolStripItemDisplayStyle style;
            // Below the normal width, items switch to image-only and the box gains up to 275 px
            // (scaled) beyond the reduced width, never less than zero. At 96 DPI with normal 500,
            // reduced 350, a base box of 150 and a toolstrip of 450: extra = min(100, 275) = 100,
            // so the box is 250 px.
            if (toolStrip.Size.Width < normalWidth)
            {
                style = ToolStripItemDisplayStyle.Image;
                newSearchBoxWidth += Math.Max(0, Math.Min(toolStrip.Size.Width - reducedWidth, (int)(275f * dpi / 96.0)));
            }
            else
            {
                style = ToolStripItemDisplayStyle.ImageAndText;
                // Here the toolstrip is at least normalWidth wide, so the extra is never negative
                // and is capped at 300 px (scaled). A 900 px toolstrip with normal 500 and a base
                // box of 150 gives 150 + min(400, 300) = 450 px.
                newSearchBoxWidth += Math.Min(toolStrip.Size.Width - normalWidth, (int)(300f * dpi / 96.0));
            }

            searchBoxHost.Width = newSearchBoxWidth;
            searchBoxHost.setToolStrip(toolStrip, _getDpi());

            // toolStripDropDownButton2's current style is the reference, so the styles of the
            // listed items change only when the layout switches between narrow and wide. zoomLabel
            // is shown only in the wide layout.
            if (style != toolStripDropDownButton2.DisplayStyle)
            {
                toolStripDropDownButton2.DisplayStyle = style;
                toolStripButton1.DisplayStyle = style;
                toolStripButton4.DisplayStyle = style;
                optionButton1.DisplayStyle = style;
                optionButton3.DisplayStyle = style;
                optionButton2.DisplayStyle = style;
                optionButton4.DisplayStyle = style;
                zoomLabel.Visible = (style == ToolStripItemDisplayStyle.ImageAndText);
            }

            // Keeps the search box picture over the right end of the hosted box, 19 px (scaled) in
            // from its right edge and 3 px (scaled) below its top.
            searchBoxPicture.Left = searchBoxHost.Bounds.Left + searchBoxHost.Bounds.Width - (int)(19f * dpi / 96.0);
            searchBoxPicture.Top = toolStrip.Top + searchBoxHost.Bounds.Top + (int)(3f * dpi / 96.0);
        }

        private void toolStrip_GotFocus(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                // Focus on the toolstrip brings the tool window forward, but only once an add-in
                // is attached.
                if (_addin != null)
                    _addin.showAndActivateToolWindow();
            }
            catch (System.Exception e)
            {
                CrashDialog.ReportFatal(e);
            }
        }

        private void resultsList_GotFocus(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                // Same as the toolstrip handler: the tool window is activated only when _addin is
                // set.
                if (_addin != null)
                    _addin.showAndActivateToolWindow();
            }
            catch (System.Exception e)
            {
                CrashDialog.ReportFatal(e);
            }
        }

        private void zoomTrackBar_GotFocus(object sender, EventArgs ev)
        {
            if (CrashDialog.Disabled)
                return;

            try
            {
                // Settings are reloaded before the user starts moving the track bar, so values
                // changed outside this form are read first.
                Settings.Load();

                if (_addin != null)
                    _addin.showAndActivateToolWindow();
            }
            catch (System.Exception e)
            {
                CrashDialog.ReportFatal(e);
            }
        }

        private void zoomTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // Changing the zoom writes Settings.verbosity and empties the result-item map. It does
            // not save; saving happens on Leave or MouseUp.
            Settings.verbosity = zoomTrackBar.Value;
            _clearResultsList();
        }

        private void zoomTrackBar_SaveSettings(object sender, EventArgs e)
        {
            Settings.Save();
        }

        private void _clearSearchResultMaps()
        {
            // Empties both doc-number maps, unlike _clearResultsList, which keeps the index map.
            _searchResultByDocNum.Clear();
            _searchResultIndexByDocNum.Clear();
        }

        private void _clearResultsList()
        {
            // Drops cached result items and repaints the list. The index map and _searchCache are
            // left as they are.
            _searchResultByDocNum.Clear();
            resultsList.Refresh();
        }


        #region Switch active index ========================================

        /// <summary>
        /// Set a new active index
        /// </summary>
        /// <param name="index">CompositeIndex object</param>
        public void setIndex(CompositeIndex index)
        {
            // The suggestion prefix is reset so that suggestions are not carried over from the
            // previous index.
            _index = index;
            _suggestionPrefix = "";

            _log.Info(StringCipher.decode("TF5aa 1 xh P2hrZhlabW1 aXGF iZ2AZbWgZ") + _index.primaryIndexPathname() + StringCipher.decode("GSFaZ10Z") + _index.numIndexes().ToString() + StringCipher.decode("GWZoa14i"));
            // Blanks the results and rebuilds the index label and menus for the new index before
            // any tabs are restored.
            setResultsListState(ResultsListState.BLANK);
            onIndexChanged();

            // Remove the existing tabs.
            _removeAllTabs();

            // Load from our json.
            try
            {
                // The history file path comes only from the primary index's file name, through
                // _index_pathname_to_settings_pathname.
                string readJson;
                using (StreamReader sr = File.OpenText(_index_pathname_to_settings_pathname(_index.primaryIndexPathname())))
                    readJson = sr.ReadToEnd();
                var savedHistory = JsonConvert.DeserializeObject<SavedHistory>(readJson);
                // A file that parses to null, or has no history list, is handled like unreadable
                // JSON, so the catch below skips the whole restore.
                if (savedHistory == null || savedHistory.history == null)
                    throw new JsonSerializationException();

                // There is a selected tab changed handler that we don't want to trigger right now.
                _priorSelectedTabIndex = -1;
                // Clears every page, including the one tab _removeAllTabs left in place.
                tabControl.TabPages.Clear();

                // Create the tabs.
                for (int i = 0; i < savedHistory.history.Count; i++)
                {
                    // Each saved context becomes a tab titled with its truncated query and tagged
                    // with the new SearchContext.
                    SearchContext context = new SearchContext(savedHistory.history[i]);
                    tabControl.TabPages.Add(_truncatePathnameForDisplay(context.query));
                    tabControl.TabPages[tabControl.TabPages.Count - 1].Tag = context;
                    tabControl.TabPages[tabControl.TabPages.Count - 1].ToolTipText = TAB_TOOLTIP;
                }

                // _openingTab marks this programmatic selection while SelectedIndex is set. The
                // finally block clears the flag even if the assignment throws.
                try
                {
                    _openingTab = true;
                    tabControl.SelectedIndex = savedHistory.currentTab;
                    _priorSelectedTabIndex = savedHistory.currentTab;
                }
                finally
                {
                    _openingTab = false;
                }

                // Tabs are shown automatically only when more than one was restored.
                _updateTabWidths();
                if (!tabControl.Visible && tabControl.TabPages.Count > 1)
                    _showTabs();
                // The restored selected tab's context is pushed into the visible controls.
                showSearchContext(selectedContext());
            }
            catch (IOException) {}
            catch (Newtonsoft.Json.JsonSerializationException) {}

            // Runs after a restore or after a missing or unparsable file. A new suggestion thread
            // is started either way.
            _updateControlStates();
            _suggestThread = new System.Threading.Thread(new ThreadStart(suggestThread));
            _suggestThread.Start();
        }

        #endregion

        private void _removeAllTabs()
        {
            // Clears the open-file tracking together with the tabs.
            _openFilePathnames.Clear();
            _openFileCount = 0;
            // Always removes tab 0 until one tab is left. With four tabs, three removals leave
            // only the tab that was last.
            while (tabControl.TabCount > 1)
                _removeTab(0);
        }

        private static string _index_pathname_to_settings_pathname(string indexPathname)
        {
            // Builds the path as ApplicationData, a separator, an encoded folder name, a
            // separator, the index path's last component and an encoded suffix. Only that last
            // component of indexPathname is used.
            return string.Concat(new string[] {
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Path.DirectorySeparatorChar.ToString(),
                StringCipher.decode("Pmdt a2JaZx lMaG5rXF4Z T F5aa1xh"),
                Path.DirectorySeparatorChar.ToString(),
                Path.GetFileName(indexPathname),
                StringCipher.decode("J2FibG 1o a3InY2xoZw..")});
        }

        public bool hasIndex()
        {
            return _index != null;
        }

        public void Addin_CloseAnyOpenStuff()
        {
            // Assumes _addin has already been set.
            _addin.CloseAnyOpenStuff();

            // Clear out stale COM+ references (there seem to be many unless we add this)
            GC.Collect();
        }

        public void Addin_PretendSolutionOpened()
        {
            // Forwards to the add-in's SolutionOpened with no check here.
            _addin.SolutionOpened();
        }

        public void closeAllIndexes()
        {
            // Does nothing when no index is loaded.
            if (_index != null)
            {
                // d is the primary index path, or an encoded placeholder when there is no primary
                // index. The history below is saved under a path built from d, because _index is
                // cleared before the save.
                string d = _index.primaryIndex() == null ? StringCipher.decode("IWdu ZWUi") : _index.primaryIndexPathname();
                // The logged count is numIndexes() minus one.
                _log.Info(StringCipher.decode("TF 5aa1 xhP2hrZidcZ V5a a0JnXV5xMxk.") + d + StringCipher.decode("GS FaZ10Z") + (_index.numIndexes() - 1).ToString() + StringCipher.decode("G WZ oa14i"));

                StopSuggestThread();
                // Indexing is stopped before the search thread is told to shut down.
                _index.stopIndexing();

                // Waits at most one second for the search thread. The wait's result is ignored, so
                // closing carries on after a timeout.
                _shutDownThread.Set();
                _searchThreadFinished.WaitOne(1000);

                // Resets the events to unsignalled so a later setIndex starts clean. _resultsReady
                // is not reset here.
                _shutDownThread.Reset();
                _searchThreadFinished.Reset();
                _searchThreadStarted.Reset();

                setResultsListState(ResultsListState.BLANK);
                _suggestTopDocCollector = null;
                // The searcher is closed before _index is cleared, because it is reached through
                // _index.
                _index.closeSearcher();
                _index = null;

                _suggestRequest = null;

                _suggestionPrefix = "";
                if (_suggestionList != null)
                    _suggestionList.Items.Clear();

                // Save our history to json associated with this index. 
                try
                {
                    // History is written before _removeAllTabs, so every tab's context, and which
                    // tab was selected, is saved.
                    SavedHistory toSave = new SavedHistory();
                    toSave.currentTab = tabControl.SelectedIndex;
                    toSave.history = new List<SavedSearchContext>();
                    for (int i = 0; i < tabControl.TabCount; i++)
                    {
                        // Each tab's Tag is read as a SearchContext, as the constructor and
                        // setIndex set it.
                        SearchContext context = tabControl.TabPages[i].Tag as SearchContext;
                        // Copy in the visible settings here in lieu of them saving dynamically.
                        if (i == tabControl.SelectedIndex)
                            populateNewSearchContext(context);
                        // Each SearchContext is converted to a SavedSearchContext, and setIndex
                        // turns each one back into a SearchContext.
                        toSave.history.Add(new SavedSearchContext(context));
                    }

                    // Indented JSON overwrites any existing file through File.CreateText. An
                    // IOException skips the save and closing continues.
                    string json = JsonConvert.SerializeObject(toSave, Formatting.Indented);
                    StreamWriter sw = File.CreateText(_index_pathname_to_settings_pathname(d));
                    sw.Write(json);
                    sw.Close();
                }
                catch (IOException){}

                _removeAllTabs();

                // The cache is cleared and the status reset only after the tabs are gone.
                _searchCache.Clear();
                setStatus("", SearchFormStatusText.NO_INDEX_LOADED);
                // With _index now null, onIndexChanged disables the index-dependent menu items.
                onIndexChanged();

                _log.Info(StringCipher.decode("PWhnXic."));
            }
        }

        public void onIndexChanged()
        {
            // Resets the index label and tooltip and drops cached search state each time the index
            // changes or is closed.
            indexLabel.Text = StringCipher.decode("S15aXXI.");
            indexLabel.ToolTipText = "";
            _searchCache.Clear();

            ToolStripMenuItem item = indexMenuItem1;
            // Enabled only while an index is loaded.
            item.Enabled = _index != null;

            item = indexMenuItem2;
            // Unlike the other items, this one's enabled state comes from setupIndexMenu's return
            // value, called with false as the last argument.
            item.Enabled = setupIndexMenu(item, new EventHandler(indexMenuItem2_Click), false);

            item = indexMenuItem3;
            item.Enabled = _index != null;
            // Tag is set to -1 and the submenu is rebuilt with the refresh handler, with true as
            // setupIndexMenu's last argument. The two items below follow the same pattern with
            // their own handlers.
            item.Tag = -1;
            setupIndexMenu(item, new EventHandler(refreshIndexMenuItem_Click), true);

            item = indexMenuItem4;
            item.Enabled = _index != null;
            item.Tag = -1;
            setupIndexMenu(item, new EventHandler(refreshIndexAllMenuItem_Click), true);

            item = indexMenuItem5;
            item.Enabled = _index != null;
            item.Tag = -1;
            setupIndexMenu(item, new EventHandler(indexPropertiesMenuItem_Click), true);
        }

        public void StopSuggestThread()
        {
            // Only sets the shared shutdown event, which any thread waiting on _shutDownThread
            // also sees. It stays set until closeAllIndexes resets it.
            _shutDownThread.Set();
        }
    }
}
