/*
 * Wraps an enumerator as an indexable sequence that fills lazily and keeps only a bounded window
 * of recent elements in memory. Reads through the indexer pull elements ahead of the requested
 * index. Older elements are dropped from the front, and offset records how many are gone, so
 * callers must read in roughly increasing order. With no source it works as a bounded list filled
 * by Add.
 */
using System;
using System.Collections.Generic;

namespace PelneLin
{
    class SlidingArray<T>
    {
        private IEnumerator<T> source;
        private int windowSize;
        /// <summary>
        /// Absolute index of cache[0]; every element below it has been discarded.
        /// </summary>
        private int offset;
        private bool isSourceExhausted;
        private List<T> cache = new List<T>();

        public SlidingArray(IEnumerator<T> source, int windowSize)
        {
            this.source = source;
            this.windowSize = windowSize;
            if (source != null) ensureElements(0);
            else isSourceExhausted = true;
        }

        public int Count
        {
            get
            {
                // While the source still has elements the length is unknown, so loops bounded by
                // Count keep running until the source runs dry.
                if (!isSourceExhausted) return int.MaxValue;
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
            if (index < 0) throw new ArgumentOutOfRangeException("index", index, "The index must not be negative.");
            // Fetches once the index is within half a window of the cached end, so reads run
            // ahead. With windowSize 100, offset 0 and 80 cached, index 60 passes 60 >= 30 and
            // fetches 60 - 80 + 50 = 30 more, giving 110. purgeElements then drops 10, and offset
            // becomes 10.
            if (index >= offset + cache.Count - windowSize / 2)
            {
                if (isSourceExhausted && index >= offset + cache.Count)
                    throw new ArgumentOutOfRangeException("index", index, "The index is past the end of the source.");
                int toFetch = index - offset - cache.Count + windowSize / 2;
                for (int i = 0; i < toFetch; i++)
                {
                    if (source.MoveNext()) cache.Add(source.Current);
                    else
                    {
                        isSourceExhausted = true;
                        break;
                    }
                }
            }
            purgeElements();
        }

        private void purgeElements()
        {
            if (cache.Count > windowSize)
            {
                // At least a tenth of the window goes at once, so trimming does not run on every
                // single addition.
                int toRemove = Math.Max(cache.Count - windowSize, windowSize / 10);
                cache.RemoveRange(0, toRemove);
                offset += toRemove;
            }
        }

        public T this[int index]
        {
            get
            {
                if (source != null) ensureElements(index);
                return cache[index - offset];
            }
        }

        public List<T> GetRange(int start, int length)
        {
            if (length > 0)
            {
                List<T> range = new List<T>(length);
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
            if (offset > 0) throw new InvalidOperationException("Elements have already been discarded from the window.");
            while (!isSourceExhausted)
            {
                for (int i = 0; i < Count; i++)
                {
                    T element = this[i];
                }
            }
            if (offset > 0) throw new InvalidOperationException("Too many elements to fit in the window.");
            return cache.ToArray();
        }
    }
}
