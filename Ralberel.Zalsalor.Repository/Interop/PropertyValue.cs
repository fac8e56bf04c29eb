using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// The value of one file property on a document.
    /// </summary>
    [ComVisible(true)]
    [Guid("7E2F3A4B-8C9D-4E0F-9A1B-2C3D4E5F6071")]
    [ProgId("PropertyValue")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPropertyValue))]
    public sealed class PropertyValue : IPropertyValue
    {
        private PropertyValue(FileProperty fileProperty, object value)
        {
            FileProperty = fileProperty;
            Value = value;
        }

        public FileProperty FileProperty { get; private set; }
        public object Value { get; set; }

        /// <summary>
        /// Pairs a service value with its file property, found by id among properties.
        /// </summary>
        internal static PropertyValue Map(Repository.PropertyValue value, IEnumerable<FileProperty> properties)
        {
            return new PropertyValue(properties.First(x => new Guid(x.Id) == value.Id), value.Value);
        }

        internal Repository.PropertyValue Map()
        {
            return new Repository.PropertyValue { Id = new Guid(FileProperty.Id), Value = Value };
        }
    }
}
