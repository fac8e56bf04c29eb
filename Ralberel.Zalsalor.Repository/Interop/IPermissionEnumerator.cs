/*
 * Lets COM clients walk Authorization items through Current, MoveNext, Reset and Count, with the
 * same DispId layout as the other enumerator interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("A1993DB0-29A7-4E69-B5D8-5B47B7DE9DB0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPermissionEnumerator
    {
        [DispId(1)]
        Authorization Current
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
