/*
 * A Lucene deletion policy that is applied both when the index opens and after each commit. Lucene
 * lists commits from oldest to newest. The policy deletes each earlier commit once the segments
 * file of the commit after it is older than Index.NO_DELETION_SECONDS. The newest commit is never
 * deleted.
 */
using Lucene.Net.Index;
using Lucene.Net.Store;
using System;
using System.Collections.Generic;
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
			_directoryInfo = d.Directory;
		}

		public override void OnCommit<T>(IList<T> commits)
		{
			_OnCommit(commits);
		}

		public override void OnInit<T>(IList<T> commits)
		{
			_OnCommit(commits);
		}

		void _OnCommit<T>(IList<T> commits) where T : IndexCommit
		{
			IndexCommit prev = null;
			foreach (var o in commits)
			{
				IndexCommit cur = (IndexCommit) o;
				// Only prev is ever deleted, so the last commit in the list survives. For example,
				// if the threshold were 60, a commit whose successor's segments file was created
				// 90 seconds ago would be deleted.
				if (prev != null)
				{
					String fileName = Path.Combine(_directoryInfo.FullName, cur.SegmentsFileName);
					FileInfo fileInfo = new FileInfo(fileName);
					TimeSpan elapsed = DateTime.Now.Subtract(fileInfo.CreationTime);
					if (elapsed.TotalSeconds > Index.NO_DELETION_SECONDS)
					{
						prev.Delete();
					}
				}

				prev = cur;
			}
		}
	}
}
