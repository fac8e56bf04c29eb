using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM InterOp IEnumerable providing access to case instances.
    /// </summary>
    [Guid("DE8F90A1-4C5D-4E6F-9071-829304152637")]
    [ProgId("ClientCaseEnumerator"), ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IClientCaseEnumerator))]
    public sealed class ClientCaseEnumerator : IClientCaseEnumerator, IEnumerable<ClientCase>
    {
        private BaseEnumerator<ClientCase, Repository.ClientCase> m_enum;

        internal ClientCaseEnumerator(Client client, System.Func<int, PagingList<Repository.ClientCase>> getPage) 
        {
            // Each page of WCF cases is mapped to COM cases under their client.
            m_enum = new BaseEnumerator<ClientCase, Repository.ClientCase>(getPage, d => d.Select(x => ClientCase.Map(client, x)));
        }

        /// <summary>
        /// Returns the current case.
        /// </summary>
        public ClientCase Current
        {
            get { return m_enum.Current; }
        }
        /// <summary>
        /// Moves to the next case.
        /// </summary>
        /// <returns>True if there is a next case.</returns>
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
        public IEnumerator<ClientCase> GetEnumerator()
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
