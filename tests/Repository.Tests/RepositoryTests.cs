using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Ralberel.Zalsalor.Repository;
using Ralberel.Zalsalor.Repository.Install;
using Ralberel.Zalsalor.Repository.Interop;
using Ralberel.Zalsalor.Stubs;
using Xunit;
using Client = Ralberel.Zalsalor.Repository.Interop.Client;
using Document = Ralberel.Zalsalor.Repository.Interop.Document;
using ErrorEventArgs = Ralberel.Zalsalor.Repository.Interop.ErrorEventArgs;

namespace Repository.Tests
{
    /// <summary>
    /// The jobs of ZalsalorRepository through its COM classes, against the repository stand-in
    /// started in this process; the library finds it through the registry value BaseAddress.
    /// </summary>
    public class RepositoryTests
    {
        private const string Admin = @"RALBEREL\jdoe";
        private static readonly string Run = Path.Combine(Path.GetTempPath(), "repository-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly string LogDir;
        private static readonly Clients Root = new Clients();
        private static readonly List<ErrorEventArgs> Errors = new List<ErrorEventArgs>();

        static RepositoryTests()
        {
            // %public% of the log folder: Mono expands only a variable of that exact name.
            ThreadPool.SetMinThreads(16, 16);
            Directory.CreateDirectory(Run);
            Environment.SetEnvironmentVariable("public", Run);
            LogDir = Environment.ExpandEnvironmentVariables(@"%public%\Ralberel");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/RepositoryDev/";
            listener.Stop();
            Registry.CurrentUser.CreateSubKey(@"Software\Ralberel\Zalsalor\Repository").SetValue("BaseAddress", address);
            if (Environment.GetEnvironmentVariable("EXT") == null) RepositoryServer.Start(address); else Registry.CurrentUser.CreateSubKey(@"Software\Ralberel\Zalsalor\Repository").SetValue("BaseAddress", "http://127.0.0.1:32042/RepositoryDev/");
            Root.Error += (s, e) => { lock (Errors) Errors.Add(e); };
        }

        private static string NewId() => Guid.NewGuid().ToString();

        private static Client NewClient(string title)
        {
var sw=System.Diagnostics.Stopwatch.StartNew();
            var c = Root.CreateClient(NewId(), Admin);
Console.Error.WriteLine("create " + sw.ElapsedMilliseconds);
            c.Title = title;
            Root.Add(ref c);
Console.Error.WriteLine("add " + sw.ElapsedMilliseconds);
            return Root.GetById(c.Id);
        }

        private static Document NewDocument(Documents documents, string title, string content, string parentId = null)
        {
            var d = documents.CreateDocument(NewId(), parentId);
            d.Title = title;
            documents.Add(ref d, false);
            documents.UploadStream(d, new MemoryStream(Encoding.UTF8.GetBytes(content)));
            return documents.GetById(d.Id);
        }

        private static string Download(string link) => Encoding.UTF8.GetString(new WebClient().DownloadData(link));

        private static T Wait<T>(Action<Action<T>> start) where T : class
        {
            T result = null;
            using (var done = new ManualResetEvent(false))
            {
                start(r => { result = r; done.Set(); });
                Assert.True(done.WaitOne(30000));
            }
            return result;
        }

        [Fact]
        public void Clients_are_added_found_updated_and_searched()
        {var sw=System.Diagnostics.Stopwatch.StartNew();
            var title = "Clients " + NewId();
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " var title = Clients  + NewId();");
            var c = NewClient(title);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " var c = NewClient(title);");
            Assert.Equal(Admin, c.Administrator);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.Equal(Admin, c.Administrator);");
            Assert.EndsWith(c.Id, c.Link);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.EndsWith(c.Id, c.Link);");
            c.Title = title + " A/S".Replace("/", "-");
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " c.Title = title +  A/S.Replace(/, -);");
            Root.Update(c);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Root.Update(c);");
            Assert.Equal(c.Title, Root.GetById(c.Id).Title);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.Equal(c.Title, Root.GetById(c.Id)");
            var found = Root.GetByTitleContains(title);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " var found = Root.GetByTitleContains(titl");
            Assert.True(found.MoveNext());
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.True(found.MoveNext());");
            Assert.Equal(c.Id, found.Current.Id);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.Equal(c.Id, found.Current.Id);");

            var other = Root.CreateClient(NewId(), Admin);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " var other = Root.CreateClient(NewId(), A");
            other.Title = title + " async";
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " other.Title = title +  async;");
            var added = Wait<AddEntityCompletedEventArgs>(done =>
            {
                AddEntityCompletedEventHandler handler = (s, e) => done(e);
                Root.AddClientCompleted += handler;
                Root.AddAsync(other, "state");
            });
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " });");
            Assert.Equal("state", added.UserState);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.Equal(state, added.UserState);");
            Assert.Null(added.ErrorType);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.Null(added.ErrorType);");
            Assert.Equal(other.Id, Root.GetById(other.Id).Id);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.Equal(other.Id, Root.GetById(othe");

            NewDocument(c.Documents, "Memo", "needle " + c.Id);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " NewDocument(c.Documents, Memo, needle  +");
            var hits = Root.GlobalFind("needle " + c.Id).ToList();
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " var hits = Root.GlobalFind(needle  + c.I");
            Assert.Equal(c.Id, hits.Single().ClientId);
            Console.Error.WriteLine(sw.ElapsedMilliseconds + " Assert.Equal(c.Id, hits.Single().ClientI");
        }
    }
}
