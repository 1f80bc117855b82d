using Lucene.Net.Index;
using Lucene.Net.Store;
using System;
using System.Collections;
using System.IO;

namespace PelneLin
{
	class KeepNewest : IndexDeletionPolicy
	{
		private DirectoryInfo _directoryInfo;
		private FSDirectory _d;

		public KeepNewest(FSDirectory d)
		{
			_d = d;
			_directoryInfo = d.GetDirectory();
		}

		void IndexDeletionPolicy.OnCommit(IList commits)
		{
			_OnCommit(commits);
		}

		void IndexDeletionPolicy.OnInit(IList commits)
		{
			_OnCommit(commits);
		}

		void _OnCommit(IList commits)
		{
			IndexCommit prev = null;
			foreach (var o in commits)
			{
				IndexCommit cur = (IndexCommit) o;
				if (prev != null)
				{
					String fileName = Path.Combine(_directoryInfo.FullName, cur.GetSegmentsFileName());
					FileInfo fileInfo = new FileInfo(fileName);
					TimeSpan elapsed = DateTime.Now.Subtract(fileInfo.CreationTime);
					if (elapsed.TotalSeconds > ESSIndex.NO_DELETION_SECONDS)
					{
						prev.Delete();
					}
				}

				prev = cur;
			}
		}
	}
}
