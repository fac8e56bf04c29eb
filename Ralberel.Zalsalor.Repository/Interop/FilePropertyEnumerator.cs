/*
 * Gives COM callers a MoveNext/Current cursor over a fixed list of file properties, and .NET
 * callers a foreach. The cursor and GetEnumerator are independent, so a foreach neither moves nor
 * resets Current. Count reads the list directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM-facing cursor over the file properties of a client or case.
    /// </summary>
    [ComVisible(true)]
    [Guid("9A4B5C6D-0E1F-4A2B-9C3D-4E5F60718293")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FilePropertyEnumerator")]
    [ComDefaultInterface(typeof(IFilePropertyEnumerator))]
    public sealed class FilePropertyEnumerator : IFilePropertyEnumerator, IEnumerable<FileProperty>
    {
        private readonly IList<FileProperty> m_list;
        /// <summary>
        /// Created lazily: it stays null until the first MoveNext, Current or Reset, so callers
        /// need no Reset before starting.
        /// </summary>
        private IEnumerator<FileProperty> m_e;

        internal FilePropertyEnumerator(IList<FileProperty> list)
        {
            m_list = list;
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
            // A new enumerator from the list replaces the old one, so the next MoveNext starts
            // again at the first property.
            m_e = m_list.GetEnumerator();
        }
        public FileProperty Current
        {
            get
            {
                if (m_e == null)
                    Reset();

                return m_e.Current;
            }
        }
        public IEnumerator<FileProperty> GetEnumerator()
        {
            // A fresh enumerator on each call, not m_e.
            return m_list.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
