using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.VisualStudio.Tools.Office;
using Ralberel.Zalsalor.Repository.MSOutlook;
using SendTo.Tests;
using Xunit;

namespace Outlook.Tests
{
    /// <summary>
    /// Plays Outlook: a session whose first account is the user's, mails in the Inbox, the explorer
    /// and an open mail, each with the add-in's ribbon, and the add-in loaded as Outlook loads it.
    /// </summary>
    internal sealed class Host : IServiceProvider, IDisposable
    {
        public const string User = "jens@ralberel.example";
        public readonly ApplicationClass Outlook = new ApplicationClass();
        public readonly ThisAddIn AddIn = new ThisAddIn();
        public Ribbon1 ExplorerRibbon, InspectorRibbon;

        public Host(params string[] otherAccounts)
        {
            Outlook.AddAccount("Ralberel", User);
            foreach (var account in otherAccounts)
                Outlook.AddAccount(account, account.ToLowerInvariant() + "@example.dk");
        }

        public MAPIFolder Inbox { get { return Outlook.GetDefaultFolder(OlDefaultFolders.olFolderInbox); } }

        public MailItem NewMail(string subject, string from, params string[] attachments)
        {
            var mail = (MailItem)Outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.SenderEmailAddress = from;
            mail.Body = "Om " + subject;
            mail.Recipients.Add(User);
            mail.ReceivedTime = DateTime.Now;
            foreach (var content in attachments)
            {
                var file = Path.Combine(Ui.TempFolder(), content.Split(':')[0]);
                File.WriteAllText(file, content);
                mail.Attachments.Add(file);
            }
            return mail;
        }

        /// <summary>Loads the add-in and opens the explorer (and the open mail's window) with its ribbon.</summary>
        public void Start()
        {
            IEntryPoint entryPoint = AddIn;
            entryPoint.Initialize(this);
            entryPoint.InitializeDataBindings();
            entryPoint.FinishInitialization();
            ExplorerRibbon = (Ribbon1)((IOfficeEntryPoint)AddIn).CreateRibbons(Outlook.ActiveExplorer()).Single();
            if (Outlook.ActiveInspector() != null)
                InspectorRibbon = (Ribbon1)((IOfficeEntryPoint)AddIn).CreateRibbons(Outlook.ActiveInspector()).Single();
        }

        /// <summary>Waits past the first refresh, which finds the service.</summary>
        public void WaitConnected()
        {
            var end = DateTime.Now.AddSeconds(20);
            while (!AddIn.IsConnected && DateTime.Now < end)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(100);
            }
            Assert.True(AddIn.IsConnected, "the add-in did not connect");
            // The refresh thread that connected still sets the buttons.
            Thread.Sleep(500);
            System.Windows.Forms.Application.DoEvents();
        }

        // Outlook runs its add-ins on one UI thread, where the add-in keeps its upload window
        // between saves: all hosts run on one.
        private static readonly BlockingCollection<Action> s_jobs = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            var jobs = new BlockingCollection<Action>();
            var thread = new Thread(() =>
            {
                foreach (var job in jobs.GetConsumingEnumerable())
                    job();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return jobs;
        }

        /// <summary>
        /// Loads the add-in, runs the user's job in Outlook and unloads it; meanwhile each step is
        /// tried on the open forms until it answers true, then the next.
        /// </summary>
        public void Run(Action job, params Func<Form[], bool>[] steps)
        {
            Exception error = null;
            var done = 0;
            var ran = new ManualResetEventSlim();
            s_jobs.Add(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    if (done < steps.Length && steps[done](System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray()))
                        done++;
                };
                timer.Start();
                try
                {
                    Start();
                    job();
                }
                catch (Exception e)
                {
                    error = e;
                }
                finally
                {
                    Dispose();
                    timer.Stop();
                    ran.Set();
                }
            });
            Assert.True(ran.Wait(TimeSpan.FromMinutes(2)), "the job did not end; steps done: " + done);
            if (error != null)
                throw new Exception("the job failed", error);
            Assert.Equal(steps.Length, done);
        }

        public static void Press(RibbonComponent button)
        {
            ((Button)button.Control).PerformClick();
        }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(Outlook) ? Outlook : null;
        }

        public void Dispose()
        {
            ((IEntryPoint)AddIn).OnShutdown();
        }
    }

    /// <summary>
    /// The Send To tests' NAV stand-in, and the repository stand-in for the archive feed, where the
    /// add-in finds it.
    /// </summary>
    public class NavFixture : SendTo.Tests.NavFixture
    {
        public readonly System.ServiceModel.ServiceHost Repository;
        private const string RepositoryKey = @"Software\Ralberel\Zalsalor\Repository";
        private readonly object m_previous;

        public NavFixture()
        {
            var repository = "http://127.0.0.1:" + Ui.FreePort() + "/RepositoryDev/";
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RepositoryKey))
            {
                m_previous = key.GetValue("BaseAddress");
                key.SetValue("BaseAddress", repository);
            }
            Repository = Ralberel.Zalsalor.Stubs.RepositoryServer.Start(repository);
        }

        public override void Dispose()
        {
            Repository.Close();
            using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RepositoryKey))
                key.SetValue("BaseAddress", m_previous ?? "");
            base.Dispose();
        }
    }

    [CollectionDefinition("Outlook")]
    public class OutlookCollection : ICollectionFixture<NavFixture>
    {
    }
}
