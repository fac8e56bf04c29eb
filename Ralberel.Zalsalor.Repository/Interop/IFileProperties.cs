/*
 * Dual COM interface for a collection of file properties: add them at once or asynchronously,
 * enumerate, update, remove, create and look one up by id.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{

	[Guid("7087AF3F-1674-4D4F-B033-D52627B7E651")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
    public interface IFileProperties
	{
        [DispId(1)]
        void Add(FileProperty fileProperty);

		[DispId(2)]
		void AddAsync(FileProperty fileProperty, object userState);

		[DispId(3)]
        FilePropertyEnumerator GetEnumerator();

        [DispId(4)]
        void Update(FileProperty fileProperty);

		[DispId(5)]
        void Remove(FileProperty fileProperty);

		/// <summary>
		/// CreateProperty takes the id and data type, the two IFileProperty members that have no
		/// setter.
		/// </summary>
		[DispId(6)]
        FileProperty CreateProperty(string propertyId, int dataType);

		[DispId(7)]
        FileProperty GetById(string propertyId);
    }
}
