/*
 * Wraps a document's list of property values as a cursor for COM callers, who step with MoveNext
 * and read Current. .NET callers can iterate it with foreach. Both share the list but not their
 * position, and Count is the list's own count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM-facing cursor over a document's property values.
    /// </summary>
    [ComVisible(true)]
    [Guid("8F3A4B5C-9D0E-4F1A-8B2C-3D4E5F607182")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("PropertyValueEnumerator")]
    [ComDefaultInterface(typeof(IPropertyValueEnumerator))]
    public sealed class PropertyValueEnumerator : IPropertyValueEnumerator, IEnumerable<PropertyValue>
    {
        private readonly IList<PropertyValue> m_list;
        /// <summary>
        /// Stays null until MoveNext, Current or Reset first needs it, so the first MoveNext lands
        /// on the first value.
        /// </summary>
        private IEnumerator<PropertyValue> m_e;

        internal PropertyValueEnumerator(IList<PropertyValue> list)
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
            // Replacing the cursor is the whole reset; the list itself is untouched.
            m_e = m_list.GetEnumerator();
        }
        public PropertyValue Current
        {
            get
            {
                if (m_e == null)
                    Reset();

                return m_e.Current;
            }
        }
        public IEnumerator<PropertyValue> GetEnumerator()
        {
            // Returns an independent enumerator, so a foreach leaves Current where it was.
            return m_list.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
