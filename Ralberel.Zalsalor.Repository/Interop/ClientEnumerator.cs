using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM InterOp IEnumerable providing access to client instances.
    /// </summary>
    [Guid("8008EE9E-5C2B-4F17-BD81-21B199550BD2")]
    [ProgId("ClientEnumerator"), ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IClientEnumerator))]
    public sealed class ClientEnumerator : IClientEnumerator, IEnumerable<Client>
    {
        private BaseEnumerator<Client, Repository.Client> m_enum;

        internal ClientEnumerator(Clients clients, System.Func<int, PagingList<Repository.Client>> getPage) 
        {
            // Each page of WCF clients is mapped to COM clients, and the clients collection is
            // their context.
            m_enum = new BaseEnumerator<Client, Repository.Client>(getPage, d => d.Map(clients));
        }

        /// <summary>
        /// Returns the current client.
        /// </summary>
        public Client Current
        {
            get { return m_enum.Current; }
        }
        /// <summary>
        /// Moves to the next client.
        /// </summary>
        /// <returns>True if there is a next client.</returns>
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
        public IEnumerator<Client> GetEnumerator()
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
