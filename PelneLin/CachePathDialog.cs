/*
 * Lets the user edit Settings.key and shows what zz558z.zz559z derives from it. Every edit is
 * saved to Settings and then checked. Success fills the two value labels. Failure resets both
 * labels and, for non-empty text, hands the problem to problemTimer, whose tick shows it in a
 * message box outside the text-changed handler.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace PelneLin
{
	/// <summary>
	/// Summary description for CachePathDialog.
	/// </summary>
	class CachePathDialog : FormWithSensibleFont
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox iconPictureBox;
		private System.Windows.Forms.Label promptLabel;
		private System.Windows.Forms.TextBox  cachePathTextBox;
		private System.Windows.Forms.Label firstCaptionLabel;
		private System.Windows.Forms.Label secondCaptionLabel;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Label firstValueLabel;
		private System.Windows.Forms.Label secondValueLabel;
		private System.Windows.Forms.Timer problemTimer;
		/// <summary>
		/// Problem text waiting for problemTimer's next tick; an empty string means there is
		/// nothing to show.
		/// </summary>
		private string pendingProblem = "";

		public CachePathDialog()
		{
			InitializeComponent();

			// Keeps the box at least 10 pixels above firstCaptionLabel: the designer values give
			// 424 - 36 - 10 = 378, so the 377-pixel height stays unchanged.
			cachePathTextBox.Height = Math.Min(cachePathTextBox.Height, firstCaptionLabel.Top-cachePathTextBox.Top-10);
			
			Settings.Load();
			// Assigning a different value raises TextChanged, so OnCachePathChanged runs and fills
			// the value labels for the stored key.
			cachePathTextBox.Text                                     = Settings.key;
			if (Settings.isActivated)
			{
				closeButton.Select();
				closeButton.Focus();
			}
		}

		void OnCachePathChanged(object sender, EventArgs e)
		{
			Settings.Load();
			Settings.key = cachePathTextBox.Text;
			Settings.Save();
			string   first;
			string   second;
			string   problem;
			if (zz558z.zz559z(cachePathTextBox.Text, out first, out second, out problem))
			{				
				firstValueLabel.Text = first;
				secondValueLabel.Text = second;

				return;
			}
			firstValueLabel.Text  = zz558z.zz1af4zz("IU5nZ GdocGci");
			secondValueLabel.Text = zz558z.zz1af4zz("I U5nZGdo cGci");

			if (cachePathTextBox.Text != "")
			{
				// A later failing edit before the tick overwrites this, so only the newest problem
				// is shown.
				pendingProblem = problem;
				problemTimer.Enabled = true;
			}
		}

		void OnProblemTimerTick(object sender, EventArgs e)
		{
			string diag = pendingProblem;
			
			// Clearing the text and stopping the timer before the modal MessageBox keeps ticks
			// during it from showing the same text again.
			pendingProblem = "";
			problemTimer.Enabled = false;

			if(diag != "") MessageBox.Show(diag, Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		private void OnFormPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Misc.paintBackground(sender, e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager a       = new System.ComponentModel.ComponentResourceManager(typeof(CachePathDialog));
			iconPictureBox      = new System.Windows.Forms.PictureBox();
			promptLabel      = new System.Windows.Forms.Label();
			cachePathTextBox      = new System.Windows.Forms.TextBox();
			firstCaptionLabel      = new System.Windows.Forms.Label();
			secondCaptionLabel      = new System.Windows.Forms.Label();
			closeButton    = new System.Windows.Forms.Button();
			firstValueLabel     = new System.Windows.Forms.Label();
			secondValueLabel     = new System.Windows.Forms.Label();
			problemTimer         = new System.Windows.Forms.Timer(components);
			((System.ComponentModel.ISupportInitialize)(iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Image = PelneLin.Properties.Resources.indexfolder_48;	
			this.iconPictureBox.Location = new System.Drawing.Point(19, 14);
			this.iconPictureBox.Name = zz558z.zz1af4zz("aW JcbW5 rXjtocSo.");
			this.iconPictureBox.Size = new System.Drawing.Size(48, 48);
			this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.iconPictureBox.TabIndex = 7;
			this.iconPictureBox.TabStop = false;
			// 
			// promptLabel
			// 
			this.promptLabel.BackColor = System.Drawing.Color.Transparent;
			this.promptLabel.Location = new System.Drawing.Point(108, 14);
			this.promptLabel.Name = zz558z.zz1af4zz("Z VpbXmUq");
			this.promptLabel.Size = new System.Drawing.Size(197, 17);
			this.promptLabel.TabIndex = 8;
			this.promptLabel.Text = zz558z.zz1af4zz("SWVeWmxeGWlabG 1eGXJobm sZZ WJcXmd s XhlkXn IZYV5rXjM.");
			// 
			// cachePathTextBox
			// 
			this.cachePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.cachePathTextBox.Location = new System.Drawing.Point(112, 36);
			this.cachePathTextBox.Multiline = true;
			this.cachePathTextBox.Name = zz558z.zz1af4zz("ZWJcXmd sX k1ecW0 7aHE.");
			this.cachePathTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.cachePathTextBox.Size = new System.Drawing.Size(538, 377);
			this.cachePathTextBox.TabIndex = 9;
			this.cachePathTextBox.WordWrap = false;
			this.cachePathTextBox.TextChanged += new System.EventHandler(this.OnCachePathChanged);
			// 
			// firstCaptionLabel
			// 
			this.firstCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.firstCaptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.firstCaptionLabel.Location = new System.Drawing.Point(108, 424);
			this.firstCaptionLabel.Name = zz558z.zz1af4zz("Z Vpb XmUs");
			this.firstCaptionLabel.Size = new System.Drawing.Size(92, 17);
			this.firstCaptionLabel.TabIndex = 12;
			this.firstCaptionLabel.Text = zz558z.zz1af4zz("RWJcX mds XhlnWmZeMw..");
			// 
			// secondCaptionLabel
			// 
			this.secondCaptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.secondCaptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.secondCaptionLabel.Location = new System.Drawing.Point(108, 444);
			this.secondCaptionLabel.Name = zz558z.zz1af4zz("ZV p bXmUt");
			this.secondCaptionLabel.Size = new System.Drawing.Size(93, 17);
			this.secondCaptionLabel.TabIndex = 13;
			this.secondCaptionLabel.Text = zz558z.zz1af4zz("TF5rYlplGWduZlteazM.");
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(563, 433);
			this.closeButton.Name = zz558z.zz1af4zz("XGVobF 47bm 1taGc.");
			this.closeButton.Size = new System.Drawing.Size(87, 27);
			this.closeButton.TabIndex = 14;
			this.closeButton.Text = zz558z.zz1af4zz("PGVobF4.");
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// firstValueLabel
			// 
			this.firstValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.firstValueLabel.BackColor = System.Drawing.Color.Transparent;
			this.firstValueLabel.Font = new System.Drawing.Font(zz558z.zz1af4zz("TF5gaF4ZTkI."), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.firstValueLabel.Location = new System.Drawing.Point(204, 424);
			this.firstValueLabel.Name = zz558z.zz1af4zz("ZW Jc XmdsXkdaZl5F WlteZQ..");
			this.firstValueLabel.Size = new System.Drawing.Size(350, 20);
			this.firstValueLabel.TabIndex = 15;
			this.firstValueLabel.Text = zz558z.zz1af4zz("IU5nZGdo cGci");
			this.firstValueLabel.UseMnemonic = false;
			// 
			// secondValueLabel
			// 
			this.secondValueLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.secondValueLabel.AutoSize = true;
			this.secondValueLabel.BackColor = System.Drawing.Color.Transparent;
			this.secondValueLabel.Font = new System.Drawing.Font(zz558z.zz1af4zz("TF 5gaF 4ZTkI."), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.secondValueLabel.Location = new System.Drawing.Point(204, 444);
			this.secondValueLabel.Name = zz558z.zz1af4zz("bF5rY lplR VpbXmU.");
			this.secondValueLabel.Size = new System.Drawing.Size(69, 15);
			this.secondValueLabel.TabIndex = 16;
			this.secondValueLabel.Text = zz558z.zz1af4zz("IU5nZG d ocGci");
			this.secondValueLabel.UseMnemonic = false;
			// 
			// problemTimer
			// 
			this.problemTimer.Interval = 50;
			this.problemTimer.Tick += new System.EventHandler(this.OnProblemTimerTick);
			// 
			// CachePathDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(665, 473);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.secondValueLabel);
			this.Controls.Add(this.secondCaptionLabel);
			this.Controls.Add(this.firstValueLabel);
			this.Controls.Add(this.firstCaptionLabel);
			this.Controls.Add(this.cachePathTextBox);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.iconPictureBox);
			this.Icon = ((System.Drawing.Icon)(a.GetObject(zz558z.zz1af4zz("HW1hYmwnQl xo Zw.."))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(581, 340);
			this.Name = zz558z.zz1af4zz("RWJcX mdsXj 9oa2Y.");
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = zz558z.zz1af4zz("RWJcX md sXhlkXnI.");
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnFormPaint);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
