/*
 * Dual COM interface of test calls: Proxy and Service each take and return a string, TestCallback
 * takes a caller state object, Farm returns a string and Fail takes nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Guid("FA369D02-897E-4124-8A4B-B97D04917C66")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ITests
    {
        [DispId(1)]
        string Proxy(string text);

        [DispId(2)]
        string Service(string text);

        [DispId(3)]
        void TestCallback(object userState);

        [DispId(4)]
        string Farm();

        [DispId(5)]
        void Fail();
    }
}
