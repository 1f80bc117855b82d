namespace PelneLin
{
	public partial class SearchForm : UserControlWithSensibleFont
	{
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			if (disposing && _deferredTimer != null)
				_deferredTimer.Dispose();
			if (disposing && _buttonReenableTimer != null)
				_buttonReenableTimer.Dispose();
			if (disposing && _searchNowTimer != null)
				_searchNowTimer.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.searchBoxHost = new PelneLin.ESSToolStripTextBox();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.optionButton1 = new System.Windows.Forms.ToolStripButton();
			this.optionButton3 = new System.Windows.Forms.ToolStripButton();
			this.optionButton2 = new System.Windows.Forms.ToolStripButton();
			this.optionButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.zoomLabel = new System.Windows.Forms.ToolStripLabel();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDropDownButton2 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.indexMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.indexMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.indexMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.indexMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.indexMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem14 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem19 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem20 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem22 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem23 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem24 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSplitButton1 = new System.Windows.Forms.ToolStripSplitButton();
			this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripMenuItem25 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem26 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem27 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.indexLabel = new System.Windows.Forms.ToolStripLabel();
			this.hiddenLabelForHeader = new System.Windows.Forms.ToolStripLabel();
			this.tabControl = new PelneLin.SearchTabControl();
			this.firstTabPage = new System.Windows.Forms.TabPage();
			this.resultsList = new PelneLin.SearchTextBox();
			this.pathNameHdr = new System.Windows.Forms.ColumnHeader();
			this.fileNameHdr = new System.Windows.Forms.ColumnHeader();
			this.lineNumHdr = new System.Windows.Forms.ColumnHeader();
			this.textHdr = new System.Windows.Forms.ColumnHeader();
			this.searchBoxPicture = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.timer3 = new System.Windows.Forms.Timer(this.components);
			this.timer4 = new System.Windows.Forms.Timer(this.components);
			this.timer5 = new System.Windows.Forms.Timer(this.components);
			this.timer6 = new System.Windows.Forms.Timer(this.components);
			this.toolStrip.SuspendLayout();
			this.tabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.searchBoxPicture)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.searchBoxHost,
				this.toolStripSplitButton1,
				this.toolStripButton5,
				this.toolStripButton8,
				this.toolStripButton6,
				this.toolStripButton7,
				this.toolStripSeparator1,
				this.optionButton1,
				this.optionButton3,
				this.optionButton2,
				this.optionButton4,
				this.toolStripSeparator2,
				this.zoomLabel,
				this.toolStripSeparator3,
				this.toolStripButton2,
				this.toolStripButton1,
				this.toolStripButton4,
				this.toolStripButton3,
				this.toolStripSeparator4,
				this.toolStripDropDownButton1,
				this.toolStripDropDownButton2,
				this.toolStripLabel1,
				this.indexLabel,
				this.hiddenLabelForHeader});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip.ShowItemToolTips = false;
			this.toolStrip.Size = new System.Drawing.Size(600, 25);
			this.toolStrip.TabIndex = 0;
			this.searchBoxHost.Name = "searchBoxHost";
			this.searchBoxHost.Size = new System.Drawing.Size(200, 25);
			this.searchBoxHost.ToolTipText = "Type a query: hits are listed as you type";
			this.searchBoxHost.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.searchBoxHost.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.searchBoxHost.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.searchBoxHost.TextBox.TextChanged += new System.EventHandler(this._searchBox_TextChanged);
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.Image = global::PelneLin.Properties.Resources.velvotec_next_single;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Text = "Next hit";
			this.toolStripButton1.ToolTipText = "Next hit";
			this.toolStripButton1.Click += new System.EventHandler(this.nextResultButton_Click);
			this.toolStripButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton1.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton1.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton5.Image = global::PelneLin.Properties.Resources.table_delete_modified;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Text = "Clear";
			this.toolStripButton5.ToolTipText = "Clear the results";
			this.toolStripButton5.Click += new System.EventHandler(this.clearButton_click);
			this.toolStripButton5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton5.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton5.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.optionButton1.CheckOnClick = true;
			this.optionButton1.Image = global::PelneLin.Properties.Resources.velvotec_quote;
			this.optionButton1.Name = "optionButton1";
			this.optionButton1.Text = "Phrase";
			this.optionButton1.ToolTipText = "Match the words as a phrase";
			this.optionButton1.CheckedChanged += new System.EventHandler(this.quoteButton_CheckedChanged);
			this.optionButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.optionButton1.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.optionButton1.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.optionButton3.CheckOnClick = true;
			this.optionButton3.Image = global::PelneLin.Properties.Resources.font;
			this.optionButton3.Name = "optionButton3";
			this.optionButton3.Text = "Case";
			this.optionButton3.ToolTipText = "Match case";
			this.optionButton3.CheckedChanged += new System.EventHandler(this.matchCaseButton_CheckedChanged);
			this.optionButton3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.optionButton3.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.optionButton3.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.optionButton2.CheckOnClick = true;
			this.optionButton2.Image = global::PelneLin.Properties.Resources.velvotec_approx;
			this.optionButton2.Name = "optionButton2";
			this.optionButton2.Text = "Loose";
			this.optionButton2.ToolTipText = "Let other words come between the words of a phrase";
			this.optionButton2.CheckedChanged += new System.EventHandler(this.approxButton_CheckedChanged);
			this.optionButton2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.optionButton2.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.optionButton2.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.optionButton4.CheckOnClick = true;
			this.optionButton4.Image = global::PelneLin.Properties.Resources.velvotec_fuzzy;
			this.optionButton4.Name = "optionButton4";
			this.optionButton4.Text = "Fuzzy";
			this.optionButton4.ToolTipText = "Also match similar spellings";
			this.optionButton4.CheckedChanged += new System.EventHandler(this.fuzzyButton_CheckedChanged);
			this.optionButton4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.optionButton4.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.optionButton4.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.zoomLabel.Name = "zoomLabel";
			this.zoomLabel.Text = "Context:";
			this.zoomLabel.ToolTipText = "How much text to show around each hit";
			this.zoomLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.zoomLabel.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.zoomLabel.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton2.Image = global::PelneLin.Properties.Resources.velvotec_previous_single;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Text = "Previous hit";
			this.toolStripButton2.ToolTipText = "Previous hit";
			this.toolStripButton2.Click += new System.EventHandler(this.previousResultButton_Click);
			this.toolStripButton2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton2.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton2.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton3.Image = global::PelneLin.Properties.Resources.velvotec_next_double;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Text = "Next file";
			this.toolStripButton3.ToolTipText = "Next file";
			this.toolStripButton3.Click += new System.EventHandler(this.nextFileButton_Click);
			this.toolStripButton3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton3.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton3.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripButton7.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton7.Image = global::PelneLin.Properties.Resources.rjh_forward;
			this.toolStripButton7.Name = "toolStripButton7";
			this.toolStripButton7.Text = "Forward";
			this.toolStripButton7.ToolTipText = "Forward";
			this.toolStripButton7.Click += new System.EventHandler(this.resultsSecondaryActionButton_Click);
			this.toolStripButton7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton7.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton7.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton8.Image = global::PelneLin.Properties.Resources.tab;
			this.toolStripButton8.Name = "toolStripButton8";
			this.toolStripButton8.Text = "New tab";
			this.toolStripButton8.ToolTipText = "New tab";
			this.toolStripButton8.Click += new System.EventHandler(this.newTabButton_Click);
			this.toolStripButton8.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton8.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton8.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripDropDownButton2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem1,
				this.toolStripMenuItem2,
				this.toolStripSeparator5,
				this.indexMenuItem3,
				this.indexMenuItem4,
				this.indexMenuItem5,
				this.toolStripSeparator6,
				this.indexMenuItem1,
				this.indexMenuItem2,
				this.toolStripMenuItem27,
				this.toolStripSeparator13,
				this.toolStripMenuItem25,
				this.toolStripMenuItem26,
				this.toolStripMenuItem3,
				this.toolStripMenuItem4});
			this.toolStripDropDownButton2.Image = global::PelneLin.Properties.Resources.cog;
			this.toolStripDropDownButton2.Name = "toolStripDropDownButton2";
			this.toolStripDropDownButton2.Text = "More";
			this.toolStripDropDownButton2.ToolTipText = "Commands for this solution's index";
			this.toolStripDropDownButton2.DropDownOpening += new System.EventHandler(this.cancelTooltip_Event);
			this.toolStripDropDownButton2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripDropDownButton2.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripDropDownButton2.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Text = "Enable Source Search for this solution";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.indexSolutionButton_Click);
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Text = "Disable Source Search for this solution";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.resetIndexButton_Click);
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.indexMenuItem3.Name = "indexMenuItem3";
			this.indexMenuItem3.Text = "Refresh index";
			this.indexMenuItem3.Click += new System.EventHandler(this.refreshIndexMenuItem_Click);
			this.indexMenuItem4.Name = "indexMenuItem4";
			this.indexMenuItem4.Text = "Refresh index (all files)";
			this.indexMenuItem4.Click += new System.EventHandler(this.refreshIndexAllMenuItem_Click);
			this.indexMenuItem5.Name = "indexMenuItem5";
			this.indexMenuItem5.Text = "Index properties...";
			this.indexMenuItem5.Click += new System.EventHandler(this.indexPropertiesMenuItem_Click);
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.indexMenuItem1.Name = "indexMenuItem1";
			this.indexMenuItem1.Text = "Add secondary index...";
			this.indexMenuItem1.Click += new System.EventHandler(this.indexMenuItem1_Click);
			this.indexMenuItem2.Name = "indexMenuItem2";
			this.indexMenuItem2.Text = "Remove secondary index";
			this.toolStripMenuItem27.Name = "toolStripMenuItem27";
			this.toolStripMenuItem27.Text = "Manage indexes...";
			this.toolStripMenuItem27.Click += new System.EventHandler(this.manageIndexesMenuItem_Click);
			this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripMenuItem5,
				this.toolStripMenuItem6,
				this.toolStripMenuItem7,
				this.toolStripSeparator7,
				this.toolStripMenuItem8,
				this.toolStripMenuItem9,
				this.toolStripSeparator8,
				this.toolStripMenuItem10,
				this.toolStripMenuItem11,
				this.toolStripMenuItem12,
				this.toolStripSeparator9,
				this.toolStripMenuItem13,
				this.toolStripMenuItem14,
				this.toolStripMenuItem15,
				this.toolStripMenuItem16,
				this.toolStripMenuItem17,
				this.toolStripSeparator10,
				this.toolStripMenuItem18,
				this.toolStripMenuItem19,
				this.toolStripSeparator11,
				this.toolStripMenuItem20,
				this.toolStripMenuItem21,
				this.toolStripMenuItem22,
				this.toolStripSeparator12,
				this.toolStripMenuItem23,
				this.toolStripMenuItem24});
			this.toolStripDropDownButton1.Image = global::PelneLin.Properties.Resources.script;
			this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
			this.toolStripDropDownButton1.Text = "Syntax";
			this.toolStripDropDownButton1.ToolTipText = "Insert query syntax";
			this.toolStripDropDownButton1.DropDownOpening += new System.EventHandler(this.cancelTooltip_Event);
			this.toolStripDropDownButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripDropDownButton1.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripDropDownButton1.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripMenuItem5.Text = "word";
			this.toolStripMenuItem5.Click += new System.EventHandler(this.insertSyntax01_Click);
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Text = "\"a phrase\"";
			this.toolStripMenuItem6.Click += new System.EventHandler(this.insertSyntax02_Click);
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Text = "a phrase";
			this.toolStripMenuItem7.Click += new System.EventHandler(this.insertSyntax03_Click);
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Text = "loose:\"A B C\"";
			this.toolStripMenuItem8.Click += new System.EventHandler(this.insertSyntax04_Click);
			this.toolStripMenuItem9.Name = "toolStripMenuItem9";
			this.toolStripMenuItem9.Text = "loose50:\"A B C\"";
			this.toolStripMenuItem9.Click += new System.EventHandler(this.insertSyntax05_Click);
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripMenuItem10.Name = "toolStripMenuItem10";
			this.toolStripMenuItem10.Text = "wild*";
			this.toolStripMenuItem10.Click += new System.EventHandler(this.insertSyntax06_Click);
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.Text = "\"this * that\"";
			this.toolStripMenuItem11.Click += new System.EventHandler(this.insertSyntax07_Click);
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.Text = "\"this *:10 that\"";
			this.toolStripMenuItem12.Click += new System.EventHandler(this.insertSyntax08_Click);
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.Text = "dir:my/dir";
			this.toolStripMenuItem13.Click += new System.EventHandler(this.insertSyntax09_Click);
			this.toolStripMenuItem14.Name = "toolStripMenuItem14";
			this.toolStripMenuItem14.Text = "file:name";
			this.toolStripMenuItem14.Click += new System.EventHandler(this.insertSyntax10_Click);
			this.toolStripMenuItem15.Name = "toolStripMenuItem15";
			this.toolStripMenuItem15.Text = "ext:cpp";
			this.toolStripMenuItem15.Click += new System.EventHandler(this.insertSyntax11_Click);
			this.toolStripMenuItem16.Name = "toolStripMenuItem16";
			this.toolStripMenuItem16.Text = "age:2h";
			this.toolStripMenuItem16.Click += new System.EventHandler(this.insertSyntax12_Click);
			this.toolStripMenuItem17.Name = "toolStripMenuItem17";
			this.toolStripMenuItem17.Text = "-age:2h";
			this.toolStripMenuItem17.Click += new System.EventHandler(this.insertSyntax13_Click);
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripMenuItem18.Name = "toolStripMenuItem18";
			this.toolStripMenuItem18.Text = "+word";
			this.toolStripMenuItem18.Click += new System.EventHandler(this.insertSyntax14_Click);
			this.toolStripMenuItem19.Name = "toolStripMenuItem19";
			this.toolStripMenuItem19.Text = "+\"a phrase\"";
			this.toolStripMenuItem19.Click += new System.EventHandler(this.insertSyntax15_Click);
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripMenuItem20.Name = "toolStripMenuItem20";
			this.toolStripMenuItem20.Text = "-dir:my/dir";
			this.toolStripMenuItem20.Click += new System.EventHandler(this.insertSyntax16_Click);
			this.toolStripMenuItem21.Name = "toolStripMenuItem21";
			this.toolStripMenuItem21.Text = "-file:name";
			this.toolStripMenuItem21.Click += new System.EventHandler(this.insertSyntax17_Click);
			this.toolStripMenuItem22.Name = "toolStripMenuItem22";
			this.toolStripMenuItem22.Text = "-ext:cpp";
			this.toolStripMenuItem22.Click += new System.EventHandler(this.insertSyntax18_Click);
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripMenuItem23.Name = "toolStripMenuItem23";
			this.toolStripMenuItem23.Text = "-word";
			this.toolStripMenuItem23.Click += new System.EventHandler(this.insertSyntax19_Click);
			this.toolStripMenuItem24.Name = "toolStripMenuItem24";
			this.toolStripMenuItem24.Text = "-\"a phrase\"";
			this.toolStripMenuItem24.Click += new System.EventHandler(this.insertSyntax20_Click);
			this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton4.Image = global::PelneLin.Properties.Resources.velvotec_previous_double;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Text = "Previous file";
			this.toolStripButton4.ToolTipText = "Previous file";
			this.toolStripButton4.Click += new System.EventHandler(this.previousFileButton_Click);
			this.toolStripButton4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton4.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton4.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripSplitButton1.Image = global::PelneLin.Properties.Resources.magnifier;
			this.toolStripSplitButton1.Name = "toolStripSplitButton1";
			this.toolStripSplitButton1.Text = "Search";
			this.toolStripSplitButton1.ToolTipText = "Search";
			this.toolStripSplitButton1.ButtonClick += new System.EventHandler(this.searchButton_click);
			this.toolStripSplitButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripSplitButton1.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripSplitButton1.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Text = "About...";
			this.toolStripMenuItem3.Click += new System.EventHandler(this.aboutButton_Click);
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Text = "Register...";
			this.toolStripMenuItem4.Click += new System.EventHandler(this.registerButton_Click);
			this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton6.Image = global::PelneLin.Properties.Resources.rjh_back;
			this.toolStripButton6.Name = "toolStripButton6";
			this.toolStripButton6.Text = "Back";
			this.toolStripButton6.ToolTipText = "Back";
			this.toolStripButton6.Click += new System.EventHandler(this.resultsActionButton_Click);
			this.toolStripButton6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.toolStripButton6.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.toolStripButton6.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.toolStripLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripLabel1.Image = global::PelneLin.Properties.Resources.lightbulb;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Visible = false;
			this.toolStripMenuItem25.Name = "toolStripMenuItem25";
			this.toolStripMenuItem25.Text = "Options...";
			this.toolStripMenuItem25.Click += new System.EventHandler(this.optionsButton_Click);
			this.toolStripMenuItem26.Name = "toolStripMenuItem26";
			this.toolStripMenuItem26.Text = "Help";
			this.toolStripMenuItem26.Click += new System.EventHandler(this.helpButton_Click);
			this.indexLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.indexLabel.Name = "indexLabel";
			this.indexLabel.Text = "Ready";
			this.indexLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripItem_MouseDown);
			this.indexLabel.MouseEnter += new System.EventHandler(this.toolStripItem_MouseEnter);
			this.indexLabel.MouseLeave += new System.EventHandler(this.toolStripItem_MouseLeave);
			this.hiddenLabelForHeader.Name = "hiddenLabelForHeader";
			this.hiddenLabelForHeader.Text = "Results";
			this.hiddenLabelForHeader.ToolTipText = "Double-click a hit or press Enter to open it; Ctrl+C copies it, Ctrl+Alt+C copies all hits";
			this.hiddenLabelForHeader.Visible = false;
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl.Controls.Add(this.firstTabPage);
			this.tabControl.Location = new System.Drawing.Point(0, 25);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(598, 22);
			this.tabControl.TabIndex = 2;
			this.tabControl.Visible = false;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			this.firstTabPage.Name = "firstTabPage";
			this.firstTabPage.Text = "Search";
			this.firstTabPage.UseVisualStyleBackColor = true;
			this.pathNameHdr.Text = "Folder";
			this.pathNameHdr.Width = 150;
			this.fileNameHdr.Text = "File";
			this.fileNameHdr.Width = 150;
			this.lineNumHdr.Text = "Line";
			this.lineNumHdr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lineNumHdr.Width = 50;
			this.textHdr.Text = "Hit";
			this.textHdr.Width = 250;
			this.resultsList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.resultsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.pathNameHdr,
				this.fileNameHdr,
				this.lineNumHdr,
				this.textHdr});
			this.resultsList.FullRowSelect = true;
			this.resultsList.HideSelection = false;
			this.resultsList.Location = new System.Drawing.Point(0, 25);
			this.resultsList.MultiSelect = false;
			this.resultsList.Name = "resultsList";
			this.resultsList.OwnerDraw = true;
			this.resultsList.Size = new System.Drawing.Size(600, 275);
			this.resultsList.TabIndex = 1;
			this.resultsList.UseCompatibleStateImageBehavior = false;
			this.resultsList.View = System.Windows.Forms.View.Details;
			this.resultsList.VirtualMode = true;
			this.resultsList.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.resultsList_ColumnWidthChanged);
			this.resultsList.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.items_DrawColumnHeader);
			this.resultsList.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.items_DrawItem);
			this.resultsList.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.items_DrawSubItem);
			this.resultsList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this._resultsListView_RetrieveVirtualItem);
			this.resultsList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.resultsList_ColumnClick);
			this.resultsList.DoubleClick += new System.EventHandler(this._resultsListView_DoubleClick);
			this.resultsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this._resultsListView_KeyDown);
			this.searchBoxPicture.BackColor = System.Drawing.SystemColors.Window;
			this.searchBoxPicture.Location = new System.Drawing.Point(182, 4);
			this.searchBoxPicture.Name = "searchBoxPicture";
			this.searchBoxPicture.Size = new System.Drawing.Size(16, 16);
			this.searchBoxPicture.TabIndex = 4;
			this.searchBoxPicture.TabStop = false;
			this.searchBoxPicture.Visible = false;
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.SystemColors.Info;
			this.panel1.Controls.Add(this.button1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Location = new System.Drawing.Point(0, 250);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 50);
			this.panel1.TabIndex = 3;
			this.panel1.Visible = false;
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(520, 13);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = "Dismiss";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.dismissHintButton_Click);
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(504, 34);
			this.label1.TabIndex = 0;
			this.label1.Text = "Tip: drag this window by its title to dock it where you like.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.AddRange(new System.Drawing.Image[] {
				global::PelneLin.Properties.Resources.information,
				global::PelneLin.Properties.Resources.exclamation,
				global::PelneLin.Properties.Resources.error,
				global::PelneLin.Properties.Resources.folder,
				global::PelneLin.Properties.Resources.page_copy});
			this.toolTip.OwnerDraw = true;
			this.toolTip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this._statusBarToolTip_Draw);
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.searchAsYouTypeTimer_Tick);
			this.timer2.Interval = 100;
			this.timer2.Tick += new System.EventHandler(this.onLocationOrSizeChanged);
			this.timer3.Interval = 1000;
			this.timer3.Tick += new System.EventHandler(this.indexTimer_Tick);
			this.timer4.Interval = 1000;
			this.timer4.Tick += new System.EventHandler(this.activityTimer_Tick);
			this.timer5.Interval = 50;
			this.timer5.Tick += new System.EventHandler(this.searchBoxColourTimer_tick);
			this.timer6.Interval = 400;
			this.timer6.Tick += new System.EventHandler(this._mainMenu_MouseMove);
			this.Controls.Add(this.searchBoxPicture);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.resultsList);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.toolStrip);
			this.Name = "SearchForm";
			this.Size = new System.Drawing.Size(600, 300);
			this.FontChanged += new System.EventHandler(this.searchForm_FontChanged);
			this.Resize += new System.EventHandler(this.searchForm_Resize);
			this.VisibleChanged += new System.EventHandler(this.SearchForm_VisibleChanged);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.tabControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.searchBoxPicture)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
