/*
 * Gives indexed access to an enumerator's elements while keeping only a window of them in memory:
 * cache holds the loaded elements and offset is the absolute index of cache[0]. Reading an index
 * pulls further elements ahead of it, and once the cache exceeds windowSize the oldest are
 * dropped, so only indices at or above offset remain readable. Count is Int32.MaxValue until the
 * enumerator runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PelneLin
{
    class SlidingArray<T>
    {
        private readonly IEnumerator<T> source;
        private int windowSize;
        private List<T> cache = new List<T>();
        private int offset;
        private bool isSourceExhausted;

        public SlidingArray(IEnumerator<T> source, int windowSize)
        {
            this.source = source;
            this.windowSize = windowSize;
            if (source != null)
                ensureElements(0);
            else
                isSourceExhausted = true;
        }

        public int Count
        {
            get
            {
                if (!isSourceExhausted)
                    return Int32.MaxValue;
                return offset + cache.Count;
            }
        }

        public void Add(T element)
        {
            cache.Add(element);
            purgeElements();
        }


        protected void ensureElements(int index)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException("index", index, "The index cannot be negative.");
            // Loads ahead by half a window: with windowSize 100, offset 0 and 50 cached, reading
            // index 60 pulls 60 more elements, giving 110, after which purgeElements drops 10 and
            // offset becomes 10.
            if (index >= offset + cache.Count - windowSize/2)
            {
                if (isSourceExhausted && index >= offset + cache.Count)
                  throw new ArgumentOutOfRangeException("index", index, "The index cannot exceed the length of the source.");

                int maxExcessItems = index - offset - cache.Count + windowSize/2;
                for (int i = 0; i < maxExcessItems; i++)
                {
                    if (!source.MoveNext())
                    {
                        isSourceExhausted = true;
                        break;
                    }
                    cache.Add(source.Current);
                }
            }
            purgeElements();
        }

        private void purgeElements()
        {
            if (cache.Count > windowSize)
            {
                // Removes at least a tenth of the window at once, so with windowSize 100 and 101
                // cached, 10 are dropped rather than 1, leaving 91.
                int numToPurge = Math.Max(cache.Count - windowSize, windowSize / 10);
                cache.RemoveRange(0, numToPurge);
                offset += numToPurge;
            }
        }


        public T this[int index]
        {
            get
            {
                if (source != null)
                    ensureElements(index);
                // An index below offset gives a negative cache position, which List rejects with
                // ArgumentOutOfRangeException.
                return cache[index - offset];
            }
        }


        public List<T> GetRange(int start, int length)
        {
            // read the range element by element so its start stays accessible
            if (length > 0)
            {
                List<T> range = new List<T>(length);
                for (int i = start; i < start + length; i++)
                    range.Add(this[i]);
                return range;
            }
            // With zero length nothing is loaded from the source; the cache is sliced directly.
            return cache.GetRange(start - offset, length);
        }

        public IEnumerator<T> GetEnumerator()
        {
            // Count is re-read on every step, so the loop keeps going until the source runs out
            // and i reaches the real length.
            for (int i = 0; i < Count; i++)
                yield return this[i];
        }

        public T[] ToArray()
        {
            if (offset > 0)
                throw new InvalidOperationException("Trying to convert a SlidingArray into a plain array after elements have been discarded.");

            while (!isSourceExhausted)
            {
                // this loops as a side-effect of evaluating this[], which
                // when it falls off the array will evaluate more of the
                // original enumerator
                for (int i = 0; i < Count; i++)
                {
                    T dummy = this[i];
                }
            }

            // Checked again because loading the rest of the source can purge the start of the
            // cache once it outgrows the window.
            if (offset > 0)
                throw new InvalidOperationException("Trying to convert a SlightingArray into a plain array when some of the elements at the start of the sequence have been discarded.");

            return cache.ToArray();
        }

    }
}
