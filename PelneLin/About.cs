/*
 * Builds the About dialog: a logo, a title, an OK button that closes it, a link below, and three
 * tabs for a log, the license text and help with credits and a website link. The constructor calls
 * InitializeComponent first because every later step uses the controls it creates. It then caps
 * both text boxes to the tab area and fills them from the shared log text and the license
 * resource. Both links open through the shell's ShellExecuteA, and form painting is passed to the
 * shared paintBackground helper.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using static PelneLin.Misc;

namespace PelneLin
{
    class About : FormWithSensibleFont
    {
        private System.ComponentModel.IContainer components;
        private PictureBox logoPictureBox;
        private Label titleLabel;
        private TextBox logTextBox;
        private Button okButton;
        private TabControl tabControl;
        private TabPage logTabPage;
        private TabPage licenseTabPage;
        private TextBox licenseTextBox;
        private TabPage helpTabPage;

        public About()
        {
            InitializeComponent();

            // Make the content boxes' heights a bit smaller than the tab's display area.
            logTextBox.Height = Math.Min(logTextBox.Height, tabControl.DisplayRectangle.Height - 10);
            // Both boxes get the same cap: a display area 300 pixels high trims the designed 306
            // down to 290.
            licenseTextBox.Height = Math.Min(licenseTextBox.Height, tabControl.DisplayRectangle.Height - 10);

            logTextBox.Text = logText();
            // Puts the caret at the start with nothing selected.
            logTextBox.Select(0, 0);
            logTextBox.ReadOnly = true;
            logTextBox.BackColor = SystemColors.Window; // kludge: BackColorChanged doesn't fire when ReadOnly changes
            licenseTextBox.Text = PelneLin.Properties.Resources.license;
        }


        [DllImport("shell32.dll")]
        public static extern IntPtr ShellExecuteA(
            IntPtr hwnd, string operation, string file, string paramaters, string directory, int showCmd
        );


        private LinkLabel websiteLinkLabel;
        private Label broughtByLabel;
        private LinkLabel companyLinkLabel;

        private void websiteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShellExecuteA(IntPtr.Zero, "open", "https://product.example/", "", "", 4);
        }

        private Label helpLabel;
        private Label creditsLabel;

        private void companyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShellExecuteA(IntPtr.Zero, "open", "https://company.example/", "", "", 4);
        }

        private void About_Paint(object sender, PaintEventArgs e)
        {
            paintBackground(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.logoPictureBox = new PictureBox();
            this.titleLabel = new Label();
            this.logTextBox = new TextBox();
            this.okButton = new Button();
            this.tabControl = new TabControl();
            this.logTabPage = new TabPage();
            this.licenseTabPage = new TabPage();
            this.licenseTextBox = new TextBox();
            this.helpTabPage = new TabPage();
            this.creditsLabel = new Label();
            this.helpLabel = new Label();
            this.websiteLinkLabel = new LinkLabel();
            this.broughtByLabel = new Label();
            this.companyLinkLabel = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.tabControl.SuspendLayout();
            this.logTabPage.SuspendLayout();
            this.licenseTabPage.SuspendLayout();
            this.helpTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Image = ((System.Drawing.Image)(PelneLin.Properties.Resources.indexfolder_48));
            this.logoPictureBox.Location = new System.Drawing.Point(19, 14);
            this.logoPictureBox.Name = "logoPictureBox";
            this.logoPictureBox.Size = new System.Drawing.Size(48, 48);
            this.logoPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this.logoPictureBox.TabIndex = 13;
            this.logoPictureBox.TabStop = false;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = System.Drawing.Color.Transparent;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(113, 15);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(208, 21);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Source Search 17 version 1.8.5.477";
            // 
            // logTextBox
            // 
            this.logTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.logTextBox.Location = new System.Drawing.Point(7, 7);
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ScrollBars = ((ScrollBars)((ScrollBars.Both)));
            this.logTextBox.Size = new System.Drawing.Size(585, 306);
            this.logTextBox.TabIndex = 0;
            this.logTextBox.WordWrap = false;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.DialogResult = DialogResult.Cancel;
            this.okButton.Location = new System.Drawing.Point(639, 400);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(87, 27);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.logTabPage);
            this.tabControl.Controls.Add(this.licenseTabPage);
            this.tabControl.Controls.Add(this.helpTabPage);
            this.tabControl.Location = new System.Drawing.Point(118, 43);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(609, 351);
            this.tabControl.TabIndex = 1;
            // 
            // logTabPage
            // 
            this.logTabPage.Controls.Add(this.logTextBox);
            this.logTabPage.Location = new System.Drawing.Point(4, 24);
            this.logTabPage.Name = "logTabPage";
            this.logTabPage.Padding = new Padding(3);
            this.logTabPage.Size = new System.Drawing.Size(601, 323);
            this.logTabPage.TabIndex = 0;
            this.logTabPage.Text = "Log";
            this.logTabPage.UseVisualStyleBackColor = true;
            // 
            // licenseTabPage
            // 
            this.licenseTabPage.Controls.Add(this.licenseTextBox);
            this.licenseTabPage.Location = new System.Drawing.Point(4, 24);
            this.licenseTabPage.Name = "licenseTabPage";
            this.licenseTabPage.Padding = new Padding(3);
            this.licenseTabPage.Size = new System.Drawing.Size(601, 323);
            this.licenseTabPage.TabIndex = 1;
            this.licenseTabPage.Text = "License";
            this.licenseTabPage.UseVisualStyleBackColor = true;
            // 
            // licenseTextBox
            // 
            this.licenseTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.licenseTextBox.Location = new System.Drawing.Point(7, 7);
            this.licenseTextBox.Multiline = true;
            this.licenseTextBox.Name = "licenseTextBox";
            this.licenseTextBox.ScrollBars = ScrollBars.Vertical;
            this.licenseTextBox.Size = new System.Drawing.Size(585, 306);
            this.licenseTextBox.TabIndex = 0;
            // 
            // helpTabPage
            // 
            this.helpTabPage.Controls.Add(this.creditsLabel);
            this.helpTabPage.Controls.Add(this.helpLabel);
            this.helpTabPage.Controls.Add(this.websiteLinkLabel);
            this.helpTabPage.Controls.Add(this.broughtByLabel);
            this.helpTabPage.Location = new System.Drawing.Point(4, 24);
            this.helpTabPage.Name = "helpTabPage";
            this.helpTabPage.Size = new System.Drawing.Size(601, 323);
            this.helpTabPage.TabIndex = 2;
            this.helpTabPage.Text = "Help";
            this.helpTabPage.UseVisualStyleBackColor = true;
            // 
            // creditsLabel
            // 
            this.creditsLabel.AutoSize = true;
            this.creditsLabel.Location = new System.Drawing.Point(20, 138);
            this.creditsLabel.Name = "creditsLabel";
            this.creditsLabel.Size = new System.Drawing.Size(387, 15);
            this.creditsLabel.TabIndex = 3;
            this.creditsLabel.Text = "UI Icon pack by Alex Sample\r\nicons8.com\r\nicon images by Sample Team\r\nflaticon" +
    ".com\r\nDatabase Monitoring by Sample Artist\r\nthenounproject.com";
            // 
            // helpLabel
            // 
            this.helpLabel.AutoSize = true;
            this.helpLabel.Location = new System.Drawing.Point(20, 59);
            this.helpLabel.Name = "helpLabel";
            this.helpLabel.Size = new System.Drawing.Size(410, 60);
            this.helpLabel.TabIndex = 2;
            this.helpLabel.Text = resources.GetString("zz45z.Text");
            // 
            // websiteLinkLabel
            // 
            this.websiteLinkLabel.AutoSize = true;
            this.websiteLinkLabel.Location = new System.Drawing.Point(295, 25);
            this.websiteLinkLabel.Name = "websiteLinkLabel";
            this.websiteLinkLabel.Size = new System.Drawing.Size(97, 15);
            this.websiteLinkLabel.TabIndex = 1;
            this.websiteLinkLabel.TabStop = true;
            this.websiteLinkLabel.Text = "https://product.example/";
            this.websiteLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.websiteLinkLabel_LinkClicked);
            // 
            // broughtByLabel
            // 
            this.broughtByLabel.AutoSize = true;
            this.broughtByLabel.Location = new System.Drawing.Point(20, 25);
            this.broughtByLabel.Name = "broughtByLabel";
            this.broughtByLabel.Size = new System.Drawing.Size(261, 15);
            this.broughtByLabel.TabIndex = 0;
            this.broughtByLabel.Text = "Source Search 17 is brought to you by Solmeria Software.";
            // 
            // companyLinkLabel
            // 
            this.companyLinkLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.companyLinkLabel.AutoSize = true;
            this.companyLinkLabel.BackColor = System.Drawing.Color.Transparent;
            this.companyLinkLabel.Location = new System.Drawing.Point(119, 406);
            this.companyLinkLabel.Name = "companyLinkLabel";
            this.companyLinkLabel.Size = new System.Drawing.Size(106, 15);
            this.companyLinkLabel.TabIndex = 14;
            this.companyLinkLabel.TabStop = true;
            this.companyLinkLabel.Text = "https://company.example/";
            this.companyLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.companyLinkLabel_LinkClicked);
            // 
            // About
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(745, 441);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.companyLinkLabel);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.logoPictureBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(522, 340);
            this.Name = "About";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.Paint += new PaintEventHandler(this.About_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.logTabPage.ResumeLayout(false);
            this.logTabPage.PerformLayout();
            this.licenseTabPage.ResumeLayout(false);
            this.licenseTabPage.PerformLayout();
            this.helpTabPage.ResumeLayout(false);
            this.helpTabPage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
