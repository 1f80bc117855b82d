/*
 * Runs the add-in the way the package would, over the Dte class and its editor windows, and checks
 * the settings it saves, the dialogs it shows and the search rows it gives. Each test gets a fresh
 * set of fields: a source tree with its index, a dialog answerer, a Dte, the add-in and a host
 * form. Dialog handlers must be placed in dialogs.answers before the call that shows the dialog,
 * because they run while that call is still going. Saved state is checked by calling Settings.Load
 * again, and searches are retried until the rows come.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Extensibility;
using PelneLin;
using VisualStudioStandIn;
using Xunit;

namespace PelneLin.Tests
{
	// The add-in as the package drives it, over the Visual Studio stand-in.
	public class AddinTests : IDisposable
	{
		/// <summary>
		/// Gives root, indexPath and open(); it is disposed last, after the add-in and its windows
		/// are gone.
		/// </summary>
		readonly EngineTests sources = new EngineTests();
		/// <summary>
		/// answers maps a form type, or ModalForms.messageBox, to the handler that fills in and
		/// closes that form; the tests check seen for message boxes that no handler took.
		/// </summary>
		readonly ModalForms dialogs = new ModalForms();
		/// <summary>
		/// The constructor also sets the shell's global service provider and installs the message
		/// filter, which is installed only once per process.
		/// </summary>
		readonly Dte dte = new Dte();
		readonly Addin addin = new Addin();
		readonly Form host = new Form { Size = new System.Drawing.Size(1000, 600) };
		/// <summary>
		/// An empty array passed by ref to each connection and shutdown call.
		/// </summary>
		Array custom = new object[0];

		public void Dispose()
		{
			// Shutdown runs in the order the add-in's host uses: OnBeginShutdown first, then
			// OnDisconnection.
			addin.OnBeginShutdown(ref custom);
			addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			// The list is copied first, because each editor's FormClosed handler removes it from
			// dte.editors and would change the list during the loop.
			foreach (Editor editor in dte.editors.ToList()) editor.Close();
			dialogs.Dispose();
			host.Dispose();
			sources.Dispose();
		}

		SearchForm connect()
		{
			// The add-in is connected as at startup; its tool window is then docked in the host
			// form and shown, so the tests can drive its controls.
			addin.OnConnection(dte.AsDTE2(), ext_ConnectMode.ext_cm_Startup, null, ref custom);
			SearchForm form = (SearchForm)addin.onToolWindowCreate1();
			form.Dock = DockStyle.Fill;
			host.Controls.Add(form);
			host.Show();
			return form;
		}

		// An unindexed solution, "Create an index": the index is made through the new-index dialog's OK, which first refuses an empty name.
		[Fact]
		public void UnindexedSolutionPromptCreatesTheIndex()
		{
			string parent = Path.Combine(Path.GetTempPath(), "ess-new-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(parent);
			// The UserType prompt is answered with its paid-licence button; the test's checks show
			// that this path reaches the new-index dialog handled below.
			dialogs.answers[typeof(UserType)] = form => SearchFormTests.call(form, "PaidLicenseButtonClick", null, EventArgs.Empty);
			dialogs.answers[typeof(NewIndexDialog)] = form =>
			{
				var dialog = (NewIndexDialog)form;
				dialog.ParentFolderTextBox.Text = parent;
				// A name of one space counts as empty: OK leaves DialogResult at None and shows
				// the message checked below.
				dialog.IndexNameTextBox.Text = " ";
				SearchFormTests.call(dialog, "OkButton_Click", null, EventArgs.Empty);
				Assert.Equal(DialogResult.None, dialog.DialogResult);
				dialog.IndexNameTextBox.Text = "app";
				SearchFormTests.call(dialog, "OkButton_Click", null, EventArgs.Empty);
			};
			try
			{
				SearchForm form = connect();
				// The solution is the source tree itself here, so the settings key below is made
				// from sources.root.
				dte.solution.fullName = sources.root;
				addin.OnSolutionOpened();

				Assert.Equal(new[] { "MessageBoxForm: You must enter an index name." }, dialogs.seen);
				Assert.True(Directory.Exists(Path.Combine(parent, "app", "_index")));
				Settings.Load();
				// The index is saved under the new folder parent/app, which holds the _index
				// folder checked just above.
				Assert.Equal(Path.Combine(parent, "app"), Settings.solutions[Misc.lpathname_x(sources.root)].indexPathname);
				searchUntil(form, "greeting", 2);
			}
			finally
			{
				// The add-in's open index is closed before its folder is deleted.
				addin.CloseAnyOpenStuff();
				Directory.Delete(parent, true);
			}
		}

		static void select(Form dialog, string indexPathname)
		{
			// The dialog's list is a private field, so it is read by reflection.
			ListView list = SearchFormTests.field<ListView>(dialog, "indexListView");
			list.SelectedIndices.Clear();
			// Selects the only row whose second column is the folder's last name; Single throws if
			// there is no such row or more than one.
			list.Items.Cast<ListViewItem>().Single(item => item.SubItems[1].Text == Path.GetFileName(indexPathname)).Selected = true;
		}

		// An unindexed solution, "Use an existing index": the index chosen in the open dialog becomes the solution's.
		[Fact]
		public void UnindexedSolutionOpensAnExistingIndex()
		{
			Settings.Load();
			// Registered and saved before connecting, so that the open dialog lists it.
			Settings.AddIndex(sources.indexPath);
			Settings.Save();
			OpenIndex chosen = null;
			dialogs.answers[typeof(UserType)] = form => SearchFormTests.call(form, "ExistingIndexButtonClick", null, EventArgs.Empty);
			dialogs.answers[typeof(OpenIndex)] = form =>
			{
				chosen = (OpenIndex)form;
				select(form, sources.indexPath);
				form.DialogResult = DialogResult.OK;
			};
			SearchForm window = connect();
			dte.solution.fullName = sources.root;
			addin.OnSolutionOpened();
			chosen.Dispose();

			Settings.Load();
			Assert.Equal(sources.indexPath, Settings.solutions[addin.currentSolutionPathname].indexPathname);
			searchUntil(window, "greeting", 2);
			addin.CloseAnyOpenStuff();
		}

		// Manage indexes: the open index is not deleted; renamed, it is searched at its new folder.
		[Fact]
		public void ManageIndexesRenamesTheOpenIndex()
		{
			SearchForm form = openIndexedSolution();
			string renamed = sources.indexPath + "-renamed";
			RenameIndexForm rename = null;
			// The fourth column of the selected row shows the index's source roots; it is expected
			// to be sources.root.
			string roots = null;
			dialogs.answers[typeof(ManageIndex)] = manager =>
			{
				select(manager, sources.indexPath);
				roots = SearchFormTests.field<ListView>(manager, "indexListView").SelectedItems[0].SubItems[3].Text;
				// Unloading the open main index is refused with the message checked below; the
				// rename is then carried out.
				SearchFormTests.call(manager, "unloadButton_Click", null, EventArgs.Empty);
				SearchFormTests.call(manager, "renameButton_Click", null, EventArgs.Empty);
				manager.Close();
			};
			dialogs.answers[typeof(RenameIndexForm)] = dialog =>
			{
				rename = (RenameIndexForm)dialog;
				rename.newNameTextBox.Text = Path.GetFileName(renamed);
				rename.DialogResult = DialogResult.OK;
			};
			try
			{
				SearchFormTests.call(form, "manageIndexesMenuItem_Click", null, EventArgs.Empty);
				rename.Dispose();

				Assert.Equal(sources.root, roots);
				Assert.Equal(new[] { "MessageBoxForm: The index " + Path.GetFileName(sources.indexPath) + " is open in the search window as its main index. Close the solution before deleting it." }, dialogs.seen);
				// After the rename nothing is left at the old path, and the solution's settings
				// point to the new folder.
				Assert.False(Directory.Exists(sources.indexPath));
				Settings.Load();
				Assert.Equal(renamed, Settings.solutions[addin.currentSolutionPathname].indexPathname);
				searchUntil(form, "greeting", 2);
			}
			finally
			{
				addin.CloseAnyOpenStuff();
				// Moves the renamed folder back to sources.indexPath if the rename took place.
				if (Directory.Exists(renamed)) Directory.Move(renamed, sources.indexPath);
			}
		}

		// Manage indexes: Move takes an index folder elsewhere, Delete removes it and its place in the settings, Recreate rebuilds the open index.
		[Fact]
		public void ManageIndexesMovesDeletesAndRecreates()
		{
			SearchForm form = openIndexedSolution();
			using (EngineTests other = new EngineTests())
			{
				Settings.Load();
				Settings.AddIndex(other.indexPath);
				Settings.Save();
				var asked = new List<string>();
				dialogs.answers[ModalForms.messageBox] = box =>
				{
					// Takes the first 37 characters of each box's text, so every message must be
					// at least that long. The first box, the delete confirmation, gets Yes; any
					// later box gets OK.
					asked.Add(SearchFormTests.field<string>(box, "msgbox_text").Substring(0, 37));
					box.DialogResult = asked.Count == 1 ? DialogResult.Yes : DialogResult.OK;
				};
				// The move target is sources.root, so the moved folder keeps the other index's
				// folder name under that root.
				string moved = Path.Combine(sources.root, Path.GetFileName(other.indexPath));
				// The folder browser shows a non-public DialogForm type nested in CommonDialog.
				// Its owner FolderBrowserDialog is given the chosen path, and the form is closed
				// with OK.
				dialogs.answers[typeof(CommonDialog).GetNestedType("DialogForm", System.Reflection.BindingFlags.NonPublic)] = folders =>
				{
					SearchFormTests.field<FolderBrowserDialog>(folders, "owner").SelectedPath = sources.root;
					folders.DialogResult = DialogResult.OK;
				};
				dialogs.answers[typeof(ManageIndex)] = manager =>
				{
					select(manager, other.indexPath);
					SearchFormTests.call(manager, "moveButton_Click", null, EventArgs.Empty);
					Assert.True(Directory.Exists(Path.Combine(moved, "_index")));
					Assert.Contains(moved, Settings.allIndexes);
					select(manager, moved);
					SearchFormTests.call(manager, "unloadButton_Click", null, EventArgs.Empty);
					select(manager, sources.indexPath);
					// Reset on the open index is the recreate step, which asks the second
					// confirmation.
					SearchFormTests.call(manager, "resetButton_Click", null, EventArgs.Empty);
					manager.Close();
				};
				SearchFormTests.call(form, "manageIndexesMenuItem_Click", null, EventArgs.Empty);

				Assert.Equal(new[] { "Are you sure you want to delete these", "Are you sure you want to recreate thi" }, asked);
				// The delete removed both the moved folder and the old one; the empty folder at
				// other.indexPath is then made again before other is disposed.
				Assert.False(Directory.Exists(other.indexPath) || Directory.Exists(moved));
				Directory.CreateDirectory(other.indexPath);
				Settings.Load();
				Assert.DoesNotContain(moved, Settings.allIndexes);
				searchUntil(form, "greeting", 2);
				addin.CloseAnyOpenStuff();
			}
		}

		// Manage indexes, Select > Missing solutions: an index is picked only when none of the solutions using it exists.
		[Fact]
		public void MissingSolutionsPicksIndexesWithNoSolutionLeft()
		{
			// Only app.sln is written to disk. sources.indexPath is used by app.sln and by the
			// missing gone1.sln, so it still has a solution. gone-index is used only by the
			// missing gone2.sln, so it is the one index expected to be selected.
			string solution = Path.Combine(sources.root, "app.sln"), gone = Path.Combine(sources.root, "gone");
			File.WriteAllText(solution, "");
			Settings.Load();
			// All three collections are cleared so that the list holds only the indexes set up
			// here.
			Settings.allIndexes.Clear();
			Settings.secondaryIndexes.Clear();
			Settings.solutions.Clear();
			Settings.solutions[Misc.lpathname_x(solution)] = new SolutionIndex(sources.indexPath, false, "", "");
			Settings.solutions[gone + "1.sln"] = new SolutionIndex(sources.indexPath, false, "", "");
			Settings.solutions[gone + "2.sln"] = new SolutionIndex(gone + "-index", false, "", "");
			Settings.Save();
			try
			{
				using (ManageIndex manager = new ManageIndex(null, null))
				{
					manager.Show();
					SearchFormTests.call(manager, "selectIndicesWithoutSolutions", null, EventArgs.Empty);
					Assert.Equal(new[] { "gone-index" }, SearchFormTests.field<ListView>(manager, "indexListView").SelectedItems.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());
				}
			}
			finally
			{
				// The solution entries made here are removed from the saved settings even if the
				// check fails.
				Settings.solutions.Clear();
				Settings.Save();
			}
		}

		// Searches until the index, built in the background, gives the rows.
		static void searchUntil(SearchForm form, string query, int rows)
		{
			form.searchBox.Text = query;
			SearchFormTests.waitFor(() =>
			{
				// Each try starts a search, waits until the form's _searching flag is false, and
				// then compares the row count; the outer wait repeats this until the count
				// matches.
				SearchFormTests.call(form, "searchButton_click", null, EventArgs.Empty);
				SearchFormTests.waitFor(() => !SearchFormTests.field<bool>(form, "_searching"));
				return SearchFormTests.rows(form).Count == rows;
			});
		}

		// The solution with its index in the settings, opened in the search window.
		SearchForm openIndexedSolution()
		{
			string solution = Path.Combine(sources.root, "app.sln");
			File.WriteAllText(solution, "");
			// The index is built through EngineTests and its indexing and searcher are stopped
			// before the add-in opens it for app.sln.
			Index built = sources.open(false);
			built.stopIndexing();
			built.closeSearcher();
			Settings.Load();
			Settings.solutions[Misc.lpathname_x(solution)] = new SolutionIndex(sources.indexPath, false, "", "");
			Settings.Save();

			SearchForm form = connect();
			dte.solution.fullName = solution;
			addin.OnSolutionOpened();
			return form;
		}

		[Fact]
		public void SearchCommandFindsTheEditorSelection()
		{
			SearchForm form = openIndexedSolution();
			dte.OpenFile(Path.Combine(sources.root, "lib", "util.py"), EnvDTE.Constants.vsViewKindTextView);
			// Selects 8 characters from character 4 of util.py; the add-in is expected to put that
			// text, "greeting", in the search box.
			dte.activeEditor.text.Select(4, 8);
			object varIn = null, varOut = null;
			bool handled = false;
			addin.Exec("Addin.Search", vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);

			Assert.True(handled);
			Assert.Equal("greeting", form.searchBox.Text);
			SearchFormTests.waitFor(() => SearchFormTests.rows(form).Count == 2);
			Assert.Equal(new[] { "Program.cs", "util.py" }, SearchFormTests.rows(form).Select(r => r[1]).ToArray());
			Assert.Empty(dialogs.seen);
		}

		void exec(string command)
		{
			object varIn = null, varOut = null;
			bool handled = false;
			addin.Exec(command, vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
			Assert.True(handled);
		}

		// The editor's file and the line and text selected in it.
		string shown()
		{
			TextBox text = dte.activeEditor.text;
			return Path.GetFileName(dte.activeEditor.document.fullName) + ":" + (text.Text.Substring(0, text.SelectionStart).Count(c => c == '\n') + 1) + ":" + text.SelectedText;
		}

		// A hit opens at its line with the hit selected: the next/previous hit and file commands, a double-click, Enter.
		[Fact]
		public void HitsOpenInTheEditor()
		{
			// Adds a file with hello on two lines; with the source tree's own hits, the search
			// gives 5 rows.
			File.WriteAllText(Path.Combine(sources.root, "many.txt"), "hello one\r\nand hello two\r\n");
			SearchForm form = openIndexedSolution();
			form.searchBox.Text = "hello";
			SearchFormTests.call(form, "searchButton_click", null, EventArgs.Empty);
			SearchFormTests.waitFor(() => SearchFormTests.rows(form).Count == 5);

			exec("Addin.Next");
			Assert.Equal("many.txt:1:hello", shown());
			exec("Addin.NextFile");
			Assert.Equal("notes.txt:1:hello", shown());
			exec("Addin.Previous");
			Assert.Equal("many.txt:2:hello", shown());
			exec("Addin.PreviousFile");
			Assert.Equal("many.txt:1:hello", shown());

			ListView list = SearchFormTests.field<ListView>(form, "resultsList");
			list.SelectedIndices.Clear();
			// Row 3 is opened by a double-click and row 4 by Enter. Row 4's text is "Hello", so
			// the search matches regardless of case.
			list.SelectedIndices.Add(3);
			SearchFormTests.call(form, "_resultsListView_DoubleClick", list, EventArgs.Empty);
			Assert.Equal("Program.cs:6:hello", shown());
			list.SelectedIndices.Clear();
			list.SelectedIndices.Add(4);
			SearchFormTests.call(form, "_resultsListView_KeyDown", list, new KeyEventArgs(Keys.Return));
			Assert.Equal("util.py:2:Hello", shown());
			Assert.Empty(dialogs.seen);
		}

		// Disable deletes the solution's index and keeps it off; Enable, with it on, says so, and with it off, asks again.
		[Fact]
		public void DisableAndEnableSearchForTheSolution()
		{
			SearchForm form = openIndexedSolution();
			var messages = new List<string>();
			dialogs.answers[ModalForms.messageBox] = box =>
			{
				// The first box says search is already on for the solution; the second, from the
				// reset, warns of the deletion. Each is kept as its first 30 characters.
				messages.Add(SearchFormTests.field<string>(box, "msgbox_text").Substring(0, 30));
				box.DialogResult = DialogResult.OK;
			};
			SearchFormTests.call(form, "indexSolutionButton_Click", null, EventArgs.Empty);
			SearchFormTests.call(form, "resetIndexButton_Click", null, EventArgs.Empty);
			Assert.Equal(new[] { "Source Search is already enabl", "This will delete this solution" }, messages);

			Assert.False(Directory.Exists(sources.indexPath));
			Assert.False(form.hasIndex());
			Settings.Load();
			// A disabled solution is saved with the literal "Don't index" as its index path.
			Assert.Equal("Don't index", Settings.solutions[addin.currentSolutionPathname].indexPathname);
			bool asked = false;
			dialogs.answers[typeof(UserType)] = prompt => { asked = true; SearchFormTests.call(prompt, "firstTimeUserButtonClicked", null, EventArgs.Empty); };
			SearchFormTests.call(form, "indexSolutionButton_Click", null, EventArgs.Empty);
			Assert.True(asked);
			// Makes the deleted index folder again at sources.indexPath.
			Directory.CreateDirectory(sources.indexPath);
		}

		// Add secondary index: an index made with the open-index list's Create is listed, selected and, chosen, searched with the solution's; Remove takes it away.
		[Fact]
		public void SecondaryIndexIsAddedAndRemoved()
		{
			SearchForm form = openIndexedSolution();
			using (EngineTests other = new EngineTests())
			{
				string created = Path.Combine(other.indexPath, "Other");
				dialogs.answers[typeof(NewIndexDialog)] = dialog =>
				{
					var newIndex = (NewIndexDialog)dialog;
					newIndex.ParentFolderTextBox.Text = other.indexPath;
					newIndex.IndexNameTextBox.Text = "Other";
					newIndex.SourceTextBox.Text = other.root;
					SearchFormTests.call(newIndex, "OkButton_Click", null, EventArgs.Empty);
				};
				OpenIndex chosen = null;
				string selected = null;
				dialogs.answers[typeof(OpenIndex)] = dialog =>
				{
					chosen = (OpenIndex)dialog;
					// Picks the row whose third column is filled, which is the index already open;
					// double-clicking it must not close the dialog.
					SearchFormTests.field<ListView>(dialog, "indexListView").Items.Cast<ListViewItem>().Single(item => item.SubItems[2].Text != "").Selected = true;
					SearchFormTests.call(dialog, "onListDoubleClick", null, EventArgs.Empty);
					Assert.Equal(DialogResult.None, dialog.DialogResult);	// an index already open is not chosen again
					SearchFormTests.call(dialog, "onCreateClick", null, EventArgs.Empty);
					// After Create, the dialog's selected directory is the new index folder,
					// parent plus "Other".
					selected = chosen.selectedIndexDirectory();
					dialog.DialogResult = DialogResult.OK;
				};
				SearchFormTests.call(form, "indexMenuItem1_Click", null, EventArgs.Empty);
				chosen.Dispose();
				Assert.Equal(created, selected);
				// The parent folder typed in the new-index dialog is saved as lastExportCD.
				Assert.Equal(other.indexPath, Settings.lastExportCD);
				Assert.Equal(created, Settings.GetSecondaryIndexes(addin.currentSolutionPathname).Single().properties.indexPathname);
				// Two rows come from each index once the secondary one is searched too.
				searchUntil(form, "greeting", 4);

				// The menu item's Tag picks which secondary index to remove; after that the search
				// gives only the solution's 2 rows.
				SearchFormTests.call(form, "indexMenuItem2_Click", new ToolStripMenuItem { Tag = 1 }, EventArgs.Empty);
				SearchFormTests.call(form, "searchButton_click", null, EventArgs.Empty);
				SearchFormTests.waitFor(() => SearchFormTests.rows(form).Count == 2);
				Assert.Empty(Settings.GetSecondaryIndexes(addin.currentSolutionPathname));
				addin.CloseAnyOpenStuff();
			}
		}

		// Index properties: a one-sided prefix mapping is refused; a whole one is saved and maps the hits' folders.
		[Fact]
		public void IndexPropertiesMapPrefixes()
		{
			SearchForm form = openIndexedSolution();
			IndexPropertiesFull dialog = null;
			dialogs.answers[typeof(IndexPropertiesFull)] = dialogForm =>
			{
				dialog = (IndexPropertiesFull)dialogForm;
				// Only the index side of the mapping is set, so OK is refused; setting the results
				// side then lets it save.
				dialog.indexPrefixTextBox.Text = sources.root;
				SearchFormTests.call(dialog, "okButton_Click", null, EventArgs.Empty);
				Assert.Equal(DialogResult.None, dialog.DialogResult);
				dialog.resultsPrefixTextBox.Text = "/mapped";
				SearchFormTests.call(dialog, "okButton_Click", null, EventArgs.Empty);
			};
			SearchFormTests.call(form, "indexPropertiesMenuItem_Click", new ToolStripMenuItem { Tag = 0 }, EventArgs.Empty);
			dialog.Dispose();	// the window does not: Mono's finaliser for it fails

			Assert.Equal(new[] { "MessageBoxForm: If you specify one side of a directory mapping, you must also specify the other side." }, dialogs.seen);
			Settings.Load();
			Assert.Equal("/mapped", Settings.solutions[addin.currentSolutionPathname].resultsPrefix);
			form.searchBox.Text = "greeting";
			SearchFormTests.call(form, "searchButton_click", null, EventArgs.Empty);
			SearchFormTests.waitFor(() => SearchFormTests.rows(form).Count == 2);
			// Each hit's folder has sources.root replaced by "/mapped": the root becomes "/mapped"
			// and its lib folder becomes "/mapped/lib".
			Assert.Equal(new[] { "/mapped", "/mapped/lib" }, SearchFormTests.rows(form).Select(r => r[0]).ToArray());
		}
	}
}
