/*
 * IDispatch-only event interface with a single callback, TestCallbackCompleted, which carries the
 * same AddEntityCompletedEventArgs as the client add events.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [CLSCompliant(false)]
    [Guid("3BC30261-88AA-4567-BA60-1DEDAEE0B107")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface _ITestEvents
    {
        [DispId(1)]
        void TestCallbackCompleted(object sender, AddEntityCompletedEventArgs e);
    }
}
