/*
 * Shows and edits one index's settings in a modal dialog. The constructor builds the controls,
 * fits the three multi-line boxes to the layout, fills them from the index's settings and
 * properties, and locks the content controls when the index is read-only. IndexRootsManager, kept
 * in rootsHelper, adds, removes and checks the root lines in rootsEdit. The OK handler checks the
 * input and sets DialogResult to None to keep the dialog open when a check fails.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PelneLin.Properties;
using ZetaLongPaths;

namespace PelneLin
{
	public class IndexPropertiesFull : FormWithSensibleFont
	{
		public List<List<string>> mappings;
		private string solutionPath;

		private IndexRootsManager rootsHelper;

		private System.ComponentModel.IContainer components;

		private GroupBox indexContentsGroupBox;

		private Panel buttonPanel;

		private Button okButton;

		private Button cancelButton;

		private PictureBox iconPictureBox;

		private GroupBox sharingGroupBox;

		private Label accessLabel;

		public RadioButton readWriteRadioButton;

		public RadioButton readOnlyRadioButton;

		private Label indexPrefixLabel;

		private Label prefixExampleLabel;

		private Label prefixDescriptionLabel;

		public TextBox resultsPrefixTextBox;

		public TextBox indexPrefixTextBox;

		private Label resultsPrefixLabel;

		public CheckBox ignoreGlobalExclusionsCheckbox;

		public CheckBox ignoreGlobalInclusionsCheckbox;

		public TextBox exclusionsEdit;

		private Label exclusionsLabel;

		public TextBox inclusionsEdit;

		private Label inclusionsLabel;

		private Button removeRootButton;

		private Button addRootButton;

		public TextBox rootsEdit;

		private Label rootsLabel;

		public IndexPropertiesFull(Index index, string solutionPathname)
		{
			// All set-up runs only when CrashDialog.Disabled is false, and any exception raised
			// during it goes to CrashDialog.ReportFatal instead of leaving the constructor.
			if (!CrashDialog.Disabled)
			{
				try
				{
					solutionPath = solutionPathname;
					InitializeComponent();
					// Each multi-line box can only shrink, never grow, so its bottom stays above
					// the control below it. With the designer values, rootsEdit gets min(107, 179
					// - 52 - 10) = 107 and inclusionsEdit gets min(87, 299 - 202 - 1) = 87.
					rootsEdit.Height = Math.Min(rootsEdit.Height, inclusionsLabel.Top - rootsEdit.Top - 10);
					inclusionsEdit.Height = Math.Min(inclusionsEdit.Height, ignoreGlobalInclusionsCheckbox.Top - inclusionsEdit.Top - 1);
					exclusionsEdit.Height = Math.Min(exclusionsEdit.Height, ignoreGlobalExclusionsCheckbox.Top - exclusionsEdit.Top - 1);
					// The add, remove and OK handlers all go through rootsHelper, so it must exist
					// before the form is shown.
					rootsHelper = new IndexRootsManager(index, rootsEdit);
					SolutionIndex properties = index.getProperties();
					// For a read-only index, the caption gets an extra decoded note and every
					// control that edits roots, inclusions or exclusions is disabled.
					// okButton_Click then skips the root and inclusion checks, because rootsEdit
					// is disabled.
					if (properties.isReadOnly)
					{
						indexContentsGroupBox.Text = indexContentsGroupBox.Text + zz558z.zz1af4zz("GSFtYV4 ZYmddXnEZYmwZaGl eZx lrXlpdJmhnZXIZbGg ZcmhuGVxaZyB tGVx hWmdgXhltYV5sXiI.");
						rootsEdit.Enabled = false;
						addRootButton.Enabled = false;
						removeRootButton.Enabled = false;
						inclusionsEdit.Enabled = false;
						ignoreGlobalInclusionsCheckbox.Enabled = false;
						exclusionsEdit.Enabled = false;
						ignoreGlobalExclusionsCheckbox.Enabled = false;
					}
					sharingGroupBox.Text = sharingGroupBox.Text.Replace(zz558z.zz1af4zz("HUx IRU5NQkhH"), solutionPath);
					string text = "";
					// Each entry is followed by the same decoded separator. The trimmed result
					// then gets one more separator, so the box ends with it even when the list is
					// empty.
					foreach (string exclusion in index._settings.exclusions)
					{
						text = text + exclusion + zz558z.zz1af4zz("BgM.");
					}
					exclusionsEdit.Text = text.Trim() + zz558z.zz1af4zz("BgM.");
					ignoreGlobalExclusionsCheckbox.Checked = index._settings.ignoreGlobalExclusions;
					string text2 = "";
					foreach (string inclusion in index._settings.inclusions)
					{
						text2 = text2 + inclusion + zz558z.zz1af4zz("BgM.");
					}
					inclusionsEdit.Text = text2.Trim() + zz558z.zz1af4zz("BgM.");
					ignoreGlobalInclusionsCheckbox.Checked = index._settings.ignoreGlobalInclusions;
					indexPrefixTextBox.Text = properties.indexPrefix;
					resultsPrefixTextBox.Text = properties.resultsPrefix;
					readOnlyRadioButton.Checked = properties.isReadOnly;
					readWriteRadioButton.Checked = !properties.isReadOnly;
				}
				catch (Exception ex)
				{
					CrashDialog.ReportFatal(ex);
				}
			}
		}
		private void OnFormPaint(object sender, PaintEventArgs e)
		{
			Misc.paintBackground(sender, e);
		}

		private void addRootButton_Click(object sender, EventArgs ev)
		{
			rootsHelper.AddRoot(this, rootsEdit);
		}

		private void removeRootButton_Click(object sender, EventArgs ev)
		{
			rootsHelper.RemoveCurrentLine(rootsEdit);
		}

		private void okButton_Click(object sender, EventArgs ev)
		{
			if (rootsEdit.Enabled)
			{
				// ValidateRoots decides whether the dialog may close. The later inclusion checks
				// only matter while this result is OK.
				base.DialogResult = rootsHelper.ValidateRoots(rootsEdit);
				// Leaving the inclusions empty while ignoring the global ones is rejected with a
				// message, and setting None keeps the dialog open.
				if (base.DialogResult == DialogResult.OK && inclusionsEdit.Text.Trim() == "" && ignoreGlobalInclusionsCheckbox.Checked)
				{
					MessageBox.Show(zz558z.zz1af4zz("UmhuGV1oZyB tGWFab14ZWmdyGWJn XGVub GJoZ2wZWmddGXJobiBrXhliYGdoa2JnYBltYV4ZX V5fWm 5lbW wnG RlHa Bl fYmVeb BlwaG5lXR lbX hliZ1xlbl1eXSc."), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					base.DialogResult = DialogResult.None;
				}
				// This case is also rejected: local inclusions are given, the global inclusions
				// are a single entry equal to a fixed decoded value, and the global ones are not
				// ignored.
				if (base.DialogResult == DialogResult.OK && inclusionsEdit.Text.Trim() != "" && Settings.inclusions.Length == 1 && Settings.inclusions[0] == zz558z.zz1af4zz("Iw..") && !ignoreGlobalInclusionsCheckbox.Checked)
				{
					MessageBox.Show(zz558z.zz1af4zz("Umh uaxlg ZWhbWmUZY mdcZW5 sYmhnb BkhX2 toZ hl GaGt eGSgZSGltYmhnbCIZ Wm V rXlpdch li Z1 xlbl1eGV5 vXmtybWF iZ2A lGW x oGVpdXWJnYBl iZ1xl bmxiaGdsGWF ea14ZcGJlZRlhWm9eGWdoGV5 fX 15cbScZGT1 oGXJobhl nXl5d GW1oG Vx hX l xkG Rt CYGdoa14Zb WF eG WBlaFtaZRliZ1xlbmxiaGcZaVptbV5rZ2wbOA.."), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					base.DialogResult = DialogResult.None;
				}
			}
			// The two prefixes must be both empty or both filled. For example, index prefix "" and
			// results prefix "x" give true != false, so the message shows and focus moves to the
			// empty index prefix box. This check runs for read-only indexes too.
			if ((indexPrefixTextBox.Text == "") != (resultsPrefixTextBox.Text == ""))
			{
				MessageBox.Show(zz558z.zz1af4zz("Ql 8Zcmh u GWxpXlx iX3 I Za Gde GWxiXV4Za F 8 ZW hl d YmteXG1o a3I ZZlppaWJ nYCUZc mhuG WZ ubG0ZWm VsaB lsaV5cYl9 yGW1hXhlobWFeaxlsYl1eJw.."), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				base.DialogResult = DialogResult.None;
				(indexPrefixTextBox.Text == "" ? indexPrefixTextBox : resultsPrefixTextBox).Focus();
			}
		}

		private void rootsEdit_Enter(object sender, EventArgs e)
		{
			// Moves the caret to the start and clears any selection when the box is entered, so
			// typing does not replace the whole root list.
			rootsEdit.SelectionStart = 0;
			rootsEdit.DeselectAll();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The constructor's height clamps read the Top values set here, so moving these controls
		/// changes how far those boxes may extend.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(IndexPropertiesFull));
			this.indexContentsGroupBox = new GroupBox();
			this.buttonPanel = new Panel();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.iconPictureBox = new PictureBox();
			this.sharingGroupBox = new GroupBox();
			this.resultsPrefixTextBox = new TextBox();
			this.indexPrefixTextBox = new TextBox();
			this.resultsPrefixLabel = new Label();
			this.indexPrefixLabel = new Label();
			this.prefixExampleLabel = new Label();
			this.prefixDescriptionLabel = new Label();
			this.readWriteRadioButton = new RadioButton();
			this.readOnlyRadioButton = new RadioButton();
			this.accessLabel = new Label();
			this.ignoreGlobalInclusionsCheckbox = new CheckBox();
			this.removeRootButton = new Button();
			this.ignoreGlobalExclusionsCheckbox = new CheckBox();
			this.addRootButton = new Button();
			this.rootsLabel = new Label();
			this.exclusionsEdit = new TextBox();
			this.inclusionsEdit = new TextBox();
			this.rootsEdit = new TextBox();
			this.exclusionsLabel = new Label();
			this.inclusionsLabel = new Label();
			this.indexContentsGroupBox.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			((ISupportInitialize)this.iconPictureBox).BeginInit();
			this.sharingGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.indexContentsGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.indexContentsGroupBox.BackColor = Color.Transparent;
			this.indexContentsGroupBox.Controls.Add(this.ignoreGlobalExclusionsCheckbox);
			this.indexContentsGroupBox.Controls.Add(this.ignoreGlobalInclusionsCheckbox);
			this.indexContentsGroupBox.Controls.Add(this.exclusionsEdit);
			this.indexContentsGroupBox.Controls.Add(this.exclusionsLabel);
			this.indexContentsGroupBox.Controls.Add(this.inclusionsEdit);
			this.indexContentsGroupBox.Controls.Add(this.inclusionsLabel);
			this.indexContentsGroupBox.Controls.Add(this.removeRootButton);
			this.indexContentsGroupBox.Controls.Add(this.addRootButton);
			this.indexContentsGroupBox.Controls.Add(this.rootsEdit);
			this.indexContentsGroupBox.Controls.Add(this.rootsLabel);
			this.indexContentsGroupBox.Location = new Point(122, 17);
			this.indexContentsGroupBox.Name = zz558z.zz1af4zz("Wm VlT Ghlb m1iaGdsQGt obmk7aHE.");
			this.indexContentsGroupBox.Size = new Size(692, 340);
			this.indexContentsGroupBox.TabIndex = 0;
			this.indexContentsGroupBox.TabStop = false;
			this.indexContentsGroupBox.Text = zz558z.zz1af4zz("SWtoa V5rbWJebBla X19eXG1i Z2AZWmVlGW 1h Xhls aGVub WJoZ2wZ bWFabRlubF4ZbWFibBliZ11ecQ..");
			this.buttonPanel.Anchor = AnchorStyles.Bottom;
			this.buttonPanel.BackColor = Color.Transparent;
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Location = new Point(341, 576);
			this.buttonPanel.Name = zz558z.zz1af4zz("aG Q8Wm d cXmVJWmdeZQ..");
			this.buttonPanel.Size = new Size(233, 40);
			this.buttonPanel.TabIndex = 40;
			this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(29, 7);
			this.okButton.Name = zz558z.zz1af4zz("aGQ7b m1taGc.");
			this.okButton.Size = new Size(85, 27);
			this.okButton.TabIndex = 45;
			this.okButton.Text = zz558z.zz1af4zz("SEQ.");
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new EventHandler(this.okButton_Click);
			this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(121, 7);
			this.cancelButton.Name = zz558z.zz1af4zz("XFpnXF5lO25tbWhn");
			this.cancelButton.Size = new Size(85, 27);
			this.cancelButton.TabIndex = 46;
			this.cancelButton.Text = zz558z.zz1af4zz("PFpn XF5l");
			this.cancelButton.UseVisualStyleBackColor = true;
			this.iconPictureBox.Image = Resources.indexfolder_48;
			this.iconPictureBox.Location = new Point(19, 14);
			this.iconPictureBox.Name = zz558z.zz1af4zz("aWJcbW5rXjtocSo.");
			this.iconPictureBox.Size = new Size(48, 48);
			this.iconPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.iconPictureBox.TabIndex = 20;
			this.iconPictureBox.TabStop = false;
			this.sharingGroupBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.sharingGroupBox.Controls.Add(this.readWriteRadioButton);
			this.sharingGroupBox.Controls.Add(this.readOnlyRadioButton);
			this.sharingGroupBox.Controls.Add(this.accessLabel);
			this.sharingGroupBox.Controls.Add(this.resultsPrefixTextBox);
			this.sharingGroupBox.Controls.Add(this.resultsPrefixLabel);
			this.sharingGroupBox.Controls.Add(this.indexPrefixTextBox);
			this.sharingGroupBox.Controls.Add(this.indexPrefixLabel);
			this.sharingGroupBox.Controls.Add(this.prefixExampleLabel);
			this.sharingGroupBox.Controls.Add(this.prefixDescriptionLabel);
			this.sharingGroupBox.Location = new Point(122, 378);
			this.sharingGroupBox.Name = zz558z.zz1af4zz("bWFibE xoZW5t Ymhn QG tobmk7aHE.");
			this.sharingGroupBox.Size = new Size(692, 178);
			this.sharingGroupBox.TabIndex = 30;
			this.sharingGroupBox.TabStop = false;
			this.sharingGroupBox.Text = zz558z.zz1af4zz("SWtoaV5rb W J ebB laX 19eX G1 iZ2A ZY25s bRl tYWJsG WxoZW5tY mhn GSEdTEhFTk1CSEci");
			this.resultsPrefixTextBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.resultsPrefixTextBox.Location = new Point(352, 95);
			this.resultsPrefixTextBox.Name = zz558z.zz1af4zz("a15sbmV tbElrX l9 icU1ecW07aHE.");
			this.resultsPrefixTextBox.Size = new Size(310, 23);
			this.resultsPrefixTextBox.TabIndex = 38;
			this.indexPrefixTextBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.indexPrefixTextBox.Location = new Point(21, 95);
			this.indexPrefixTextBox.Name = zz558z.zz1af4zz("Y mdd XnFJa15fY nFN X nFtO2hx");
			this.indexPrefixTextBox.Size = new Size(300, 23);
			this.indexPrefixTextBox.TabIndex = 36;
			this.resultsPrefixLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.resultsPrefixLabel.Location = new Point(350, 75);
			this.resultsPrefixLabel.Name = zz558z.zz1af4zz("ZVp bXmUx");
			this.resultsPrefixLabel.Size = new Size(305, 18);
			this.resultsPrefixLabel.TabIndex = 37;
			this.resultsPrefixLabel.Text = zz558z.zz1af4zz("b WgZbW Fi bBlpa15fYnE ZYm cZc mhuax l s XlprXGEZa1 5sbmVtbBk h XmAnGVVVbF5rb15rKlVsYVprXiI.");
			this.indexPrefixLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.indexPrefixLabel.Location = new Point(20, 75);
			this.indexPrefixLabel.Name = zz558z.zz1af4zz("ZVpbX mUw");
			this.indexPrefixLabel.Size = new Size(271, 18);
			this.indexPrefixLabel.TabIndex = 35;
			this.indexPrefixLabel.Text = zz558z.zz1af4zz("PG FaZ2 BeGW1hYmwZaWteX2J xGWJn GW1 hXhl iZ11ecRkhX mAnGT wzVVxhX lxkaG5tIg..");
			this.prefixExampleLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.prefixExampleLabel.Location = new Point(20, 47);
			this.prefixExampleLabel.Name = zz558z.zz1af4zz("ZVpb XmUv");
			this.prefixExampleLabel.Size = new Size(507, 18);
			this.prefixExampleLabel.TabIndex = 33;
			this.prefixExampleLabel.Text = zz558z.zz1af4zz("TWFeG WJ nX V5x GW teX 15 rbBl taBlcaF1e GWJnGTwzV Vx hXlxka G5tVSc nJ x lbbm 0Zc mhuGWxeXhl ibRl iZxlVVWxea29ea ypVbG Faa1 5VJycnGSFoaxlmWnJbXhlMM1UnJyci");
			this.prefixDescriptionLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.prefixDescriptionLabel.Location = new Point(20, 27);
			this.prefixDescriptionLabel.Name = zz558z.zz1af4zz("ZVpb XmUt");
			this.prefixDescriptionLabel.Size = new Size(639, 18);
			this.prefixDescriptionLabel.TabIndex = 32;
			this.prefixDescriptionLabel.Text = zz558z.zz1af4zz("PWJrX l xtaG tyGWZaaWliZ2AzGWxo Zl 5o Z14ZX GteWm1ebBlaZxliZ11ecRlfaGsZPD NVXGFeXGRob m0 ZWmddGW 1hX mcZbGFaa1 5sGW1hXhlcaF1eG VpnXRltYV4Z YmddXn EZ aGcZbWFeGWdebXBoa2Qn");
			this.readWriteRadioButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.readWriteRadioButton.Checked = true;
			this.readWriteRadioButton.Location = new Point(259, 139);
			this.readWriteRadioButton.Name = zz558z.zz1af4zz("a15aXVB r Ym 1eS1pdY mg7bm1taGc.");
			this.readWriteRadioButton.Size = new Size(244, 20);
			this.readWriteRadioButton.TabIndex = 42;
			this.readWriteRadioButton.TabStop = true;
			this.readWriteRadioButton.Text = zz558z.zz1af4zz("R F5e a RlibRl ua RltaBldWm 1eGVpsGW1hXh l saG5rXF 4ZX2J lXmwZXGFaZ2Be");
			this.readWriteRadioButton.UseVisualStyleBackColor = true;
			this.readOnlyRadioButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.readOnlyRadioButton.Location = new Point(164, 139);
			this.readOnlyRadioButton.Name = zz558z.zz1af4zz("a15aX UhnZX JLWl 1iaD tubW1oZw..");
			this.readOnlyRadioButton.Size = new Size(81, 20);
			this.readOnlyRadioButton.TabIndex = 41;
			this.readOnlyRadioButton.Text = zz558z.zz1af4zz("S1 5aXSZoZ2Vy");
			this.readOnlyRadioButton.UseVisualStyleBackColor = true;
			this.accessLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.accessLabel.Location = new Point(22, 140);
			this.accessLabel.Name = zz558z.zz1af4zz("ZVp b XmUu");
			this.accessLabel.RightToLeft = RightToLeft.No;
			this.accessLabel.Size = new Size(139, 18);
			this.accessLabel.TabIndex = 40;
			this.accessLabel.Text = zz558z.zz1af4zz("QWh wGW1oG WhpXmcZb WFeGW JnXV5xMw..");
			this.ignoreGlobalInclusionsCheckbox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ignoreGlobalInclusionsCheckbox.Location = new Point(21, 299);
			this.ignoreGlobalInclusionsCheckbox.Name = zz558z.zz1af4zz("YmBn aGteQGVoW1plQmd cZW5s Ym h nbDx hXlxkW2hx");
			this.ignoreGlobalInclusionsCheckbox.Size = new Size(221, 22);
			this.ignoreGlobalInclusionsCheckbox.TabIndex = 23;
			this.ignoreGlobalInclusionsCheckbox.Text = zz558z.zz1af4zz("QmBnaGte GW 1hXhl gZW hbW mUZYmdcZ W5sYmhnGWlabW1ea2ds");
			this.ignoreGlobalInclusionsCheckbox.UseVisualStyleBackColor = true;
			this.removeRootButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.removeRootButton.Location = new Point(583, 85);
			this.removeRootButton.Name = zz558z.zz1af4zz("a2ho bT1 eZV5tXjtubW1oZw..");
			this.removeRootButton.Size = new Size(84, 27);
			this.removeRootButton.TabIndex = 12;
			this.removeRootButton.Text = zz558z.zz1af4zz("S15maG9e");
			this.removeRootButton.UseVisualStyleBackColor = true;
			this.removeRootButton.Click += new EventHandler(this.removeRootButton_Click);
			this.ignoreGlobalExclusionsCheckbox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ignoreGlobalExclusionsCheckbox.Location = new Point(352, 299);
			this.ignoreGlobalExclusionsCheckbox.Name = zz558z.zz1af4zz("YmBnaG teQG VoW1plPnFcZW5sY mhnbD x h XlxkW2hx");
			this.ignoreGlobalExclusionsCheckbox.Size = new Size(222, 22);
			this.ignoreGlobalExclusionsCheckbox.TabIndex = 27;
			this.ignoreGlobalExclusionsCheckbox.Text = zz558z.zz1af4zz("QmBnaGteG W 1h X hlgZWhbWm UZXnFc ZW5sYmh nG WlabW1ea2ds");
			this.ignoreGlobalExclusionsCheckbox.UseVisualStyleBackColor = true;
			this.addRootButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.addRootButton.Location = new Point(583, 52);
			this.addRootButton.Name = zz558z.zz1af4zz("a 2hobT tra HBsXjtubW1oZw..");
			this.addRootButton.Size = new Size(84, 27);
			this.addRootButton.TabIndex = 11;
			this.addRootButton.Text = zz558z.zz1af4zz("Ol 1dJycn");
			this.addRootButton.UseVisualStyleBackColor = true;
			this.addRootButton.Click += new EventHandler(this.addRootButton_Click);
			this.rootsLabel.Location = new Point(17, 29);
			this.rootsLabel.Name = zz558z.zz1af4zz("ZVpbXmUs");
			this.rootsLabel.Size = new Size(254, 18);
			this.rootsLabel.TabIndex = 5;
			this.rootsLabel.Text = zz558z.zz1af4zz("H0toa G0ZXWJ rXlx t aG tiXmw0 G V 9u ZWUZa VptYWdaZl5sJ R loZ14ZaV5rGWViZ14z");
			this.exclusionsEdit.AcceptsReturn = true;
			this.exclusionsEdit.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			this.exclusionsEdit.Location = new Point(358, 202);
			this.exclusionsEdit.Multiline = true;
			this.exclusionsEdit.Name = zz558z.zz1af4zz("X nFcZW5sYmhn bD5 dYm0.");
			this.exclusionsEdit.ScrollBars = ScrollBars.Vertical;
			this.exclusionsEdit.Size = new Size(310, 87);
			this.exclusionsEdit.TabIndex = 32;
			this.inclusionsEdit.AcceptsReturn = true;
			this.inclusionsEdit.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
			this.inclusionsEdit.Location = new Point(26, 202);
			this.inclusionsEdit.Multiline = true;
			this.inclusionsEdit.Name = zz558z.zz1af4zz("Ymd cZW5sYmh nbD5 dYm0.");
			this.inclusionsEdit.ScrollBars = ScrollBars.Vertical;
			this.inclusionsEdit.Size = new Size(300, 87);
			this.inclusionsEdit.TabIndex = 30;
			this.rootsEdit.AcceptsReturn = true;
			this.rootsEdit.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.rootsEdit.Location = new Point(26, 52);
			this.rootsEdit.Multiline = true;
			this.rootsEdit.Name = zz558z.zz1af4zz("a2hobWw,XWJt");
			this.rootsEdit.ScrollBars = ScrollBars.Vertical;
			this.rootsEdit.Size = new Size(537, 107);
			this.rootsEdit.TabIndex = 28;
			this.exclusionsLabel.Location = new Point(354, 179);
			this.exclusionsLabel.Name = zz558z.zz1af4zz("ZVpbX mUr");
			this.exclusionsLabel.Size = new Size(315, 18);
			this.exclusionsLabel.TabIndex = 31;
			this.exclusionsLabel.Text = zz558z.zz1af4zz("Ol1 d Ym1 iaG d aZRlfYmVeKF1ia15 cbWhrchkfXnFcZW5s Y mhnGWl abW1ea2dsGV9oaxl tYWJ sGWJnXV5xMw..");
			this.inclusionsLabel.Location = new Point(23, 179);
			this.inclusionsLabel.Name = zz558z.zz1af4zz("ZVpb XmUq");
			this.inclusionsLabel.Size = new Size(261, 18);
			this.inclusionsLabel.TabIndex = 29;
			this.inclusionsLabel.Text = zz558z.zz1af4zz("Ol1dYm1i aGdaZ Rl fYmVeG R9iZ1xlbm xia GcZaVptbV5rZ 2wZX2hrGW 1hYmwZYmddXnEz");
			base.AcceptButton = this.okButton;
			base.AutoScaleDimensions = new SizeF(7f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			base.CancelButton = this.cancelButton;
			base.ClientSize = new Size(833, 630);
			base.Controls.Add(this.buttonPanel);
			base.Controls.Add(this.sharingGroupBox);
			base.Controls.Add(this.indexContentsGroupBox);
			base.Controls.Add(this.iconPictureBox);
			base.Icon = (Icon)componentResourceManager.GetObject(zz558z.zz1af4zz("HW1hYm wnQlxoZw.."));
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.MinimumSize = new Size(847, 660);
			this.Name = zz558z.zz1af4zz("Qm ddXn FJa2hp XmttYl5sP25lZQ..");
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = zz558z.zz1af4zz("QmddXnEZaWtoa V5rbWJebA..");
			base.Paint += new PaintEventHandler(this.OnFormPaint);
			this.indexContentsGroupBox.ResumeLayout(false);
			this.indexContentsGroupBox.PerformLayout();
			this.buttonPanel.ResumeLayout(false);
			((ISupportInitialize)this.iconPictureBox).EndInit();
			this.sharingGroupBox.ResumeLayout(false);
			this.sharingGroupBox.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
