using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using log4net;
using log4net.Config;
using Microsoft.VisualStudio.Shell.Interop;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// Addin
	//
	// Description:
	//   The add-in: the package creates it by name, hands it the DTE and the tool window,
	//   and passes on the solution events and the commands.  It opens the open solution's
	//   indexes in the search window.
	/////////////////////////////////////////////////////////////////////////////////////////
	public class Addin
	{
		private static ILog log = LogManager.GetLogger(typeof(Addin));

		private DTE2 dte;
		private ESSInterfaces.IESSToolWindowCreator toolWindowCreator;
		private ESSToolWindow toolWindow;
		private SearchForm searchForm;
		private string solutionPathname = "";
		/// <summary>
		/// A solution whose index pathname equals this opens no index. Because it already has a
		/// settings entry, it gets no prompt either.
		/// </summary>
		private static readonly string dontIndex = Code_Decoder.Unscramble("PWhnIG0ZYmddXnE.");

		/// <summary>
		/// Runs once before the first Addin is used, so logging is configured before any instance
		/// logs.
		/// </summary>
		static Addin()
		{
			BasicConfigurator.Configure(new ESSLogger());	// the log About shows
		}

		public Addin()
		{
		}

		// The open solution's pathname as the settings key it (lower case, full path); "" if none.
		public string currentSolutionPathname
		{
			get { return solutionPathname; }
		}

		public void setESSToolWindowCreator(ESSInterfaces.IESSToolWindowCreator creator)
		{
			toolWindowCreator = creator;
		}

		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			dte = (DTE2)application;
			Settings.Load();
		}

		// The search window's control, created once.
		public Control onToolWindowCreate1()
		{
			// SolutionOpened runs here because a solution may already be open before the window
			// exists. Until then, SolutionOpened returns early.
			if (searchForm == null)
			{
				searchForm = new SearchForm();
				CrashDialog.SetSearchForm(searchForm);
				searchForm.setParents(dte, this);
				searchForm.setUpColours(dte);
				searchForm.postCreate();
				SolutionOpened();
			}
			return searchForm;
		}

		public void onToolWindowCreate2(IVsWindowFrame parentFrame)
		{
			if (toolWindow == null)
				toolWindow = new ESSToolWindow(parentFrame, this);
		}

		public void showAndActivateToolWindow()
		{
			// toolWindow is checked again afterwards because the creator may have set it through
			// onToolWindowCreate2.
			if (toolWindow == null && toolWindowCreator != null)
				toolWindowCreator.CreateESSWpfToolWindow();
			if (toolWindow != null)
				toolWindow.Show();
			if (searchForm != null)
				searchForm.Focus();
		}

		// The package's commands, by their short or full names.
		public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
		{
			handled = false;
			// Takes what follows the last "Addin.", so "PelneLin.Addin.Search" gives "Search".
			// With no "Addin.", -1 + 6 = 5 drops the first five characters.
			string command = commandName.Substring(commandName.LastIndexOf("Addin.", StringComparison.Ordinal) + "Addin.".Length);
			// A failed trial check leaves handled false and shows no window.
			if (!Settings.CheckTrial())
				return;
			showAndActivateToolWindow();
			if (searchForm == null)
				return;
			// handled ends true only for a known command once the search form exists.
			handled = true;
			switch (command)
			{
				case "Search": searchForm.onGoToESS(true, false); break;
				case "Activate": searchForm.onGoToESS(false, false); break;
				case "SubstringSearch": searchForm.onGoToESS(true, false, true); break;
				case "FileOpen": searchForm.onGoToESS(false, true); break;
				case "Next": searchForm.NextResult(); break;
				case "Previous": searchForm.PreviousResult(); break;
				case "NextFile": searchForm.NextFile(); break;
				case "PreviousFile": searchForm.PreviousFile(); break;
				default: handled = false; break;
			}
		}

		public void OnSolutionOpened()
		{
			SolutionOpened();
		}

		public void OnSolutionClosed()
		{
			CloseAnyOpenStuff();
			solutionPathname = "";
		}

		public void OnBeginShutdown(ref Array custom)
		{
			CloseAnyOpenStuff();
		}

		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
		{
			CloseAnyOpenStuff();
			Settings.Save();
		}

		public void CloseAnyOpenStuff()
		{
			if (searchForm != null)
				searchForm.closeAllIndexes();
		}

		// Opens the open solution's indexes, or offers to create one.
		public void SolutionOpened()
		{
			CloseAnyOpenStuff();
			// Cleared when no saved solution is open, so a stale pathname is never used as a
			// settings key.
			solutionPathname = checkSolutionOK() ? Misc.lpathname_x(dte.Solution.FullName) : "";
			if (solutionPathname == "" || searchForm == null)
				return;
			// Reloaded so that settings saved since the last load are seen before the lookup.
			Settings.Load();
			// Prompts only when the solution has no settings entry at all. An entry whose index
			// failed to open, or is marked not to be indexed, prompts nothing.
			if (!openSolutionIndex() && !Settings.solutions.ContainsKey(solutionPathname) && Settings.onStartup == OnStartup.Prompt)
				unindexedSolutionPrompt();
		}

		// Whether a saved solution is open.
		public bool checkSolutionOK()
		{
			return dte != null && dte.Solution != null && dte.Solution.IsOpen && !string.IsNullOrEmpty(dte.Solution.FullName);
		}

		// Opens the solution's primary and secondary indexes in the search window; false if it has none.
		public bool openSolutionIndex()
		{
			SolutionIndex primary;
			if (searchForm == null || !Settings.solutions.TryGetValue(solutionPathname, out primary) || primary.indexPathname == dontIndex)
				return false;
			try
			{
				CompositeIndex index = new CompositeIndex(new Index(searchForm, primary));
				foreach (SecondaryIndexEntry secondary in Settings.GetSecondaryIndexes(solutionPathname))
				{
					try
					{
						index.addIndex(new Index(searchForm, secondary.properties), false);
					}
					catch (ESSIndexException e)
					{
						log.Info("Secondary index " + secondary.properties.indexPathname + " not opened: " + e.GetType().Name);
					}
				}
				searchForm.setIndex(index);
				return true;
			}
			catch (ESSIndexException e)
			{
				// No second message when the exception says the user was already told.
				if (!e._userInformed)
					MessageBox.Show("The index " + primary.indexPathname + " could not be opened.", Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
		}

		// Offers to create an index for the open solution or to use an existing one, and opens it.
		public void unindexedSolutionPrompt()
		{
			string indexPathname;
			bool readOnly = false;
			using (UserType prompt = new UserType())
			{
				Misc.lShowDialog(prompt);
				// withIndexButton reuses an existing index, and paidLicenseButton goes on to
				// create a new one. Any other button cancels.
				if (prompt.pressedButton == prompt.withIndexButton)
				{
					indexPathname = prompt.directory;
					readOnly = prompt.readOnly;
				}
				else if (prompt.pressedButton != prompt.paidLicenseButton)
					return;
				else
					using (NewIndexDialog dialog = new NewIndexDialog(dte.Solution.FullName))
					{
						if (Misc.lShowDialog(dialog) != DialogResult.OK)
							return;
						indexPathname = Path.Combine(dialog.ParentFolderTextBox.Text, dialog.IndexNameTextBox.Text);
					}
			}
			// Reloaded before writing, so the save starts from the stored settings.
			Settings.Load();
			// Replaces any earlier entry for this solution.
			Settings.solutions[solutionPathname] = new SolutionIndex(indexPathname, readOnly, "", "");
			Settings.AddIndex(indexPathname);
			Settings.Save();
			openSolutionIndex();
		}
	}
}
