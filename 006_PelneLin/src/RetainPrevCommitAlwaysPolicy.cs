/*
 * Decides which Lucene index commits to remove, running the same check when the writer opens and
 * after every commit. It walks the commit list in order and deletes a commit once the segments
 * file of the commit after it is older than Constants.SECONDS_BETWEEN_COMMIT_UPDATE. A commit
 * therefore survives while its successor is still young, and the last commit in the list is never
 * deleted here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Field = Lucene.Net.Documents.Field;
using IndexCommit = Lucene.Net.Index.IndexCommit;
using IndexDeletionPolicy = Lucene.Net.Index.IndexDeletionPolicy;
using KeepOnlyLastCommitDeletionPolicy = Lucene.Net.Index.KeepOnlyLastCommitDeletionPolicy;
using MaxFieldLength = Lucene.Net.Index.IndexWriter.MaxFieldLength;
using NoLockFactory = Lucene.Net.Store.NoLockFactory;
using Token = Lucene.Net.Analysis.Token;
using TokenStream = Lucene.Net.Analysis.TokenStream;
using _ESSIndexLuceneTokeniser = PelneLin.ESSIndexLuceneTokeniser;

namespace PelneLin
{
	class RetainPrevCommitAlwaysPolicy : IndexDeletionPolicy
	{
		private DirectoryInfo dirInfo;
		private Lucene.Net.Store.FSDirectory Directory;

		public RetainPrevCommitAlwaysPolicy(Lucene.Net.Store.FSDirectory d)
		{
			Directory = d;
			dirInfo = d.GetDirectory();
		}

		void IndexDeletionPolicy.OnCommit(System.Collections.IList commits)
		{
			TouchPreviousCommit(commits);
		}

		void IndexDeletionPolicy.OnInit(System.Collections.IList commits)
		{
			TouchPreviousCommit(commits);
		}

		private void TouchPreviousCommit(System.Collections.IList commits)
		{
			IndexCommit prev = null;

			foreach (IndexCommit c in commits)
			{
				if (prev != null)
				{
					FileInfo fi = new FileInfo(Path.Combine(dirInfo.FullName, c.GetSegmentsFileName()));
					// Age is the local clock minus the file's creation time; for example, a
					// successor created 30 seconds ago keeps its predecessor whenever the limit is
					// 30 seconds or more.
					TimeSpan age = DateTime.Now.Subtract(fi.CreationTime);
					if (age.TotalSeconds > Constants.SECONDS_BETWEEN_COMMIT_UPDATE)
						prev.Delete();
				}

				prev = c;
			}
		}
	}
}
