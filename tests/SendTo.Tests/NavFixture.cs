using System;
using System.IO;
using System.Threading.Tasks;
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
            // The stand-in shares this process, so its connections count against the client's limit.
            System.Net.ServicePointManager.DefaultConnectionLimit = 20;
            // Started away from xunit's synchronization context, which the blocked test thread holds.
            Server = Task.Run(() => new NavServer.NavServer(ProgramTests.FreePort(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "navdata.xml"), OutDir)).Result;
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
