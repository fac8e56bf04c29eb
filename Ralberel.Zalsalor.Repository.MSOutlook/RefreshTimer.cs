/*
 * Drives background refreshes of archived mails and records whether the last attempt reached the
 * service. A threading timer calls Run after the initial delay and then at each interval. Run
 * starts one worker thread if it does not exist yet and signals the event. The worker waits on
 * that event, runs a refresh, then resets the event so it sleeps until the next tick. m_inhibit,
 * m_exit and m_isConnected are shared between the timer, the worker and callers, which is why they
 * are volatile.
 */
using System;
using System.ServiceModel;
using System.Threading;
namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    class RefreshTimer
        : IDisposable
    {
        private ManualResetEvent m_evt = new ManualResetEvent(false);

        private Timer m_timer;

        private volatile bool m_inhibit;

        private MailStore m_mailStore;

        /// <summary>
        /// Invoked after every change to m_isConnected as a notification, and its return value is
        /// ignored.
        /// </summary>
        private Func<bool> m_isExchangeConnected;

        private volatile bool m_exit;

        private Func<bool> m_hasExplorer;

        private Thread m_thread;

        private volatile bool m_isConnected;

        public RefreshTimer(
            Func<bool> isExchangeConnected,
            Func<bool> hasExplorer,
            MailStore mailStore)
        {
            m_mailStore = mailStore;
            m_isExchangeConnected = isExchangeConnected;
            m_hasExplorer = hasExplorer;
            m_timer = new Timer(o => Run(), null, Properties.Settings.Default.InitialTimerDelay, Properties.Settings.Default.TimerInterval);
        }

        public bool IsConnected
        {
            get
            {
                return m_isConnected;
            }
        }

        // Lazy initialization of thread underneath syncronization.
        private void EnsureThread()
        {
            if (m_thread == null)
            {
                // Double-checked on m_evt so two ticks can't start two workers. The worker copies
                // the cultures of whichever thread first calls Run.
                lock (m_evt)
                {
                    if (m_thread == null)
                    {
                        m_thread = new Thread(ThreadProc) { IsBackground = true, CurrentUICulture = Thread.CurrentThread.CurrentUICulture, CurrentCulture = Thread.CurrentThread.CurrentCulture, Name = "RefreshArchivedMails", Priority = ThreadPriority.BelowNormal };
                        m_thread.Start();
                    }
                }
            }
        }

        private void ThreadProc()
        {
            while (!m_exit)
            {
                try
                {
                    m_evt.WaitOne();
                    if (!m_inhibit && !m_exit)
                    {
                        try
                        {
                            // With no explorer window nothing is refreshed and the connection
                            // state is left as it was.
                            if (m_hasExplorer.Invoke())
                            {
                                m_mailStore.RefreshArchivedMails();

                                m_isConnected = true;
                                m_isExchangeConnected.Invoke();
                            }
                        }
                        catch (CommunicationException)
                        {
                            // Only communication failures count as disconnected.
                            m_isConnected = false;
                            m_isExchangeConnected.Invoke();
                        }
                        catch
                        {
                            // Other failures still count as connected. The rethrow is swallowed by
                            // the outer catch, which keeps the loop alive.
                            m_isConnected = true;
                            m_isExchangeConnected.Invoke();
                            throw;
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (!m_exit)
                    {
                        // Any tick that arrives during a refresh is cleared here, so ticks never
                        // queue up. During Dispose the event stays set so the loop can exit.
                        m_evt.Reset();
                    }
                }
            }
        }

        public void Run()
        {
            if (!m_exit)
            {
                EnsureThread();

                try
                {
                    m_evt.Set();
                }
                catch (ObjectDisposedException)
                {
                    // Dispose closed the event after this tick had passed the check above.
                }
            }
        }

        public void InhibitTimer(Action cmd)
        {
            try
            {
                m_inhibit = true;
                // Fires one immediate tick and stops periodic ticks while cmd runs. A worker woken
                // while the flag is set skips the refresh.
                m_timer.Change(0, -1);
                cmd.Invoke();
            }
            finally
            {
                m_inhibit = false;
                // Periodic refreshes resume 100 ms after cmd finishes, even if cmd threw.
                m_timer.Change(TimeSpan.FromMilliseconds(100), Properties.Settings.Default.TimerInterval);
            }
        }

        public void Dispose()
        {
            this.m_exit = true;
            m_timer.Dispose();
            if (m_thread != null)
            {
                m_evt.Set(); // Prime thread to exit
                // If the worker is still busy after this pause, it is aborted and the
                // ThreadAbortException is caught inside its loop.
                Thread.Sleep(100); // Wait for it to wake up

                if (m_thread.ThreadState != ThreadState.Stopped)
                {
                    m_thread.Abort();
                }
            }

            m_evt.Close();
        }
    }
}
