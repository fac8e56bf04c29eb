using System;
using System.IO;
using Xunit;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;

// The tests share the open forms of the process, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SendTo.Tests
{
    /// <summary>
    /// The NAV stand-in on a free port, with the NAV clients pointed at its first company.
    /// </summary>
    public class NavFixture : IDisposable
    {
        public readonly NavServer.NavServer Server;
        public readonly string OutDir = Ui.TempFolder();

        public NavFixture()
        {
            Server = new NavServer.NavServer(ProgramTests.FreePort(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "navdata.xml"), OutDir);
            Channel.ChangeBaseAddress(Server.Service.Companies[0].NavBaseAddress[0], "", "", "", false, "");
        }

        public string Journal
        {
            get { return File.Exists(Server.Service.JournalPath) ? File.ReadAllText(Server.Service.JournalPath) : string.Empty; }
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}

namespace SendTo.Tests
{
    /// <summary>
    /// The tests that talk to the NAV stand-in share one.
    /// </summary>
    [CollectionDefinition("NAV")]
    public class NavCollection : ICollectionFixture<NavFixture>
    {
    }
}
