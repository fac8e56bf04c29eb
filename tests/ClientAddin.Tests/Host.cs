/*
 * Runs each test job on one shared STA thread, against a shown form with a two-row matter grid and
 * a panel for add-ins. Run queues the job, waits up to a minute, and rethrows any exception from
 * the job on the caller's thread. Create finds the add-in type by its export name, shows its
 * control and records its events. Dispose disposes those add-ins and closes every open form.
 * ListGrid fakes clicks and drops through the grid's protected handlers, and FeedServer answers
 * HTTP on a free loopback port.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Ralberel.Zalsalor.ClientAddin;
using Xunit;

// One host at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClientAddin.Tests
{
    /// <summary>
    /// Plays the NAV client on an STA thread: a shown page with a list panel "Matters" (a grid of
    /// two matters) and room for add-ins, which are created by their export names.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        public readonly Form Page = new Form { Text = "Matters", ClientSize = new Size(700, 500) };
        public readonly ListGrid Grid = new ListGrid { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        /// <summary>
        /// Each entry is the event's first argument and its data, joined by one space.
        /// </summary>
        public readonly List<string> Events = new List<string>();
        private readonly FlowLayoutPanel m_addIns = new FlowLayoutPanel { Dock = DockStyle.Fill };
        private readonly List<WinFormsControlAddInBase> m_created = new List<WinFormsControlAddInBase>();

        // Mono's Windows Forms synchronization context stays on the thread that first made a
        // control, so all hosts run on one UI thread.
        private static readonly BlockingCollection<Action> s_jobs = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            var jobs = new BlockingCollection<Action>();
            // Takes jobs in the order they are queued, one at a time; as a background thread it
            // does not keep the test process alive.
            var thread = new Thread(() =>
            {
                foreach (var job in jobs.GetConsumingEnumerable())
                    job();
            }) { IsBackground = true };
            // The apartment state must be set before Start, or it cannot change.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return jobs;
        }

        public static void Run(Action<Host> job)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            // The job's exception is caught inside the queued action so the consuming loop keeps
            // running for later jobs. done is set on success and on failure alike.
            s_jobs.Add(() =>
            {
                try
                {
                    using (var host = new Host())
                        job(host);
                }
                catch (Exception e)
                {
                    error = e;
                }
                done.Set();
            });
            // A job that hangs fails the test after a minute, but it keeps the UI thread busy, so
            // later jobs wait behind it.
            Assert.True(done.Wait(TimeSpan.FromMinutes(1)), "the job did not end");
            if (error != null)
                throw new Exception("the job failed", error);
        }

        private Host()
        {
            Grid.Columns.Add("No", "No.");
            Grid.Columns.Add("Description", "Description");
            Grid.Rows.Add("1000-001", "Lease agreement");
            Grid.Rows.Add("1000-002", "Estate of Hansen");
            // The list is added after the add-in panel, so it docks first at the bottom and the
            // add-in panel fills what remains.
            var list = new Panel { Text = "Matters", Dock = DockStyle.Bottom, Height = 120 };
            list.Controls.Add(Grid);
            Page.Controls.Add(m_addIns);
            Page.Controls.Add(list);
            Page.Show();
        }

        /// <summary>Creates the add-in exported under name, shows its control, records its events.</summary>
        public WinFormsControlAddInBase Create(string name)
        {
            // Single throws when no exported type, or more than one, carries the name.
            var type = typeof(DropControlAddIn).Assembly.GetTypes().Single(t =>
                t.GetCustomAttributes(typeof(ControlAddInExportAttribute), false).Cast<ControlAddInExportAttribute>().Any(a => a.Name == name));
            var addIn = (WinFormsControlAddInBase)Activator.CreateInstance(type);
            m_addIns.Controls.Add(addIn.Control);
            if (addIn is IEventControlAddInDefinition)
                ((IEventControlAddInDefinition)addIn).ControlAddIn += (i, data) => Events.Add(i + " " + data);
            m_created.Add(addIn);
            // Lets the messages from adding the control run before the caller uses the add-in.
            Application.DoEvents();
            return addIn;
        }

        public static void SetValue(WinFormsControlAddInBase addIn, string value)
        {
            ((IValueControlAddInDefinition<string>)addIn).Value = value;
        }

        public static bool Pump(Func<bool> until, double seconds = 20)
        {
            // Polls every 10 ms, pumping messages before each check, and returns false once the
            // time is up without the condition holding.
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(10))
            {
                Application.DoEvents();
                if (until())
                    return true;
            }
            return false;
        }

        public static T Find<T>(Control parent, string text = null) where T : Control
        {
            // Searches depth first: a child that matches wins, otherwise its own children are
            // searched before the next sibling. A null text matches any control of type T.
            foreach (Control child in parent.Controls)
            {
                var found = child as T;
                if (found == null || (text != null && found.Text != text))
                    found = Find<T>(child, text);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void Dispose()
        {
            foreach (var addIn in m_created)
                addIn.Dispose();
            // The forms are copied to an array first, because closing a form removes it from
            // OpenForms.
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
                form.Close();
        }
    }

    /// <summary>The page's list grid; raises a click or a drop on a row as Windows would.</summary>
    internal class ListGrid : DataGridView
    {
        public void ClickRow(int row)
        {
            // Column 1 is Description; the handler is called directly, with no mouse input.
            OnCellClick(new DataGridViewCellEventArgs(1, row));
        }

        public void Drop(Point client, IDataObject data)
        {
            var p = PointToScreen(client);
            // The effect starts as None, so the drop only happens if a DragEnter handler sets an
            // effect.
            var e = new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.None);
            OnDragEnter(e);
            if (e.Effect != DragDropEffects.None)
                OnDragDrop(e);
        }

        public void Drop(int row, IDataObject data)
        {
            // The point lies 5 pixels right of and below the corner of the row's Description cell,
            // so it falls inside that row.
            Drop(GetCellDisplayRectangle(1, row, false).Location + new Size(5, 5), data);
        }
    }

    /// <summary>Serves a feed on 127.0.0.1: each request gets what Answer gives.</summary>
    internal sealed class FeedServer : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        public Action<HttpListenerResponse> Answer;

        public FeedServer()
        {
            // Port 0 lets the system pick a free port; it is released again so that HttpListener
            // can take it under the URL.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/feed/";
            port.Stop();
            m_listener.Prefixes.Add(Url);
            m_listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        // GetContext blocks until a request arrives; after Dispose closes the
                        // listener it throws, and the caught exceptions end the thread.
                        var context = m_listener.GetContext();
                        // Answer is read anew for each request, so a test can change it between
                        // requests.
                        Answer(context.Response);
                        context.Response.Close();
                    }
                }
                catch (HttpListenerException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
        }

        public string Url { get; private set; }

        public static Action<HttpListenerResponse> Send(string contentType, byte[] body)
        {
            return r =>
            {
                r.ContentType = contentType;
                r.OutputStream.Write(body, 0, body.Length);
            };
        }

        public void Dispose()
        {
            m_listener.Close();
        }
    }
}
