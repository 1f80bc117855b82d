/*
 * Provides a modal dialog that shows the stored indexing and search settings and writes the edited
 * values back. The constructor fills each control from Settings, and OnOk reads them back and
 * saves. OnOk calls Settings.Load before it assigns and then Settings.Save, so settings this form
 * does not touch are reloaded rather than taken from the values loaded when the form opened. In
 * read-only mode both path boxes show one fixed text, are disabled, and are never written back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZetaLongPaths;

namespace PelneLin
{
	class IndexingOptions : FormWithSensibleFont
	{
		/// <summary>
		/// Set once in the constructor. When true, the path lists and the line-number checkbox are
		/// shown but never saved by OnOk.
		/// </summary>
		private bool paths_are_readonly;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cancel_button;
		private System.Windows.Forms.GroupBox gbStartup;
		private System.Windows.Forms.GroupBox gbIndexWhat;
		private System.Windows.Forms.Button ok_button;
		private System.Windows.Forms.RadioButton rbNoFileIndexes;
		private System.Windows.Forms.RadioButton rbAlways;
		private System.Windows.Forms.RadioButton rbPrompt;
		private System.Windows.Forms.GroupBox gbNonLimits;
		public System.Windows.Forms.TextBox tbIncludePaths;
		private System.Windows.Forms.PictureBox pictureBox7;
		private System.Windows.Forms.Label lblNonLimits;
		private System.Windows.Forms.GroupBox gbHits;
		private System.Windows.Forms.RadioButton rbHitFontAsTooltip;
		private System.Windows.Forms.RadioButton rbHitFontAsEditor;
		private System.Windows.Forms.MaskedTextBox tbLenFilePath;
		private System.Windows.Forms.Label lblFontChars;
		private System.Windows.Forms.GroupBox gb8bit;
		private System.Windows.Forms.RadioButton rbAskAbout8Bit;
		private System.Windows.Forms.RadioButton rbACP;
		private System.Windows.Forms.RadioButton rbUTF8;
		public System.Windows.Forms.TextBox tbIndexPaths;
		private System.Windows.Forms.Label lblIndexWhat;
		private System.Windows.Forms.Label lblNonLimitsHint;
		private System.Windows.Forms.GroupBox gbAnalysis;
		private System.Windows.Forms.MaskedTextBox tbAnalysisLimit;
		private System.Windows.Forms.Label lblAnalysisUnits;
		private System.Windows.Forms.Label lblAnalysisLimit;
		private System.Windows.Forms.GroupBox gbLineNumbers;
		private System.Windows.Forms.CheckBox cbIndexLineNumbers;
		private System.Windows.Forms.GroupBox gbIndexContent;
		private System.Windows.Forms.CheckBox cbPreprocessCustom;
		private System.Windows.Forms.CheckBox cbOurEnglishLexer;
		private System.Windows.Forms.CheckBox cbOurCLexer;
		private System.Windows.Forms.CheckBox cbOurHTMLLexer;
		public IndexingOptions( bool isReadOnly)
		{
			InitializeComponent();

			// Shrinks each path box so that it ends at least 10 pixels above the label beneath it.
			// For example, with the box top at 30 and the label top at 232, the height is capped
			// at 192.
			tbIndexPaths.Height = Math.Min( tbIndexPaths.Height, 
				lblIndexWhat.Top - tbIndexPaths.Top - 10);
			tbIncludePaths.Height = Math.Min( tbIncludePaths.Height, 
				lblNonLimits.Top - tbIncludePaths.Top - 10);

			Settings.Load();

			paths_are_readonly = isReadOnly;

			if (paths_are_readonly)
			{
				tbIncludePaths.Text = Utilities.MungeString( "IU1h Xhlcb mtrXmdtGW J nXV5 xGWJsGVteYmdgGWxhW mteXR lbchlaZ2htY V5rGU9ib G5aZR l MbW5dYmgZ Ymds bV pnXF4 nG R lNaBlcYVpnYF4ZWmdyGWJn XV5xJmteZVptXl0 Zb F5tbWJnYGwlGWllXl psXhlubF4 Z bWFeGU9ibG5aZRlMb W5dYmgZYmdsb VpnXF4ZbWFabRloaV5nXl0ZYm0ZX2JrbG0nIg..");
				tbIndexPaths.Text = tbIncludePaths.Text;

				tbIncludePaths.Enabled  = false;
				tbIndexPaths.Enabled   = false;
				cbIndexLineNumbers.Enabled   = false;
			}
			else
			{
				string s = "";
				// Each entry is followed by the same separator string, so the separator also ends
				// the last entry. Note that the exclusions go into tbIncludePaths and the
				// inclusions into tbIndexPaths.
				foreach ( string t in Settings.exclusions)
					s = s + t + Utilities.MungeString( "BgM.");
				tbIncludePaths.Text = s;

				string toText = "";
				foreach ( string t in Settings.inclusions)
					toText = toText + t + Utilities.MungeString( "BgM.");
				tbIndexPaths.Text = toText;
			}

 		 	// Values with no case here, such as OnStartup.Prompt, leave the designer default
 		 	// checked. The hit-font and 8-bit switches below work the same way.
 		 	switch ( Settings.onStartup)
			{
				case OnStartup.Toast:
					rbAlways.Checked = true;
					break;
				case OnStartup.Nothing:
					rbNoFileIndexes.Checked = true;
					break;
			}

			switch( Settings.hitFont)
			{
				case HitFont.Default:
					rbHitFontAsTooltip.Checked = true;
					break;
				case HitFont.Editor:
					rbHitFontAsEditor.Checked = true;
					break;
			}

			tbLenFilePath.Text = Settings.hitFontSize.ToString( Utilities.MungeString( "PQ.."));

			tbAnalysisLimit.Text = Settings.defaultLooseness.ToString( Utilities.MungeString( "PQ.."));

			switch ( Settings.eightBitEncoding)
			{
				case EightBitEncoding.AskWindows:
					rbAskAbout8Bit.Checked = true;
					break;
				case EightBitEncoding.UseACP:
					rbACP.Checked = true;
					break;
				case EightBitEncoding.UseUTF8:
					rbUTF8.Checked = true;
					break;
			}

			cbIndexLineNumbers.Checked = Settings.beExtraNice;
			cbOurCLexer.Checked = Settings.workLikeGrep;
			cbOurHTMLLexer.Checked = Settings.stripResultLeadingSpace;
			cbPreprocessCustom.Checked = Settings.openSingleHitSearch;
			cbOurEnglishLexer.Checked = Settings.openSingleHitFilter;
			}
		
		/// <summary>
		/// Runs as the OK button's Click handler. The button's DialogResult is OK, so the dialog
		/// closes once this method returns, unless the method sets DialogResult to None.
		/// </summary>
		private void OnOk( object sender, System.EventArgs e)
		{	
			string[] paths = null; 
			string[] toPaths = null;

			if ( !paths_are_readonly)
			{
				// Removes three strings from the text, trims it, and then splits on whitespace
				// because Split() is given no arguments. For example, "a  b" gives ["a", "", "b"],
				// so empty entries can reach Settings.
				paths = tbIncludePaths.Text.Replace( Utilities.MungeString( "GQ.."), "").
					Replace( Utilities.MungeString( "Bg.."), "").
					Replace( Utilities.MungeString( "Ag.."), "").
					Trim().Split();

				toPaths = tbIndexPaths.Text.Replace( Utilities.MungeString( "GQ.."), "").
					Replace( Utilities.MungeString( "Bg.."), "").
					Replace( Utilities.MungeString( "Ag.."), "").
					Trim().Split();

				// Empty text splits to a single "" entry, so both checks are needed. Only the
				// index list is required to be non-empty; the exclusion list can be empty.
				if ( toPaths.Length == 0 || ( toPaths.Length == 1 && toPaths[ 0] == ""))
				{
					MessageBox.Show( Utilities.MungeString( 
						"Umh uGWFab14ZZ2 gZYmdcZW5 sYmhnb CUZ bGgZZ2 htYWJ nYBlwaG5lXRlbXh liZ11ecV5dJw.."),
						Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Keeps the dialog open so the user can correct the list. The method returns
					// before anything is loaded or saved.
					DialogResult = DialogResult.None;
					return;
				}
			}

			Settings.Load();

			if ( !paths_are_readonly)
			{
				Settings.exclusions = paths;
				Settings.inclusions = toPaths;
			}

			if ( rbAlways.Checked)
				Settings.onStartup = OnStartup.Toast;
			else if ( rbNoFileIndexes.Checked)
				Settings.onStartup = OnStartup.Nothing;
			else 
				Settings.onStartup = OnStartup.Prompt;

			Settings.hitFont = rbHitFontAsTooltip.Checked ? HitFont.Default : HitFont.Editor;

			try
			{
				Settings.hitFontSize = int.Parse( tbLenFilePath.Text);
			}
			catch
			{
				// Any text that int.Parse rejects, such as an empty box, is stored as 10. The
				// looseness value below uses the same fallback.
				Settings.hitFontSize = 10;
			}

			try
			{
				Settings.defaultLooseness = int.Parse( tbAnalysisLimit.Text);
			}
			catch
			{
				Settings.defaultLooseness = 10;
			}

			EightBitEncoding oldEBE = Settings.eightBitEncoding;
			Settings.eightBitEncoding = rbAskAbout8Bit.Checked ? EightBitEncoding.AskWindows : rbUTF8.Checked ? EightBitEncoding.UseUTF8 : EightBitEncoding.UseACP;

			// Shows the message only when the user actually changed the encoding choice.
			if ( Settings.eightBitEncoding != oldEBE)
			{
				MessageBox.Show( Utilities.MungeString( "UmhuIG9 eGVx hWmdgXl0ZbWFeGW xebW1iZ2AZX2 hrGTE mW2JtGWxobmtc XhlfYmV ebCcZGVJobhlmYm BhbRl wWmd tG W1oGW teW2 5i ZV0Zcm huaxliZ 11ecV5 s GW 9i W hk bRmhrXhk oGT9o a1xe GWJn XV5xGW teX2tebGEZIVplZRlfYmVebCIbJw.."),
					Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}

			if ( !paths_are_readonly)
			{
				// The checkbox is disabled in read-only mode, so the stored value is left as it
				// was.
				Settings.beExtraNice = cbIndexLineNumbers.Checked;
			}

			Settings.workLikeGrep = cbOurCLexer.Checked;
			Settings.stripResultLeadingSpace = cbOurHTMLLexer.Checked;
			Settings.openSingleHitSearch = cbPreprocessCustom.Checked;
			Settings.openSingleHitFilter = cbOurEnglishLexer.Checked;

			Settings.Save();
		}

		/// <summary>
		/// Wired to the form's own Paint event in InitializeComponent, so sender is the form, not
		/// pictureBox7.
		/// </summary>
		private void pictureBox7_Paint( object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Misc.drawTranslucentEdge( sender, e);
		}

		private void tbIncludePaths_Enter( object sender, System.EventArgs e)
		{
			int i = tbIncludePaths.Text.Length;
			// Places the caret at the end of the text when the box gains focus, so a new path can
			// be typed straight after the existing ones.
			tbIncludePaths.Select( i, i);
		}

		private void tbIndexPaths_Enter( object sender, System.EventArgs e)
		{
			int i = tbIndexPaths.Text.Length;
			tbIndexPaths.Select( i, i);
		}

		protected override void Dispose( bool disposing)
		{
			if ( disposing && components != null)
				components.Dispose();

			base.Dispose( disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Each group's layout is suspended while its children are added and resumed at the end.
		/// The Checked defaults set here act as the fallbacks the constructor relies on when a
		/// stored value has no matching case.
		/// </summary>
		private void InitializeComponent()
		{ 
			this.ok_button = new System.Windows.Forms.Button();
			this.cancel_button = new System.Windows.Forms.Button();
			this.gbStartup = new System.Windows.Forms.GroupBox();
			this.rbNoFileIndexes = new System.Windows.Forms.RadioButton();
			this.rbAlways = new System.Windows.Forms.RadioButton();
			this.rbPrompt = new System.Windows.Forms.RadioButton();
			this.gbNonLimits = new System.Windows.Forms.GroupBox();
			this.lblNonLimitsHint = new System.Windows.Forms.Label();
			this.tbIncludePaths = new System.Windows.Forms.TextBox();
			this.lblNonLimits = new System.Windows.Forms.Label();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.gbHits = new System.Windows.Forms.GroupBox();
			this.tbLenFilePath = new System.Windows.Forms.MaskedTextBox();
			this.lblFontChars = new System.Windows.Forms.Label();
			this.rbHitFontAsEditor = new System.Windows.Forms.RadioButton();
			this.rbHitFontAsTooltip = new System.Windows.Forms.RadioButton();
			this.gb8bit = new System.Windows.Forms.GroupBox();
			this.rbUTF8 = new System.Windows.Forms.RadioButton();
			this.rbACP = new System.Windows.Forms.RadioButton();
			this.rbAskAbout8Bit = new System.Windows.Forms.RadioButton();
			this.gbIndexWhat = new System.Windows.Forms.GroupBox();
			this.lblIndexWhat = new System.Windows.Forms.Label();
			this.tbIndexPaths = new System.Windows.Forms.TextBox();
			this.gbAnalysis = new System.Windows.Forms.GroupBox();
			this.tbAnalysisLimit = new System.Windows.Forms.MaskedTextBox();
			this.lblAnalysisUnits = new System.Windows.Forms.Label();
			this.lblAnalysisLimit = new System.Windows.Forms.Label();
			this.gbLineNumbers = new System.Windows.Forms.GroupBox();
			this.cbIndexLineNumbers = new System.Windows.Forms.CheckBox();
			this.gbIndexContent = new System.Windows.Forms.GroupBox();
			this.cbOurHTMLLexer = new System.Windows.Forms.CheckBox();
			this.cbPreprocessCustom = new System.Windows.Forms.CheckBox();
			this.cbOurEnglishLexer = new System.Windows.Forms.CheckBox();
			this.cbOurCLexer = new System.Windows.Forms.CheckBox();
			this.gbStartup.SuspendLayout();
			this.gbNonLimits.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
			this.gbHits.SuspendLayout();
			this.gb8bit.SuspendLayout();
			this.gbIndexWhat.SuspendLayout();
			this.gbAnalysis.SuspendLayout();
			this.gbLineNumbers.SuspendLayout();
			this.gbIndexContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// cancel_button
			// 
			this.cancel_button.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel_button.Location = new System.Drawing.Point(509, 640);
			this.cancel_button.Name = Utilities.MungeString( "XF pnXF5lO25t bWhn");
			this.cancel_button.Size = new System.Drawing.Size(87, 27);
			this.cancel_button.TabIndex = 21;
			this.cancel_button.Text = Utilities.MungeString( "PFpnXF5l");
			this.cancel_button.UseVisualStyleBackColor = true;
			// 
			// ok_button
			// 
			this.ok_button.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.ok_button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ok_button.Location = new System.Drawing.Point(414, 640);
			this.ok_button.Name = Utilities.MungeString( "a G Q7bm1taGc.");
			this.ok_button.Size = new System.Drawing.Size(87, 27);
			this.ok_button.TabIndex = 20;
			this.ok_button.Text = Utilities.MungeString( "S EQ.");
			this.ok_button.UseVisualStyleBackColor = true;
			this.ok_button.Click += new System.EventHandler(this.OnOk);
			// 
			// gbStartup
			// 
			this.gbStartup.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbStartup.BackColor = System.Drawing.SystemColors.Window;
			this.gbStartup.Controls.Add( this.rbNoFileIndexes);
			this.gbStartup.Controls.Add( this.rbAlways);
			this.gbStartup.Controls.Add( this.rbPrompt);
			this.gbStartup.Location = new System.Drawing.Point(520, 15);
			this.gbStartup.Name = Utilities.MungeString( "X25tbm te Q Gtobmk7aHE.");
			this.gbStartup.Size = new System.Drawing.Size(366, 106);
			this.gbStartup.TabIndex = 2;
			this.gbStartup.TabStop = false;
			this.gbStartup.Text = Utilities.MungeString( "UGFeZx lo aV5nYmdgGVo Z aWteb2 JobmxlciZuZ2xeXm cZbGhlbm1iaGcz");
			// 
			// rbNoFileIndexes
			// 
			this.rbNoFileIndexes.Location = new System.Drawing.Point(19, 73);
			this.rbNoFileIndexes.Name = Utilities.MungeString( "Ymc-bm1u a149aEdobWFiZ 2 BLWl1iaA..");
			this.rbNoFileIndexes.Size = new System.Drawing.Size(152, 19);
			this.rbNoFileIndexes.TabIndex = 2;
			this.rbNoFileIndexes.Text = Utilities.MungeString( "H z 1oZ yBtGV1o GVp ncm1hYmdg");
			this.rbNoFileIndexes.UseVisualStyleBackColor = true;
			// 
			// rbAlways
			// 
			this.rbAlways.Location = new System.Drawing.Point(19, 49);
			this.rbAlways.Name = Utilities.MungeString( "Ymc-b m 1ua1 5NaFp sbUtaXWJo");
			this.rbAlways.Size = new System.Drawing.Size(318, 19);
			this.rbAlways.TabIndex = 1;
			this.rbAlways.Text = Utilities.MungeString( "H0lo aR luaRlaZ x luZ 2hbbWtubGJv XhkbU m huGW Fab1 4ZZ 2g ZYmd dXn E b GWdobWJfYlxabWJoZw..");
			this.rbAlways.UseVisualStyleBackColor = true;
			// 
			// rbPrompt
			// 
			this.rbPrompt.Checked = true;
			this.rbPrompt.Location = new System.Drawing.Point(19, 25);
			this.rbPrompt.Name = Utilities.MungeString( "Ym c-bm1 ua15Ja2h maW1LWl 1iaA..");
			this.rbPrompt.Size = new System.Drawing.Size(128, 19);
			this.rbPrompt.TabIndex = 0;
			this.rbPrompt.TabStop = true;
			this.rbPrompt.Text = Utilities.MungeString( "Hz p sZBlwYVptGW 1oGV1o");
			this.rbPrompt.UseVisualStyleBackColor = true;
			// 
			// gbNonLimits
			// 
			this.gbNonLimits.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right )));
			this.gbNonLimits.BackColor = System.Drawing.SystemColors.Window;
			this.gbNonLimits.Controls.Add( this.lblNonLimitsHint);
			this.gbNonLimits.Controls.Add( this.lblNonLimits);
			this.gbNonLimits.Controls.Add( this.tbIncludePaths);
			this.gbNonLimits.Location = new System.Drawing.Point(114, 312);
			this.gbNonLimits.Name = Utilities.MungeString( "X nFcZW5sYm hnbEB ra G5pO2hx");
			this.gbNonLimits.Size = new System.Drawing.Size(381, 308);
			this.gbNonLimits.TabIndex = 1;
			this.gbNonLimits.TabStop = false;
			this.gbNonLimits.Text = Utilities.MungeString( "Hz5xXGVub GJoZxlpWm1tXmtnbCUZXmAnGSMnZlpp JRk8T0wlG Sdsb2clGW hnXhlpXm sZZWJnXjM.");
			// 
			// lblNonLimitsHint
			// 
			this.lblNonLimitsHint.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblNonLimitsHint.Location = new System.Drawing.Point(12, 265);
			this.lblNonLimitsHint.Name = Utilities.MungeString( "ZVpbXmUt");
			this.lblNonLimitsHint.Size = new System.Drawing.Size(352, 36);
			this.lblNonLimitsHint.TabIndex = 2;
			this.lblNonLimitsHint.Text = Utilities.MungeString( "XnFc ZW5dXl0Z Wm5 taG ZabWJc WmVlchkmGW1hX mt eIGwZZ2gZZ15eXRlt aBlecVxlb l1e GW1hXmY ZYV5rXicGAz9iZV5sGWZabVxhYm d g G VtobWE ZWmc ZQ m dcZW5s Y mh nGVpnXRl aZ xk,cVxlbmxiaGcZWmteGV5xXGVuXV5dJw..");
			// 
			// tbIncludePaths
			// 
			this.tbIncludePaths.AcceptsReturn = true;
			this.tbIncludePaths.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbIncludePaths.Location = new System.Drawing.Point(15, 28);
			this.tbIncludePaths.Multiline = true;
			this.tbIncludePaths.Name = Utilities.MungeString( "XnFc Z W5sYmhnbD 5dYm0.");
			this.tbIncludePaths.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbIncludePaths.Size = new System.Drawing.Size(350, 198);
			this.tbIncludePaths.TabIndex = 0;
			this.tbIncludePaths.Enter += new System.EventHandler(this.tbIncludePaths_Enter);
			// 
			// lblNonLimits
			// 
			this.lblNonLimits.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblNonLimits.Location = new System.Drawing.Point(12, 233);
			this.lblNonLimits.Name = Utilities.MungeString( "ZVpb XmUr");
			this.lblNonLimits.Size = new System.Drawing.Size(351, 34);
			this.lblNonLimits.TabIndex = 1;
			this.lblNonLimits.Text = Utilities.MungeString( "PnF c ZW5s Ymh nGWlab W 1ea 2 dsG Vpr XhlmWm1c YV 5 dGVpgWmJnbG0ZW2htYRl f YmVeZ 1pmXmwZIV5gJwYDGyMnbmxeaxsiGVpnXRldYmteXG1oa3IZZ 1pmXm wZ IV5g JxkbPV5 bbmA bIic ZO2JnWmtyGV9iZV5sGVprXg..");
			// 
			// pictureBox7
			// 
			this.pictureBox7.Image = ((System.Drawing.Image) (Properties.Resources.indexfolder_48));
			this.pictureBox7.Location = new System.Drawing.Point(20, 15);
			this.pictureBox7.Name = Utilities.MungeString( "aWJcbW5rX jtocSo.");
			this.pictureBox7.Size = new System.Drawing.Size(48, 48);
			this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox7.TabIndex = 12;
			this.pictureBox7.TabStop = false;
			// 
			// gbHits
			// 
			this.gbHits.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbHits.Controls.Add( this.lblFontChars);
			this.gbHits.Controls.Add( this.tbLenFilePath);
			this.gbHits.Controls.Add( this.rbHitFontAsEditor);
			this.gbHits.Controls.Add( this.rbHitFontAsTooltip);
			this.gbHits.Location = new System.Drawing.Point(520, 133);
			this.gbHits.Name = Utilities.MungeString( "YGt o bmk7aHEq");
			this.gbHits.Size = new System.Drawing.Size(366, 80);
			this.gbHits.TabIndex = 3;
			this.gbHits.TabStop = false;
			this.gbHits.Text = Utilities.MungeString( "P2hnbR lfaGsZbGh ua1x eGV xoXV4ZX WJs aWVacjM.");
			// 
			// lblFontChars
			// 
			this.lblFontChars.Location = new System.Drawing.Point( 215, 51);
			this.lblFontChars.Name = Utilities.MungeString( "ZVpbXmUq");
			this.lblFontChars.Size = new System.Drawing.Size(26, 17);
			this.lblFontChars.TabIndex = 3;
			this.lblFontChars.Text = Utilities.MungeString( "aW0.");
			// 
			// tbLenFilePath
			// 
			this.tbLenFilePath.Location = new System.Drawing.Point(182, 46);
			this.tbLenFilePath.Mask = Utilities.MungeString( "KSk.");
			this.tbLenFilePath.Name = Utilities.MungeString( "Xl 1ib WhrP2 hnbUx i c15N XnFtO2hx");
			this.tbLenFilePath.PromptChar = ' ';
			this.tbLenFilePath.Size = new System.Drawing.Size(30, 23);
			this.tbLenFilePath.TabIndex = 2;
			// 
			// rbHitFontAsEditor
			// 
			this.rbHitFontAsEditor.Location = new System.Drawing.Point(19, 49);
			this.rbHitFontAsEditor.Name = Utilities.MungeString( "X2hnbUtaXWJoPl1 ibWhr");
			this.rbHitFontAsEditor.Size = new System.Drawing.Size(160, 19);
			this.rbHitFontAsEditor.TabIndex = 1;
			this.rbHitFontAsEditor.Text = Utilities.MungeString( "H0xobm tc Xhlc aF1eGV5dYm1oaxlfaGdtJQ..");
			this.rbHitFontAsEditor.UseVisualStyleBackColor = true;
			// 
			// rbHitFontAsTooltip
			// 
			this.rbHitFontAsTooltip.Checked = true;
			this.rbHitFontAsTooltip.Location = new System.Drawing.Point(19, 24);
			this.rbHitFontAsTooltip.Name = Utilities.MungeString( "X2hnbUtaXW Jo PV5fWm5lbQ..");
			this.rbHitFontAsTooltip.Size = new System.Drawing.Size(152, 19);
			this.rbHitFontAsTooltip.TabIndex = 0;
			this.rbHitFontAsTooltip.TabStop = true;
			this.rbHitFontAsTooltip.Text = Utilities.MungeString( "PV5fWm5lbRkhH 0xeYGhe GU5CIg..");
			this.rbHitFontAsTooltip.UseVisualStyleBackColor = true;
			// 
			// gb8bit
			// 
			this.gb8bit.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gb8bit.Controls.Add( this.rbUTF8);
			this.gb8bit.Controls.Add( this.rbACP);
			this.gb8bit.Controls.Add( this.rbAskAbout8Bit);
			this.gb8bit.Location = new System.Drawing.Point(520, 224);
			this.gb8bit.Name = Utilities.MungeString( "Y Gt obmk 7aHEr");
			this.gb8bit.Size = new System.Drawing.Size(366, 107);
			this.gb8bit.TabIndex = 4;
			this.gb8bit.TabStop = false;
			this.gb8bit.Text = Utilities.MungeString( "QWhw G W 1oGV1 e X G hdXhkxJ lti bRl saG5 r XF4Z X2JlXmw ZcGJ tYRlnaBlOTT8mMRk7SEYz");
			// 
			// rbUTF8
			// 
			this.rbUTF8.Location = new System.Drawing.Point(19, 76);
			this.rbUTF8.Name = Utilities.MungeString( "XmdcaF 1iZ2BLWl 1iaDpsbG5mXk5NPzE.");
			this.rbUTF8.Size = new System.Drawing.Size(128, 19);
			this.rbUTF8.TabIndex = 2;
			this.rbUTF8.TabStop = true;
			this.rbUTF8.Text = Utilities.MungeString( "O m xsbmZeGR9OTT8mMQ..");
			this.rbUTF8.UseVisualStyleBackColor = true;
			// 
			// rbACP
			// 
			this.rbACP.Location = new System.Drawing.Point(19, 50);
			this.rbACP.Name = Utilities.MungeString( "Xmdc aF1iZ2BLWl 1ia Dps b G5mXjo8SQ..");
			this.rbACP.Size = new System.Drawing.Size(246, 19);
			this.rbACP.TabIndex = 1;
			this.rbACP.TabStop = true;
			this.rbACP.Text = Utilities.MungeString( "OmxsbmZeGW1hYmwZST wgbBl dXl9ab mVtGR9 caF1eGWlaYF4.");
			this.rbACP.UseVisualStyleBackColor = true;
			// 
			// rbAskAbout8Bit
			// 
			this.rbAskAbout8Bit.Checked = true;
			this.rbAskAbout8Bit.Location = new System.Drawing.Point(19, 25);
			this.rbAskAbout8Bit.Name = Utilities.MungeString( "X mdca F1iZ2BL Wl 1iaDpsZFBiZ11ocGw.");
			this.rbAskAbout8Bit.Size = new System.Drawing.Size(253, 19);
			this.rbAskAbout8Bit.TabIndex = 0;
			this.rbAskAbout8Bit.TabStop = true;
			this.rbAskAbout8Bit.Text = Utilities.MungeString( "Om xkGR9QY m ddaHBsGW1 oG WBuXmxsG W1hXhl eZ1xoXWJnYA..");
			this.rbAskAbout8Bit.UseVisualStyleBackColor = true;
			// 
			// gbIndexWhat
			// 
			this.gbIndexWhat.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbIndexWhat.BackColor = System.Drawing.SystemColors.Window;
			this.gbIndexWhat.Controls.Add( this.lblIndexWhat);
			this.gbIndexWhat.Controls.Add( this.tbIndexPaths);
			this.gbIndexWhat.Location = new System.Drawing.Point(114, 15);
			this.gbIndexWhat.Name = Utilities.MungeString( "YGtobmk7aHEs");
			this.gbIndexWhat.Size = new System.Drawing.Size(381, 276);
			this.gbIndexWhat.TabIndex = 0;
			this.gbIndexWhat.TabStop = false;
			this.gbIndexWhat.Text = Utilities.MungeString( "H0JnXGV ubGJoZ xl pW m1tXmtnbCUZ XmAnGSMnXGlpJRkj J29bJRlo Z14Z aV5rGWViZ14ZIV1eX1puZW0ZIxki");
			// 
			// lblIndexWhat
			// 
			this.lblIndexWhat.Location = new System.Drawing.Point(12, 232);
			this.lblIndexWhat.Name = Utilities.MungeString( "Z V pbXmUs");
			this.lblIndexWhat.Size = new System.Drawing.Size(351, 33);
			this.lblIndexWhat.TabIndex = 1;
			this.lblIndexWhat.Text = Utilities.MungeString( "O3IZX V5fWm 5lbSUZTGh ua 1xeGUx e Wmt c YRls XlprXGFe bBlaZW UZX2 J lX m w ZI SM i JwYDPW JrXlxt aGtiXmw ZW mteGVplcFpybBliZ1xlbl1eXSc.");
			// 
			// tbIndexPaths
			// 
			this.tbIndexPaths.AcceptsReturn = true;
			this.tbIndexPaths.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbIndexPaths.Location = new System.Drawing.Point(15, 30);
			this.tbIndexPaths.Multiline = true;
			this.tbIndexPaths.Name = Utilities.MungeString( "Y mdcZW5sYmhnbD5 dYm0.");
			this.tbIndexPaths.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbIndexPaths.Size = new System.Drawing.Size(350, 194);
			this.tbIndexPaths.TabIndex = 0;
			this.tbIndexPaths.Enter += new System.EventHandler(this.tbIndexPaths_Enter);
			// 
			// gbAnalysis
			// 
			this.gbAnalysis.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbAnalysis.Controls.Add( this.lblAnalysisUnits);
			this.gbAnalysis.Controls.Add( this.tbAnalysisLimit);
			this.gbAnalysis.Controls.Add( this.lblAnalysisLimit);
			this.gbAnalysis.Location = new System.Drawing.Point(520, 343);
			this.gbAnalysis.Name = Utilities.MungeString( "YGtob mk7aHEt");
			this.gbAnalysis.Size = new System.Drawing.Size(366, 60);
			this.gbAnalysis.TabIndex = 5;
			this.gbAnalysis.TabStop = false;
			this.gbAnalysis.Text = Utilities.MungeString( "P V 5fWm 5lbRllaG hsXmde bGwZ I V9 oa xltY V4ZG0 Voa Gx e GWlha1 psXmwbGWhpbWJoZyI.");
			// 
			// tbAnalysisLimit
			// 
			this.tbAnalysisLimit.Location = new System.Drawing.Point(157, 25);
			this.tbAnalysisLimit.Mask = Utilities.MungeString( "KSkp");
			this.tbAnalysisLimit.Name = Utilities.MungeString( "XV5fWm5lbU VoaGxeZ15sbE 1ecW07aHE.");
			this.tbAnalysisLimit.PromptChar = ' ';
			this.tbAnalysisLimit.Size = new System.Drawing.Size(41, 23);
			this.tbAnalysisLimit.TabIndex = 1;
			// 
			// lblAnalysisUnits
			// 
			this.lblAnalysisUnits.Location = new System.Drawing.Point(203, 28);
			this.lblAnalysisUnits.Name = Utilities.MungeString( "ZVpb XmUv");
			this.lblAnalysisUnits.Size = new System.Drawing.Size(80, 17);
			this.lblAnalysisUnits.TabIndex = 2;
			this.lblAnalysisUnits.Text = Utilities.MungeString( "c Ghr XWwZW mlaa20.");
			// 
			// lblAnalysisLimit
			// 
			this.lblAnalysisLimit.Location = new System.Drawing.Point(16, 28);
			this.lblAnalysisLimit.Name = Utilities.MungeString( "Z Vp bXmUu");
			this.lblAnalysisLimit.Size = new System.Drawing.Size(139, 17);
			this.lblAnalysisLimit.TabIndex = 0;
			this.lblAnalysisLimit.Text = Utilities.MungeString( "Rl p tXGFiZ2AZcGhrXWwZXF pnGVte");
			// 
			// gbLineNumbers
			// 
			this.gbLineNumbers.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.gbLineNumbers.Controls.Add( this.cbIndexLineNumbers);
			this.gbLineNumbers.Location = new System.Drawing.Point(520, 416);
			this.gbLineNumbers.Name = Utilities.MungeString( "YG t obmk7aHEu");
			this.gbLineNumbers.Size = new System.Drawing.Size(366, 60);
			this.gbLineNumbers.TabIndex = 6;
			this.gbLineNumbers.TabStop = false;
			this.gbLineNumbers.Text = Utilities.MungeString( "PGFeX GQ Z bWFibBliXxlMaG5rXF4ZTF 5aa 1x hGWx laHBs G V1ocGcZcmhuaxlJPDM.");
			// 
			// cbIndexLineNumbers
			// 
			this.cbIndexLineNumbers.Location = new System.Drawing.Point(17, 27);
			this.cbIndexLineNumbers.Name = Utilities.MungeString( "W14,c W1rWk diXF48Y V 5cZ DtocQ..");
			this.cbIndexLineNumbers.Size = new System.Drawing.Size(329, 19);
			this.cbIndexLineNumbers.TabIndex = 0;
			this.cbIndexLineNumbers.Text = Utilities.MungeString( "O14ZXnFta 1 oZZ2JcXh lb chlsZV5e aW JnYB lbX m1 wXl5nGWJnXV5xY mdgGWhpXmtabWJoZ2w.");
			this.cbIndexLineNumbers.UseVisualStyleBackColor = true;
			// 
			// gbIndexContent
			// 
			this.gbIndexContent.Controls.Add( this.cbOurHTMLLexer);
			this.gbIndexContent.Controls.Add( this.cbOurEnglishLexer);
			this.gbIndexContent.Controls.Add( this.cbPreprocessCustom);
			this.gbIndexContent.Controls.Add( this.cbOurCLexer);
			this.gbIndexContent.Location = new System.Drawing.Point(520, 488);
			this.gbIndexContent.Name = Utilities.MungeString( "YGtob mk7 aHEv");
			this.gbIndexContent.Size = new System.Drawing.Size(366, 132);
			this.gbIndexContent.TabIndex = 13;
			this.gbIndexContent.TabStop = false;
			this.gbIndexContent.Text = Utilities.MungeString( "S15sbmVtGWVibG0Z aGltYmhnbA..");
			// 
			// cbOurHTMLLexer
			// 
			this.cbOurHTMLLexer.Location = new System.Drawing.Point(17, 99);
			this.cbOurHTMLLexer.Name = Utilities.MungeString( "bG1rYml LXm xuZW1FX lpdYmdgTGla XF48YV5c ZDtocQ..");
			this.cbOurHTMLLexer.Size = new System.Drawing.Size(276, 19);
			this.cbOurHTMLLexer.TabIndex = 3;
			this.cbOurHTMLLexer.Text = Utilities.MungeString( "TWtiZhllXlpdYmdg GXBhYm1ebGlaXF 4ZaF8ZZlp tXGFiZ2AZZWJnXmw.");
			this.cbOurHTMLLexer.UseVisualStyleBackColor = true;
			// 
			// cbPreprocessCustom
			// 
			this.cbPreprocessCustom.Location = new System.Drawing.Point(17, 51);
			this.cbPreprocessCustom.Name = Utilities.MungeString( "aGle Z0xi Z2BlXkF ibU xeW mtcYTxh XlxkO2hx");
			this.cbPreprocessCustom.Size = new System.Drawing.Size(332, 19);
			this.cbPreprocessCustom.TabIndex = 2;
			this.cbPreprocessCustom.Text = Utilities.MungeString( "UGFeZxlt Y V5r XiB sG WhnZXIZaG deG W xeWmtcYRlhYm0lG WhpXm cZYm0 ZWm5taGZabWJcWmVlcg..");
			this.cbPreprocessCustom.UseVisualStyleBackColor = true;
			// 
			// cbOurEnglishLexer
			// 
			this.cbOurEnglishLexer.Location = new System.Drawing.Point(17, 75);
			this.cbOurEnglishLexer.Name = Utilities.MungeString( "a G l eZ0xiZ2BlXkFib T9iZW1eazxhXlxkO2hx");
			this.cbOurEnglishLexer.Size = new System.Drawing.Size(308, 19);
			this.cbOurEnglishLexer.TabIndex = 1;
			this.cbOurEnglishLexer.Text = Utilities.MungeString( "UGFeZxltYV5rXiBsG Whn ZXIZa GdeGV 9iZW1eaxlh Y m 0ZIV5gJxlfYmVeM3Fycy IlG WhpXmcZYm0.");
			this.cbOurEnglishLexer.UseVisualStyleBackColor = true;
			// 
			// cbOurCLexer
			// 
			this.cbOurCLexer.Location = new System.Drawing.Point(17, 27);
			this.cbOurCLexer.Name = Utilities.MungeString( "cGhrZEViZF5Aa 1 5pPGFeXGQ7aHE.");
			this.cbOurCLexer.Size = new System.Drawing.Size(309, 19);
			this.cbOurCLexer.TabIndex = 0;
			this.cbOurCLexer.Text = Utilities.MungeString( "UG hr ZBllYmReG W BrXmk z GW xhaHA Za Gd eGWte bG5lbRllYm de GWlea xlsaG5rXF4ZZWJnXg..");
			this.cbOurCLexer.UseVisualStyleBackColor = true;
			// 
			// IndexingOptions
			// 
			this.AcceptButton = this.ok_button;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.cancel_button;
			this.ClientSize = new System.Drawing.Size(917, 681);
			this.Controls.Add( this.cancel_button);
			this.Controls.Add( this.ok_button);
			this.Controls.Add( this.gbIndexContent);
			this.Controls.Add( this.gbLineNumbers);
			this.Controls.Add( this.gbAnalysis);
			this.Controls.Add( this.gb8bit);
			this.Controls.Add( this.gbHits);
			this.Controls.Add( this.gbStartup);
			this.Controls.Add( this.gbNonLimits);
			this.Controls.Add( this.gbIndexWhat);
			this.Controls.Add( this.pictureBox7);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = Utilities.MungeString( "TF5tbWJnY Gw-aGtm");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Utilities.MungeString( "Pmdta2 JaZxlM aG 5r XF4ZTF5aa1xhG Uhp bWJoZ2w.");
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox7_Paint);
			this.gbStartup.ResumeLayout(false);
			this.gbNonLimits.ResumeLayout(false);
			this.gbNonLimits.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
			this.gbHits.ResumeLayout(false);
			this.gbHits.PerformLayout();
			this.gb8bit.ResumeLayout(false);
			this.gbIndexWhat.ResumeLayout(false);
			this.gbIndexWhat.PerformLayout();
			this.gbAnalysis.ResumeLayout(false);
			this.gbAnalysis.PerformLayout();
			this.gbLineNumbers.ResumeLayout(false);
			this.gbIndexContent.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
