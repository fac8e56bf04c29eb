/*
 * Dual COM interface over a set of property values: enumerate them, get one by property id, or
 * call either of two parameterless methods, Update and SystemUpdate.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("31613C1D-B0A5-41C5-AE8D-B9DA4BFC1685")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPropertyValues
    {
        [DispId(1)]
        PropertyValueEnumerator GetEnumerator();

        [DispId(2)]
        void Update();

        [DispId(3)]
        void SystemUpdate();

        [DispId(4)]
        PropertyValue GetById(string propertyId);
    }
}
