/*
 * Shows the known index directories in a list and lets the user unload (delete), rename, move or
 * reset them, keeping the saved Settings and the open CompositeIndex in step with the disk. Each
 * row gives a parent directory in the subitem at Settings.verbosityNone and a folder name in the
 * one at verbosityMinimum, and Path.Combine of the two is the pathname used to match the open
 * index and the Settings entries. Rename, move and reset first close any matching index in
 * currentIndex and clear the search results, then work on disk, then reopen the index at the same
 * primary or secondary position. Each Settings edit is wrapped in Settings.Load before and
 * Settings.Save after.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System;
using System.ComponentModel;
using SolmeriaOpLock;
namespace PelneLin {
	/// <summary>
	/// Hands itself to IndexesTabActionsManager and exposes populateList through IListPopulator.
	/// </summary>
	public class ManageIndex : FormWithSensibleFont, IListPopulator {
		private SearchForm searchForm;
		/// <summary>
		/// May be null, and every handler checks it before looking up an open index.
		/// </summary>
		private CompositeIndex currentIndex;
		private IndexesTabActionsManager indexListCommands;
		private IContainer components = null;
		private ListView indexListView;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private ColumnHeader columnHeader5;
		private Label titleLabel;
		private Label selectionLabel;
		private Button unloadButton;
		private Button renameButton;
		private Button moveButton;
		private Button resetButton;
		private PictureBox pictureBox1;
		private Label filterLabel;
		private TextBox pathTextBox;
		private Button closeButton;
		private Button newIndexButton;
		private Button openIndexButton;
		private ToolStrip selectToolStrip;
		private ToolStripDropDownButton selectDropDownButton;
		private ToolStripMenuItem selectAllMenuItem;
		private ToolStripMenuItem selectNoneMenuItem;
		private ToolStripMenuItem selectMissingMenuItem;
		private ToolStripMenuItem selectOrphanedMenuItem;
		/// <summary>
		/// populateList reads pathTextBox and indexListView, so it must run after
		/// InitializeComponent has created them.
		/// </summary>
		public ManageIndex(SearchForm searchForm, CompositeIndex currentIndex) {
			this.searchForm = searchForm;
			this.currentIndex = currentIndex;
			this.indexListCommands = new IndexesTabActionsManager(this);
			this.InitializeComponent();
			this.populateList(null);
		}
		/// <summary>
		/// The filter text is lowercased before it is handed to Settings.FillIndexList together
		/// with the pathname to select, or null for none.
		/// </summary>
		public void populateList(String indexPathnameToSelect) {
			Settings.FillIndexList(pathTextBox.Text.ToLowerInvariant(), currentIndex, indexListView, indexPathnameToSelect);
		}
		/// <summary>
		/// Every edit of the filter rebuilds the whole list.
		/// </summary>
		private void pathTextBox_TextChanged(object sender, System.EventArgs e) {
			populateList(null);
		}
		/// <summary>
		/// Unload, move and reset work on any number of selected rows, but rename needs exactly
		/// one, so its button is enabled only when the count is 1.
		/// </summary>
		private void indexListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
			bool enabled = (indexListView.SelectedItems.Count > 0);
			bool enabledSingle = (indexListView.SelectedItems.Count == 1);
			unloadButton.Enabled = enabled;
			moveButton.Enabled = enabled;
			resetButton.Enabled = enabled;
			renameButton.Enabled = enabledSingle;
		}
		private void unloadButton_Click(System.Object ev, System.EventArgs e) {
			// Refuses the whole unload if any selected index is open in currentIndex, stopping at
			// the first one found; position 0 is reported as the primary index and any other as a
			// secondary one.
			if (currentIndex != null) {
				for (int i = 0; i < indexListView.SelectedItems.Count; i++) {
					ListViewItem iitem = indexListView.SelectedItems[i];
					String unloadPath = Path.Combine(iitem.SubItems[Settings.verbosityNone].Text, iitem.SubItems[Settings.verbosityMinimum].Text);
					int indexOfIndex = currentIndex.findIndex(unloadPath);
					if (indexOfIndex != -1) {
						var s = MainStrings.DependentIndex + iitem.SubItems[Settings.verbosityMinimum].Text
							+ MainStrings.IsLoaded + ((indexOfIndex == 0)
								? MainStrings.PrimaryAndClose
								: MainStrings.SecondaryAndClose);
						MessageBox.Show(s, Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
			}
			var message = MainStrings.AreYouSureYouWantToUnload;
			foreach (ListViewItem iitem in indexListView.SelectedItems)
				message = message + "\n" + Path.Combine(iitem.SubItems[Settings.verbosityNone].Text, iitem.SubItems[Settings.verbosityMinimum].Text);
			// Nothing is deleted unless the user answers Yes to the list of pathnames.
			if (MessageBox.Show(message, Const.messageCaption, MessageBoxButtons.YesNo) == DialogResult.Yes) {
				for (int i = 0; i < indexListView.SelectedItems.Count; i++) {
					ListViewItem iitem = indexListView.SelectedItems[i];
					String deletePath = Path.Combine(iitem.SubItems[Settings.verbosityNone].Text, iitem.SubItems[Settings.verbosityMinimum].Text);
					String errMess;
					// A directory is deleted only if it holds both the Lucene folder and the roots
					// file, at most one subdirectory and at most five files; for example, a folder
					// with two subdirectories is refused as not an index.
					if (!Directory.Exists(deletePath)) {
						errMess = MainStrings.CantDeleteAsNotSolmeriaGit120;
					} else if (!(Directory.Exists(Path.Combine(deletePath, Index.LUCENE_FOLDERNAME))
						&& File.Exists(Path.Combine(deletePath, Index.ROOTS_FILENAME)))
						|| Directory.GetDirectories(deletePath).Length > 1
						|| Directory.GetFiles(deletePath).Length > 5) {
						errMess = MainStrings.ThisIsntIndex;
					} else {
						errMess = EOUtils.DeleteDirectory(this.Handle, deletePath);
					}
					// A null errMess means success. Otherwise No skips this item and leaves its
					// Settings untouched, Cancel stops the remaining items, and Yes removes the
					// entries even though the directory is still on disk.
					if (errMess != null) {
						// Deletion failed - carry on anyway?
						var oklrc = MainStrings.Failed + deletePath + MainStrings.CouldntBeDeleted + errMess;
						oklrc += MainStrings.ReallyUnloadAnyway;
						DialogResult carryOn = MessageBox.Show(oklrc, Const.messageCaption, MessageBoxButtons.YesNoCancel);
						if (carryOn == DialogResult.No)
							continue;
						if (carryOn == DialogResult.Cancel)
							break;
					}
					// Settings are reloaded, edited and saved once per item rather than once for
					// the whole batch.
					Settings.Load();
					List<String> toRemove = new List<String>();
					// Solution entries are matched by exact, case-sensitive string equality, while
					// allIndexes below is matched case-insensitively.
					foreach (var pair in Settings.solutions) {
						if (pair.Value.indexPathname == deletePath) toRemove.Add(pair.Key);
					}
					foreach (var s in toRemove) Settings.solutions.Remove(s);
					toRemove.Clear();
					// Walks each list backwards so RemoveAt does not skip entries. Keys whose
					// lists become empty are removed after the loop, because removing them while
					// enumerating the dictionary would throw.
					foreach (var pair in Settings.secondaryIndexes) {
						for (int ifni = pair.Value.Count - 1; ifni >= 0; ifni--) {
							SecondaryIndexEntry fni = pair.Value[ifni];
							if (fni.properties.indexPathname == deletePath) pair.Value.RemoveAt(ifni);
						}
						if (pair.Value.Count == 0) toRemove.Add(pair.Key);
					}
					foreach (var s in toRemove) Settings.secondaryIndexes.Remove(s);
					String lcDeletePath = deletePath.ToLowerInvariant();
					for (int ifni = Settings.allIndexes.Count - 1; ifni >= 0; ifni--) {
						if (Settings.allIndexes[ifni].ToLowerInvariant() == lcDeletePath) Settings.allIndexes.RemoveAt(ifni);
					}
					Settings.Save();
				}
			}
			// Runs even when the confirmation was declined, so the list is always rebuilt.
			populateList(null);
			indexListView.Focus();
		}
		private void renameButton_Click(object sender, System.EventArgs e) {
			// Does nothing when CrashDialog.WarnIfDisabled returns true.
			if (CrashDialog.WarnIfDisabled(ReEnableChoice.StayDisabled)) return;
			try {
				if (indexListView.SelectedItems.Count == 1) {
					ListViewItem iitem = indexListView.SelectedItems[0];
					String iname = iitem.SubItems[Settings.verbosityMinimum].Text;
					String path = iitem.SubItems[Settings.verbosityNone].Text;
					String oldPathname = Path.Combine(path, iname);
					#region Shows modal form
					RenameIndexForm form = new RenameIndexForm();
					form.oldNameTextBox.Text = iname;
					form.newNameTextBox.Text = iname;
					if (Misc.lShowDialog(form) != DialogResult.OK)
						return;
					#endregion
					#region reNames index directory
					int indexInSearch = -1;
					SolutionIndex oldSolutionIndex = null;
					// wasPrimary is only read when the index was found open, so its default of
					// true does not matter otherwise.
					bool wasPrimary = true;
					if (currentIndex != null) {
						indexInSearch = currentIndex.findIndex(oldPathname);
						if (indexInSearch != -1) {
							oldSolutionIndex = currentIndex.getIndex(indexInSearch).getProperties();
							wasPrimary = (indexInSearch == 0);
							// The search results are cleared before the index is closed.
							searchForm.clearResults();
							currentIndex.closeIndex(indexInSearch);
						}
					}
					String newPathname = Path.Combine(path, form.newNameTextBox.Text);
					try {
						Directory.Move(oldPathname, newPathname);
						// Settings are rewritten only after Directory.Move succeeds; if the move
						// throws, this line is skipped.
						adjustNonSrcIndexFilesOnMove(oldPathname, newPathname);
					} catch (Exception ex) {
						// Falls back to the old pathname so the reopen below points at the
						// directory that was left in place.
						newPathname = Path.Combine(path, iname);
						String errText
							= MainStrings.Couldnt14Renaming + ex.Message;
						MessageBox.Show(errText, Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// Put the thing back in the current index.
					if (indexInSearch != -1) {
						try {
							oldSolutionIndex.indexPathname = newPathname;
							Index index = new Index(searchForm, oldSolutionIndex);
							currentIndex.addIndex(index, wasPrimary);
						} catch (ESSIndexException) {
						}
					}
					populateList(null);
					indexListView.Focus();
					#endregion
				}
			} catch (Exception ex) {
				// Any other exception is reported as non-fatal instead of reaching the form.
				CrashDialog.ReportNonFatal(ex);
			}
		}
		private void moveButton_Click(object sender, System.EventArgs e) {
			// The folder browser starts at Settings.lastExportCD, and its title changes between
			// singular and plural with the selection count.
			FolderBrowser2 fb = new FolderBrowser2() {
				Title = MainStrings.PleaseChooseTheDirectoryYouWantToMove
					+ ((indexListView.SelectedItems.Count == 1) ? MainStrings.ThisIndexTo : MainStrings.TheseIndicesTo),
				DirectoryPath = Settings.lastExportCD
			};
			DialogResult dr = fb.ShowDialog(this);
			if (dr == DialogResult.OK) {
				for (int i = 0; i < indexListView.SelectedItems.Count; i++) {
					ListViewItem iitem = indexListView.SelectedItems[i];
					String iname = iitem.SubItems[Settings.verbosityMinimum].Text;
					String path = iitem.SubItems[Settings.verbosityNone].Text;
					String iPathname = Path.Combine(path, iname);
					// Assumes the moved folder keeps its name under the chosen directory.
					String newInameDir = Path.Combine(fb.DirectoryPath, iname);
					int indexInSearch = -1;
					SolutionIndex oldSolutionIndex = null;
					bool wasPrimary = true;
					if (currentIndex != null) {
						indexInSearch = currentIndex.findIndex(iPathname);
						if (indexInSearch != -1) {
							oldSolutionIndex = currentIndex.getIndex(indexInSearch).getProperties();
							wasPrimary = (indexInSearch == 0);
							searchForm.clearResults();
							currentIndex.closeIndex(indexInSearch);
						}
					}
					// A null result means success.
					String errMess = EOUtils.MoveDirectory(this.Handle, iPathname, fb.DirectoryPath);
					if (indexInSearch != -1) {
						// Put the thing back in the current index.
						try {
							// Reopens at the new location on success and at the old one on
							// failure.
							oldSolutionIndex.indexPathname = (errMess == null) ? newInameDir : iPathname;
							Index index = new Index(searchForm, oldSolutionIndex);
							currentIndex.addIndex(index, wasPrimary);
						} catch (ESSIndexException) {
						}
					}
					if (errMess != null) {
						var oklrc = MainStrings.Couldnt14Moving + iname
							+ MainStrings.From + iPathname
							+ MainStrings.To + newInameDir
							+ ": " + errMess;
						// A Yes/No prompt is shown only while more items remain, and No stops the
						// loop; for the last item only OK is offered.
						if (i < indexListView.SelectedItems.Count - 1) {
							oklrc += MainStrings.ContinueDottedLine;
							dr = MessageBox.Show(oklrc, Const.messageCaption, MessageBoxButtons.YesNo);
						} else
							dr = MessageBox.Show(oklrc, Const.messageCaption, MessageBoxButtons.OK);
						if (dr == DialogResult.No) {
							break;
						}
					} else {
						// Settings are changed only for items that were actually moved.
						adjustNonSrcIndexFilesOnMove(iPathname, newInameDir);
					}
				}
				populateList(null);
				indexListView.Focus();
			}
		}

		/// <summary>
		/// Repoints every solution entry whose pathname matches exactly, the entry
		/// FindSecondaryIndex returns for each secondary list, and the first case-insensitive match
		/// in allIndexes, then saves.
		/// </summary>
		private static void adjustNonSrcIndexFilesOnMove(string oldPathname, string newPathname) {
			Settings.Load();
			// Iterates over a copy of the keys.
			List<String> toRemove = new List<String>(Settings.solutions.Keys);
			foreach (var s in toRemove) {
				if (Settings.solutions[s].indexPathname == oldPathname) Settings.solutions[s].indexPathname = newPathname;
			}
			foreach (var pair in Settings.secondaryIndexes) {
				var fni = Settings.FindSecondaryIndex(pair.Value, oldPathname);
				if (fni != null) fni.properties.indexPathname = newPathname;
			}
			var lcOldPathname = oldPathname.ToLowerInvariant();
			for (int ifni = 0; ifni < Settings.allIndexes.Count; ifni++) {
				if (Settings.allIndexes[ifni].ToLowerInvariant() == lcOldPathname) {
					Settings.allIndexes[ifni] = newPathname;
					break;
				}
			}
			Settings.Save();
		}
		/// <summary>
		/// Reset deletes only the Lucene subfolder of each selected index, leaving the rest of the
		/// directory in place.
		/// </summary>
		private void resetButton_Click(object sender, System.EventArgs e) {
			// The wording switches to plural when two or more rows are selected.
			var message = MainStrings.AreYouSureYouWantToRename
				+ ((indexListView.SelectedItems.Count >= 2) ? MainStrings.TheseDirectories : MainStrings.AThisDirectory)
				+ MainStrings.MergeWith;
			foreach (ListViewItem iitem in indexListView.SelectedItems)
				message = message + "\n" + iitem.SubItems[Settings.verbosityMinimum].Text;
			message = message + MainStrings.SolutionIndicesAndMay
				+ ((indexListView.SelectedItems.Count >= 2) ? MainStrings.ThemAre : MainStrings.ThisIs)
				+ "." + MainStrings.TheSe + ((indexListView.SelectedItems.Count >= 2)
					? MainStrings.Ares : MainStrings.Is)
				+ MainStrings.PermaDeleted;
			if (MessageBox.Show(message, Const.messageCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK) {
				for (int i = 0; i < indexListView.SelectedItems.Count; i++) {
					ListViewItem iitem = indexListView.SelectedItems[i];
					String iPathname = Path.Combine(iitem.SubItems[Settings.verbosityNone].Text, iitem.SubItems[Settings.verbosityMinimum].Text);
					String ifilesPath = Path.Combine(iPathname, Index.LUCENE_FOLDERNAME);
					int indexInSearch = -1;
					SolutionIndex oldSolutionIndex = null;
					bool wasPrimary = true;
					if (currentIndex != null) {
						indexInSearch = currentIndex.findIndex(iPathname);
						if (indexInSearch != -1) {
							oldSolutionIndex = currentIndex.getIndex(indexInSearch).getProperties();
							wasPrimary = (indexInSearch == 0);
							searchForm.clearResults();
							currentIndex.closeIndex(indexInSearch);
						}
					}
					String errMess;
					// A missing Lucene folder is reported with the same message as a failed
					// deletion.
					if (!Directory.Exists(ifilesPath))
						errMess = MainStrings.CantDeleteAsNotSolmeriaGit120;
					else
						errMess = EOUtils.DeleteDirectory(this.Handle, ifilesPath);
					DialogResult drc = DialogResult.OK;
					if (errMess != null) {
						// Deletion failed: didn't find it so didn't delete it OR deletion failed
						var oklrc = MainStrings.Failed + ifilesPath
							+ MainStrings.CouldntBeDeletedSoIndexCantLoad + errMess;
						// Cancel is offered only while more items remain; on the last item the
						// only choice is OK.
						MessageBoxButtons iffy = (i == indexListView.SelectedItems.Count - 1)
							? MessageBoxButtons.OK
							: MessageBoxButtons.OKCancel;
						drc = MessageBox.Show(oklrc, Const.messageCaption, iffy, MessageBoxIcon.Error);
					}
					// Put the thing back in the current index.
					if (indexInSearch != -1) {
						try {
							Index index = new Index(searchForm, oldSolutionIndex);
							currentIndex.addIndex(index, wasPrimary);
						} catch (ESSIndexException) {
						}
					}
					// Cancel is checked only after the index has been reopened, so stopping the
					// loop never leaves it closed.
					if (drc == DialogResult.Cancel) {
						break;
					}
				}
			}
		}
		private void newIndexButton_Click(object sender, System.EventArgs e) {
			indexListCommands.CreateIndex(pathTextBox, indexListView);
		}
		private void openIndexButton_Click(object sender, System.EventArgs e) {
			indexListCommands.OpenIndexes(this, pathTextBox, indexListView);
		}
		private void ManageIndex_Paint(object sender, PaintEventArgs e) {
			Misc.paintBackground(sender, e);
		}
		private void setButtonClick(object sender, System.EventArgs e) {
			indexListView.Focus();
			// Selecting each item in turn raises ItemSelectionChanged each time, so the button
			// states follow the selection.
			foreach (ListViewItem item in indexListView.Items) {
				item.Selected = true;
			}
		}
		private void clearButtonClick(object sender, System.EventArgs e) {
			indexListView.SelectedIndices.Clear();
			indexListView.Focus();
		}
		/// <summary>
		/// Clears the selection, then selects each row whose combined pathname is not an existing
		/// directory.
		/// </summary>
		private void selectMissingIndices(object sender, System.EventArgs e) {
			indexListView.SelectedIndices.Clear();
			indexListView.Focus();
			foreach (ListViewItem iitem in indexListView.Items) {
				String iPathname = Path.Combine(iitem.SubItems[Settings.verbosityNone].Text, iitem.SubItems[Settings.verbosityMinimum].Text);
				if (!Directory.Exists(iPathname)) {
					iitem.Selected = true;
					iitem.Focused = true;
				}
			}
		}
		private void selectIndicesWithoutSolutions(object sender, System.EventArgs e) {
			indexListView.SelectedIndices.Clear();
			indexListView.Focus();
			foreach (ListViewItem iitem in indexListView.Items) {
				// This subitem holds solution file paths joined by " : ".
				var thePrimarySLNFiles = iitem.SubItems[Settings.verbosityDebug].Text;
				var sLNFiless = thePrimarySLNFiles.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);
				bool oneExists = false;
				foreach (String sLNFile in sLNFiless) {
					// Tries File.Exists first and falls back to Misc.lPathExists with 1500; the
					// loop stops at the first path that exists.
					oneExists = File.Exists(sLNFile) || Misc.lPathExists(sLNFile, 1500);
					if (oneExists) break;
				}
				// A row with empty text splits into no paths, so oneExists stays false and the row
				// is selected.
				if (!oneExists) {
					iitem.Selected = true;
					iitem.Focused = true;
				}
			}
		}
		protected override void Dispose(bool disposing) {
			// components stays null unless the designer adds any, so the check prevents a null
			// dereference.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds and lays out the controls and wires up their events. The four action buttons
		/// start disabled until a row is selected, and closeButton returns DialogResult.Cancel and
		/// is the form's CancelButton, so Escape also closes the form.
		/// </summary>
		private void InitializeComponent() {
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageIndex));
			this.indexListView = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.titleLabel = new Label();
			this.selectionLabel = new Label();
			this.unloadButton = new Button();
			this.renameButton = new Button();
			this.moveButton = new Button();
			this.resetButton = new Button();
			this.pictureBox1 = new PictureBox();
			this.filterLabel = new Label();
			this.pathTextBox = new TextBox();
			this.closeButton = new Button();
			this.newIndexButton = new Button();
			this.openIndexButton = new Button();
			this.selectToolStrip = new ToolStrip();
			this.selectDropDownButton = new ToolStripDropDownButton();
			this.selectAllMenuItem = new ToolStripMenuItem();
			this.selectNoneMenuItem = new ToolStripMenuItem();
			this.selectMissingMenuItem = new ToolStripMenuItem();
			this.selectOrphanedMenuItem = new ToolStripMenuItem();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.selectToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// indexListView
			// 
			this.indexListView.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.indexListView.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5});
			this.indexListView.FullRowSelect = true;
			this.indexListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.indexListView.HideSelection = false;
			this.indexListView.Location = new Point(152, 54);
			this.indexListView.Name = ProtectedStrings.decode("YmddXnFebEVibG 1 PYl5w");
			this.indexListView.ShowItemToolTips = true;
			this.indexListView.Size = new Size(1038, 400);
			this.indexListView.TabIndex = 10;
			this.indexListView.UseCompatibleStateImageBehavior = false;
			this.indexListView.View = View.Details;
			this.indexListView.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.indexListView_ItemSelectionChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = ProtectedStrings.decode("R WhcW m1iaGc.");
			this.columnHeader1.Width = 210;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = ProtectedStrings.decode("R 1pmXg..");
			this.columnHeader2.Width = 190;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = ProtectedStrings.decode("SG leZzg.");
			this.columnHeader3.Width = 50;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = ProtectedStrings.decode("S2 ho bWw.");
			this.columnHeader4.Width = 200;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = ProtectedStrings.decode("TmxeXRlbc g..");
			this.columnHeader5.Width = 210;
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new Font(ProtectedStrings.decode("TF 5gaF4 ZTkI."), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Location = new Point(148, 25);
			this.titleLabel.Name = ProtectedStrings.decode("Z V pbXmUs");
			this.titleLabel.Size = new Size(63, 19);
			this.titleLabel.TabIndex = 1;
			this.titleLabel.Text = ProtectedStrings.decode("QmddXnFebDM.");
			// 
			// selectionLabel
			// 
			this.selectionLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.selectionLabel.Location = new Point(341, 478);
			this.selectionLabel.Name = ProtectedStrings.decode("ZVpbXmUq");
			this.selectionLabel.Size = new Size(113, 19);
			this.selectionLabel.TabIndex = 14;
			this.selectionLabel.Text = ProtectedStrings.decode("TF5lXlx tXl 0ZYmddXnF ebDM.");
			// 
			// unloadButton
			// 
			this.unloadButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.unloadButton.Enabled = false;
			this.unloadButton.Location = new Point(451, 472);
			this.unloadButton.Name = ProtectedStrings.decode("XV 5lXm1 eQmddXnE7bm1taGc.");
			this.unloadButton.Size = new Size(103, 27);
			this.unloadButton.TabIndex = 15;
			this.unloadButton.Text = ProtectedStrings.decode("Hz1eZV5 tXicn Jw..");
			this.unloadButton.UseVisualStyleBackColor = true;
			this.unloadButton.Click += new EventHandler(this.unloadButton_Click);
			// 
			// renameButton
			// 
			this.renameButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.renameButton.Enabled = false;
			this.renameButton.Location = new Point(560, 472);
			this.renameButton.Name = ProtectedStrings.decode("a 1 5nWmZeQm ddXnE7bm1taGc.");
			this.renameButton.Size = new Size(103, 27);
			this.renameButton.TabIndex = 17;
			this.renameButton.Text = ProtectedStrings.decode("H0te Z1pmXicnJw..");
			this.renameButton.UseVisualStyleBackColor = true;
			this.renameButton.Click += new EventHandler(this.renameButton_Click);
			// 
			// moveButton
			// 
			this.moveButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.moveButton.Enabled = false;
			this.moveButton.Location = new Point(668, 472);
			this.moveButton.Name = ProtectedStrings.decode("ZmhvXkJn X V 5x O 25tbWhn");
			this.moveButton.Size = new Size(103, 27);
			this.moveButton.TabIndex = 18;
			this.moveButton.Text = ProtectedStrings.decode("H 0Zob 14nJyc.");
			this.moveButton.UseVisualStyleBackColor = true;
			this.moveButton.Click += new EventHandler(this.moveButton_Click);
			// 
			// resetButton
			// 
			this.resetButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.resetButton.Enabled = false;
			this.resetButton.Location = new Point(777, 472);
			this.resetButton.Name = ProtectedStrings.decode("a15 c a15abV5CZ11ecTtubW 1oZw..");
			this.resetButton.Size = new Size(103, 27);
			this.resetButton.TabIndex = 19;
			this.resetButton.Text = ProtectedStrings.decode("Sx9eX GteW m1eJycn");
			this.resetButton.UseVisualStyleBackColor = true;
			this.resetButton.Click += new EventHandler(this.resetButton_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = PelneLin.Properties.Resources.indexfolder_48;
			this.pictureBox1.Location = new Point(19, 14);
			this.pictureBox1.Name = ProtectedStrings.decode("aWJcbW5rXjto cSo.");
			this.pictureBox1.Size = new Size(48, 48);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 20;
			this.pictureBox1.TabStop = false;
			// 
			// filterLabel
			// 
			this.filterLabel.Location = new Point(238, 25);
			this.filterLabel.Name = ProtectedStrings.decode("ZVpbXmUr");
			this.filterLabel.Size = new Size(46, 19);
			this.filterLabel.TabIndex = 5;
			this.filterLabel.Text = ProtectedStrings.decode("Hz9i ZW1eazM.");
			// 
			// pathTextBox
			// 
			this.pathTextBox.Location = new Point(286, 24);
			this.pathTextBox.Name = ProtectedStrings.decode("X2Jlb V5rT V5x bTtocQ..");
			this.pathTextBox.Size = new Size(201, 23);
			this.pathTextBox.TabIndex = 6;
			this.pathTextBox.TextChanged += new EventHandler(this.pathTextBox_TextChanged);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(1104, 472);
			this.closeButton.Name = ProtectedStrings.decode("XG VobF47 bm1 taGc.");
			this.closeButton.Size = new Size(87, 27);
			this.closeButton.TabIndex = 25;
			this.closeButton.Text = ProtectedStrings.decode("Hzxl aGxe");
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// newIndexButton
			// 
			this.newIndexButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.newIndexButton.Location = new Point(912, 22);
			this.newIndexButton.Name = ProtectedStrings.decode("XGteWm1eQmd dX nE7bm1taGc.");
			this.newIndexButton.Size = new Size(122, 27);
			this.newIndexButton.TabIndex = 8;
			this.newIndexButton.Text = ProtectedStrings.decode("Hz xrXl ptXhlaZxliZ11ec ScnJw..");
			this.newIndexButton.UseVisualStyleBackColor = true;
			this.newIndexButton.Click += new EventHandler(this.newIndexButton_Click);
			// 
			// openIndexButton
			// 
			this.openIndexButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.openIndexButton.Location = new Point(1042, 22);
			this.openIndexButton.Name = ProtectedStrings.decode("W 2t ocG xe O25tbWhn");
			this.openIndexButton.Size = new Size(149, 27);
			this.openIndexButton.TabIndex = 9;
			this.openIndexButton.Text = ProtectedStrings.decode("O2toc G xeGV9oaxlaZxliZ11ecS cnJw..");
			this.openIndexButton.UseVisualStyleBackColor = true;
			this.openIndexButton.Click += new EventHandler(this.openIndexButton_Click);
			// 
			// selectToolStrip
			// 
			this.selectToolStrip.Dock = DockStyle.None;
			this.selectToolStrip.GripStyle = ToolStripGripStyle.Hidden;
			this.selectToolStrip.ImageScalingSize = new Size(24, 24);
			this.selectToolStrip.Items.AddRange(new ToolStripItem[] {
				this.selectDropDownButton});
			this.selectToolStrip.Location = new Point(504, 22);
			this.selectToolStrip.Name = ProtectedStrings.decode("bWhoZUxta2Jp Kg..");
			this.selectToolStrip.RenderMode = ToolStripRenderMode.System;
			this.selectToolStrip.Size = new Size(54, 25);
			this.selectToolStrip.TabIndex = 0;
			// 
			// selectDropDownButton
			// 
			this.selectDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
			this.selectDropDownButton.DropDownItems.AddRange(new ToolStripItem[] {
				this.selectAllMenuItem,
				this.selectNoneMenuItem,
				this.selectMissingMenuItem,
				this.selectOrphanedMenuItem});
			this.selectDropDownButton.Image = ((Image)(resources.GetObject(ProtectedStrings.decode("bF5lX lxtPWtoa T1ocGc7 bm1taG c nQmZaYF4."))));
			this.selectDropDownButton.ImageTransparentColor = Color.Magenta;
			this.selectDropDownButton.Name = ProtectedStrings.decode("bF5lXlxt PWtoaT1oc Gc7bm1 taGc.");
			this.selectDropDownButton.Size = new Size(51, 22);
			this.selectDropDownButton.Text = ProtectedStrings.decode("TF5l Xlxt");
			this.selectDropDownButton.ToolTipText = ProtectedStrings.decode("Tm xeX25 lGWxeZV 5cb WJ oZxlcaGZmWmddb B lfa Gs ZbWJdc mJnYBluaRltYV4ZZWJsbQ..");
			// 
			// selectAllMenuItem
			// 
			this.selectAllMenuItem.Name = ProtectedStrings.decode("Wm Vl TWho ZUxta2JpRl 5nbkJtXmY.");
			this.selectAllMenuItem.Size = new Size(180, 22);
			this.selectAllMenuItem.Text = ProtectedStrings.decode("OmVl");
			this.selectAllMenuItem.Click += new EventHandler(this.setButtonClick);
			// 
			// selectNoneMenuItem
			// 
			this.selectNoneMenuItem.Name = ProtectedStrings.decode("Z2hnX k1oa GVMbWtiaUZeZ25CbV5m");
			this.selectNoneMenuItem.Size = new Size(180, 22);
			this.selectNoneMenuItem.Text = ProtectedStrings.decode("R2hnXg..");
			this.selectNoneMenuItem.Click += new EventHandler(this.clearButtonClick);
			// 
			// selectMissingMenuItem
			// 
			this.selectMissingMenuItem.Name = ProtectedStrings.decode("Z mJ sb GJnYEJ nXV5xXm xNa GhlTG1rYmlGXmduQm1eZg..");
			this.selectMissingMenuItem.Size = new Size(180, 22);
			this.selectMissingMenuItem.Text = ProtectedStrings.decode("RmJsb GJnYBli Z 1 1ecV5s");
			this.selectMissingMenuItem.Click += new EventHandler(this.selectMissingIndices);
			// 
			// selectOrphanedMenuItem
			// 
			this.selectOrphanedMenuItem.Name = ProtectedStrings.decode("ZmJsbG Jn YExoZW5tY mh n b E1oaGVMbW tiaUZeZ25CbV5m");
			this.selectOrphanedMenuItem.Size = new Size(180, 22);
			this.selectOrphanedMenuItem.Text = ProtectedStrings.decode("RmJs b GJnYBlsaGVubWJoZ2w.");
			this.selectOrphanedMenuItem.Click += new EventHandler(this.selectIndicesWithoutSolutions);
			// 
			// ManageIndex
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.BackColor = SystemColors.Window;
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(1225, 519);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.moveButton);
			this.Controls.Add(this.renameButton);
			this.Controls.Add(this.unloadButton);
			this.Controls.Add(this.selectionLabel);
			this.Controls.Add(this.indexListView);
			this.Controls.Add(this.openIndexButton);
			this.Controls.Add(this.newIndexButton);
			this.Controls.Add(this.selectToolStrip);
			this.Controls.Add(this.pathTextBox);
			this.Controls.Add(this.filterLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.pictureBox1);
			this.MinimumSize = new Size(904, 331);
			this.Name = ProtectedStrings.decode("Rlpn WmBeQmddXnE.");
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = ProtectedStrings.decode("RlpnWmBeGWJnXV5xXmw.");
			this.Paint += new PaintEventHandler(this.ManageIndex_Paint);
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			this.selectToolStrip.ResumeLayout(false);
			this.selectToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
