/*
 * Installs itself as the thread's COM message filter from construction until Dispose, so COM
 * consults it when calls to the word processor are rejected, arrive, or wait on messages.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.WordAutomation
{
    internal class MessageFilter : IMessageFilter, IDisposable
    {
        private readonly int dwTimeOut = 99;

        public MessageFilter(TimeSpan retryDelay)
        {
            // Always replaces the default 99; a two-second delay becomes 2000 milliseconds, with
            // fractions truncated.
            dwTimeOut = (int)retryDelay.TotalMilliseconds;
            Register();
        }

        public SERVERCALL HandleInComingCall(
            CALLTYPE dwCallType, IntPtr hTaskCaller,
            int dwTickCount, IntPtr lpInterfaceInfo)
        {
            // Accepts every incoming call.
            return SERVERCALL.SERVERCALL_ISHANDLED;
        }

        public int RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount,
            SERVERCALL dwRejectType)
        {
            // COM cancels the call on -1, while other rejections, such as retry-later, are retried
            // after dwTimeOut milliseconds.
            if (dwRejectType == SERVERCALL.SERVERCALL_REJECTED)
            {
                return -1;
            }
            return dwTimeOut;
        }

        public PENDINGMSG MessagePending(IntPtr hTaskCallee, int dwTickCount,
            int dwPendingType)
        {
            // Продолжать ждать и обрабатывать входящие вызовы
            return PENDINGMSG.PENDINGMSG_WAITDEFPROCESS;
        }

        private void Register()
        {
            NativeMethods2.CoRegisterMessageFilter(this, out _);
        }

        private static void Unregister()
        {
            // Null removes the thread's filter, and the previous one returned through out is
            // discarded.
            NativeMethods2.CoRegisterMessageFilter(null, out _);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only explicit disposal unregisters, so the finalizer path leaves the filter
            // registered.
            if (disposing)
            {
                Unregister();
            }
        }

        ~MessageFilter()
        {
            Dispose(false);
        }
    }
}
