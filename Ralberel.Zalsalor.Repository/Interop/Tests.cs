/*
 * Offers COM-callable diagnostics for checking each layer. Proxy echoes the text without any
 * service call, while Service echoes it through the service, so comparing the two separates COM
 * problems from service problems. Farm and Fail call the matching service operations. TestCallback
 * runs work through Common.InvokeAsync and raises TestCallbackCompleted, which COM clients receive
 * through the _ITestEvents source interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;

using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("5DF1A38A-F6D6-4797-A743-C02D62DF9415")]
    [ProgId("Tests")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(_ITestEvents))]
    [ComDefaultInterface(typeof(ITests))]

    public sealed class Tests : ITests
    {
        /// <summary>
        /// The backing delegate for the event, changed only through the atomic add and remove
        /// accessors below.
        /// </summary>
        private AddEntityCompletedEventHandler TestCallbackCompletedEvent;

        public string Proxy(string text)
        {
            return text;
        }

        public string Service(string text)
        {
            return Channel<Repository.ITests>.Use(svc => svc.Echo(text));
        }
        


        public string Farm()
        {
            return Channel<Repository.ITests>.Use(svc => svc.Farm());
        }

        public void Fail()
        {
            // The service call runs inside Common.Safe with this object and an empty handler.
            Common.Safe(this, (o, e) => { }, () => Channel<Repository.ITests>.Use(svc => svc.Fail()));
        }

        public void TestCallback(object userState)
        {
            var initiator = WindowsIdentity.GetCurrent().Name;

            Common.InvokeAsync(userState, OnTestCallbackCompleted, () =>
                                                                   {
                                                                       // Reads the identity of the thread that actually
                                                                       // runs the work and returns it as the result given
                                                                       // to OnTestCallbackCompleted.
                                                                       return WindowsIdentity.GetCurrent().Name;
                                                                   }
                );
        }

        private void OnTestCallbackCompleted(AddEntityCompletedEventArgs e)
        {
            // The delegate is copied to a local first, so a concurrent remove between the null
            // check and the call cannot leave it null.
            var handler = TestCallbackCompletedEvent;
            if (handler != null)
                handler(this, e);
        }

        public event AddEntityCompletedEventHandler TestCallbackCompleted
        {
            // Combines the value with a snapshot of the field and swaps it in only if the field is
            // unchanged. If another thread changed it, the loop retries with the newer value.
            // Remove uses the same loop with Delegate.Remove.
            add { var handler = TestCallbackCompletedEvent; for (;;) { var original = handler; var combined = (AddEntityCompletedEventHandler)Delegate.Combine(original, value); handler = Interlocked.CompareExchange(ref TestCallbackCompletedEvent, combined, original); if (handler == original) break; } }
            remove { var handler = TestCallbackCompletedEvent; for (;;) { var original = handler; var combined = (AddEntityCompletedEventHandler)Delegate.Remove(original, value); handler = Interlocked.CompareExchange(ref TestCallbackCompletedEvent, combined, original); if (handler == original) break; } }
        }
    }
}
