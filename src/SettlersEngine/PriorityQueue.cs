/*
 * A binary min-heap in a List, ordered by the given comparer or Comparer<T>.Default. Every move
 * goes through SwitchElements, which also writes each item's position into its Index. That lets
 * callers hold a position and call Update after changing an item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SettlersEngine
{
    internal class PriorityQueue<T> where T : IIndexedObject
    {
        protected IComparer<T> mComparer;

        public PriorityQueue()
        {
            mComparer = Comparer<T>.Default;
        }

        protected List<T> InnerList = new List<T>();

        public PriorityQueue(IComparer<T> comparer)
        {
            mComparer = comparer;
        }

        public PriorityQueue(IComparer<T> comparer, int capacity)
        {
            mComparer = comparer;
            InnerList.Capacity = capacity;
        }

        /// <summary>
        /// Keeps the invariant that InnerList[i].Index == i for both swapped items.
        /// </summary>
        protected void SwitchElements(int i, int j)
        {
            T h = InnerList[i];
            InnerList[i] = InnerList[j];
            InnerList[j] = h;
            T first = InnerList[i];
            first.Index = i;
            T second = InnerList[j];
            second.Index = j;
        }

        protected virtual int OnCompare(int i, int j)
        {
            return mComparer.Compare(InnerList[i], InnerList[j]);
        }

        /// <summary>
        /// Push an object onto the PQ
        /// </summary>
        /// <param name="item"> The new object </param>
        /// <returns> The index in the list where the object is _now_. This will change when objects are taken from or put onto the PQ.</returns>
        public int Push(T item)
        {
            int p = InnerList.Count, p2;
            // The item enters at the end and sifts up while it compares smaller than its parent.
            item.Index = InnerList.Count;
            InnerList.Add(item); // E[p] = O
            do
            {
                if (p == 0)
                    break;
                // Parent of slot p. Example: p = 5 gives (5 - 1) / 2 = 2, and p = 6 also gives 2.
                p2 = (p - 1) / 2;
                if (OnCompare(p, p2) < 0)
                {
                    SwitchElements(p, p2);
                    p = p2;
                }
                else
                    break;
            } while (true);
            return p;
        }

        /// <summary>
        /// Get the smallest object and remove it.
        /// </summary>
        /// <returns> The smallest object </returns>
        public T Pop()
        {
            // Throws on an empty queue, since index 0 does not exist.
            T result = InnerList[0];
            int p = 0, p1, p2, pn;
            // The last item moves to the root and sifts down. With one item, the root is the
            // result itself and the list becomes empty.
            InnerList[0] = InnerList[InnerList.Count - 1];
            T top = InnerList[0];
            top.Index = 0;
            InnerList.RemoveAt(InnerList.Count - 1);
            // Set after top.Index = 0, so a popped sole item still ends with Index -1.
            result.Index = -1;
            do
            {
                pn = p;
                p1 = 2 * p + 1;
                p2 = 2 * p + 2;
                // Picks whichever of the two children is smaller than the current slot, preferring
                // the right child when it beats the left. The loop stops when neither child is
                // smaller.
                if (InnerList.Count > p1 && OnCompare(p, p1) > 0) // links kleiner
                    p = p1;
                if (InnerList.Count > p2 && OnCompare(p, p2) > 0) // rechts noch kleiner
                    p = p2;

                if (p == pn)
                    break;
                SwitchElements(p, pn);
            } while (true);
            return result;
        }

        /// <summary>
        /// Notify the PQ that the object has changed
        /// and the PQ needs to restore order.
        /// </summary>
        /// <param name="item">The changed object.</param>
        public void Update(T item)
        {
            // Moves the item up past larger parents, then down past smaller children, until
            // neither its parent nor its children are out of order with it.
            int c = InnerList.Count;
            while (item.Index > 0 && OnCompare((item.Index - 1) / 2, item.Index) > 0)
            {
                SwitchElements((item.Index - 1) / 2, item.Index);
            }
            while (true)
            {
                int p1 = 2 * item.Index + 1, p2 = p1 + 1, m = item.Index;
                if (p1 < c && OnCompare(p1, m) < 0)
                    m = p1;
                if (p2 < c && OnCompare(p2, m) < 0)
                    m = p2;
                if (m == item.Index)
                    break;
                SwitchElements(m, item.Index);
            }
        }

        /// <summary>
        /// Get the smallest object without removing it.
        /// </summary>
        /// <returns>The smallest object</returns>
        public T Peek()
        {
            // Returns default(T) on an empty queue instead of throwing.
            if (InnerList.Count > 0)
                return InnerList[0];
            return default(T);
        }

        public void Clear()
        {
            InnerList.Clear();
        }

        public int Count
        {
            get { return InnerList.Count; }
        }
    }
}
