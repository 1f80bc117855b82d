/*
 * Pairs a solution path with the SolutionIndex properties of its index; the private parameterless
 * constructor supplies empty properties.
 */
namespace PelneLin
{
	public class SecondaryIndexEntry
	{
		public string solutionPathname;
		public SolutionIndex properties;

		private SecondaryIndexEntry()
		{
			properties = new SolutionIndex();
		}

		public SecondaryIndexEntry(string solutionPathname, string indexDirectory, bool isReadOnly, string indexPrefix, string resultsPrefix)
		{
			this.solutionPathname = solutionPathname;
			properties = new SolutionIndex(indexDirectory, isReadOnly, indexPrefix, resultsPrefix);
		}
	}
}
