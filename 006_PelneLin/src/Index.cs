using System;

namespace PelneLin
{
	// The index engine (ESSIndex): one on-disk index folder built from root folders and searched with Lucene.
	public class Index
	{
		public const int CHUNK_SIZE = 1000;	// tokens per chunk document
	}

	public class ESSConstants
	{
		public const string RULE_WHITESPACE = " ";		// colouriser rule: any whitespace token
		public const string RULE_WHITESPACE_EOL = "\n";	// colouriser rule: a whitespace token ending a line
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
