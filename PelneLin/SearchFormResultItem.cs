using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Object = System.Object;

namespace PelneLin
{
	/// <summary>
	/// Holds a list row with its match positions and first-in-group flags.
	/// </summary>
	class SearchFormResultItem
	{
		public ListViewItem		listItem;
		public int				lineNumber;			// Line number in whole file.
		public List<string>		matchTokens;		// list of tokens this resultset matched
		public List<Colour>		matchColours;
		public int				matchStartChar;		// Character position of hit words.
		public int				matchEndChar;
		public int				queryNumber;		// Which query-fragment (not line of code) of the query did we match the result with?
		public int				sourceStartChar;	// Start of text (such as a comment) which holds text which we matched results with.
		public int				sourceEndChar;		// End of text which we matched with (not the end of preview text)
		public bool				isFirstForFile;
		public bool				isFirstForFolder;
		public bool				isFirstForLine;

		public string			extension;
		public List<int[]>		otherSubresults;

		public SearchFormResultItem(ListViewItem item, int lineNumber, List<string> matchTokens, Colour[] matchColours, int matchStartChar, int matchEndChar,
			int queryNumber, int sourceStartChar, int sourceEndChar, bool isFirstForFile, bool isFirstForFolder,
			bool isFirstForLine, String extension, List<int[]> otherSubresults)
		{
			// Lists are stored by reference, so matchTokens and otherSubresults stay shared with
			// the caller.
			this.listItem = item;
			this.lineNumber = lineNumber;
			this.matchTokens = matchTokens;
			// matchColours is never null: a null array gives an empty list, so readers need no
			// null check.
			this.matchColours = new List<Colour>();
			if (matchColours != null)
				this.matchColours.AddRange(matchColours);
			this.matchStartChar = matchStartChar;
			this.matchEndChar = matchEndChar;
			this.queryNumber = queryNumber;
			this.sourceStartChar = sourceStartChar;
			this.sourceEndChar = sourceEndChar;
			this.isFirstForFile = isFirstForFile;
			this.isFirstForFolder = isFirstForFolder;
			this.isFirstForLine = isFirstForLine;
			this.extension = extension;
			this.otherSubresults = otherSubresults;
		}

		/// <summary>
		/// A null matchTokens and an empty one both count as no hits.
		/// </summary>
		public bool hasHits()
		{
			if (matchTokens != null)
				return matchTokens.Count > 0;
			else
				return false;
		}
	}
}
