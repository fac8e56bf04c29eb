using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.WordAutomation
{
    /// <summary>
    /// A list of strings that a COM caller creates and fills, such as the files for MuxDocuments.
    /// </summary>
    [ComVisible(true)]
    [Guid("A3F1C9D2-5B7E-4E0A-8C6D-1F2B3A4C5D6E")]
    [ProgId("StringCollection")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_IStringCollection))]
    public class StringCollection : _IStringCollection, IEnumerable<string>
    {
        private readonly List<string> m_items = new List<string>();

        public void Add(string item)
        {
            m_items.Add(item);
        }

        /// <summary>Removes the first entry equal to item.</summary>
        public void Remove(string item)
        {
            m_items.Remove(item);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Walks a fixed list for scripting clients by MoveNext and Current, as UserAccessEnumerator
    /// does; foreach gets an enumerator of its own.
    /// </summary>
    [ComVisible(false)]
    public abstract class ComEnumerator<T> : IEnumerable<T>
    {
        private readonly T[] m_items;
        private int m_index = -1;

        protected ComEnumerator(IEnumerable<T> items)
        {
            m_items = items.ToArray();
        }

        /// <summary>The default value before the first MoveNext and after the last.</summary>
        public T Current => m_index >= 0 && m_index < m_items.Length ? m_items[m_index] : default(T);

        public int Count => m_items.Length;

        public bool MoveNext()
        {
            if (m_index < m_items.Length)
                m_index++;
            return m_index < m_items.Length;
        }

        public void Reset()
        {
            m_index = -1;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)m_items).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    [ComVisible(true)]
    [Guid("C4E2D7A1-3B5F-4A9C-8E1D-6F7A8B9C0D12")]
    [ProgId("StringEnumerator")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_IStringEnumerator))]
    public class StringEnumerator : ComEnumerator<string>, _IStringEnumerator
    {
        internal StringEnumerator(IEnumerable<string> items)
            : base(items)
        {
        }
    }
}
