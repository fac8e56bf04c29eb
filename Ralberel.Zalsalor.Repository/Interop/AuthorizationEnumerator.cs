/*
 * COM-style cursor over a fixed list of authorizations, with ordinary .NET enumeration alongside
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid ("39A6F337-AE7D-4688-B942-162B17CDF333")]
    [ClassInterface (ClassInterfaceType.None)]
    [ProgId("AuthorizationEnumerator")]
    [ComDefaultInterface (typeof (IPermissionEnumerator))]
    public sealed class AuthorizationEnumerator : IPermissionEnumerator, IEnumerable<Authorization>
    {
        private readonly IList<Authorization> m_list;
        /// <summary>
        /// Cursor behind the COM-facing MoveNext and Current. Either member creates it on first
        /// use, and Reset restarts it.
        /// </summary>
        private IEnumerator<Authorization> m_e;

        internal AuthorizationEnumerator (IList<Authorization> e)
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
        /// <summary>
        /// If read before any MoveNext, this returns Current of a fresh enumerator, whose value
        /// depends on the list implementation.
        /// </summary>
        public Authorization Current
        {
            get
            {
                if (m_e == null)
                    Reset();

                return m_e.Current;
            }
        }
        /// <summary>
        /// Returns a separate enumerator, so foreach loops neither move nor depend on the COM
        /// cursor.
        /// </summary>
        public IEnumerator<Authorization> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
