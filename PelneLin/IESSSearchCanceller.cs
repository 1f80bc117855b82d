namespace PelneLin
{
	/// <summary>
	/// Cancel a search in progress.
	/// </summary>
	public interface IESSSearchCanceller
	{
		void cancelSearch();

		/// <summary>
		/// Lets long-running work stop at a check point after cancelSearch.
		/// </summary>
		void throwIfCancelled();
	}
}
