using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM InterOp IEnumerable providing access to document instances.
    /// </summary>
    [Guid("CD7E8F90-3B4C-4D5E-8F60-718293041526")]
    [ProgId("DocumentEnumerator"), ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IDocumentEnumerator))]
    public sealed class DocumentEnumerator : IDocumentEnumerator, IEnumerable<Document>
    {
        private BaseEnumerator<Document, Repository.Document> m_enum;

        internal DocumentEnumerator(ComBase owner, System.Func<int, PagingList<Repository.Document>> getPage) 
        {
            // Each page of WCF documents is mapped to COM documents under their client or case.
            m_enum = new BaseEnumerator<Document, Repository.Document>(getPage, d => d.Select(x => Document.Map(owner, x)));
        }

        /// <summary>
        /// Returns the current document.
        /// </summary>
        public Document Current
        {
            get { return m_enum.Current; }
        }
        /// <summary>
        /// Moves to the next document.
        /// </summary>
        /// <returns>True if there is a next document.</returns>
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
        public IEnumerator<Document> GetEnumerator()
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
