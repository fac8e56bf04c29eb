/*
 * Lets COM clients walk FileVersion items through Current, MoveNext, Reset and Count, with the
 * same DispId layout as the other enumerator interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Guid("5ACEBFD6-672E-4F59-8C21-A50279734005")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IVersionEnumerator
    {
        [DispId(1)]
        FileVersion Current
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
