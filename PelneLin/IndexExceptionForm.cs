using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	/// <summary>
	/// Asks what to do when the index cannot be read or written: retry, or disable Source Search.
	/// </summary>
	class IndexExceptionForm : FormWithSensibleFont
	{
		public System.Windows.Forms.TextBox errorDetailsTextBox;
		/// <summary>
		/// Closing the dialog other than through Retry or Disable leaves the result at IEFR_Ignore.
		/// </summary>
		public IndexExceptionFormResult result = IndexExceptionFormResult.IEFR_Ignore;
		private System.Windows.Forms.Label explanationLabel;
		private System.Windows.Forms.Button retryButton;
		private System.Windows.Forms.Button disableButton;

		public IndexExceptionForm()
		{
			InitializeComponent();
		}

		private void OnRetryClick(object sender, EventArgs e)
		{
			// Each button records its choice before closing, so callers read result after the
			// dialog returns.
			result = IndexExceptionFormResult.IEFR_Retry;
			Close();
		}

		private void OnDisableClick(object sender, EventArgs e)
		{
			result = IndexExceptionFormResult.IEFR_Disable;
			Close();
		}

		private void InitializeComponent()
		{
			this.explanationLabel = new System.Windows.Forms.Label();
			this.errorDetailsTextBox = new System.Windows.Forms.TextBox();
			this.retryButton = new System.Windows.Forms.Button();
			this.disableButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.explanationLabel.Location = new System.Drawing.Point(12, 12);
			this.explanationLabel.Size = new System.Drawing.Size(420, 36);
			this.explanationLabel.Text = "The index could not be read or written (the disk may be full, or the index may be in use or on a network share that has gone):";
			this.errorDetailsTextBox.Location = new System.Drawing.Point(12, 52);
			this.errorDetailsTextBox.Multiline = true;
			this.errorDetailsTextBox.ReadOnly = true;
			this.errorDetailsTextBox.Size = new System.Drawing.Size(420, 60);
			this.retryButton.Location = new System.Drawing.Point(226, 124);
			this.retryButton.Size = new System.Drawing.Size(100, 27);
			this.retryButton.Text = "&Retry";
			this.retryButton.Click += new System.EventHandler(this.OnRetryClick);
			this.disableButton.Location = new System.Drawing.Point(332, 124);
			this.disableButton.Size = new System.Drawing.Size(100, 27);
			this.disableButton.Text = "&Disable";
			this.disableButton.Click += new System.EventHandler(this.OnDisableClick);
			this.AcceptButton = this.retryButton;
			this.ClientSize = new System.Drawing.Size(444, 163);
			this.Controls.Add(this.explanationLabel);
			this.Controls.Add(this.errorDetailsTextBox);
			this.Controls.Add(this.retryButton);
			this.Controls.Add(this.disableButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Entrian Source Search";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
