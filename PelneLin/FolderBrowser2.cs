/*
 * Wraps a FolderBrowserDialog: callers set Title and a starting DirectoryPath, then read back the
 * chosen folder.
 */
using System;
using System.Windows.Forms;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// FolderBrowser2
	//
	// Description:
	//   Asks for a folder.
	/////////////////////////////////////////////////////////////////////////////////////////
	internal class FolderBrowser2
	{
		public string Title = "";
		public string DirectoryPath = "";

		public DialogResult ShowDialog(IWin32Window owner)
		{
			using (FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				dialog.Description = Title;
				dialog.SelectedPath = DirectoryPath;
				DialogResult result = dialog.ShowDialog(owner);
				// DirectoryPath changes only on OK, so after a cancel the caller still holds its
				// starting path.
				if (result == DialogResult.OK)
					DirectoryPath = dialog.SelectedPath;
				return result;
			}
		}
	}
}
