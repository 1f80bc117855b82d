/*
 * A dialog that gathers a source description, a parent folder and an index name, then builds the
 * index from its OK handler. SourceDetector owns the source text box: it fills it through Detect
 * or EnterManually and judges it in Validate. The OK handler runs its checks in a fixed order, and
 * any failed step sets DialogResult to None so the form stays open. Passing steps may create the
 * parent folder, delete an old index, and finally call Index.createIndex and record the path in
 * IndexFolders. Callers read the public text boxes after OK to learn the new index path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelneLin;

namespace PelneLin
{
	class NewIndexDialog : FormWithSensibleFont
	{
		////////////////////////////////////////////////////////////////////
		// Constructors & Destructor

		public NewIndexDialog( string solutionPathname )
		{
			try
			{
				InitializeComponent();

				// Shrinks the text box if needed so its bottom stays at least 10 pixels inside the
				// group box's display area.
				SourceTextBox.Height = Math.Min( SourceTextBox.Height, DetectGroupBox.DisplayRectangle.Height - SourceTextBox.Top - 10 );

				this.solutionPathname = solutionPathname;
				sourceDetector = new SourceDetector( this.solutionPathname, SourceTextBox );

				// A solution path such as "C:\src\App.sln" gives the default index name "App"; a
				// null or empty one leaves the name blank.
				if( solutionPathname != null && solutionPathname != "" )
					IndexNameTextBox.Text = Path.GetFileNameWithoutExtension( solutionPathname );

				ParentFolderTextBox.Text = IndexFolders.mostRecentlyUsedParentPath;
			}
			catch( Exception ex )
			{
				CrashDialog.ReportNonFatal( ex );
			}
		}



		////////////////////////////////////////////////////////////////////
		// Events

		private void DetectButton_Click( object sender, EventArgs ev )
		{
			sourceDetector.Detect( this, SourceTextBox );
		}

		private void ManualButton_Click( object sender, EventArgs ev )
		{
			sourceDetector.EnterManually( SourceTextBox );
		}

		private void OkButton_Click( object sender, EventArgs ev )
		{
			// Every later step only tests for OK or lowers the result to None, so the detector's
			// verdict must be set before them.
			DialogResult = sourceDetector.Validate( SourceTextBox );  // Make sure this is done first!

			// The trimmed text is written back so the existence checks, Path.Combine and the
			// caller all see the same path.
			ParentFolderTextBox.Text = ParentFolderTextBox.Text.Trim();

			if( DialogResult == DialogResult.OK && !Directory.Exists( ParentFolderTextBox.Text ) )
			{
				// The default parent path is created without asking; any other missing folder
				// needs a Yes.
				if( ParentFolderTextBox.Text == IndexFolders.defaultParentPath ||
					MessageBox.Show( "There is no folder called:\n\n\t" + ParentFolderTextBox.Text + "\n\nIs that correct?",
									 Const.messageCaption, MessageBoxButtons.YesNo,
									 MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					try
					{
						Directory.CreateDirectory( ParentFolderTextBox.Text );
					}
					catch( Exception ex )
					{
						MessageBox.Show( "Could not create folder \"" + ParentFolderTextBox.Text + "\":\n" + ex.Message,
										 Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
						DialogResult = DialogResult.None;
						ParentFolderTextBox.Focus();
					}
				}
				else
				{
					DialogResult = DialogResult.None;
				}
			}

			// This runs whatever the earlier result, so a blank name blocks OK even after the
			// folder was created.
			if( IndexNameTextBox.Text.Trim() == "" )
			{
				MessageBox.Show( "You must enter an index name.",
								 Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
				DialogResult = DialogResult.None;
				IndexNameTextBox.Focus();
			}

			string indexName             = IndexNameTextBox.Text;
			string parentDirPath         = ParentFolderTextBox.Text;
			string indexPathname         = Path.Combine( parentDirPath, indexName );
			// No separator is added here; Index.idxFilename supplies its own, so this names a path
			// under indexPathname.
			string existingIndexPathname = indexPathname + Index.idxFilename;
			bool   deletedExistingIndex  = false;

			// Only an existing index folder triggers the overwrite prompt, and it is deleted
			// recursively before the new index is built.
			if( DialogResult == DialogResult.OK && Directory.Exists( existingIndexPathname ) )
			{
				if( MessageBox.Show( "It looks like opening this source will overwrite an existing index. Is that OK?",
									 Const.messageCaption, MessageBoxButtons.YesNo,
									 MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					try
					{
						Directory.Delete( existingIndexPathname, true );
						deletedExistingIndex = true;
					}
					catch( Exception ex )
					{
						MessageBox.Show( "Could not delete existing index \"" + existingIndexPathname + "\":\n" + ex.Message,
										 Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
						DialogResult = DialogResult.None;
						ParentFolderTextBox.Focus();
					}
				}
				else
				{
					DialogResult = DialogResult.None;
				}
			}

			// After that deletion indexPathname itself can remain, so the flag stops it being
			// reported as a plain folder.
			if( DialogResult == DialogResult.OK && !deletedExistingIndex && Directory.Exists( indexPathname ) )
			{
				MessageBox.Show( indexPathname + " is a folder - it should be an index name.",
								 Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				DialogResult = DialogResult.None;
				IndexNameTextBox.Focus();
			}

			// The index is built first and only registered in IndexFolders if that succeeds; a
			// failure keeps the dialog open for another try.
			if( DialogResult == DialogResult.OK )
			{
				try
				{
					Index.createIndex( indexPathname, SourceTextBox.Text, solutionPathname );
					IndexFolders.beginUpdate();
					IndexFolders.add( indexPathname );
					IndexFolders.endUpdate();
				}
				catch( Exception ex )
				{
					MessageBox.Show( "Could not create index \"" + indexPathname + "\":\n" + ex.Message,
									 Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error );
					DialogResult = DialogResult.None;
					ParentFolderTextBox.Focus();
				}
			}
		}

		private void NewIndexDialog_Paint( object sender, PaintEventArgs e )
		{
			Misc.paintBackground( sender, e );
		}

		private void BrowseForFolder( object sender, EventArgs e )
		{
			FolderBrowser2 folderBrowserDialog = new FolderBrowser2()
			{
				Title = "Please select a parent directory for the new index.",
				DirectoryPath = ParentFolderTextBox.Text
			};

			if( folderBrowserDialog.ShowDialog( this ) == DialogResult.OK )
			{
				ParentFolderTextBox.Text = folderBrowserDialog.DirectoryPath;
			}
		}



		////////////////////////////////////////////////////////////////////
		// Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// OkButton carries DialogResult.OK and is also the AcceptButton, so Enter or a click sets
		/// OK before OkButton_Click runs. The handler can then reset it to None to cancel the
		/// close.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager( typeof( NewIndexDialog ) );

			DetectButton = new System.Windows.Forms.Button();
			DetectManuallyButton = new System.Windows.Forms.Button();
			OkButton = new System.Windows.Forms.Button();
			cancelButton = new System.Windows.Forms.Button();
			DetectGroupBox = new System.Windows.Forms.GroupBox();
			errorLabel = new Label();
			panel2 = new Panel();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			WhereGroupBox = new System.Windows.Forms.GroupBox();
			label1 = new System.Windows.Forms.Label();
			BrowseButton = new System.Windows.Forms.Button();
			ParentFolderTextBox = new System.Windows.Forms.TextBox();
			IndexNameTextBox = new System.Windows.Forms.TextBox();
			label3 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			SourceTextBox = new System.Windows.Forms.TextBox();
			DetectGroupBox.SuspendLayout();
			panel2.SuspendLayout();
			( ( System.ComponentModel.ISupportInitialize )( pictureBox2 ) ).BeginInit();
			WhereGroupBox.SuspendLayout();
			SuspendLayout();
			// 
			// DetectButton
			// 
			DetectButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			DetectButton.Location = new System.Drawing.Point( 524, 67 );
			DetectButton.Name = "DetectButton";
			DetectButton.Size = new System.Drawing.Size( 87, 27 );
			DetectButton.TabIndex = 0;
			DetectButton.Text = "Detect...";
			DetectButton.UseVisualStyleBackColor = true;
			DetectButton.Click += DetectButton_Click;
			// 
			// ManualButton
			// 
			DetectManuallyButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			DetectManuallyButton.Location = new System.Drawing.Point( 524, 100 );
			DetectManuallyButton.Name = "ManualButton";
			DetectManuallyButton.Size = new System.Drawing.Size( 87, 27 );
			DetectManuallyButton.TabIndex = 1;
			DetectManuallyButton.Text = "Manual";
			DetectManuallyButton.UseVisualStyleBackColor = true;
			DetectManuallyButton.Click += ManualButton_Click;
			// 
			// OkButton
			// 
			OkButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			OkButton.Location = new System.Drawing.Point( 28, 3 );
			OkButton.Name = "OkButton";
			OkButton.Size = new System.Drawing.Size( 85, 27 );
			OkButton.TabIndex = 0;
			OkButton.Text = "OK";
			OkButton.UseVisualStyleBackColor = true;
			OkButton.Click += OkButton_Click;
			// 
			// CancelButton
			// 
			cancelButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point( 120, 3 );
			cancelButton.Name = "CancelButton";
			cancelButton.Size = new System.Drawing.Size( 85, 27 );
			cancelButton.TabIndex = 1;
			cancelButton.Text = "Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			// 
			// DetectGroupBox
			// 
			DetectGroupBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			DetectGroupBox.BackColor = System.Drawing.Color.Transparent;
			DetectGroupBox.Controls.Add( DetectManuallyButton );
			DetectGroupBox.Controls.Add( DetectButton );
			DetectGroupBox.Controls.Add( SourceTextBox );
			DetectGroupBox.Controls.Add( errorLabel );
			DetectGroupBox.Location = new System.Drawing.Point( 122, 13 );
			DetectGroupBox.Name = "DetectGroupBox";
			DetectGroupBox.Size = new System.Drawing.Size( 633, 273 );
			DetectGroupBox.TabIndex = 1;
			DetectGroupBox.TabStop = false;
			DetectGroupBox.Text = "How to detect your source";
			// 
			// errorLabel
			// 
			errorLabel.AutoSize = true;
			errorLabel.BackColor = System.Drawing.SystemColors.Info;
			errorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			errorLabel.ForeColor = System.Drawing.SystemColors.InfoText;
			errorLabel.Image = global::PelneLin.Properties.Resources.error;
			errorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			errorLabel.Location = new System.Drawing.Point( 20, 27 );
			errorLabel.Name = "errorLabel";
			errorLabel.Padding = new System.Windows.Forms.Padding( 2, 7, 2, 7 );
			errorLabel.Size = new System.Drawing.Size( 401, 31 );
			errorLabel.TabIndex = 2;
			errorLabel.Text = "";
			errorLabel.UseMnemonic = false;
			// 
			// panel2
			// 
			panel2.Anchor = ( ( System.Windows.Forms.AnchorStyles )( System.Windows.Forms.AnchorStyles.Bottom ) );
			panel2.BackColor = System.Drawing.Color.Transparent;
			panel2.Controls.Add( cancelButton );
			panel2.Controls.Add( OkButton );
			panel2.Location = new System.Drawing.Point( 272, 495 );
			panel2.Name = "panel2";
			panel2.Size = new System.Drawing.Size( 233, 40 );
			panel2.TabIndex = 2;
			// 
			// pictureBox2
			// 
			pictureBox2.Image = global::PelneLin.Properties.Resources.indexfolder_48;
			pictureBox2.Location = new System.Drawing.Point( 19, 14 );
			pictureBox2.Name = "pictureBox2";
			pictureBox2.Size = new System.Drawing.Size( 48, 48 );
			pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			pictureBox2.TabIndex = 16;
			pictureBox2.TabStop = false;
			// 
			// WhereGroupBox
			// 
			WhereGroupBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			WhereGroupBox.Controls.Add( label1 );
			WhereGroupBox.Controls.Add( BrowseButton );
			WhereGroupBox.Controls.Add( ParentFolderTextBox );
			WhereGroupBox.Controls.Add( label3 );
			WhereGroupBox.Controls.Add( IndexNameTextBox );
			WhereGroupBox.Controls.Add( label5 );
			WhereGroupBox.Location = new System.Drawing.Point( 122, 305 );
			WhereGroupBox.Name = "WhereGroupBox";
			WhereGroupBox.Size = new System.Drawing.Size( 633, 174 );
			WhereGroupBox.TabIndex = 17;
			WhereGroupBox.TabStop = false;
			WhereGroupBox.Text = "Where to add your source to";
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point( 103, 99 );
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size( 399, 66 );
			label1.TabIndex = 5;
			label1.Text = resources.GetString( "label1.Text" );
			// 
			// BrowseButton
			// 
			BrowseButton.Anchor = ( ( System.Windows.Forms.AnchorStyles )( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) );
			BrowseButton.Location = new System.Drawing.Point( 524, 63 );
			BrowseButton.Name = "BrowseButton";
			BrowseButton.Size = new System.Drawing.Size( 87, 27 );
			BrowseButton.TabIndex = 4;
			BrowseButton.Text = "Browse...";
			BrowseButton.UseVisualStyleBackColor = true;
			BrowseButton.Click += BrowseForFolder;
			// 
			// ParentFolderTextBox
			// 
			ParentFolderTextBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) );
			ParentFolderTextBox.Location = new System.Drawing.Point( 105, 66 );
			ParentFolderTextBox.Name = "ParentFolderTextBox";
			ParentFolderTextBox.Size = new System.Drawing.Size( 399, 23 );
			ParentFolderTextBox.TabIndex = 3;
			// 
			// IndexNameTextBox
			// 
			IndexNameTextBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) );
			IndexNameTextBox.Location = new System.Drawing.Point( 106, 29 );
			IndexNameTextBox.Name = "IndexNameTextBox";
			IndexNameTextBox.Size = new System.Drawing.Size( 398, 23 );
			IndexNameTextBox.TabIndex = 2;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point( 20, 68 );
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size( 67, 18 );
			label3.TabIndex = 1;
			label3.Text = "Parent folder:";
			// 
			// label5
			// 
			label5.Location = new System.Drawing.Point( 20, 31 );
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size( 83, 18 );
			label5.TabIndex = 0;
			label5.Text = "Source name:";
			// 
			// textBox1
			// 
			SourceTextBox.AcceptsReturn = true;
			SourceTextBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right ) );
			SourceTextBox.Location = new System.Drawing.Point( 23, 70 );
			SourceTextBox.Multiline = true;
			SourceTextBox.Name = "textBox1";
			SourceTextBox.Size = new System.Drawing.Size( 485, 183 );
			SourceTextBox.TabIndex = 3;
			// 
			// NewIndexDialog
			// 
			AcceptButton = OkButton;
			AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Window;
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size( 778, 543 );
			Controls.Add( panel2 );
			Controls.Add( WhereGroupBox );
			Controls.Add( DetectGroupBox );
			Controls.Add( pictureBox2 );
			Icon = ( ( System.Drawing.Icon )( resources.GetObject( "$this.Icon" ) ) );
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size( 732, 459 );
			Name = "NewIndexDialog";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Create index";
			Paint += NewIndexDialog_Paint;
			DetectGroupBox.ResumeLayout( false );
			DetectGroupBox.PerformLayout();
			panel2.ResumeLayout( false );
			( ( System.ComponentModel.ISupportInitialize )( pictureBox2 ) ).EndInit();
			WhereGroupBox.ResumeLayout( false );
			WhereGroupBox.PerformLayout();
			ResumeLayout( false );
			PerformLayout();

		}

		private System.Windows.Forms.PictureBox pictureBox2;

		private System.Windows.Forms.GroupBox		WhereGroupBox;
		private System.Windows.Forms.Button			BrowseButton;
		/// <summary>
		/// Public so IndexesTabActionsManager can read the chosen folder and name after the dialog
		/// closes.
		/// </summary>
		public System.Windows.Forms.TextBox			ParentFolderTextBox;
		public System.Windows.Forms.TextBox			IndexNameTextBox;
		private System.Windows.Forms.Label			label3, label1, label5;

		public System.Windows.Forms.TextBox			SourceTextBox;
		private System.Windows.Forms.GroupBox		DetectGroupBox;
		private System.Windows.Forms.Panel			panel2;
		private System.Windows.Forms.Button			DetectButton, DetectManuallyButton, OkButton, cancelButton;

		private Label errorLabel;




		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Built in the constructor around SourceTextBox and the solution path; all three source
		/// buttons and the OK check go through it.
		/// </summary>
		private SourceDetector sourceDetector;
		/// <summary>
		/// May be null, as when IndexesTabActionsManager opens the dialog; it is passed on
		/// unchanged to Index.createIndex.
		/// </summary>
		private string  solutionPathname;
	}
}
