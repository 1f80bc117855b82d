/*
 * Keeps a named registry of weak references to collections, job queues and indexes, and reports
 * their current sizes on demand to help track memory use. Every caller shares one instance,
 * reached through the tracker property. Each watchCollection overload first drops entries whose
 * targets have been collected, then wraps its target in a tracker subclass. collectionSummary
 * forces a garbage collection and then writes one "name: value" line for each entry whose tracker
 * still yields a value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Lucene.Net.Index;
using Lucene.Net.Documents;
using ZetaLongPaths;

namespace PelneLin
{
    class MemoryWatcher
    {
        /// <summary>
        /// Created on the first read of tracker and shared by every caller after that.
        /// </summary>
        private static MemoryWatcher _tracker;
        public static MemoryWatcher tracker
        {
            get
            {
                if (_tracker == null) _tracker = new MemoryWatcher();
                return _tracker;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a name that is already present. clean runs first, so a name
        /// whose target has been collected can be used again.
        /// </summary>
        public void watchCollection(string name, ICollection collection)
        {
            clean();
            collections.Add(name, new WeakCollection(collection));
        }
        public void watchCollection(string name, JobQueue queue)
        {
            clean();
            collections.Add(name, new WeakJobQueue(queue));
        }
        public void watchCollection(string name, Index index)
        {
            clean();
            collections.Add(name, new WeakIndex(index));
        }

        public string collectionSummary()
        {
            clean();
            // clean ran before this collection, so targets freed by it stay registered until the
            // next call. List and queue trackers for those return null and are skipped, while an
            // index tracker prints "[finalized]".
            System.GC.Collect();
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, WeakCollectionTracker> kv in collections)
                if (kv.Value.value() != null) 
                    sb.Append(kv.Key + ": " + kv.Value.value() + "\r\n");
            return sb.ToString();
        }

        private void clean()
        {
            List<string> toRemove = new List<string>();
            foreach (KeyValuePair<string, WeakCollectionTracker> kv in collections)
                if (!kv.Value.isAlive()) toRemove.Add(kv.Key);
            foreach (string key in toRemove) collections.Remove(key);
        }

        // ================================ Internal classes etc ====================

        private Dictionary<string, WeakCollectionTracker> collections =
            new Dictionary<string, WeakCollectionTracker>();

        private abstract class WeakCollectionTracker
        {
            /// <summary>
            /// A weak reference, so watching an object never keeps it alive.
            /// </summary>
            protected WeakReference wr;
            public WeakCollectionTracker(object target) { wr = new WeakReference(target); }
            public bool isAlive() { return wr.IsAlive; }
            public abstract string value();
        }

        private class WeakCollection : WeakCollectionTracker
        {
            public WeakCollection(ICollection collection) : base(collection) { }
            public override string value()
            {
                ICollection collection = wr.Target as ICollection;
                if (collection == null) return null;
                return collection.Count.ToString();
            }
        }

        private class WeakJobQueue : WeakCollectionTracker
        {
            public WeakJobQueue(JobQueue queue) : base(queue) { }
            public override string value()
            {
                JobQueue queue = wr.Target as JobQueue;
                if (queue == null) return null;
                return queue.Count.ToString();
            }
        }

        private class WeakIndex : WeakCollectionTracker
        {
            public WeakIndex(Index index) : base(index) { }
            public override string value()
            {
                Index index = wr.Target as Index;
                if (index == null) return "[finalized]";
                return "to delete: " + index.toDelete;
            }
        }

    }
    
}
