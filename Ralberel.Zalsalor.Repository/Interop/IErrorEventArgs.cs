/*
 * Gives COM clients, through a dual interface, read-only details of an error: the type and method
 * it came from and its error type and message.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Guid("5BE43CCC-DE46-4084-880A-73BB93379EEB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IErrorEventArgs
    {
        [DispId(1)]
        string SourceType
        {
            get;
        }

        [DispId(2)]
        string SourceMethod
        {
            get;
        }

        [DispId(3)]
        string ErrorType
        {
            get;
        }

        [DispId(4)]
        string ErrorMessage
        {
            get;
        }
    }
}
