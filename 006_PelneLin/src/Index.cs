using System;

namespace PelneLin
{
	// The index engine (ESSIndex): one on-disk index folder built from root folders and searched with Lucene.
	public class Index
	{
	}

	// The index's background work queue, fed by the file watchers and ForceRefresh.
	public class JobQueue
	{
		public enum EnqueueAt
		{
			Start,
			End
		}
	}
}
