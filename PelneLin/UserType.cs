/*
 * Dialog shown when a solution has no index. It offers three choices: create an index, open an
 * existing one, or continue without one. The dialog records the button that closed it in
 * pressedButton, plus directory and readOnly for an existing index, and it saves the startup
 * preference. If the dialog is closed any other way, pressedButton stays null. Load and
 * getSelections translate Settings.onStartup to and from the two checkboxes, so the stored value
 * round-trips.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;


namespace PelneLin
{
	#region "UserType"

	internal class UserType : FormWithSensibleFont
	{
		private System.ComponentModel.IContainer components;
		private Label introLabel;
		public Button paidLicenseButton;
		public Button withIndexButton;
		public Button withoutIndexButton;
		private CheckBox premiumLicenseCheckbox;
		private CheckBox showBalloonCheckbox;
		private GroupBox startupGroupBox;
		private Label titleLabel;
		private PictureBox iconPictureBox;

		public UserType()
		{
			InitializeComponent();
		}
		
		public bool readOnly = false;
		public Button pressedButton;
		
		private void getSelections()
		{
			Settings.Load();
			// The mapping is: "Don't ask" unchecked gives Prompt; "Don't ask" checked with the
			// balloon option gives Toast; "Don't ask" checked without it gives Nothing.
			if (!premiumLicenseCheckbox.Checked)
				Settings.onStartup = OnStartup.Prompt;
			else if (showBalloonCheckbox.Checked)
				Settings.onStartup = OnStartup.Toast;
			else
				Settings.onStartup = OnStartup.Nothing;
			Settings.Save();
		}
		
		public string directory = "";
		
		private void UserTypeFormLoad(object sender, EventArgs e)
		{
			Settings.Load();
			// The states load as follows: Prompt leaves "Don't ask" unchecked but the balloon
			// checked and disabled; Toast checks both; Nothing checks only "Don't ask".
			premiumLicenseCheckbox.Checked = (Settings.onStartup != OnStartup.Prompt);
			showBalloonCheckbox.Checked = !(Settings.onStartup == OnStartup.Nothing);
			showBalloonCheckbox.Enabled = premiumLicenseCheckbox.Checked;
		}
		
		void PaidLicenseButtonClick(object sender, EventArgs e)
		{
			pressedButton = paidLicenseButton;
			getSelections();
			this.Close();
		}
		
		void firstTimeUserButtonClicked(object sender, EventArgs e)
		{
			pressedButton = withoutIndexButton;
			getSelections();
			this.Close();
		}
		
		void premiumCheckBoxChanged(object sender, EventArgs e)
		{
			showBalloonCheckbox.Enabled = premiumLicenseCheckbox.Checked;
		}

		private void UserTypePaint(object sender, PaintEventArgs e)
		{
			ThemeSupport.paintBackground(sender, e);
		}

		void ExistingIndexButtonClick(object sender, EventArgs e)
		{
			OpenIndex form = new OpenIndex(null, false);
			if (ThemeSupport.lShowDialog(form) == DialogResult.OK)
			{
				string dir = form.selectedIndexDirectory();
				// If the user cancels or no directory is chosen, this dialog stays open for
				// another choice.
				if (dir != null)
				{
					this.directory = dir;
					this.readOnly = form.isReadOnly();
					pressedButton = withIndexButton;
					getSelections();
					this.Close();
				}
			}		
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserType));
			this.introLabel = new Label();
			this.paidLicenseButton = new Button();
			this.withIndexButton = new Button();
			this.withoutIndexButton = new Button();
			this.premiumLicenseCheckbox = new CheckBox();
			this.showBalloonCheckbox = new CheckBox();
			this.startupGroupBox = new GroupBox();
			this.titleLabel = new Label();
			this.iconPictureBox = new PictureBox();
			this.startupGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// introLabel
			// 
			this.introLabel.BackColor = Color.Transparent;
			this.introLabel.Location = new Point(114, 40);
			this.introLabel.Name = "introLabel";
			this.introLabel.Size = new Size(255, 19);
			this.introLabel.TabIndex = 0;
			this.introLabel.Text = "What would you like to do?";
			// 
			// paidLicenseButton
			// 
			this.paidLicenseButton.Image = ((Image)(resources.GetObject("paidLicenseButton.Image")));
			this.paidLicenseButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.paidLicenseButton.Location = new Point(118, 72);
			this.paidLicenseButton.Name = "paidLicenseButton";
			this.paidLicenseButton.Padding = new Padding(19, 0, 0, 0);
			this.paidLicenseButton.Size = new Size(285, 35);
			this.paidLicenseButton.TabIndex = 0;
			this.paidLicenseButton.Text = "Create an index for this solution...";
			this.paidLicenseButton.TextAlign = ContentAlignment.MiddleLeft;
			this.paidLicenseButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.paidLicenseButton.UseVisualStyleBackColor = true;
			this.paidLicenseButton.Click += new EventHandler(this.PaidLicenseButtonClick);
			// 
			// withIndexButton
			// 
			this.withIndexButton.Image = ((Image)(resources.GetObject("withIndexButton.Image")));
			this.withIndexButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.withIndexButton.Location = new Point(118, 117);
			this.withIndexButton.Name = "withIndexButton";
			this.withIndexButton.Padding = new Padding(19, 0, 0, 0);
			this.withIndexButton.Size = new Size(285, 35);
			this.withIndexButton.TabIndex = 1;
			this.withIndexButton.Text = "Use an existing index...";
			this.withIndexButton.TextAlign = ContentAlignment.MiddleLeft;
			this.withIndexButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.withIndexButton.UseVisualStyleBackColor = true;
			this.withIndexButton.Click += new EventHandler(this.ExistingIndexButtonClick);
			// 
			// withoutIndexButton
			// 
			this.withoutIndexButton.Image = ((Image)(resources.GetObject("withoutIndexButton.Image")));
			this.withoutIndexButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.withoutIndexButton.Location = new Point(118, 162);
			this.withoutIndexButton.Name = "withoutIndexButton";
			this.withoutIndexButton.Padding = new Padding(19, 0, 0, 0);
			this.withoutIndexButton.Size = new Size(285, 35);
			this.withoutIndexButton.TabIndex = 2;
			this.withoutIndexButton.Text = "Continue without an index";
			this.withoutIndexButton.TextAlign = ContentAlignment.MiddleLeft;
			this.withoutIndexButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.withoutIndexButton.UseVisualStyleBackColor = true;
			this.withoutIndexButton.Click += new EventHandler(this.firstTimeUserButtonClicked);
			// 
			// premiumLicenseCheckbox
			// 
			this.premiumLicenseCheckbox.Location = new Point(27, 30);
			this.premiumLicenseCheckbox.Name = "premiumLicenseCheckbox";
			this.premiumLicenseCheckbox.Size = new Size(195, 20);
			this.premiumLicenseCheckbox.TabIndex = 3;
			this.premiumLicenseCheckbox.Text = "Don't ask me again";
			this.premiumLicenseCheckbox.UseVisualStyleBackColor = true;
			this.premiumLicenseCheckbox.CheckedChanged += new EventHandler(this.premiumCheckBoxChanged);
			// 
			// showBalloonCheckbox
			// 
			this.showBalloonCheckbox.CheckAlign = ContentAlignment.TopLeft;
			this.showBalloonCheckbox.Checked = true;
			this.showBalloonCheckbox.CheckState = CheckState.Checked;
			this.showBalloonCheckbox.Enabled = false;
			this.showBalloonCheckbox.Location = new Point(50, 55);
			this.showBalloonCheckbox.Name = "showBalloonCheckbox";
			this.showBalloonCheckbox.Size = new Size(209, 35);
			this.showBalloonCheckbox.TabIndex = 4;
			this.showBalloonCheckbox.Text = "Show a notification in the search window instead";
			this.showBalloonCheckbox.UseVisualStyleBackColor = true;
			// 
			// startupGroupBox
			// 
			this.startupGroupBox.BackColor = Color.Transparent;
			this.startupGroupBox.Controls.Add(this.showBalloonCheckbox);
			this.startupGroupBox.Controls.Add(this.premiumLicenseCheckbox);
			this.startupGroupBox.Location = new Point(118, 223);
			this.startupGroupBox.Name = "startupGroupBox";
			this.startupGroupBox.Size = new Size(285, 107);
			this.startupGroupBox.TabIndex = 5;
			this.startupGroupBox.TabStop = false;
			this.startupGroupBox.Text = "When a solution has no index";
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = Color.Transparent;
			this.titleLabel.Location = new Point(113, 19);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new Size(297, 18);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "This solution has no Source Search index.";
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Image = Properties.Resources.indexfolder_48;
			this.iconPictureBox.Location = new Point(20, 15);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new Size(48, 48);
			this.iconPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.iconPictureBox.TabIndex = 6;
			this.iconPictureBox.TabStop = false;
			// 
			// UserType
			// 
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.ClientSize = new Size(429, 357);
			this.Controls.Add(this.startupGroupBox);
			this.Controls.Add(this.withoutIndexButton);
			this.Controls.Add(this.withIndexButton);
			this.Controls.Add(this.paidLicenseButton);
			this.Controls.Add(this.introLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.iconPictureBox);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserType";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Source Search";
			this.Load += new EventHandler(this.UserTypeFormLoad);
			this.Paint += new PaintEventHandler(this.UserTypePaint);
			this.startupGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private class FirstItemComparer : Comparer<List<string>>
		{
			/// <summary>
			/// Orders lists by their first string, ignoring case through ToLower. An empty list
			/// throws when x[0] or y[0] is read.
			/// </summary>
			public override int Compare(List<string> x, List<string> y)
			{
				return x[0].ToLower().CompareTo(y[0].ToLower());
			}
		}
	}
	#endregion
}
