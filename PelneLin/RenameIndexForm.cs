/*
 * A small dialog that shows the current name in a read-only box and takes a new one. Both boxes
 * are public, so the caller fills the first and reads the second after OK; Enter maps to OK and
 * Esc to Cancel.
 */
using System.Windows.Forms;

namespace PelneLin
{
	public class RenameIndexForm : FormWithSensibleFont
	{
		private System.ComponentModel.IContainer 
            components;
		private Button okButton;
		private Button cancelButton;
		private Label oldNameLabel;
		private Label newNameLabel;
		public TextBox oldNameTextBox;
		public TextBox newNameTextBox;

        public RenameIndexForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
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

        private void InitializeComponent()
        {
            okButton = new Button();
            cancelButton = new Button();
            oldNameLabel = new Label();
            newNameLabel = new Label();
            oldNameTextBox = new TextBox();
            newNameTextBox = new TextBox();
            SuspendLayout();
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new System.Drawing.Point(348, 99);
            okButton.Name = zz553z.zz1af4zz("aG Q7bm1taGc.");
            okButton.Size = new System.Drawing.Size(85, 27);
            okButton.TabIndex = 30;
            okButton.Text = zz553z.zz1af4zz("SEQ.");
            okButton.UseVisualStyleBackColor = true;
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(440, 99);
            cancelButton.Name = zz553z.zz1af4zz("XF pnXF 5 lO25tbWhn");
            cancelButton.Size = new System.Drawing.Size(85, 27);
            cancelButton.TabIndex = 31;
            cancelButton.Text = zz553z.zz1af4zz("PFpnXF5l");
            cancelButton.UseVisualStyleBackColor = true;
            oldNameLabel.Location = new System.Drawing.Point(16, 16);
            oldNameLabel.Name = zz553z.zz1af4zz("ZVpbXmUq");
            oldNameLabel.Size = new System.Drawing.Size(122, 19);
            oldNameLabel.TabIndex = 20;
            oldNameLabel.Text = zz553z.zz1af4zz("S15nWmZeG W1h XhliZ11ecTM.");
            newNameLabel.Location = new System.Drawing.Point(20, 55);
            newNameLabel.Name = zz553z.zz1af4zz("Z V pbXmUr");
            newNameLabel.Size = new System.Drawing.Size(115, 19);
            newNameLabel.TabIndex = 10;
            newNameLabel.Text = zz553z.zz1af4zz("bWgZbWFe GWdecBlnW mZeMw..");
            oldNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            oldNameTextBox.Location = new System.Drawing.Point(134, 14);
            oldNameTextBox.Name = zz553z.zz1af4zz("aGVdR 1pmXk1ecW07aHE.");
            oldNameTextBox.ReadOnly = true;
            oldNameTextBox.Size = new System.Drawing.Size(390, 23);
            oldNameTextBox.TabIndex = 21;
            newNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            newNameTextBox.Location = new System.Drawing.Point(134, 54);
            newNameTextBox.Name = zz553z.zz1af4zz("Z15wR1p mX k1ecW07aHE.");
            newNameTextBox.Size = new System.Drawing.Size(390, 23);
            newNameTextBox.TabIndex = 11;
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(539, 140);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(newNameTextBox);
            Controls.Add(newNameLabel);
            Controls.Add(oldNameTextBox);
            Controls.Add(oldNameLabel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = zz553z.zz1af4zz("S15n WmZeQmdd Xn E-aGtm");
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = zz553z.zz1af4zz("S15nWmZe GUJnXV5x");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
