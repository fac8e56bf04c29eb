/*
 * Moves one file property definition between COM callers and the service. On the way in, the
 * service Guid id becomes a string and the DataType enum an int. Map() turns them back on the way
 * out.
 */
using System;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// A file property of a client or case: the definition its documents give values to.
    /// </summary>
    [ComVisible(true)]
    [Guid("AB5C6D7E-1F2A-4B3C-8D4E-5F6071829304")]
    [ProgId("FileProperty")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFileProperty))]
    public sealed class FileProperty : IFileProperty
    {
        private FileProperty(string id, int dataType)
        {
            Id = id;
            DataType = dataType;
        }

        public string Id { get; private set; }
        public string Title { get; set; }
        public int DataType { get; private set; }
        public bool Required { get; set; }

        internal static FileProperty CreateNew(string id, int dataType)
        {
            return new FileProperty(id, dataType);
        }

        internal static FileProperty Map(Repository.FileProperty p)
        {
            // DataType is passed as the enum's numeric value. Map() casts that int back unchecked
            // and needs Id to parse as a Guid.
            return new FileProperty(p.Id.ToStringInvariant(), (int)p.DataType) { Title = p.Title, Required = p.Required };
        }

        internal Repository.FileProperty Map()
        {
            return new Repository.FileProperty { Id = new Guid(Id), Title = Title, DataType = (Repository.DataType)DataType, Required = Required };
        }
    }
}
