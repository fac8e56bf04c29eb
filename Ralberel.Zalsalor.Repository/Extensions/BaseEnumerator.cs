/*
 * Walks a paged service listing as one sequence: Common.Enumerate gets the page fetcher and
 * SetCount, and the mapper turns service items into the caller's type. The inner enumerator is
 * built on first MoveNext or Current and rebuilt by every Reset, which starts again from the first
 * fetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralberel.Zalsalor.Repository.Interop;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    class BaseEnumerator<T, TWcf> :  IEnumerator<T>
    {
        readonly Func<int, Repository.PagingList<TWcf>> m_getPage;
        readonly Func<IEnumerable<TWcf>, IEnumerable<T>> m_map;
        IEnumerator<T> m_e;
        int m_count = -1;

        internal BaseEnumerator(Func<int, Repository.PagingList<TWcf>> getPage, Func<IEnumerable<TWcf>, IEnumerable<T>> map)
        {
            m_getPage = getPage;
            m_map = map;
        }

        void SetCount(int count)
        {
            m_count = count;
        }

        public int Count
        {
            get
            {
                // While the total is unknown (-1), one MoveNext is run so Common.Enumerate can
                // report it through SetCount, then Reset rebuilds the enumerator, losing any
                // position reached; if SetCount is never called, -1 is returned.
                if (m_count == -1)
                {
                    MoveNext();
                    Reset();
                }
                return m_count;
            }
        }

        public bool MoveNext()
        {
            if (m_e == null)
            {
                Reset();
            }

            return m_e.MoveNext();
        }

        public void Reset()
        {
            m_e = GetEnumerator();
        }

        public T Current
        {
            get
            {
                if (m_e == null)
                {
                    Reset();
                }

                return m_e.Current;
            }

        }

        public IEnumerator<T> GetEnumerator()
        {
            var serializable = Common.Enumerate(m_getPage, SetCount);
            return m_map(serializable).GetEnumerator();

        }

        public void Dispose()
        {
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
