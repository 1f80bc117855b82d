/*
 * Keeps a single shared registry of named weak references to collections, job queues and indexes,
 * and builds a one-line size report from them. Every track call and every report first purges
 * entries whose targets have been collected. report then forces a collection, so an object freed
 * by that collection stays listed until the next purge. In that case a collection or queue entry
 * yields null and is skipped, while an index entry shows "deleted".
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace PelneLin
{
	class SizeTracker
	{
		// Weak references are used so that the tracker won't prevent the tracked
		// objects from being garbage collected.
		private static SizeTracker instance;
		public static SizeTracker tracker {
			get {
				// The instance is created on first use and reused after that.
				if ( instance == null )
					instance = new SizeTracker();
				return instance;
			}
		}

		public void track( string name, System.Collections.ICollection collection )
		{
			purge();
			// Dictionary.Add throws if the name is still tracked by a live entry. A name becomes
			// free again once its target is collected and purged.
			entries.Add( name, new CollectionEntry( collection ) );
		}

		public void track( string name, JobQueue queue )
		{
			purge();
			entries.Add( name, new JobQueueEntry( queue ) );
		}

		public void track( string name, Index index )
		{
			purge();
			entries.Add( name, new IndexEntry( index ) );
		}

		public string report()
		{
			purge();
			GC.Collect();
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			foreach ( KeyValuePair<string, Entry> pair in entries ) {
				string val = pair.Value.value();
				if ( val != null ) 
					s.Append( pair.Key + ": " + pair.Value.value() + " / " );
			}
			return s.ToString();
		}

		private void purge()
		{
			// Keys are gathered first, because removing from a dictionary while enumerating it
			// throws.
			List<string> deadKeys = new List<string>(); // collect to delete
			foreach ( KeyValuePair<string, Entry> pair in entries )
				if (!pair.Value.isAlive())
					deadKeys.Add(pair.Key);
			foreach ( string key in deadKeys )
				entries.Remove(key);
		}

		private Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

		private abstract class Entry
		{
			protected WeakReference reference;

			public Entry( object target )
			{
				reference = new WeakReference( target );
			}

			public bool isAlive()
			{
				return reference.IsAlive;
			}

			/// <returns> The information to display </returns>
			public abstract string value();
		}

		private class CollectionEntry : Entry
		{
			public CollectionEntry( System.Collections.ICollection collection ) : base( collection )
			{}
			public override string value()
			{
				System.Collections.ICollection c = reference.Target as System.Collections.ICollection;
				if ( c == null )
					return null;
				return c.Count.ToString();
			}
		}

		private class JobQueueEntry : Entry
		{
			public JobQueueEntry( JobQueue queue ) : base( queue )
			{}
			public override string value()
			{
				JobQueue c = reference.Target as JobQueue;
				if ( c == null )
					return null;
				int n = c.Count;
				return n.ToString();
			}
		}
		
		private class IndexEntry : Entry
		{
			public IndexEntry( Index index ) : base( index )
			{}
			public override string value()
			{
				Index i = reference.Target as Index;
				// This returns text rather than null, so a collected index still appears in the
				// report.
				if ( i == null )
					return "deleted";
				return "Size:" + i.size.ToString();
			}
		}
	}
}
