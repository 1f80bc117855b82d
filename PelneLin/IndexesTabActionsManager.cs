/*
 * Lets the user open existing indexes or create a new one, then refreshes the indexes list through
 * the supplied populator and focuses the list view. Both paths first clear the filter box if its
 * text would hide the new path. Opening registers the chosen folder with IndexFolders. Creating
 * leaves the index build and its IndexFolders registration to NewIndexDialog, and only acts after
 * that dialog returns OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace PelneLin
{
	class IndexesTabActionsManager
	{
		/// <summary>
		/// Given at construction and used to refill the list for a path after an open or a create.
		/// </summary>
		private IListPopulator indexesListPopulator;

		////////////////////////////////////////////////////////////////////
		// Constructor

		public IndexesTabActionsManager( IListPopulator listPopulator )
		{
			indexesListPopulator = listPopulator;
		}



		////////////////////////////////////////////////////////////////////
		// Public implementation

		public void OpenIndexes( IWin32Window parentWindow, TextBox filterTextBox, ListView indexesListView )
		{
			FolderBrowser2 openFileDialog = new FolderBrowser2()
			{
				Title = "Please select the parent directory of one or more indexes to open."
			};

			if( openFileDialog.ShowDialog( parentWindow ) == DialogResult.OK )
			{
				string indexesPathname = openFileDialog.DirectoryPath;

				bool foundAtLeastOneIndex = false;
				// The chosen folder passes only if one of its immediate subfolders is named like
				// Index.idxFilename; deeper levels are not searched.
				foreach( string pathname in Directory.GetDirectories( indexesPathname ) )
				{
					// The separator is prefixed because Index.idxFilename is compared in the same
					// form NewIndexDialog appends straight onto an index path.
					string filename = Path.DirectorySeparatorChar + Path.GetFileName( pathname );
					foundAtLeastOneIndex |= filename == Index.idxFilename;

					if( foundAtLeastOneIndex )
						break;
				}

				if( !foundAtLeastOneIndex )
				{
					MessageBox.Show( indexesPathname + " does not appear to contain any indexes.",
									 Const.messageCaption, MessageBoxButtons.OK );
					return;
				}

				ClearFilterIfItExcludes( indexesPathname, filterTextBox );

				// The add is bracketed by beginUpdate and endUpdate, the same order NewIndexDialog
				// uses.
				IndexFolders.beginUpdate();
				IndexFolders.add( indexesPathname );
				IndexFolders.endUpdate();

				indexesListPopulator.populateList( indexesPathname );
				indexesListView.Focus();
			}
		}

		public void CreateIndex( TextBox filterTextBox, ListView indexesListView )
		{
			// The dialog is only shown when WarnIfDisabled returns false; any exception from it is
			// reported as non-fatal.
			if( !CrashDialog.WarnIfDisabled( ReEnableChoice.StayDisabled ) )
			{
				try
				{
					NewIndexDialog newIndexForm = new NewIndexDialog( null );

					if( Misc.lShowDialog( newIndexForm ) == DialogResult.OK )
					{
						// Rebuilds the same path the dialog's OK handler created, from its public
						// text boxes, which that handler has already trimmed.
						string indexPathname = Path.Combine( newIndexForm.ParentFolderTextBox.Text, newIndexForm.IndexNameTextBox.Text );

						ClearFilterIfItExcludes( indexPathname, filterTextBox );

						indexesListPopulator.populateList( indexPathname );
						indexesListView.Focus();
					}
				}
				catch( Exception ex )
				{
					CrashDialog.ReportNonFatal( ex );
				}
			}
		}



		////////////////////////////////////////////////////////////////////
		// Private helper methods

		private static void ClearFilterIfItExcludes( string indexPathname, TextBox filterTextBox )
		{
			// The match is a case-insensitive substring test: filter "proj" keeps "C:\Idx\MyProj",
			// but "C:\Other" clears it. An empty filter is left alone.
			if( filterTextBox.Text != "" )
			{ // if there is an existing filter, make sure the new index is in that filter
				if( indexPathname.ToLowerInvariant()
								 .IndexOf( filterTextBox.Text.ToLowerInvariant() ) == -1 )
				{
					filterTextBox.Text = "";
				}
			}
		}
	}
}
