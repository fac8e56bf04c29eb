/*
 * Lets COM clients walk PropertyValue items through Current, MoveNext, Reset and Count, with the
 * same DispId layout as the other enumerator interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("817103FE-71D6-4D27-AD6D-4005CD88F964")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPropertyValueEnumerator
    {
        [DispId(1)]
        PropertyValue Current
        {
            get;
        }

        [DispId(2)]
        bool MoveNext();

        [DispId(3)]
        void Reset();

        [DispId(4)]
        int Count
        {
            get;
        }
    }
}
