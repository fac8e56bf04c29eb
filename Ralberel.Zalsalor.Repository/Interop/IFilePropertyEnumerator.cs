/*
 * Lets COM clients walk FileProperty items through Current, MoveNext, Reset and Count, using the
 * DispId layout (1 to 4) shared by every enumerator interface here.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Guid("12722AC1-4537-46BE-9FF6-DD24CA5B1BD3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IFilePropertyEnumerator
    {
        [DispId(1)]
        FileProperty Current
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
