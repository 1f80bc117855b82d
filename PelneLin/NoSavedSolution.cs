/*
 * A fixed-size message dialog with an icon, a heading, body text and one button. That button is
 * both the accept and the cancel button and returns Cancel, so Enter, Esc and a click all close
 * the dialog the same way.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
	public class NoSavedSolution : FormWithSensibleFont
	{
		private System.ComponentModel.IContainer 
            components;
        private PictureBox iconPictureBox;
        private Button okButton;
        private Label headingLabel;
        private Label bodyLabel;

        public NoSavedSolution()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// The background is drawn by Misc.paintBackground.
        /// </summary>
        void onPaint(object sender, PaintEventArgs e)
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

        private void InitializeComponent()
        {
            iconPictureBox = new PictureBox();
            okButton = new Button();
            headingLabel = new Label();
            bodyLabel = new Label();
            ((ISupportInitialize)(iconPictureBox)).BeginInit();
            SuspendLayout();

            iconPictureBox.Image = PelneLin.Properties.Resources.indexfolder_48;
            iconPictureBox.Location = new Point(19, 14);
            iconPictureBox.Name = zz553z.zz1af4zz("aWJcbW5rX jtocSo.");
            iconPictureBox.Size = new Size(48, 48);
            iconPictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            iconPictureBox.TabIndex = 14;
            iconPictureBox.TabStop = false;

            okButton.DialogResult = DialogResult.Cancel;
            okButton.Location = new Point(257, 90);
            okButton.Name = zz553z.zz1af4zz("a G Q7bm1 taGc.");
            okButton.Size = new Size(87, 27);
            okButton.TabIndex = 15;
            okButton.Text = zz553z.zz1af4zz("S EQ.");
            okButton.UseVisualStyleBackColor = true;

            headingLabel.BackColor = Color.Transparent;
            headingLabel.Location = new Point(115, 14);
            headingLabel.Name = zz553z.zz1af4zz("ZV pbXmUr");
            headingLabel.Size = new Size(439, 20);
            headingLabel.TabIndex = 17;
            headingLabel.Text = zz553z.zz1af4zz("P2hrGT5n bWtiWmcZ TGhua1xeGUxe Wm t cYRltaBlw aGtkJRlyaG4 ZZ1 5 eXRlaGWx ab 15dG UxoZW5 tYmh nGV9iZV4ZISdsZWciBgM.");

            bodyLabel.BackColor = Color.Transparent;
            bodyLabel.Location = new Point(115, 38);
            bodyLabel.Name = zz553z.zz1af4zz("ZVpbXmUq");
            bodyLabel.Size = new Size(460, 38);
            bodyLabel.TabIndex = 18;
            bodyLabel.Text = zz553z.zz1af4zz("U mh uGVxaZxlsWm9eG XJobm s ZT Gh l bm 1iaGcZW3IZXGViXGRiZ2AZYmcZb WFe G W toaG0Z aF8Z bWFeGUxoZW5tYmhnGT5xaW Voa15rBgNta1 5eG W1hXmcZbF5lXlxtYmdgGU9ib G5aZRlMbW5dY mggbB kbP2JlX hkoGUxab14ZTG hlbm1iaGcbGVxoZmZaZ10nBgM.");

            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = okButton;
            ClientSize = new Size(562, 130);
            Controls.Add(okButton);
            Controls.Add(bodyLabel);
            Controls.Add(headingLabel);
            Controls.Add(iconPictureBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = zz553z.zz1af4zz("R2hMWm 9eXUxoZW5 tYmhn");
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = zz553z.zz1af4zz("Pmd ta2JaZ x l Ma G 5rX F4ZTF5aa1xhGWde Xl1sG V oZbFpv Xl0ZTGhlbm1iaGc.");
            Paint += new PaintEventHandler(onPaint);
            ((ISupportInitialize)(iconPictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
