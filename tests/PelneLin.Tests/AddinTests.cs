using System;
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
		readonly EngineTests sources = new EngineTests();
		readonly ModalForms dialogs = new ModalForms();
		readonly Dte dte = new Dte();
		readonly Addin addin = new Addin();
		readonly Form host = new Form { Size = new System.Drawing.Size(1000, 600) };
		Array custom = new object[0];

		public void Dispose()
		{
			addin.OnBeginShutdown(ref custom);
			addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
			foreach (Editor editor in dte.editors.ToList()) editor.Close();
			dialogs.Dispose();
			host.Dispose();
			sources.Dispose();
		}

		SearchForm connect()
		{
			addin.OnConnection(dte.AsDTE2(), ext_ConnectMode.ext_cm_Startup, null, ref custom);
			SearchForm form = (SearchForm)addin.onToolWindowCreate1();
			form.Dock = DockStyle.Fill;
			host.Controls.Add(form);
			host.Show();
			return form;
		}

		// An unindexed solution: the index is made through the new-index dialog's OK, which first refuses an empty name.
		[Fact]
		public void UnindexedSolutionPromptCreatesTheIndex()
		{
			string parent = Path.Combine(Path.GetTempPath(), "ess-new-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(parent);
			dialogs.answerType = typeof(NewIndexDialog);
			dialogs.answer = form =>
			{
				var dialog = (NewIndexDialog)form;
				dialog.ParentFolderTextBox.Text = parent;
				dialog.IndexNameTextBox.Text = " ";
				SearchFormTests.call(dialog, "OkButton_Click", null, EventArgs.Empty);
				Assert.Equal(DialogResult.None, dialog.DialogResult);
				dialog.IndexNameTextBox.Text = "app";
				SearchFormTests.call(dialog, "OkButton_Click", null, EventArgs.Empty);
			};
			try
			{
				SearchForm form = connect();
				dte.solution.fullName = sources.root;
				addin.OnSolutionOpened();

				Assert.Equal(new[] { "MessageBoxForm: You must enter an index name." }, dialogs.seen);
				Assert.True(Directory.Exists(Path.Combine(parent, "app", "_index")));
				Settings.Load();
				Assert.Equal(Path.Combine(parent, "app"), Settings.solutions[Misc.lpathname_x(sources.root)].indexPathname);
				form.searchBox.Text = "greeting";
				SearchFormTests.waitFor(() =>
				{
					SearchFormTests.call(form, "searchButton_click", null, EventArgs.Empty);
					SearchFormTests.waitFor(() => !SearchFormTests.field<bool>(form, "_searching"));
					return SearchFormTests.rows(form).Count == 2;
				});
			}
			finally
			{
				addin.CloseAnyOpenStuff();
				Directory.Delete(parent, true);
			}
		}

		// The solution with its index in the settings, opened in the search window.
		SearchForm openIndexedSolution()
		{
			string solution = Path.Combine(sources.root, "app.sln");
			File.WriteAllText(solution, "");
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

		// Index properties: a one-sided prefix mapping is refused; a whole one is saved and maps the hits' folders.
		[Fact]
		public void IndexPropertiesMapPrefixes()
		{
			SearchForm form = openIndexedSolution();
			IndexPropertiesFull dialog = null;
			dialogs.answerType = typeof(IndexPropertiesFull);
			dialogs.answer = dialogForm =>
			{
				dialog = (IndexPropertiesFull)dialogForm;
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
			Assert.Equal(new[] { "/mapped", "/mapped/lib" }, SearchFormTests.rows(form).Select(r => r[0]).ToArray());
		}
	}
}
