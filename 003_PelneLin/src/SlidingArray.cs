/*
 * Gives indexed access to an enumerator's items while buffering only a window of them: cache holds
 * recent items and offset is the absolute index of cache[0]. Reading an index pulls from the
 * source until half a window lies beyond it, then drops the oldest items once cache exceeds
 * windowSize, so indexes below offset can no longer be read. Count stays Int32.MaxValue until the
 * source runs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelneLin
{
    internal class SlidingArray<T>
    {
        private IEnumerator<T> source;
        private int windowSize;
        private int offset;
        private bool isSourceExhausted;
        private List<T> cache = new List<T>();

        public SlidingArray(IEnumerator<T> source, int windowSize)
        {
            this.source = source;
            this.windowSize = windowSize;

            // A null source counts as exhausted from the start, so items arrive only through Add
            // and the indexer reads the cache directly.
            if (source != null)
                ensureElements(0);
            else
                isSourceExhausted = true;
        }

        /// <summary>
        /// An unknown length is reported as Int32.MaxValue, so loops bounded by Count keep going
        /// until reading ends the source.
        /// </summary>
        public int Count => isSourceExhausted ? offset + cache.Count : Int32.MaxValue;

        public void Add(T element)
        {
            cache.Add(element);
            purgeElements();
        }

        protected void ensureElements(int index)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException("Index should not be negative.", index, "Index should not be negative.");

            if (index >= (offset + cache.Count - (windowSize / 2)))
            {
                if (isSourceExhausted && index >= (offset + cache.Count))
                    throw new ArgumentOutOfRangeException("Index is beyond the end of the source.", index, "Index is beyond the end of the source.");

                // Example with windowSize 10, offset 0 and 5 cached: index 7 passes 7 >= 0 and
                // pulls 7 - 0 - 5 + 5 = 7 items, giving 12 cached before purging.
                var numElementsToInject = index - offset - cache.Count + (windowSize / 2);

                for (int i = 0; i < numElementsToInject; i++)

                    if (source.MoveNext())
                        cache.Add(source.Current);
                    else
                    {
                        isSourceExhausted = true;
                        break;
                    }
            }

            purgeElements();
        }

        private void purgeElements()
        {
            if (cache.Count > windowSize)
            {
                // Purges at least a tenth of the window at once, so with windowSize 100 and 101
                // cached, 10 items go and 91 remain.
                var numElementsToPurge = Math.Max(cache.Count - windowSize, windowSize / 10);

                cache.RemoveRange(0, numElementsToPurge);
                offset += numElementsToPurge;
            }
        }

        public T this[int index]
        {
            get
            {
                if (source != null)
                    ensureElements(index);

                // An index below offset was already purged and yields a negative cache position.
                return cache[index - offset];
            }
        }

        public List<T> GetRange(int start, int length)
        {
            if (length > 0)
            {
                // cause caching to happen, one element at a time so none is purged before it is read
                var range = new List<T>(length);
                for (int i = start; i < start + length; i++)
                    range.Add(this[i]);
                return range;
            }
   
            return cache.GetRange(start - offset, length);
        }

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        public T[] ToArray()
        {
            // Succeeds only if the whole source fits in windowSize items; otherwise purging raises
            // offset and the second check throws.
            if (offset > 0)
                throw new InvalidOperationException("Something is wrong - the first elements have already been dropped.");

            // aggressively load in all elements

            while (!isSourceExhausted)
                for (int i = 0; i < Count; i++)
                {
                    var value = this[i];
                }

            if (offset > 0)
                throw new InvalidOperationException("Something is wrong - we're not getting back the first element.");

            return cache.ToArray();
        }
    }
}
