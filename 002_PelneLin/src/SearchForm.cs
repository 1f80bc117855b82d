/*
 * Supports a search toolbar control inside the Visual Studio host. It fills index-selection
 * submenus and merges status reports from several indexes into one status line, marshalled onto
 * the UI thread. It adds key-binding text to tooltips, sizes the toolbar and text box for the
 * screen DPI, and shows owner-drawn tooltips once the cursor has stopped moving. It also loads
 * editor colours and font and applies a dark or light theme. Mouse handlers set currentToolTipItem
 * and the timer that the tick and draw handlers read, the status methods share statusFor, and
 * setUpColours must load _colours before it decides _isDark.
 */
using EnvDTE;
using EnvDTE80;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
  public partial class SearchForm : UserControlWithSensibleFont
  {
    /// <summary>
    /// Fills command's dropdown with one item per index and sets each item's Tag to the index
    /// number, so the single shared handler can tell from the sender's Tag which index was picked.
    /// Index 0 gets its own item and a separator only when includeMain is true. The dropdown is
    /// cleared first in every case, so with fewer than two indexes (or no index set) it stays empty
    /// and false is returned.
    /// </summary>
    private bool setCommandMenu(ToolStripMenuItem command, EventHandler handler, bool includeMain)
    {
      bool ok = allIndexes != null && allIndexes.numIndexes()>=2;
      command.DropDownItems.Clear();
      if (ok)
      {
        if (includeMain)
        {
          // Index 0 is labelled by wrapping its name between two decoded strings, unlike the
          // others, which show the bare name.
          ToolStripMenuItem main = new ToolStripMenuItem(Strings.decode("RlpiZx l iZ1 1ecRkh") + allIndexes.indexName(0) + Strings.decode("Ig.."));
          main.Tag = 0;
          main.Click += handler;
          command.DropDownItems.Add(main);
          command.DropDownItems.Add(new ToolStripSeparator());
        }
        // Starts at 1 because index 0 was either handled above or deliberately left out.
        for (int i = 1 ; i < allIndexes.numIndexes() ; i++) 
        {
          ToolStripMenuItem menuItem = new ToolStripMenuItem(allIndexes.indexName(i));
          menuItem.Tag = i;
          menuItem.Click += handler;
          command.DropDownItems.Add(menuItem);
        }
      }
      return ok;
    }

    /// <summary>
    /// These overloads pass -1 for any argument not given. For states whose arguments are summed
    /// across indexes below, the stored -1 values are added in as they stand.
    /// </summary>
    public void setStatus(string indexId, SearchFormStatusText whichText) { setStatus(indexId, whichText, -1, -1, -1); }
    public void setStatus(string indexId, SearchFormStatusText whichText, int textArg1) { setStatus(indexId, whichText, textArg1, -1, -1); }
    public void setStatus(string indexId, SearchFormStatusText whichText, int textArg1, int tipArg1, int tipArg2)
    {
      // Before the window handle exists BeginInvoke would throw, so updates that arrive that early
      // are dropped rather than queued.
      if (this.IsHandleCreated) 
      {
        // BeginInvoke returns at once and runs setStatusDel later on the thread that owns the
        // control, so statusFor and statusText are changed only there.
        BeginInvoke(new SetStatusDelegate(setStatusDel), new object[] { indexId, whichText, textArg1, tipArg1, tipArg2 });
      }
    }
    /// <summary>
    /// Records the newest status for indexId, then picks the status with the highest enum value
    /// across all indexes and shows that one. NO_INDEX_LOADED removes the index's entry instead of
    /// storing it, so an unloaded index no longer counts.
    /// </summary>
    private void setStatusDel(string indexId, SearchFormStatusText whichText, int textArg1, int tipArg1, int tipArg2)
    {
      SearchFormStatusText active = SearchFormStatusText.READY;
      string text, tip;
      if (whichText==SearchFormStatusText.NO_INDEX_LOADED)
      {
        active = SearchFormStatusText.NO_INDEX_LOADED;
        // Remove on a missing key just returns false, so unloading an unknown index is harmless.
        statusFor.Remove(indexId);
      }
      else
      {
        IndexStatus indexStatus;
        if (!statusFor.TryGetValue(indexId, out indexStatus))
        {
          indexStatus = new IndexStatus();
          statusFor[indexId] = indexStatus;
        }
        indexStatus.whichText = whichText;
        indexStatus.textArg1 = textArg1;
        indexStatus.tipArg1  = tipArg1;
        indexStatus.tipArg2  = tipArg2;
      }
      // The enum's numeric order acts as a priority, and READY is the floor. If one index reports
      // READY and another INDEXING, the higher of the two values is shown.
      foreach (SearchForm.IndexStatus indexStatus in statusFor.Values)
        if (indexStatus.whichText > active)
          active = indexStatus.whichText;
      // For these progress-like states the arguments are rebuilt from every index that is in the
      // winning state, overwriting whatever this call passed in. For every other state the
      // caller's own arguments go to getStatusText unchanged.
      if (active==SearchFormStatusText.AWAITING_DISK_SPACE ||
        active == SearchFormStatusText.INDEXING ||
        active == SearchFormStatusText.SCANNING ||
        active == SearchFormStatusText.INEXCLUDING)
      {
        int count = 0;
        textArg1 = 0;
        tipArg1 = 0;
        tipArg2 = 0;
        foreach (SearchForm.IndexStatus indexStatus in statusFor.Values)
          if (indexStatus.whichText==active)
          {
            count++;
            switch (active)
            {
            // The largest amount among the waiting indexes is reported, e.g. 30 and 50 give 50.
            case SearchFormStatusText.AWAITING_DISK_SPACE:
              textArg1 = Math.Max(textArg1, indexStatus.textArg1);
              break;
            case SearchFormStatusText.INEXCLUDING:
              textArg1 += indexStatus.textArg1;
              break;
            // Counts are summed, e.g. indexes reporting 10 of 100 and 5 of 50 show 15 of 150.
            case SearchFormStatusText.SCANNING:
            case SearchFormStatusText.INDEXING:
              tipArg1 += indexStatus.tipArg1;
              tipArg2 += indexStatus.tipArg2;
              break;
            }
          }
        // Averages the summed values, e.g. 40 and 60 give 50. count is at least 1 here because
        // active could only become INEXCLUDING by copying it from some entry.
        if (active == SearchFormStatusText.INEXCLUDING)
          textArg1 = textArg1 / count;
      }
      text = "";
      tip = "";
      SearchResults.getStatusText(active, textArg1, tipArg1, tipArg2, ref text, ref tip);
      statusText.Text = text;
      statusText.ToolTipText = tip;
    }
    /**********************************************************
     Setting parents for commands
    **********************************************************/
    public void setParents(DTE2 dte2, Addin addin)
    {
      this.dte2 = dte2;
      this.theAddin = addin;
      // Pairs with commands by position, so both arrays must stay the same length and order.
      // Controls listed more than once get a suffix added for each of their entries.
      ToolStripItem[] allControls = new ToolStripItem[] { search, searchTextBox, searchWord, searchDir, searchNext, searchPrevious, searchNext, searchPrevious, searchNextDouble, searchPreviousDouble, searchOptions, about, searchHistory, searchRefresh, searchTextBox, searchNext, searchPrevious, searchNextDouble, searchPreviousDouble };
      String[] commands = new string[] { Strings.decode("Pmdta2JaZ0x obm t cXkxeWmtcYSc6XV1i ZydHXnBNWls."),
                                       Strings.decode("Pmdt a2JaZ 0x obm tcXkx eWmtcY S c6XV 1 iZydMXlprXGE."),
                                       Strings.decode("P md ta2JaZ0xobmtcXkxeWmtcYSc6XV1i Z yc7Wlxk"),
                                       Strings.decode("Pmdta2 JaZ0xob mtcXkxeWm t cYSc6XV1iZyc-aGtwWmtd"),
                                       Strings.decode("Pl1ibSdA aE1oR15xbUVoXFp tYmhn"),
                                       Strings.decode("Pl1ibS dAaE1oSWteb0 VoX FptYmhn"),
                                       Strings.decode("P mdta2 Ja Z0x obmt cXkxeWmtcY S c6 XV1iZydHXnFt"),
                                       Strings.decode("Pmdta2JaZ0xobmtcXkxeWmt cYSc6XV 1i ZydJa15v Y mhubA.."),
                                       Strings.decode("P mdta2JaZ0xobm t cXkxeWm tcYS c6XV1 iZyd HX nFtP2JlXg.."),
                                       Strings.decode("Pmdta2 JaZ0x obmtcXkxeWmt c Y Sc6XV1 iZydJ a15v Y mhubD9iZV4."),
                                       Strings.decode("P mdt a2J a Z0xob m tcXkxeWmtcYSc6 X V 1iZydJYWtabF4."),
                                       Strings.decode("Pmdta2JaZ0xobmtcXkx eWm tc YSc6XV1iZ yc8Wmxe"),
                                       Strings.decode("Pmdta 2JaZ0xobm tcXkx eWmtcYSc 6XV1iZy d FaGhsXg.."),
                                       Strings.decode("P mdt a2J aZ0xobm tcX kxe WmtcYSc6X V1iZyc-bnNzcg.."),
                                       Strings.decode("T WhoZWwnQGhtaD 5nb WtiWmdMaG5rXF5 M XlprXGE."),
                                       Strings.decode("T Wh oZ WwnPmdt a2J a Z0x obmtcXkxeWm tcYUdecW1BYm0."),
                                       Strings.decode("TWhoZ WwnPmdt a2 JaZ0x o b m tcXkxeWmtcYUlrXm9iaG5sQWJt"),
                                       Strings.decode("TWhoZWwn P md ta2JaZ0xobmtcX kxeWmtc YU decW0-YmVe"),
                                       Strings.decode("TWhoZWwnPmd t a2JaZ0x ob mtc X k xeWm tcYUlrXm 9 iaG5sP2JlXg..")};
      // Commands2 is the DTE commands collection, queried below for each command's key bindings.
      Commands2 commandsCollection = (Commands2)this.dte2.Commands;
      for (int i=0 ; i<allControls.Length ; i++)
      {
        ToolStripItem control = allControls[i];
        string commandName = commands[i];
        // These decoded command names get a fixed suffix on their tooltip instead of a key binding
        // looked up from DTE.
        if (commandName==Strings.decode("Pmdta2JaZ0xobm tc X kx eWm tc YSc6XV1i ZydHXnBNWls."))
          control.ToolTipText += Strings.decode("GSEZPG1 rZSRNGSI.");
        else if (commandName==Strings.decode("Pmdta2JaZ0x obmtcXkxeWmtc YSc6XV1iZyc7Wlxk"))
          control.ToolTipText += Strings.decode("GSEZ P G1rZS RU GWhrG Tx ta2UkQRki");
        else if (commandName==Strings.decode("Pmd ta2JaZ0 xobmtc Xk xeWmtcYSc6X V1iZy c-aGtwWmtd"))
          control.ToolTipText += Strings.decode("GSEZPG1 rZS RWG WhrGTxta2UkRRki");
        else if (commandName == Strings.decode("Pmdta2 JaZ0xobmtcXkxeWmt cYSc6XV1i Zyc8Wmxe"))
          control.ToolTipText += Strings.decode("GSEZTG FiX20k OmVtJDw ZIg..");
        else if (commandName == Strings.decode("Pmdta 2 J aZ0xo b mtc Xkxe W mtcYSc6XV 1iZydJYWtabF4."))
          control.ToolTipText += Strings.decode("GSEZT GFi X2 0kOmVtJEkZIg..");
        else if (commandName == Strings.decode("Pmdta2JaZ0xo b mtc X kxeWmtcYSc6XV1iZ ydF aGhsXg.."))
          control.ToolTipText += Strings.decode("GS EZTGFiX 20kOmVtJEUZIg..");
        else if (commandName == Strings.decode("Pmdta2JaZ0 xob mtcXkxe W mtcYSc6XV1 iZ yc-bnNzcg.."))
          control.ToolTipText += Strings.decode("GSEZTGF iX 20kOmVtJ F MZIg..");
        else
        {
          Command command = null;
          // Item throws when the name is unknown; the exception is swallowed so that control's
          // tooltip just stays as it was.
          try { command = commandsCollection.Item(commandName, 0); }
          catch (Exception) { }
          if (command!=null)
          {
            // Each binding is a string in DTE's "scope::keys" form; the shortest one is chosen as
            // the text to show.
            object[] bindings = (object[])command.Bindings;
            if (bindings!=null && bindings.Length>0)
            {
              String shortest = bindings[0].ToString();
              for (int b=1 ; b<bindings.Length ; b++)
                if (bindings[b].ToString().Length < shortest.Length)
                  shortest = bindings[b].ToString();
              // Splitting on ':' and taking the last piece drops the scope, e.g. "Global::Ctrl+F1"
              // gives pieces "Global", "" and "Ctrl+F1", and the key text is "Ctrl+F1".
              String[] bits = shortest.Split(new char[]{':',':'});
              String key = bits[bits.Length-1];
              if (key.Length > 0)
              {
                // If the tooltip already ends with the decoded closing string, its last two
                // characters are cut off and a joiner, the key and that ending are added.
                // Otherwise an opening, the key and the ending are appended.
                if (control.ToolTipText.EndsWith(Strings.decode("GSI.")))
                  control.ToolTipText = control.ToolTipText.Substring(0,control.ToolTipText.Length-2) + Strings.decode("GW hrGQ..") + key + Strings.decode("GSI.");
                else
                  control.ToolTipText = control.ToolTipText + Strings.decode("GSEZ") + key + Strings.decode("GSI.");
              }
            }
          }
        }
      }

      using (Graphics gfx = this.CreateGraphics())
      {
        // Worked example: 144 dpi gives zoom 1.5, which rounds to 1.5 and sets 24-pixel toolbar
        // images. 120 dpi gives 1.25, which integer division rounds down to 1.0, so the images
        // keep their default size.
        double zoom = (float)getDpi() / 96.0;
        double zoomRounded = (int)Math.Floor(zoom*100)/50*50/100.0; // VS only support scaling in 50% increments
        int size = (int)(16*zoomRounded);

        // AutoSize is switched off only when the images are enlarged, so at 100% the toolstrip
        // keeps its automatic layout.
        if (zoomRounded > 1.0)
        {
          toolstrip1.ImageScalingSize = new Size(size,size);
          toolstrip1.AutoSize = false;
        }
        bool changedSize = false;
        // The text box size is chosen from the unrounded zoom in descending thresholds, so the
        // first matching band wins. For example, zoom 1.5 falls through to the 271x28 band.
        if (zoom >= 3.0)
        {
          searchTextBox.Size = new Size(700,55);
          searchTextBox.TextBox.Size = new Size(700,55);
          changedSize = true;
        }
        else if (zoom > 2.0)
        {
          searchTextBox.Size = new Size(500,44);
          searchTextBox.TextBox.Size = new Size(500,44);
          changedSize = true;
        }
        else if (zoom > 1.6)
        {
          searchTextBox.Size = new Size(375,37);
          searchTextBox.TextBox.Size = new Size(375,37);
          changedSize = true;
        }
        else if (zoom>1.0)
        {
          searchTextBox.Size = new Size(271,28);
          searchTextBox.TextBox.Size = new Size(271,28);
          changedSize = true;
        }
        else if (mitigateRestartedVSHighZoom && getDpi()<100 && gfx.DpiX>100f)
        {
          searchTextBox.Size = new Size(200,22);
          searchTextBox.TextBox.Size = new Size(200,22);
          changedSize = true;
        }
        // Converts the new pixel width back into 96-dpi units, e.g. 271 pixels at 144 dpi gives
        // 271/1.5 = 180. The value is left unchanged when no band matched.
        if (changedSize)
          charactersPerSearch = (int)(searchTextBox.TextBox.Size.Width/(getDpi()/96.0));
      }
    }

    /// <summary>
    /// Polls the cursor position on each tick. The tooltip appears only when the cursor is in the
    /// same place as on the previous tick, so it shows once the mouse has stopped for one full
    /// interval.
    /// </summary>
    private void toolTipTimer_Tick(object sender, EventArgs ev)
    {
      if (!Globals.shuttingDown)
      {
        try
        {
          Point newLocation;
          NativeMethods.GetCursorPos(out newLocation);
          if (newLocation != mouseLocation)
            mouseLocation = newLocation;
          else
          {
            if (currentToolTipItem!=null && currentToolTipItem.ToolTipText!=null)
            {
              // The tooltip text may hold two parts split by a decoded separator. The first part
              // becomes the accessible title, otherwise the whole text is used.
              String[] tiptip = currentToolTipItem.ToolTipText.Split(new string[] { Strings.decode("IRk.") }, StringSplitOptions.RemoveEmptyEntries);
              String title;
              if (tiptip.Length == 2)
                title = tiptip[0];
              else
                title = currentToolTipItem.ToolTipText;
              if (title != "")
              {
                Point toolbarLocation = toolstrip1.PointToClient(newLocation);
                title = Strings.decode("Kg YDKw YDOmc ZQ lxoZxlBXmteGQ..") + title + Strings.decode("BgM6GWBa aQ..");
                // The status item's tooltip is placed 150 pixels left of that item, and the hidden
                // header label's sits lower, 30 pixels below its height instead of 8.
                if (currentToolTipItem==statusText)
                  yellowToolTip.Show(title, toolstrip1, statusText.Bounds.Left-150, currentToolTipItem.Bounds.Height+8);
                else
                  yellowToolTip.Show(title, toolstrip1, toolbarLocation.X+2, currentToolTipItem.Bounds.Height+((currentToolTipItem==hiddenLabelForHeader)?30:8));
                // For every item except the status text the timer stops after one showing. The
                // status tooltip keeps being re-shown, so status changes appear in it while the
                // mouse rests there.
                if (currentToolTipItem!=statusText)
                  statusTipTimer.Enabled = false;
              }
              else
                yellowToolTip.Hide(toolstrip1);
            }
          }
        }
        catch (Exception ex) 
        {
          // Exceptions are logged instead of rethrown so that a timer tick cannot escape into the
          // host's message loop.
          Globals.logException(ex);
        }
      }
    }
    public void toolStripItem_MouseEnter(object sender, EventArgs e) { OnToolstripItemMouseEnter(sender as ToolStripItem); }
    /// <summary>
    /// Starts polling for the hovered item. The faster 100 ms interval for the status text lets its
    /// tooltip appear and refresh sooner. The cursor is recorded now so that the first tick has
    /// something to compare against.
    /// </summary>
    public void OnToolstripItemMouseEnter(ToolStripItem item)
    {
      currentToolTipItem = item;
      statusTipTimer.Enabled = true;
      statusTipTimer.Interval = (currentToolTipItem==statusText)?100:400;
      NativeMethods.GetCursorPos(out mouseLocation);
    }
    public void toolStripItem_MouseLeave(object sender, EventArgs ev) 
    {
      // Skipped during shutdown, when the tooltip and timer may already be gone.
      if (!Globals.shuttingDown)
      {
        try
        {
          cancelTooltip();
        }
        catch (Exception ex) { Globals.logException(ex); }
      }
    }
    public void toolStripItem_MouseDown(object sender, MouseEventArgs e) { cancelTooltip(); }
    /// <summary>
    /// Clearing currentToolTipItem makes later ticks do nothing, even if one is already queued.
    /// </summary>
    public void cancelTooltip()
    {
      currentToolTipItem = null;
      statusTipTimer.Enabled = false;
      yellowToolTip.Hide(toolstrip1);
    }

    /// <summary>
    /// Owner-draws the tooltip for currentToolTipItem: a vertical gradient with a border, the
    /// item's icon, then a bold heading with the title beside it and the summary below. Every GDI
    /// object it creates is disposed at the end.
    /// </summary>
    private void yellowToolTip_Draw(object sender, DrawToolTipEventArgs e)
    {
      System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, _isDark ? Color.Black : Color.White,
                      _isDark ? Color.FromArgb(64, 64, 64) : Color.FromArgb(235, 241, 254),
                      System.Drawing.Drawing2D.LinearGradientMode.Vertical);
      e.Graphics.FillRectangle(brush, e.Bounds);
      Pen pen = new Pen(_isDark ? Color.FromArgb(220, 220, 220) : Color.FromArgb(192, 192, 160));
      Rectangle r = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
      e.Graphics.DrawRectangle(pen, r);
      Image image = currentToolTipItem.Image;
      // Items without an image borrow the magnifier image of searchContext, so an icon is always
      // drawn at (11,10).
      if (image==null)
        image = searchContext.Image;
      e.Graphics.DrawImage(image, 11, 10);

      // Split with the same separator the tick handler uses. Here the second part becomes the
      // title (trailing spaces and ')' trimmed) and the first the summary.
      String[] tiptip = currentToolTipItem.ToolTipText.Split(new string[] { Strings.decode("IRk.") }, StringSplitOptions.RemoveEmptyEntries);
      String title;
      String summary;
      if (tiptip.Length == 2)
      {
        title = tiptip[1].TrimEnd(new char[] { ' ', ')' });
        summary = tiptip[0];
      }
      else
      {
        title = "";
        summary = currentToolTipItem.ToolTipText;
      }
      String heading;
      // Headings are decoded per known item. Any other item falls back to its own Text.
      if (currentToolTipItem==searchTextBox)
      {
        heading = Strings.decode("TF5aa1xhG WpuXmty");
        title = title + Strings.decode("GSFdaG5bZV4maWte bGwZ") + title + Strings.decode("GW1oGWx e WmtcYRliZxlaGWd ecBltWlsi");
      }
      else if (currentToolTipItem==searchContext)
      {
        heading = Strings.decode("TF5aa1xh");
        title = title + Strings.decode("JRl oa xk8bWtl JD5 nbV 5rGV9oaxlnXnAZbVpb");
      }
      else if (currentToolTipItem==searchClear)
        if (searchActive)
        {
          heading = Strings.decode("T G 1oaRl sXlprXGE.");
          summary = Strings.decode("TG 1oa WwZbWFeGWtuZ2diZ2AZbF5aa 1xhJw..");
        }
        else
          heading = Strings.decode("P GVeWmsZa15s bmVtbA..");
      else if (currentToolTipItem==search)
        heading = Strings.decode("R15wGW1 a Ww..");
      else if (currentToolTipItem==searchWord)
        heading = Strings.decode("O1p cZA..");
      else if (currentToolTipItem==searchDir)
        heading = Strings.decode("P2hr cFprXQ..");
      else if (currentToolTipItem==searchAll || currentToolTipItem==searchAllCtx)
        heading = Strings.decode("T 15rW 2hsYm1y");
      else if (currentToolTipItem==searchOptions)
        heading = Strings.decode("SWFrWmxeGWxeWm tcYQ..");
      else if (currentToolTipItem==about)
        heading = Strings.decode("PFp sXhlsXmdsYm1ib14.");
      else if (currentToolTipItem==searchHistory)
        heading = Strings.decode("R WhobF4ZaWFrW m xebA..");
      else if (currentToolTipItem==searchRefresh)
        heading = Strings.decode("P25zc 3 IZbF5aa1xh");
      else
        heading = currentToolTipItem.Text;

      SolidBrush brush2 = new SolidBrush(_isDark ? Color.FromArgb(220, 220, 220) : SystemColors.InfoText);
      Font boldFont = new Font(e.Font, FontStyle.Bold);
      e.Graphics.DrawString(heading, boldFont, brush2, 31, 11);
      if (title != "")
      {
        // The title is drawn just right of the measured bold heading so the two read as one line.
        int width = (int)e.Graphics.MeasureString(heading, boldFont).Width;
        SolidBrush brush3 = new SolidBrush(_isDark ? Color.FromArgb(192, 192, 192) : Color.FromArgb(96, 96, 96));
        e.Graphics.DrawString(title, e.Font, brush3, 32+width+2, 11);
        brush3.Dispose();
      }
      int yTitle = 29;
      // The summary line moves down with DPI, e.g. 144 dpi gives 11 + 18*144/100 = 11 + 25 = 36 in
      // integer maths. At 100 dpi the formula gives 29, the same as the default.
      if (getDpi() > 100)
        yTitle = 11 + 18 * getDpi() / 100;
      e.Graphics.DrawString(summary, e.Font, brush2, 31, yTitle);
      brush.Dispose();
      pen.Dispose();
      brush2.Dispose();
      boldFont.Dispose();
    }

    /// <summary>
    /// Reads one colour from the Fonts and Colors items by name, tries altName when the first
    /// lookup throws and altName is not empty, and otherwise keeps defaultColor and logs. A null
    /// items collection returns the default without logging.
    /// </summary>
    private static Color getVSColour(FontsAndColorsItems items, string name, string altName, uint defaultColor, bool isForeground)
    {
      uint rgb = defaultColor;
      if (items!=null)
      {
        try {
          rgb = isForeground ? items.Item(name).Foreground : items.Item(name).Background;
        } 
        catch {
          if (altName!="")
            try {
              rgb = isForeground ? items.Item(altName).Foreground : items.Item(altName).Background;
            } catch { _log.Info(Strings.decode("P1 piZV5dGW1oGWV oWl0ZX Gh la GtsGSA.") + name + Strings.decode("ICgg") + altName + Strings.decode("ICc.")); }
          else
            _log.Info(Strings.decode("P1pi ZV5dG W1oG WVo Wl0Z X GhlaGsZIA..") + name + Strings.decode("ICc."));
        }
      }
      // The value stores red in the lowest byte, so 0x1515a3 becomes R=0xa3, G=0x15, B=0x15. Alpha
      // is left at 255 by FromArgb with three arguments.
      return Color.FromArgb((int)rgb & 0xff, ((int)rgb & 0xff00) >> 8, ((int)rgb & 0xff0000) >> 16);
    }

    /// <summary>
    /// Fills the static _colours table shared by every instance. With a null dte2 every entry takes
    /// its hard-coded default.
    /// </summary>
    public static void loadVSColours(DTE2 dte2)
    {
      FontsAndColorsItems items = null;
      if (dte2 != null)
        items = (FontsAndColorsItems)dte2.get_Properties(Strings.decode("P2hnbWw6Z108 aGVoa2w."), Strings.decode("TV 5 xbT 5d Ym1oaw..")).Item(Strings.decode("P2hnbWw6Z108aGVoa2xCbV5mbA..")).Object;
      _colours[Colour.PlainText] = getVSColour(items, Strings.decode("SWV aYmcZTV5xbQ.."), "", 0x000000, true);
      _colours[Colour.Keyword] = getVSColour(items, Strings.decode("RF5 ycGhrXQ.."), "", 0xff0000, true);
      _colours[Colour.String] = getVSColour(items, Strings.decode("TG1rYmdg"), "", 0x1515a3, true);
      // The second name is the fallback used if the first lookup fails.
      _colours[Colour.RawString] = getVSColour(items, Strings.decode("TG1rYmdgGS E8HBk5GU 9ea1 t abWJmIg.."), Strings.decode("T G1rYmdg"), 0x1515a3, true);
      _colours[Colour.PreprocessorKeyword] = getVSColour(items, Strings.decode("SWteaWt oXF5 sbGh rGURec nBoa10."), "", 0xff0000, true);
      _colours[Colour.Comment] = getVSColour(items, Strings.decode("PGhmZ l5nbQ.."), "", 0x008000, true);
      _colours[Colour.HTMLAttributeName] = getVSColour(items, Strings.decode("QU1GRRk6b W1rYl t ubV4."), Strings.decode("QU1G RRk6bW 1rYltubV4ZR1pmXg.."), 0x0000ff, true);
      _colours[Colour.HTMLAttributeValue] = getVSColour(items, Strings.decode("QU1G RRk6bW1rY ltu bV4ZT 1plbl4."), "", 0xff0000, true);
      _colours[Colour.HTMLComment] = getVSColour(items, Strings.decode("QU1 GRRk8a GZmXmdt"), "", 0x008000, true);
      _colours[Colour.HTMLElementName] = getVSColour(items, Strings.decode("QU1GR Rk , ZV5mXmd tGUdaZl4."), "", 0x1515a3, true);
      _colours[Colour.HTMLEntity] = getVSColour(items, Strings.decode("QU1GRRk,Z21i bXI."), "", 0x0000ff, true);
      _colours[Colour.HTMLOperator] = getVSColour(items, Strings.decode("QU1GR RlIaV5 rWm1oaw.."), "", 0xff0000, true);
      _colours[Colour.HTMLServerSideScript] = getVSColour(items, Strings.decode("QU 1GR R lMX mt vXms mTGJ dXhlMXGtiaW0."), "", 0x000000, true);
      _colours[Colour.HTMLTagDelimiter] = getVSColour(items, Strings.decode("QU1GR RlNWmAZPV5 lYmZibV5r"), "", 0xff0000, true);
      _colours[Colour.CSSComment] = getVSColour(items, Strings.decode("P ExM G TxoZmZeZ20."), "", 0x008000, true);
      _colours[Colour.CSSPropertyName] = getVSColour(items, Strings.decode("PExMGUlra G le a21yGUdaZl4."), "", 0x0000ff, true);
      _colours[Colour.CSSPropertyValue] = getVSColour(items, Strings.decode("PExMGUlraGl ea21yG U9aZW5e"), "", 0xff0000, true);
      _colours[Colour.CSSSelector] = getVSColour(items, Strings.decode("PExMGUxeZV5cbWhr"), "", 0x1515a3, true);
      _colours[Colour.CSSStringValue] = getVSColour(items, Strings.decode("PEx MGUxta2JnYBlPWmVuXg.."), "", 0xff0000, true);
      _colours[Colour.Definition] = getVSColour(items, Strings.decode("THJmW2hlPV5fYmd i b WJ oZz xlW mx s Yl9iXFptYmhnP2hrZlpt"), "",   0xa0a030, true);
      // Uses the same item name as PlainText but reads its background.
      _colours[Colour.PlainTextBackground] = getVSColour(items, Strings.decode("SWVaYmcZTV5xbQ.."), "", 0xffffff, false);
    }

    /// <summary>
    /// Only the Editor font type loads a font from the editor settings. The previous GDI handle and
    /// Font are released first, so repeated calls do not leak. If the lookup throws, font stays
    /// null and screenFont stays IntPtr.Zero.
    /// </summary>
    public void loadEditorFont(DTE2 dte2)
    {
      if (HitScreen.fontType == HitFont.Editor)
      {
        if (screenFont != IntPtr.Zero)
          Gdi32.DeleteObject(screenFont);
        screenFont = IntPtr.Zero;
        if (font != null)
          font.Dispose();
        font = null;
        try
        {
          string name = (string)dte2.get_Properties(Strings.decode("P2h n bWw6Z108aGVoa2w."), Strings.decode("TV5 x bT5dYm1oaw..")).Item(Strings.decode("P2 hnbT9aZmJ lcg..")).Value;
          font = new Font(name, (float)HitScreen.size);
          screenFont = font.ToHfont();
        }
        catch
        {
        }
        // The results list runs two points smaller than the editor font but never below 8, e.g.
        // size 12 gives 10 and size 9 gives 8.
        float fixedSize = Math.Max(8, HitScreen.size - 2);
        resultsBox.Font = new Font(resultsBox.Font.FontFamily, fixedSize);
      }
      else
        resultsBox.Font = new Font(resultsBox.Font.FontFamily, 8);
    }

    /// <summary>
    /// Colours must be loaded before the theme is chosen, because _isDark depends on the loaded
    /// plain-text background.
    /// </summary>
    public void setUpColours(DTE2 dte2)
    {
      loadVSColours(dte2);
      loadEditorFont(dte2);
      resultsBox.BackColor = _colours[Colour.PlainTextBackground];
      resultsBox.ForeColor = _colours[Colour.PlainText];
      resultsBox.Invalidate();

      Color bgText = _colours[Colour.PlainTextBackground];
      // On major version 11 or later, dark means the editor background has all three channels
      // below 128. For a null dte2 or older versions the system Control colour is tested instead.
      // The version's first token before a space, dot or comma is parsed, so "11.0" gives 11.
      _isDark = (dte2 != null && int.Parse(dte2.Version.Split(new char[] { ' ', '.', ',' })[0]) >= 11 && bgText.R<128 && bgText.G<128 && bgText.B<128) || (dte2 == null || int.Parse(dte2.Version.Split(new char[] { ' ', '.', ',' })[0]) < 11) && (SystemColors.Control.R<128 && SystemColors.Control.G<128 && SystemColors.Control.B<128);
      Color backColour = _isDark ? _darkToolbarBG : SystemColors.Control;
      Color frontColour = _isDark ? _darkToolbarFG : SystemColors.ControlText;
      this.BackColor = backColour;
      this.ForeColor = frontColour;
      dockPanelMenu.ForeColor = frontColour;
      dockPanelMenu.BackColor = _isDark ? _darkMenuBG : SystemColors.Control;
      toolstrip1.RenderMode = _isDark ? ToolStripRenderMode.Professional : ToolStripRenderMode.System;
      toolstrip1.Renderer = _isDark ? new DarkToolStripRenderer() : (ToolStripRenderer)new ToolStripSystemRenderer();
      toolstrip1.BackColor = backColour;
      toolstrip1.ForeColor = frontColour;
      // Every top-level item gets the toolbar colours. Dropdown buttons also recolour their
      // subitems and then skip the grey status-text rule below.
      foreach (ToolStripItem item in toolstrip1.Items)
      {
        item.BackColor = backColour;
        item.ForeColor = frontColour;
        if (item is ToolStripDropDownButton)
        {
          ToolStripDropDownButton dropdown = (ToolStripDropDownButton)item;
          foreach (ToolStripItem subitem in dropdown.DropDownItems)
          {
            subitem.BackColor = _isDark ? _darkMenuBG : SystemColors.ControlLight;
            subitem.ForeColor = frontColour;
          }
          continue;
        }
        // In the light theme the status text is drawn in grey so it reads as secondary. In the
        // dark theme it keeps frontColour.
        if (item == statusText && !_isDark)
          item.ForeColor = SystemColors.GrayText;
      }
      ctxSearchFilterNoGo.ForeColor = frontColour;
      ctxSearchFilterNoGo.BackColor = _isDark ? _darkMenuBG : SystemColors.Menu;
      searchTextBox.Panel.ForeColor = frontColour;
      searchTextBox.Panel.BackColor = backColour;
      searchBox.BackColor = _isDark ? _darkControlBG : SystemColors.ControlLightLight;
      searchBox.Colourise();
      // Each toolbar icon is swapped between a dark and a light resource, so this must run again
      // whenever _isDark changes.
      search.Image = _isDark ? Properties.Resources.dark_tab : Properties.Resources.tab;
      searchContext.Image = _isDark ? Properties.Resources.dark_magnifier : Properties.Resources.magnifier;
      searchClear.Image = _isDark ? Properties.Resources.dark_clear_search : Properties.Resources.table_delete_modified;
      lightbulb.Image = _isDark ? Properties.Resources.dark_lightbulb : Properties.Resources.lightbulb;
      searchNext.Image = _isDark ? Properties.Resources.dark_rjh_next_single : Properties.Resources.rjh_next_single;
      searchPrevious.Image = _isDark ? Properties.Resources.dark_rjh_previous_single : Properties.Resources.rjh_previous_single;
      searchNextDouble.Image = _isDark ? Properties.Resources.dark_rjh_next_double : Properties.Resources.rjh_next_double;
      searchPreviousDouble.Image = _isDark ? Properties.Resources.dark_rjh_previous_double : Properties.Resources.rjh_previous_double;
      settingsMenu.Image = _isDark ? Properties.Resources.dark_cog : Properties.Resources.cog;
      // The watermark stays black unless Windows high contrast is on, whatever the dark setting.
      ctxSearchWatermark.ForeColor = SystemInformation.HighContrast ? frontColour : System.Drawing.Color.Black;
    }
  }
}
