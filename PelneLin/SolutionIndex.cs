namespace PelneLin
{
	/// <summary>
	/// A SolutionIndex knows the full pathname of the index, whether the
	/// index is read-only, and its index and results prefixes.
	/// </summary>
	public class SolutionIndex
	{
		public string indexPathname;

		public bool isReadOnly;

		public string indexPrefix;

		public string resultsPrefix;

		public SolutionIndex()
		{
			indexPathname = "";
			// Without arguments the index defaults to read-only, with empty pathname and prefixes.
			isReadOnly = true;
			indexPrefix = "";
			resultsPrefix = "";
		}

		public SolutionIndex(string indexPathname, bool isReadOnly, string indexPrefix, string resultsPrefix)
		{
			this.indexPathname = indexPathname;
			this.isReadOnly = isReadOnly;
			this.indexPrefix = indexPrefix;
			this.resultsPrefix = resultsPrefix;
		}

		/// <summary>
		/// Copies each field once; later changes to the source do not reach this object.
		/// </summary>
		public SolutionIndex(_SolutionIndex solutionIndex)
		{
			indexPathname = solutionIndex.indexPathname;
			isReadOnly = solutionIndex.isReadOnly;
			indexPrefix = solutionIndex.indexPrefix;
			resultsPrefix = solutionIndex.resultsPrefix;
		}
	}
}
