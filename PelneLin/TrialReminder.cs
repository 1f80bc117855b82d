/*
 * Dialog that shows how many trial days are left. The Buy button opens a purchase page and the
 * Close button cancels. For one day the wording changes to "day", and for zero days an extra label
 * says the trial has ended.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	public class TrialReminder : FormWithSensibleFont
	{
		private System.ComponentModel.IContainer components;
		private PictureBox iconPictureBox;
		private Label titleLabel;
		private Label daysLeftLabel;
		private Label yourTrialNLD2;
		private Button buyNowButton;
		private Button closeButton;
		private Label expiredDL;

		public TrialReminder(int days)
		{
			InitializeComponent();
			daysLeftLabel.Text = days.ToString();
			if (days == 1)
				yourTrialNLD2.Text = yourTrialNLD2.Text.Replace("days", "day");
			if (days == 0)
				expiredDL.Visible = true;
		}

		void BuyNow2Click(object sender, EventArgs e)
		{
			// Process.Start with a URL opens it with the system's default handler.
			Process.Start("http://www.vendor.example/purchase?pid=VM");
		}

		void TrialReminderPaint(object sender, PaintEventArgs e)
		{
			ThemeSupport.paintBackground(sender, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.iconPictureBox = new PictureBox();
			this.titleLabel = new Label();
			this.daysLeftLabel = new Label();
			this.yourTrialNLD2 = new Label();
			this.buyNowButton = new Button();
			this.closeButton = new Button();
			this.expiredDL = new Label();
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.Image = Properties.Resources.indexfolder_48;
			this.iconPictureBox.Location = new Point(20, 15);
			this.iconPictureBox.Name = "iconPictureBox";
			this.iconPictureBox.Size = new Size(48, 48);
			this.iconPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			this.iconPictureBox.TabIndex = 13;
			this.iconPictureBox.TabStop = false;
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = Color.Transparent;
			this.titleLabel.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Location = new Point(121, 31);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new Size(230, 27);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Entrian Source Search trial";
			this.titleLabel.TextAlign = ContentAlignment.TopCenter;
			// 
			// daysLeftLabel
			// 
			this.daysLeftLabel.BackColor = Color.Transparent;
			this.daysLeftLabel.Font = new Font("Tahoma", 30F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.daysLeftLabel.Location = new Point(121, 61);
			this.daysLeftLabel.Name = "daysLeftLabel";
			this.daysLeftLabel.Size = new Size(230, 51);
			this.daysLeftLabel.TabIndex = 1;
			this.daysLeftLabel.Text = "";
			this.daysLeftLabel.TextAlign = ContentAlignment.TopCenter;
			// 
			// yourTrialNLD2
			// 
			this.yourTrialNLD2.BackColor = Color.Transparent;
			this.yourTrialNLD2.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.yourTrialNLD2.Location = new Point(121, 119);
			this.yourTrialNLD2.Name = "yourTrialNLD2";
			this.yourTrialNLD2.Size = new Size(230, 22);
			this.yourTrialNLD2.TabIndex = 2;
			this.yourTrialNLD2.Text = "days left in your trial.";
			this.yourTrialNLD2.TextAlign = ContentAlignment.TopCenter;
			// 
			// buyNowButton
			// 
			this.buyNowButton.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.buyNowButton.Location = new Point(243, 175);
			this.buyNowButton.Name = "buyNowButton";
			this.buyNowButton.Size = new Size(87, 27);
			this.buyNowButton.TabIndex = 5;
			this.buyNowButton.Text = "Buy now...";
			this.buyNowButton.UseVisualStyleBackColor = true;
			this.buyNowButton.Click += new EventHandler(this.BuyNow2Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.closeButton.Location = new Point(142, 175);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(87, 27);
			this.closeButton.TabIndex = 4;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// expiredDL
			// 
			this.expiredDL.BackColor = Color.Transparent;
			this.expiredDL.Font = new Font("Tahoma", 9F);
			this.expiredDL.Location = new Point(121, 147);
			this.expiredDL.Name = "expiredDL";
			this.expiredDL.Size = new Size(230, 22);
			this.expiredDL.TabIndex = 3;
			this.expiredDL.Text = "Your trial has ended: a licence key is needed to go on searching.";
			this.expiredDL.TextAlign = ContentAlignment.TopCenter;
			this.expiredDL.Visible = false;
			// 
			// TrialReminder
			// 
			this.AcceptButton = this.buyNowButton;
			this.AutoScaleDimensions = new SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Window;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(391, 238);
			this.Controls.Add(this.buyNowButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.expiredDL);
			this.Controls.Add(this.yourTrialNLD2);
			this.Controls.Add(this.daysLeftLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.iconPictureBox);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrialReminder";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Entrian Source Search";
			this.Paint += new PaintEventHandler(this.TrialReminderPaint);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
