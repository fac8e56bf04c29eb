/*
 * Updates a non-generic list in place to match a new sequence, removing T items no longer present
 * and inserting new ones where the comparer keeps sort order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    internal static class IListExtensions
    {
        public static void Merge<T>(this IList oldSet, IEnumerable<T> newSet, IComparer<T> comparer)
        {
            // ToArray takes a snapshot of the matches before any removal; matching uses default
            // equality, not the comparer.
            foreach (var item in oldSet.OfType<T>().Except(newSet).ToArray())
            {
                oldSet.Remove(item);
            }

            foreach (var item in newSet.Except(oldSet.OfType<T>()).ToArray())
            {
                oldSet.Insert(GetIndex<T>(item, oldSet, comparer), item);
            }
        }

        /// <summary>
        /// Returns the first index whose element ranks after item, or Count if there is none: for
        /// [1,3,5] and 4 it returns 2.
        /// </summary>
        private static int GetIndex<T>(T item, IList list, IComparer<T> comparer)
        {
            int count = list.Count;

            for (int i = 0; i < count; i++)
            {
                T current = (T)list[i];

                if (comparer.Compare(item, current) < 0)
                {
                    return i;
                }
            }

            return count;
        }
    }
}
