using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM InterOp IEnumerable providing access to search results.
    /// </summary>
    [Guid("EF90A1B2-5D6E-4F70-8182-930415263748")]
    [ProgId("SearchResultEnumerator"), ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(ISearchResultEnumerator))]
    public sealed class SearchResultEnumerator : ISearchResultEnumerator, IEnumerable<SearchResult>
    {
        private BaseEnumerator<SearchResult, Repository.SearchResult> m_enum;

        internal SearchResultEnumerator(System.Func<int, PagingList<Repository.SearchResult>> getPage) 
        {
            m_enum = new BaseEnumerator<SearchResult, Repository.SearchResult>(getPage, d => d.Map());
        }

        /// <summary>
        /// Returns the current search result.
        /// </summary>
        public SearchResult Current
        {
            get { return m_enum.Current; }
        }
        /// <summary>
        /// Moves to the next search result.
        /// </summary>
        /// <returns>True if there is a next search result.</returns>
        public bool MoveNext()
        {
            return m_enum.MoveNext();
        }

        /// <summary>
        /// Resets the enumerator.
        /// </summary>
        public void Reset()
        {
            m_enum.Reset();
        }
        /// <summary>
        /// Returns total number of records.
        /// </summary>
        public int Count
        {
            // Reading Count may fetch the first page from the service when the total is not yet
            // known.
            get { return m_enum.Count; }
        }

        /// <summary>
        /// Returns a typed enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator<SearchResult> GetEnumerator()
        {
            return m_enum.GetEnumerator();
        }

        /// <summary>
        /// Returns the enumerator.
        /// </summary>
        /// <returns>Enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
