/*
 * Pairs a key with a sequence so that code can build IGrouping values directly.
 */
using System.Collections.Generic;
using System.Linq;
namespace Ralberel.Zalsalor.Repository
{
    sealed class Grouping<TKey, TElement> : IGrouping<TKey, TElement>
    {
        public Grouping(TKey key, IEnumerable<TElement> elements)
        {
            Key = key;
            m_elements = elements;
        }

        public TKey Key
        {
            get;
            private set;
        }

        public IEnumerator<TElement> GetEnumerator()
        {
            // Hands out the stored sequence's own enumerator, so a deferred query is re-run on
            // each enumeration.
            return m_elements.GetEnumerator();
        }

        private IEnumerable<TElement> m_elements;

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
