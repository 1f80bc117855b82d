namespace PelneLin
{
	// The index manager's messages; each is a fragment that ManageIndex joins with names and paths.
	internal static class MainStrings
	{
		/// <summary>
		/// The messages below are fragments that ManageIndex joins. For example, DependentIndex +
		/// name + IsLoaded + PrimaryAndClose or SecondaryAndClose gives the warning shown when an
		/// open index is selected for deletion.
		/// </summary>
		public const string DependentIndex = "The index ";
		public const string IsLoaded = " is open in the search window as its ";
		public const string PrimaryAndClose = "main index. Close the solution before deleting it.";
		public const string SecondaryAndClose = "secondary index. Remove it with \"Remove secondary index\" before deleting it.";
		public const string AreYouSureYouWantToUnload = "Are you sure you want to delete these indexes from disk?\n";
		/// <summary>
		/// Shown both when a selected index folder is missing at deletion and when a reset finds no
		/// Lucene folder to delete.
		/// </summary>
		public const string CantDeleteAsNotSolmeriaGit120 = "there is no such folder.";
		public const string ThisIsntIndex = "it does not look like an index folder, so it was left alone.";
		public const string Failed = "The folder ";
		public const string CouldntBeDeleted = " could not be deleted: ";
		public const string ReallyUnloadAnyway = "\n\nRemove it from the list of indexes anyway?";
		public const string Couldnt14Renaming = "Could not rename the index: ";
		public const string PleaseChooseTheDirectoryYouWantToMove = "Please choose the folder to move ";
		public const string ThisIndexTo = "this index to.";
		public const string TheseIndicesTo = "these indexes to.";
		public const string Couldnt14Moving = "Could not move the index ";
		public const string From = " from ";
		public const string To = " to ";
		public const string ContinueDottedLine = "\n\nContinue with the other indexes?";
		public const string AreYouSureYouWantToRename = "Are you sure you want to recreate ";
		public const string TheseDirectories = "these indexes";
		public const string AThisDirectory = "this index";
		public const string MergeWith = "?\n";
		public const string SolutionIndicesAndMay = "\n\nThe source files are indexed again from the start, which may take a while; searches are incomplete until ";
		public const string ThemAre = "they are done";
		public const string ThisIs = "it is done";
		/// <summary>
		/// With two or more indexes this reads " The indexes' current contents are deleted."; with
		/// one it reads " The index's current contents are deleted."
		/// </summary>
		public const string TheSe = " The index";
		public const string Ares = "es' current contents are";
		public const string Is = "'s current contents are";
		public const string PermaDeleted = " deleted.";
		public const string CouldntBeDeletedSoIndexCantLoad = " could not be deleted, so the index was not recreated: ";
	}
}
