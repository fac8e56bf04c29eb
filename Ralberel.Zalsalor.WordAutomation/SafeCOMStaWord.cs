using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Office.Interop.Word;

namespace Ralberel.Zalsalor.WordAutomation
{
    /// <summary>
    /// Holds the one Word instance of a WordApplication: Word is started on the first call, after
    /// which Initialize lets the owner hook its events; FreeObject raises Cleanup and quits Word, and
    /// the next call starts a new one. Safe runs a call on the calling thread, so calls nest, and a
    /// Word event handler may call Safe while another call waits inside Safe for that event.
    /// </summary>
    internal sealed class SafeCOMStaWord : IDisposable
    {
        private readonly object m_lock = new object();
        private Application m_app;

        public event Action<Application> Initialize;

        public event Action<Application> Cleanup;

        private Application App
        {
            get
            {
                lock (m_lock)
                {
                    if (m_app == null)
                    {
                        m_app = new ApplicationClass();
                        Initialize?.Invoke(m_app);
                    }
                    return m_app;
                }
            }
        }

        public object Safe(Func<Application, object> func)
        {
            return func(App);
        }

        /// <summary>
        /// Runs func on a thread of its own (single-threaded apartment, as Word wants) and gives up
        /// with a TimeoutException when it takes longer than timeout.
        /// </summary>
        public object Safe(TimeSpan timeout, Func<Application, object> func)
        {
            object result = null;
            ExceptionDispatchInfo error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    result = func(App);
                }
                catch (Exception e)
                {
                    error = ExceptionDispatchInfo.Capture(e);
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(timeout))
                throw new TimeoutException("Word did not answer within " + timeout);
            error?.Throw();
            return result;
        }

        /// <summary>Quits Word without saving what is left open.</summary>
        public void FreeObject()
        {
            lock (m_lock)
            {
                if (m_app == null)
                    return;
                var app = m_app;
                m_app = null;
                Cleanup?.Invoke(app);
                object saveChanges = false;
                app.Quit(ref saveChanges);
            }
        }

        public void Dispose()
        {
            FreeObject();
        }
    }
}
