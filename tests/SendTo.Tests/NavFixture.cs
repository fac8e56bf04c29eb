using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;

// The tests share the open forms of the process, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SendTo.Tests
{
    /// <summary>
    /// The NAV stand-in on a free port, in a process of its own as beside the real program, with
    /// the NAV clients pointed at its first company.
    /// </summary>
    public class NavFixture : IDisposable
    {
        private readonly System.Diagnostics.Process m_server;
        public readonly string OutDir = Ui.TempFolder();

        public NavFixture()
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavServer.exe") + "\" " + Ui.FreePort() + " \"" + OutDir + "\"")
                {
                    UseShellExecute = false, RedirectStandardOutput = true
                };
            m_server = System.Diagnostics.Process.Start(start);
            // "NAV company NAME: ADDRESS" for each company, then the line that says it is ready.
            string line, first = null;
            while (!(line = m_server.StandardOutput.ReadLine()).EndsWith("Ctrl+C ends."))
                if (first == null && line.StartsWith("NAV company "))
                    first = line.Substring(line.IndexOf(": ") + 2);
            Channel.ChangeBaseAddress(first, "", "", "", false, "");
        }

        public string Journal
        {
            get
            {
                var path = Path.Combine(OutDir, "journal.txt");
                return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            }
        }

        public virtual void Dispose()
        {
            m_server.Kill();
        }
    }

    /// <summary>
    /// The tests that talk to the NAV stand-in share one.
    /// </summary>
    [CollectionDefinition("NAV")]
    public class NavCollection : ICollectionFixture<NavFixture>
    {
    }
}
