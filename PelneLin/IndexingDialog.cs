/*
 * Shows a fixed informational dialog built entirely by InitializeComponent, with its background
 * drawn by Misc.paintBackground. closeButton is both AcceptButton and CancelButton and returns
 * DialogResult.Cancel, so Enter, Esc and a click all close it the same way.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	/// <summary>
	/// Summary description for IndexingDialog.
	/// </summary>
	class IndexingDialog : FormWithSensibleFont
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.PictureBox iconPictureBox;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.Label instructionLabel;
		private System.Windows.Forms.Label firstKeyLabel;
		private System.Windows.Forms.Label keyHintLabel;
		private System.Windows.Forms.Label footnoteLabel;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Label secondKeyLabel;
		private System.Windows.Forms.Label keyPrefixLabel;

	    /// <summary>
	    /// The dialog has no state or handlers beyond its layout and paint hook, so construction
	    /// consists only of building the controls.
	    /// </summary>
	    public IndexingDialog()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		private void OnFormPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Misc.paintBackground(sender, e);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent here never creates a container, so components stays null and
				// this check skips disposal.
				if (components != null) components.Dispose();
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
			System.ComponentModel.ComponentResourceManager a       = new System.ComponentModel.ComponentResourceManager(typeof(IndexingDialog));
			titleLabel = new System.Windows.Forms.Label();
			iconPictureBox = new System.Windows.Forms.PictureBox();
			descriptionLabel = new System.Windows.Forms.Label();
			instructionLabel = new System.Windows.Forms.Label();
			firstKeyLabel = new System.Windows.Forms.Label();
			keyHintLabel = new System.Windows.Forms.Label();
			footnoteLabel = new System.Windows.Forms.Label();
			closeButton = new System.Windows.Forms.Button();
			secondKeyLabel = new System.Windows.Forms.Label();
			keyPrefixLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(iconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.Color.Transparent;
			this.titleLabel.Font = new System.Drawing.Font(zz558z.zz1af4zz("TF5 gaF4ZTkI."), 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titleLabel.Location = new System.Drawing.Point(117, 21);
			this.titleLabel.Name = zz558z.zz1af4zz("ZVpb XmUq");
			this.titleLabel.Size = new System.Drawing.Size(334, 26);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = zz558z.zz1af4zz("UF5lX GhmXh ltaBk,Z21r Yl p nG U xo bmtcXhlMXlprXGEa");
			// 
			// iconPictureBox
			// 
			this.iconPictureBox.BackColor = System.Drawing.Color.Transparent;
			this.iconPictureBox.Image = PelneLin.Properties.Resources.indexfolder_48; 
			this.iconPictureBox.Location = new System.Drawing.Point(19, 22);
			this.iconPictureBox.Name = zz558z.zz1af4zz("aWJcbW5rX jtocSo.");
			this.iconPictureBox.Size = new System.Drawing.Size(48, 48);
			this.iconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.iconPictureBox.TabIndex = 18;
			this.iconPictureBox.TabStop = false;
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.descriptionLabel.Location = new System.Drawing.Point(118, 52);
			this.descriptionLabel.Name = zz558z.zz1af4zz("ZVpbXmUr");
			this.descriptionLabel.Size = new System.Drawing.Size(466, 19);
			this.descriptionLabel.TabIndex = 19;
			this.descriptionLabel.Text = zz558z.zz1af4zz("O1 5cW m5 sXh l wXh lk Z2h wGX J obhldaG cgbRlrXl pdGWZ aZ25aZWwlGWFea14gbBlaG W1iaRltaBlgXm0ZcmhuGWxtWmttXl0z");
			// 
			// instructionLabel
			// 
			this.instructionLabel.BackColor = System.Drawing.Color.Transparent;
			this.instructionLabel.Location = new System.Drawing.Point(118, 84);
			this.instructionLabel.Name = zz558z.zz1af4zz("ZVpb Xm U qKg..");
			this.instructionLabel.Size = new System.Drawing.Size(423, 19);
			this.instructionLabel.TabIndex = 30;
			this.instructionLabel.Text = zz558z.zz1af4zz("TWFe G WZo b G0ZXGhnb15n Yl 5nbRlwW nIZb Wg ZbmxeGT5nbWti WmcZ TGhua 1xeGUxeWmtcY RlibBlbchlubGJnYA..");
			// 
			// firstKeyLabel
			// 
			this.firstKeyLabel.BackColor = System.Drawing.Color.Silver;
			this.firstKeyLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.firstKeyLabel.Font = new System.Drawing.Font(zz558z.zz1af4zz("TF5 gaF 4 ZTkI."), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.firstKeyLabel.Location = new System.Drawing.Point(147, 103);
			this.firstKeyLabel.Name = zz558z.zz1af4zz("ZVpbX mU qKw..");
			this.firstKeyLabel.Size = new System.Drawing.Size(30, 20);
			this.firstKeyLabel.TabIndex = 31;
			this.firstKeyLabel.Text = zz558z.zz1af4zz("O mVt");
			this.firstKeyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// keyHintLabel
			// 
			this.keyHintLabel.BackColor = System.Drawing.Color.Transparent;
			this.keyHintLabel.Location = new System.Drawing.Point(202, 106);
			this.keyHintLabel.Name = zz558z.zz1af4zz("ZVpbXmUqLA..");
			this.keyHintLabel.Size = new System.Drawing.Size(347, 19);
			this.keyHintLabel.TabIndex = 32;
			this.keyHintLabel.Text = zz558z.zz1af4zz("Y WhtZ F5 yJxkZTW F i bBlcaGliXm wZb W Fe GXBoa 10Zbm ddXmsZ bW FeGVxua2xoaxkhaGsZbWFe");
			// 
			// footnoteLabel
			// 
			this.footnoteLabel.BackColor = System.Drawing.Color.Transparent;
			this.footnoteLabel.Location = new System.Drawing.Point(118, 124);
			this.footnoteLabel.Name = zz558z.zz1af4zz("ZVp bXmUq LQ..");
			this.footnoteLabel.Size = new System.Drawing.Size(439, 19);
			this.footnoteLabel.TabIndex = 33;
			this.footnoteLabel.Text = zz558z.zz1af4zz("bF5 lXlx tX l0Z bV5 xbRli Xxl yaG 4ZYVpvXhlaZ3IiGWJnbWgZbWFeGU x eW mtcYRl baHE ZWm ddGWxeWm tcYV5sGV9oaxlibSc.");
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(247, 162);
			this.closeButton.Name = zz558z.zz1af4zz("W25tb WhnKg..");
			this.closeButton.Size = new System.Drawing.Size(127, 27);
			this.closeButton.TabIndex = 35;
			this.closeButton.Text = zz558z.zz1af4zz("P Ghn bWJnbl4.");
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// secondKeyLabel
			// 
			this.secondKeyLabel.BackColor = System.Drawing.Color.Silver;
			this.secondKeyLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.secondKeyLabel.Font = new System.Drawing.Font(zz558z.zz1af4zz("T F5g aF4ZTkI."), 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.secondKeyLabel.Location = new System.Drawing.Point(180, 103);
			this.secondKeyLabel.Name = zz558z.zz1af4zz("ZVp b XmUs");
			this.secondKeyLabel.Size = new System.Drawing.Size(21, 20);
			this.secondKeyLabel.TabIndex = 36;
			this.secondKeyLabel.Text = zz558z.zz1af4zz("Ng..");
			this.secondKeyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// keyPrefixLabel
			// 
			this.keyPrefixLabel.BackColor = System.Drawing.Color.Transparent;
			this.keyPrefixLabel.Location = new System.Drawing.Point(119, 105);
			this.keyPrefixLabel.Name = zz558z.zz1af4zz("Z Vp bXmUt");
			this.keyPrefixLabel.Size = new System.Drawing.Size(28, 19);
			this.keyPrefixLabel.TabIndex = 37;
			this.keyPrefixLabel.Text = zz558z.zz1af4zz("bWFe");
			// 
			// IndexingDialog
			// 
			this.AcceptButton = this.closeButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(555, 212);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.footnoteLabel);
			this.Controls.Add(this.keyHintLabel);
			this.Controls.Add(this.secondKeyLabel);
			this.Controls.Add(this.firstKeyLabel);
			this.Controls.Add(this.keyPrefixLabel);
			this.Controls.Add(this.instructionLabel);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.iconPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(a.GetObject(zz558z.zz1af4zz("HW 1hYm wnQlx oZw..")))); 
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = zz558z.zz1af4zz("Qmdta2hJWmBe");
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = zz558z.zz1af4zz("U F5lXGhmXg..");
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnFormPaint);
			((System.ComponentModel.ISupportInitialize)(this.iconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
