/*
 * Lets COM clients walk SearchResult items through Current, MoveNext, Reset and Count, with the
 * same DispId layout as the other enumerator interfaces.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Guid("4CC49449-62E0-4445-864C-B2792C367969")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ISearchResultEnumerator
    {
        [DispId(1)]
        SearchResult Current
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
