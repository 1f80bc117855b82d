/*
 * A dialog listing known indexes, filtered by the text in the filter box, from which the user
 * picks one to open read-only or read-write. Settings.FillIndexList fills the list. The refresh
 * and create buttons hand the filter box and list to IndexesTabActionsManager, which gets this
 * form as its IListPopulator. After the dialog returns OK, the caller reads the choice from
 * selectedIndexDirectory and isReadOnly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelneLin
{
    public class OpenIndex : FormWithSensibleFont, IListPopulator
	{
        private IndexesTabActionsManager listHelper;
        private CompositeIndex compositeIndex;
        private System.ComponentModel.IContainer 
            components;
        private Button okButton;
		private Button cancelButton;
		private Label label3;
		private RadioButton readonlyRadioButton;
		private RadioButton readWriteRadioButton;
        private ListView indexListView;
        private ColumnHeader nameHeader;
        private ColumnHeader pathHeader;
        private ColumnHeader ideHeader;
        private ColumnHeader solutionHeader;
        private ColumnHeader lastIndexedHeader;
        private Label label5;
		private System.Windows.Forms.PictureBox 
            pictureBox;
		private Button createButton;
		private TextBox utbFilterFragment;
		private Label label2;
		private Button refreshButton;

        public OpenIndex(CompositeIndex index, bool showCreateButton)
        {
            compositeIndex = index;
            listHelper = new IndexesTabActionsManager(this);

            // Required for Windows Form Designer support
            InitializeComponent();
            // Hides the create button when asked, then fills the list with nothing preselected.
            if(!showCreateButton)
                createButton.Hide();
            populateList(null);
        }

        public void populateList(string indexPathnameToSelect)
        {
            // The filter is lower-cased first; each keystroke refills the list through
            // onFilterTextChanged.
            Settings.FillIndexList(this.utbFilterFragment.Text.ToLowerInvariant(), compositeIndex, indexListView, indexPathnameToSelect);
        }

        public string selectedIndexDirectory()
		{
			// Joins two columns of the selected row into one path, the folder at
			// Settings.verbosityNone and the name at Settings.verbosityMinimum; returns null when
			// nothing is selected.
			if(indexListView.SelectedIndices.Count>0)
			{
				ListViewItem lvi = indexListView.Items[indexListView.SelectedIndices[0]];
				string path = lvi.SubItems[Settings.verbosityNone].Text;
				string name = lvi.SubItems[Settings.verbosityMinimum].Text;
				
				return System.IO.Path.Combine(path, name);
			}

			return null;
		}

        public bool isReadOnly()
        {
            // Read-write is checked at start, so this is false unless the user changes it.
            return readonlyRadioButton.Checked;
        }

        private void onFilterTextChanged(object sender, EventArgs e)
        {
            populateList(null);
        }

        private void onListDoubleClick(object sender, EventArgs e)
        {
            // A double-click accepts only a row that OK would accept.
            if (okButton.Enabled)
                DialogResult = DialogResult.OK;
        }

        private void onRefreshClick(object sender, EventArgs e)
        {
            listHelper.OpenIndexes(this, utbFilterFragment, indexListView);
        }

        private void onCreateClick(object sender, EventArgs e)
        {
            listHelper.CreateIndex(utbFilterFragment, indexListView);
        }

        void onPaint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Misc.paintBackground(sender, e);
        }

        private void onItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // OK is enabled only for exactly one selected row whose column at
            // Settings.verbosityStandard is empty.
            okButton.Enabled = (indexListView.SelectedItems.Count == 1) && (indexListView.SelectedItems[0].SubItems[Settings.verbosityStandard].Text=="");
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
            label3 = new Label();
            readonlyRadioButton = new RadioButton();
            readWriteRadioButton = new RadioButton();
            indexListView = new ListView();
            pathHeader = new ColumnHeader();
            ideHeader = new ColumnHeader();
            nameHeader = new ColumnHeader();
            solutionHeader = new ColumnHeader();
            lastIndexedHeader = new ColumnHeader();
            label5 = new Label();
            refreshButton = new Button();
            pictureBox = new PictureBox();
            createButton = new Button();
            utbFilterFragment = new TextBox();
            label2 = new Label();
            ((ISupportInitialize)(pictureBox)).BeginInit();
            SuspendLayout();

            okButton.Anchor = AnchorStyles.Bottom;
            okButton.DialogResult = DialogResult.OK;
            okButton.Enabled = false;
            okButton.Location = new System.Drawing.Point(510, 473);
            okButton.Name = zz553z.zz1af4zz("aGQ7bm1ta Gc.");
            okButton.Size = new System.Drawing.Size(99, 27);
            okButton.TabIndex = 20;
            okButton.Text = zz553z.zz1af4zz("SG leZw..");
            okButton.UseVisualStyleBackColor = true;
            cancelButton.Anchor = AnchorStyles.Bottom;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(617, 473);
            cancelButton.Name = zz553z.zz1af4zz("XFpnXF5lO 25tbWhn");
            cancelButton.Size = new System.Drawing.Size(99, 27);
            cancelButton.TabIndex = 21;
            cancelButton.Text = zz553z.zz1af4zz("PFpnX F5l");
            cancelButton.UseVisualStyleBackColor = true;
            label3.Anchor = AnchorStyles.Bottom;
            label3.Location = new System.Drawing.Point(354, 437);
            label3.Name = zz553z.zz1af4zz("ZVp bXmUq");
            label3.RightToLeft = RightToLeft.No;
            label3.Size = new System.Drawing.Size(142, 19);
            label3.TabIndex = 10;
            label3.Text = zz553z.zz1af4zz("QWhwGW1oGW hpXm c ZbW F e G WJnXV5xMw..");
            readonlyRadioButton.Anchor = AnchorStyles.Bottom;
            readonlyRadioButton.Location = new System.Drawing.Point(498, 435);
            readonlyRadioButton.Name = zz553z.zz1af4zz("a15aXU hnZXJLWl1ia DtubW1oZw..");
            readonlyRadioButton.Size = new System.Drawing.Size(89, 22);
            readonlyRadioButton.TabIndex = 11;
            readonlyRadioButton.Text = zz553z.zz1af4zz("S1 5a XSZ oZ2Vy");
            readonlyRadioButton.UseVisualStyleBackColor = true;
            readWriteRadioButton.Anchor = AnchorStyles.Bottom;
            readWriteRadioButton.Checked = true;
            readWriteRadioButton.Location = new System.Drawing.Point(593, 435);
            readWriteRadioButton.Name = zz553z.zz1af4zz("a1pdYmg7bm1taGcq");
            readWriteRadioButton.Size = new System.Drawing.Size(279, 22);
            readWriteRadioButton.TabIndex = 12;
            readWriteRadioButton.TabStop = true;
            readWriteRadioButton.Text = zz553z.zz1af4zz("RF5eaRl ibR lu aRltaBldWm1eGVpsGW1hXhls aG5rXF4ZX2JlXm wZXGFaZ2Be");
            readWriteRadioButton.UseVisualStyleBackColor = true;
            indexListView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right)));
            indexListView.Columns.AddRange(new ColumnHeader[] { 
            pathHeader, 
            ideHeader, 
            nameHeader, 
            solutionHeader, 
            lastIndexedHeader
            });
            indexListView.FullRowSelect = true;
            indexListView.HideSelection = false;
            indexListView.Location = new System.Drawing.Point(152, 54);
            indexListView.MultiSelect = false;
            indexListView.Name = zz553z.zz1af4zz("Y mddXn F e bEVibG1PYl5w");
            indexListView.Size = new System.Drawing.Size(1038, 359);
            indexListView.TabIndex = 1;
            indexListView.UseCompatibleStateImageBehavior = false;
            indexListView.View = View.Details;
            indexListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(onItemSelectionChanged);
            indexListView.DoubleClick += new EventHandler(onListDoubleClick);
            pathHeader.Text = zz553z.zz1af4zz("R WhcWm1iaGc.");
            pathHeader.Width = 210;
            ideHeader.Text = zz553z.zz1af4zz("R1p mXg..");
            ideHeader.Width = 190;
            nameHeader.Text = zz553z.zz1af4zz("SGleZzg.");
            nameHeader.Width = 50;
            solutionHeader.Text = zz553z.zz1af4zz("S2hobWw.");
            solutionHeader.Width = 210;
            lastIndexedHeader.Text = zz553z.zz1af4zz("Tmx eXRlb cg..");
            lastIndexedHeader.Width = 200;
            label5.Font = new Font(zz553z.zz1af4zz("TF5 gaF4ZTkI."), 9F, FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            label5.Location = new System.Drawing.Point(148, 25);
            label5.Name = zz553z.zz1af4zz("ZV pbXmUs");
            label5.Size = new System.Drawing.Size(67, 19);
            label5.TabIndex = 30;
            label5.Text = zz553z.zz1af4zz("QmddXnFebDM.");
            refreshButton.Anchor = ((AnchorStyles)((AnchorStyles.Top  | AnchorStyles.Right)));
            refreshButton.Location = new System.Drawing.Point(1041, 22);
            refreshButton.Name = zz553z.zz1af4zz("W 2tocG xeO25tbWhn");
            refreshButton.Size = new System.Drawing.Size(149, 27);
            refreshButton.TabIndex = 42;
            refreshButton.Text = zz553z.zz1af4zz("O2toc GxeGV9oaxlaZxli Z 11 e cScnJw..");
            refreshButton.UseVisualStyleBackColor = true;
            refreshButton.Click += new EventHandler(onRefreshClick);
            pictureBox.Image = PelneLin.Properties.Resources.indexfolder_48;
            pictureBox.Location = new System.Drawing.Point(19, 14);
            pictureBox.Name = zz553z.zz1af4zz("aW JcbW5rXjtocSo.");
            pictureBox.Size = new System.Drawing.Size(48, 48);
            pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox.TabIndex = 21;
            pictureBox.TabStop = false;
            createButton.Anchor = ((AnchorStyles)((AnchorStyles.Top  | AnchorStyles.Right)));
            createButton.Location = new System.Drawing.Point(911, 22);
            createButton.Name = zz553z.zz1af4zz("XG te Wm1eQmddX nE7bm1taGc.");
            createButton.Size = new System.Drawing.Size(122, 27);
            createButton.TabIndex = 41;
            createButton.Text = zz553z.zz1af4zz("HzxrXlptXhlaZxliZ11ec ScnJw..");
            createButton.UseVisualStyleBackColor = true;
            createButton.Click += new EventHandler(onCreateClick);
            utbFilterFragment.Location = new System.Drawing.Point(286, 24);
            utbFilterFragment.Name = zz553z.zz1af4zz("X2 Jl b V5rT V5xbTtocQ..");
            utbFilterFragment.Size = new System.Drawing.Size(199, 23);
            utbFilterFragment.TabIndex = 36;
            utbFilterFragment.TextChanged += new EventHandler(onFilterTextChanged);
            label2.Location = new System.Drawing.Point(239, 25);
            label2.Name = zz553z.zz1af4zz("ZVpbXmUr");
            label2.Size = new System.Drawing.Size(46, 19);
            label2.TabIndex = 35;
            label2.Text = zz553z.zz1af4zz("Hz9i ZW1eazM.");
            AcceptButton = okButton;
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(1225, 516);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(readWriteRadioButton);
            Controls.Add(readonlyRadioButton);
            Controls.Add(label3);
            Controls.Add(indexListView);
            Controls.Add(refreshButton);
            Controls.Add(createButton);
            Controls.Add(utbFilterFragment);
            Controls.Add(label2);
            Controls.Add(label5);
            Controls.Add(pictureBox);
            MinimumSize = new System.Drawing.Size(847, 331);
            Name = zz553z.zz1af4zz("SGleZ0 JnXV5x");
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = zz553z.zz1af4zz("SG leZx laZx li Z11ecQ..");
            Paint += new System.Windows.Forms.PaintEventHandler(onPaint);
            ((ISupportInitialize)(pictureBox)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
