using System;
using System.Collections.Generic;
using System.Threading;

namespace PelneLin
{
	/////////////////////////////////////////////////////////////////////////////////////////
	// SearchContext
	//
	// Description:
	//   The state of one search tab: its query, its results and its query history.
	/////////////////////////////////////////////////////////////////////////////////////////
	public class SearchContext
	{
		/// <summary>
		/// Shared by every tab. The atomic increment gives distinct ids even when tabs are created
		/// on different threads, and the first id handed out is 1.
		/// </summary>
		private static int lastId;

		public int id;
		public string query = "";
		public int querySelectionStart;
		public int querySelectionLength;
		public bool isLocked;
		public bool isRunning;
		public ESSHitCollector hits;
		public ResultsListState resultListState = ResultsListState.BLANK;
		public int resultsSelectedIndex = -1;
		public int resultsTopIndex;
		public string numHitsText = "";
		public string warningMessage = "";
		public List<string> history = new List<string>();
		public int numForwards;

		public SearchContext()
		{
			newId();
		}

		/// <summary>
		/// Uses the caller's id as given and does not advance lastId.
		/// </summary>
		public SearchContext(int id)
		{
			this.id = id;
		}

		/// <summary>
		/// A restored tab gets a fresh id. A null query or history read from the file becomes
		/// empty. Hits and the result list are not saved, so they start blank.
		/// </summary>
		public SearchContext(SavedSearchContext saved)
		{
			newId();
			query = saved.query ?? "";
			querySelectionStart = saved.querySelectionStart;
			querySelectionLength = saved.querySelectionLength;
			isLocked = saved.isLocked;
			history = saved.history ?? new List<string>();
			numForwards = saved.numForwards;
		}

		public void newId()
		{
			id = Interlocked.Increment(ref lastId);
		}
	}

	// A tab as kept in the index's history file.
	public class SavedSearchContext
	{
		public string query = "";
		public int querySelectionStart;
		public int querySelectionLength;
		public bool isLocked;
		public List<string> history = new List<string>();
		public int numForwards;

		public SavedSearchContext()
		{
		}

		/// <summary>
		/// The history list is copied, so later edits to the live tab leave this saved copy
		/// unchanged.
		/// </summary>
		public SavedSearchContext(SearchContext context)
		{
			query = context.query;
			querySelectionStart = context.querySelectionStart;
			querySelectionLength = context.querySelectionLength;
			isLocked = context.isLocked;
			history = new List<string>(context.history);
			numForwards = context.numForwards;
		}
	}

	// The index's history file: its tabs and the one selected.
	public class SavedHistory
	{
		public int currentTab;
		public List<SavedSearchContext> history;
	}
}
