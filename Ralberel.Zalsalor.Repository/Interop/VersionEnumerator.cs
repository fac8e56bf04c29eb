/*
 * COM-style cursor over a document's file versions, with ordinary .NET enumeration alongside it.
 * FromDocument loads the versions from the versions service once and copies them into an array, so
 * later cursor moves make no further calls. CreateNew gives an empty list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid ("1F1A37A8-50F0-4F14-AD6A-0E882A269812")]
    [ClassInterface (ClassInterfaceType.None)]
    [ProgId("VersionEnumerator")]
    [ComDefaultInterface (typeof (IVersionEnumerator))]
    public sealed class VersionEnumerator : IVersionEnumerator, IEnumerable<FileVersion>
    {
        private readonly IList<FileVersion> m_list;
        private IEnumerator<FileVersion> m_e;

        private VersionEnumerator (IList<FileVersion> e)
        {
            m_list = e;
        }

        public int Count { get { return m_list.Count; } }
        public bool MoveNext()
        {
            if (m_e == null)
                Reset();

            return m_e.MoveNext();
        }
        public void Reset()
        {
            m_e = m_list.GetEnumerator();
        }
        public FileVersion Current
        {
            get
            {
                if (m_e == null)
                    Reset();

                return m_e.Current;
            }
        }
        /// <summary>
        /// Independent of the cursor, so foreach leaves MoveNext and Current unaffected.
        /// </summary>
        public IEnumerator<FileVersion> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal static VersionEnumerator CreateNew()
        {
            // Backed by an empty array, so Count is 0 and MoveNext returns false at once.
            return new VersionEnumerator(Enumerable.Empty<FileVersion>().ToArray());
        }

        internal static VersionEnumerator FromDocument (Document d)
        {
            var cc = d.ClientCase;
            // A document in a case uses the case-level operation with client, case and document
            // ids; any other document uses the client-level one. Both branches read d.Client.Id,
            // so the document needs a client.
            var versions = Channel<IVersions>.Use (svc => cc != null ? svc.GetClientCaseDocumentVersions(d.Client.Id, cc.Id, d.Id) :
                svc.GetClientDocumentVersions(d.Client.Id, d.Id));
            return new VersionEnumerator(versions.Map().ToArray());
        }
    }
}
