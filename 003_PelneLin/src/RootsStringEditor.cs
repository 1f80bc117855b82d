using System;
using System.Windows.Forms;

using PelneLin;

namespace PelneLin
{
	internal class RootsStringEditor
	{
		//-------------------------------------------------------------------------
		//  set the root edit from a sln path
		//-------------------------------------------------------------------------
		public RootsStringEditor(string solutionPathname, TextBox rootsEdit)
		{
			if (!zz55z.zz57z)
			{
				try
				{
					if (!string.IsNullOrEmpty(solutionPathname))
					{
						// A directory is used as is, while a file path contributes its containing
						// folder.
						if (System.IO.Directory.Exists(solutionPathname))
							rootsEdit.Text = solutionPathname + zz553z.zz1af4zz("BgM.");
						else
							rootsEdit.Text = System.IO.Path.GetDirectoryName (solutionPathname) + zz553z.zz1af4zz("BgM.");
					}
					//  else it is empty, don't touch
				}
				catch (Exception exception) { zz55z.zz69z(exception); }
			}
		}

		//-------------------------------------------------------------------------
		//  Initialize the Roots edit from the index
		//-------------------------------------------------------------------------
		public RootsStringEditor(Index index, TextBox rootsEdit)
		{
			if (!zz55z.zz57z)
			{
				try
				{
					//  build a list string from the roots array
					String s = "";
					foreach (String sRoot in index._roots)
						s = s + sRoot + zz553z.zz1af4zz("B gM.");

					rootsEdit.Text = s;
				}
				catch (Exception exception) { zz55z.zz69z(exception); }
			}
		}

		//-----------------------------------------------------------------------
		//  Fire up folder browser
		// ----------------------------------------------------------------------
		public void BrowseForRoot(Form form, TextBox rootsEdit)
		{
			if (!zz55z.zz57z)
			{
				try
				{
					FolderBrowser2 folderBrowser = new FolderBrowser2();
					folderBrowser.Title = zz553z.zz1af4zz("PGFoaGx eGXJo b ms Za 2hobRl d YmteXG1oa3I.");
					folderBrowser.DirectoryPath = GetCurrentRoot(rootsEdit);

					if (folderBrowser.ShowDialog(form) == DialogResult.OK)
					{
						if (rootsEdit.Text.EndsWith(zz553z.zz1af4zz("Aw.."))) // IF END WITH NEW LINE ID ALREADY THERE, DON'T ADD
							rootsEdit.AppendText(folderBrowser.DirectoryPath);
						else
							rootsEdit.AppendText(zz553z.zz1af4zz("BgM.") + folderBrowser.DirectoryPath);
					}
				}
				catch (Exception exception) { zz55z.zz6az(exception); }
			}
		}
		//-----------------------------------------------------------------------
		//  Get the currently selected root content
		//-----------------------------------------------------------------------
		public string GetCurrentRoot(TextBox rootsEdit)
		{
			int start = 0;
			int end = 0;
			return GetCurrentRoot(ref start, ref end, rootsEdit);
		}
		public string GetCurrentRoot(ref int start, ref int end, TextBox rootsEdit)
		{
			//  don't count cr/lf as part of root
			String s = rootsEdit.Text;
			// Searching from SelectionStart - 1 means a caret sitting just after a '\n' still
			// counts as being on the following line.
			int reverse = s.LastIndexOf('\n', rootsEdit.SelectionStart == 0 ? 0 : rootsEdit.SelectionStart - 1);
			int forward = s.IndexOf('\n', rootsEdit.SelectionStart);
			start = (reverse == -1) ? 0 : reverse + 1;
			// end stops one character before the '\n' so a CRLF line drops its '\r'. For
			// "C:\a\r\n..." with the caret on that line, forward is 5, end is 4 and the result is
			// "C:\a".
			end = (forward == -1) ? s.Length : forward - 1; // never cr/lf
			// An empty line between two line breaks gives start == end.
			if (start == end)
				return "";

			return s.Substring(start, end - start);
		}

		//-----------------------------------------------------------------------
		//  Delete the current selection
		//-----------------------------------------------------------------------
		public void DeleteCurrentRoot(TextBox rootsEdit)
		{
			if (!zz55z.zz57z)
			{
				try
				{
					int start = 0;
					int end = 0;
					GetCurrentRoot(ref start, ref end, rootsEdit);
					//  GetCurrentRoot must not have returned empty string
					if (start != end)
					{
						//  end is offset 2 chars ahead (to work off the crlf)
						rootsEdit.Select(start, end - start + 2);
						rootsEdit.SelectedText = "";
					}
				}
				catch (Exception exception) { zz55z.zz6az(exception); }
			}
		}

		//-----------------------------------------------------------------------
		//  Final checks before commiting changes
		//-----------------------------------------------------------------------
		public DialogResult ValidateRoots(TextBox rootsEdit)
		{
			if (!zz55z.zz57z)
			{
				try
				{
					char[] splitChars = new char[] { '\r', '\n' };
					// RemoveEmptyEntries drops blank lines, so they are never checked and vanish
					// from the rewritten text.
					String[] lines = rootsEdit.Text.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);
					//  any lines?
					if (lines.Length == 0)
					{
						System.Windows.Forms.MessageBox.Show(
							zz553z.zz1af4zz("SWVe WmxeGV5 nbV5rGV p tGWVeWmx tGWhn XhlraG htGV1ia 15cbWhrcic."),
							Const.messageCaption, 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Asterisk);
						rootsEdit.Focus();
						// None reports a failed check, and focus goes back to the edit so the user
						// can correct it.
						return System.Windows.Forms.DialogResult.None;
					}

					//  are all the entries valid paths?
					foreach (String s in lines)
					{
						// An entry passes if either check holds; File.Exists alone is false for
						// directories.
						if (!zz178z.zz194z(s) && !System.IO.File.Exists (s))
						{
							System.Windows.Forms.MessageBox.Show(zz553z.zz1af4zz("S2hobRl faGV dXmsZ") + s + zz553z.zz1af4zz("GV1o Xmxn I G0 Z XnFibG0n"),
								Const.messageCaption,
								MessageBoxButtons.OK,
								MessageBoxIcon.Exclamation);
							rootsEdit.Focus();
							return System.Windows.Forms.DialogResult.None;
						}
					}

					//  trim the entries
					System.Collections.Generic.List<string> linesList = new System.Collections.Generic.List<string>(lines);
					// Trimming comes after validation, so the checks above saw the untrimmed text.
					for (int i = 0; i < linesList.Count; i++)
						linesList[i] = linesList[i].Trim();

					//  put the lines back in the edit
					rootsEdit.Text = String.Join(zz553z.zz1af4zz("BgM."), linesList.ToArray());
				}
				catch (Exception exception) { zz55z.zz69z(exception); }
			}

			// This is also reached after a caught exception, so a failure inside still returns OK.
			return System.Windows.Forms.DialogResult.OK;
		}
	}
}
