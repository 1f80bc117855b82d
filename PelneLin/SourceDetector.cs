using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// SourceDetector
	//
	// Description:
	//   Fills a new index's source folders (one a line) from the solution's folder and
	//   those of its projects, or lets them be typed, and checks them.
	/////////////////////////////////////////////////////////////////////////////////////////
	internal class SourceDetector
	{
		/// <summary>
		/// Captures the third quoted field of a .sln Project line, the project's path relative to
		/// the solution.
		/// </summary>
		private static Regex projectLine = new Regex("^Project\\(\"[^\"]*\"\\)\\s*=\\s*\"[^\"]*\",\\s*\"([^\"]*)\"", RegexOptions.Multiline);
		private string solutionPathname;

		/// <summary>
		/// The box starts read-only and filled from the solution; EnterManually unlocks it.
		/// </summary>
		public SourceDetector(string solutionPathname, TextBox sourceTextBox)
		{
			this.solutionPathname = solutionPathname;
			sourceTextBox.ReadOnly = true;
			Detect(null, sourceTextBox);
		}

		// The solution's folder, or for a folder opened as a solution the folder itself, and
		// the folders of projects outside it.
		public void Detect(Form owner, TextBox sourceTextBox)
		{
			List<string> roots = new List<string>();
			if (!string.IsNullOrEmpty(solutionPathname))
			{
				// A folder opened as a solution is its own root.
				string solutionFolder = Directory.Exists(solutionPathname) ? solutionPathname : Path.GetDirectoryName(solutionPathname);
				roots.Add(solutionFolder);
				if (File.Exists(solutionPathname))
					foreach (Match project in projectLine.Matches(File.ReadAllText(solutionPathname)))
					{
						// .sln paths use backslashes; they are converted for the platform.
						string projectPath = project.Groups[1].Value.Replace('\\', Path.DirectorySeparatorChar);
						if (!projectPath.Contains(".")) continue;	// solution folders
						// GetFullPath folds ".." segments, so the prefix test below compares real
						// folders.
						string folder = Path.GetDirectoryName(Path.GetFullPath(Path.Combine(solutionFolder, projectPath)));
						bool covered = false;
						foreach (string root in roots)
							covered |= (folder + Path.DirectorySeparatorChar).StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
						if (!covered) roots.Add(folder);
					}
			}
			// CRLF, so each folder shows on its own line in the multiline box.
			sourceTextBox.Text = string.Join("\r\n", roots.ToArray());
			sourceTextBox.ReadOnly = true;
		}

		public void EnterManually(TextBox sourceTextBox)
		{
			sourceTextBox.ReadOnly = false;
			sourceTextBox.Focus();
		}

		// OK if at least one folder is given and each exists.
		public DialogResult Validate(TextBox sourceTextBox)
		{
			// RemoveEmptyEntries drops the blank piece between \r and \n. Text of only spaces
			// still yields one entry, which the Trim test catches.
			string[] folders = sourceTextBox.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if (folders.Length == 0 || sourceTextBox.Text.Trim() == "")
			{
				MessageBox.Show("Please give at least one source folder to index.", Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				sourceTextBox.Focus();
				// None keeps the dialog open for a correction.
				return DialogResult.None;
			}
			foreach (string folder in folders)
				if (folder.Trim() != "" && !Directory.Exists(folder.Trim()))
				{
					MessageBox.Show("There is no source folder called:\n\n\t" + folder.Trim(), Const.messageCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					sourceTextBox.Focus();
					return DialogResult.None;
				}
			return DialogResult.OK;
		}
	}

	// The folders that hold indexes: where new ones go by default, and indexes opened from a folder.
	internal class IndexFolders
	{
		public static string defaultParentPath
		{
			get { return Settings.defaultNewIndexDir; }
		}

		public static string mostRecentlyUsedParentPath
		{
			// Falls back to the default parent while no folder has been used.
			get { return string.IsNullOrEmpty(Settings.lastExportCD) ? defaultParentPath : Settings.lastExportCD; }
		}

		/// <summary>
		/// Load here and Save in endUpdate bracket calls to add, so what they change is written
		/// out.
		/// </summary>
		public static void beginUpdate()
		{
			Settings.Load();
		}

		// An index folder becomes one of the known indexes, and its parent the most recently used.
		public static void add(string indexPathname)
		{
			Settings.AddIndex(indexPathname);
			Settings.lastExportCD = Path.GetDirectoryName(indexPathname);
		}

		public static void endUpdate()
		{
			Settings.Save();
		}
	}
}
