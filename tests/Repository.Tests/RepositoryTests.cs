/*
 * Exercises the repository library's COM classes end to end against a RepositoryServer started in
 * this process. The static constructor prepares everything once. It points %public% at a private
 * temp folder so log files land there, picks a free loopback port and writes the BaseAddress
 * registry value the library reads. It also starts the server and creates a Root Clients object
 * whose Error event fills a shared list. Helpers create clients and documents with fresh GUID ids
 * and block on async completions, and each test works on a new client with a unique title. Tests
 * that check the Error event clear the shared list under its lock before acting.
 */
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
using ClientCase = Ralberel.Zalsalor.Repository.Interop.ClientCase;
using ServiceTests = Ralberel.Zalsalor.Repository.Interop.Tests;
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
        /// <summary>
        /// A new GUID per run keeps this folder apart from those of earlier runs.
        /// </summary>
        private static readonly string Run = Path.Combine(Path.GetTempPath(), "repository-tests-" + Guid.NewGuid().ToString("N"));
        private static readonly string LogDir;
        private static readonly Clients Root;
        private static readonly RepositoryService Service;
        /// <summary>
        /// Every access locks the list itself, as the Error handler in the static constructor does.
        /// </summary>
        private static readonly List<ErrorEventArgs> Errors = new List<ErrorEventArgs>();

        static RepositoryTests()
        {
            // %public% of the log folder: Mono expands only a variable of that exact name.
            Directory.CreateDirectory(Run);
            Environment.SetEnvironmentVariable("public", Run);
            LogDir = Environment.ExpandEnvironmentVariables(@"%public%\Ralberel");
            // Binding to port 0 lets the system choose a free port; the listener is stopped at
            // once so the server started below can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/RepositoryDev/";
            listener.Stop();
            // Points the library at the new address through the current user's registry. The
            // previous value is written back when the AppDomain unloads, or an empty string if
            // there was none.
            var key = Registry.CurrentUser.CreateSubKey(@"Software\Ralberel\Zalsalor\Repository");
            var previous = key.GetValue("BaseAddress");
            key.SetValue("BaseAddress", address);
            AppDomain.CurrentDomain.DomainUnload += (s, e) => key.SetValue("BaseAddress", previous ?? "");
            // The service object is kept so tests can seed data on it directly, as the archive
            // feed test does.
            Service = (RepositoryService)RepositoryServer.Start(address).SingletonInstance;
            Root = new Clients();
            // Records every Error event of Root; tests compare the ErrorType values in the order
            // they arrived.
            Root.Error += (s, e) => { lock (Errors) Errors.Add(e); };
        }

        private static string NewId() => Guid.NewGuid().ToString();

        private static Client NewClient(string title)
        {
            // CreateClient only builds the object with the given administrator. Add takes it by
            // ref, and the client is then read back by id so the caller gets the server's copy.
            var c = Root.CreateClient(NewId(), Admin);
            c.Title = title;
            Root.Add(ref c);
            return Root.GetById(c.Id);
        }

        private static Document NewDocument(Documents documents, string title, string content, string parentId = null)
        {
            // Passes false for the flag that, set to true in the documents test, leaves a new
            // document checked out. The upload then counts as a version of its own.
            var d = documents.CreateDocument(NewId(), parentId);
            d.Title = title;
            documents.Add(ref d, false);
            documents.UploadStream(d, new MemoryStream(Encoding.UTF8.GetBytes(content)));
            return documents.GetById(d.Id);
        }

        private static string Download(string link) => Encoding.UTF8.GetString(new WebClient().DownloadData(link));

        /// <summary>
        /// Turns an event-based async call into a blocking one: start receives a callback that
        /// stores the result and sets the event. The test fails if no result arrives within 30
        /// seconds.
        /// </summary>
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
        {
            // The GUID in the title keeps the title search below from matching clients of other
            // tests or runs.
            var title = "Clients " + NewId();
            var c = NewClient(title);
            Assert.Equal(Admin, c.Administrator);
            Assert.EndsWith(c.Id, c.Link);
            c.Title = title + " A-S";
            Root.Update(c);
            Assert.Equal(c.Title, Root.GetById(c.Id).Title);
            var found = Root.GetByTitleContains(title);
            Assert.True(found.MoveNext());
            Assert.Equal(c.Id, found.Current.Id);

            var other = Root.CreateClient(NewId(), Admin);
            other.Title = title + " async";
            // The user state given to AddAsync comes back unchanged in the completion arguments,
            // and a null ErrorType marks success.
            var added = Wait<AddEntityCompletedEventArgs>(done =>
            {
                AddEntityCompletedEventHandler handler = (s, e) => done(e);
                Root.AddClientCompleted += handler;
                Root.AddAsync(other, "state");
            });
            Assert.Equal("state", added.UserState);
            Assert.Null(added.ErrorType);
            Assert.Equal(other.Id, Root.GetById(other.Id).Id);

            NewDocument(c.Documents, "Memo", "needle " + c.Id);
            // The needle contains the client id, so exactly one hit is expected, and it must point
            // back to this client.
            var hits = Root.GlobalFind("needle " + c.Id).ToList();
            Assert.Equal(c.Id, hits.Single().ClientId);
        }

        [Fact]
        public void Documents_are_added_listed_searched_updated_copied_and_deleted()
        {
            var docs = NewClient("Documents " + NewId()).Documents;
            var folder = NewDocument(docs, "Folder", "");
            var d = docs.CreateDocument(NewId(), folder.Id);
            d.Title = "Lease";
            // Adding with true leaves the new document checked out, which the non-null
            // CheckedOutBy confirms.
            docs.Add(ref d, true);
            Assert.Equal(d.Link, docs.GetById(d.Id).Link);
            Assert.NotNull(docs.GetById(d.Id).CheckedOutBy);
            docs.UploadStream(d, new MemoryStream(Encoding.UTF8.GetBytes("rent due monthly")));
            docs.CheckIn(d, "first");
            Assert.Equal("rent due monthly", Download(d.Link));
            Assert.Equal(d.Id, docs.GetByParentId(folder.Id).Cast<Document>().Single().Id);
            // ChildCount on the folder counts the document placed under it by parent id.
            Assert.Equal(1, docs.GetById(folder.Id).ChildCount);
            Assert.Equal(d.Id, docs.Find("monthly").ToList().Single().DocumentId);

            d = docs.GetById(d.Id);
            d.Title = "Lease 2024";
            docs.Update(d);
            Assert.Equal(d.Id, docs.GetByTitleContains("Lease 2024").ToList().Single().Id);

            // Copy with false gives a copy that is not checked out but carries the source content.
            // After Remove, reading it by id fails with a WebException.
            var copy = docs.Copy(d.Id, NewId(), "Lease copy", false);
            Assert.Equal("rent due monthly", Download(copy.Link));
            Assert.Null(docs.GetById(copy.Id).CheckedOutBy);
            docs.Remove(copy);
            Assert.Throws<WebException>(() => docs.GetById(copy.Id));
        }

        [Fact]
        public void Documents_are_checked_out_in_and_back()
        {
            var docs = NewClient("CheckOut " + NewId()).Documents;
            var d = NewDocument(docs, "Brief", "v1");
            docs.CheckOut(d);
            // CheckedOutBy holds a domain-qualified logon name, so only the part after the last
            // backslash is compared with the local user name.
            Assert.Equal(Environment.UserName, docs.GetById(d.Id).CheckedOutBy.Split('\\').Last());
            docs.UploadStream(d, new MemoryStream(Encoding.UTF8.GetBytes("draft")));
            // Undoing the check-out drops the "draft" upload, so the link still serves v1.
            docs.UndoCheckOut(d);
            Assert.Equal("v1", Download(d.Link));
            docs.CheckOut(d);
            docs.UploadStream(d, new MemoryStream(Encoding.UTF8.GetBytes("v2")));
            docs.CheckIn(d, "second");
            var last = docs.GetById(d.Id).GetVersions().Last();
            Assert.Equal("second", last.Comment);
            Assert.Equal("v2", Download(last.Link));
        }

        [Fact]
        public void Versions_are_listed_deleted_and_restored()
        {
            var docs = NewClient("Versions " + NewId()).Documents;
            var d = NewDocument(docs, "Will", "first");
            docs.UploadStream(d, new MemoryStream(Encoding.UTF8.GetBytes("second")));
            var versions = docs.GetById(d.Id).GetVersions();
            // Labels count up from 1.0: adding the document gives 1.0, the upload of "first" gives
            // 2.0 and the upload of "second" gives 3.0. Restoring 2.0 adds 4.0 with content
            // "first"; deleting 1.0 then leaves 2.0, 3.0 and 4.0, with 4.0 current.
            Assert.Equal(new[] { "1.0", "2.0", "3.0" }, versions.Select(v => v.VersionLabel));
            d.RestoreVersion("2.0");
            Assert.Equal("first", Download(d.Link));
            d.DeleteVersion("1.0");
            Assert.Equal(new[] { "2.0", "3.0", "4.0" }, d.GetVersions().Select(v => v.VersionLabel));
            Assert.Equal("4.0", docs.GetById(d.Id).VersionLabel);
        }

        [Fact]
        public void File_properties_and_property_values_are_kept()
        {
            var c = NewClient("Properties " + NewId());
            var p = c.Properties.CreateProperty(NewId(), (int)DataType.Int64);
            p.Title = "Amount";
            c.Properties.Add(p);
            // Required is changed after Add and sent with Update. The client is then read again,
            // and Single shows that the removed "Gone" property is no longer listed.
            p.Required = true;
            c.Properties.Update(p);
            var gone = c.Properties.CreateProperty(NewId(), (int)DataType.String);
            gone.Title = "Gone";
            c.Properties.Add(gone);
            c.Properties.Remove(gone);
            c = Root.GetById(c.Id);
            Assert.True(c.Properties.GetEnumerator().Cast<Ralberel.Zalsalor.Repository.Interop.FileProperty>().Single().Required);

            var d = NewDocument(c.Documents, "Invoice", "");
            d.PropertyValues.GetById(p.Id).Value = 1500L;
            d.PropertyValues.Update();
            Assert.Equal(1500L, c.Documents.GetById(d.Id).PropertyValues.GetById(p.Id).Value);
            // SystemUpdate records SYSTEM, not the calling user, as LastModifiedBy.
            d.PropertyValues.SystemUpdate();
            Assert.Equal("SYSTEM", c.Documents.GetById(d.Id).LastModifiedBy);
        }

        [Fact]
        public void Authorizations_are_granted_listed_and_revoked()
        {
            var c = NewClient("Authorizations " + NewId());
            // The creator of a client holds Owner permission on it.
            Assert.Equal((int)PermissionLevel.Owner, c.Authorizations.PermissionLevel);
            var jane = c.Authorizations.CreateAuthorization(@"RALBEREL\jane", (int)PermissionLevel.Reader);
            c.Authorizations.Add(jane);
            // The Reader level comes back from the listing as the number 10.
            Assert.Contains(Root.GetById(c.Id).Authorizations.GetEnumerator(), a => a.LogonName == jane.LogonName && a.PermissionLevel == 10);
            c.Authorizations.Remove(jane);
            Assert.DoesNotContain(Root.GetById(c.Id).Authorizations.GetEnumerator(), a => a.LogonName == jane.LogonName);
            // The completion is raised on Root, not on the Authorizations collection the call went
            // through; 7 is the user state handed back.
            var done = Wait<AddAuthorizationCompletedEventArgs>(end =>
            {
                Root.AddAuthorizationCompleted += (s, e) => end(e);
                c.Authorizations.AddAsync(jane, 7);
            });
            Assert.Equal(7, done.UserState);
            Assert.Null(done.ErrorType);
        }

        [Fact]
        public void Client_cases_are_added_found_listed_and_updated()
        {
            var c = NewClient("Cases " + NewId());
            var cc = c.Cases.CreateCase(NewId());
            cc.Title = "Dispute";
            c.Cases.Add(ref cc);
            Assert.EndsWith(cc.Id, cc.Link);
            cc.Title = "Dispute 2";
            c.Cases.Update(cc);
            cc = c.Cases.GetByTitleContains("Dispute").Cast<ClientCase>().Single();
            Assert.Equal("Dispute 2", c.Cases.GetById(cc.Id).Title);
            var d = NewDocument(cc.Documents, "Claim", "case text");
            Assert.Equal(cc.Id, d.ClientCase.Id);
            Assert.Equal("case text", Download(d.Link));
        }

        [Fact]
        public void Service_tests_echo_farm_fail_and_call_back()
        {
            var tests = new ServiceTests();
            Assert.Equal("ping", tests.Service("ping"));
            Assert.Contains(Environment.MachineName, tests.Farm());
            // Fail makes the server answer with an error, which surfaces to the caller as a
            // WebException.
            Assert.Throws<WebException>(() => tests.Fail());
            var done = Wait<AddEntityCompletedEventArgs>(end =>
            {
                tests.TestCallbackCompleted += (s, e) => end(e);
                tests.TestCallback("cb");
            });
            Assert.Equal("cb", done.UserState);
            Assert.NotEmpty(done.EntityLink);
        }

        [Fact]
        public void Archive_feed_answers_mails_archived_since()
        {
            var mail = NewId() + "@ralberel.example";
            var feed = new ArchiveFeed();
            // Set one minute back, so the items archived below fall after the cut-off.
            var before = DateTime.UtcNow.AddMinutes(-1);
            // AddItems sends two body parts, which Mono's WCF client cannot; the stand-in records them.
            Service.ArchivedOnClientv2("C100", new[] { mail }, new[] { "m1", "m2" });
            Service.ArchivedOnMatterv2("C100", "M7", new[] { mail, "other@ralberel.example" }, new[] { "m3" });
            var items = feed.GetFeed(before, mail).ToList();
            // The feed holds only this mail's items, newest first: m3 from the later matter call,
            // then m2 and m1. The first item therefore carries the matter id M7.
            Assert.Equal(new[] { "m3", "m2", "m1" }, items.Select(i => i.MailId));
            Assert.Equal("M7", items[0].MatterId);
            // Mono's WCF client drops the If-Modified-Since header that GetFeed adds, so the
            // stand-in's filter by date (GetFeedv2) is not reached from here.
        }

        [Fact]
        public void Installer_creates_the_log_folder_and_removes_it()
        {
            var installer = new RepositoryInstaller { Context = new InstallContext() };
            var state = new Hashtable();
            // Removing the folder first lets the test show that Install creates it.
            if (Directory.Exists(LogDir))
                Directory.Delete(LogDir, true);
            // Mono has no access control lists: setting the folder's rule throws after creating it.
            Assert.Throws<PlatformNotSupportedException>(() => installer.Install(state));
            Assert.True(Directory.Exists(LogDir));
            // Rollback and Uninstall each remove the folder; it is created again by hand in
            // between so that Uninstall has one to remove.
            installer.Rollback(state);
            Assert.False(Directory.Exists(LogDir));
            Directory.CreateDirectory(LogDir);
            installer.Uninstall(state);
            Assert.False(Directory.Exists(LogDir));
        }

        [Fact]
        public void Failures_are_logged_by_NLog()
        {
            // A well-formed but unknown id makes the server answer not found. Flush writes pending
            // NLog entries before the day's file, named by local date, is read.
            Assert.Throws<WebException>(() => Root.GetById(NewId()));
            NLog.LogManager.Flush();
            var log = Path.Combine(LogDir, DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            Assert.Contains("was not found", File.ReadAllText(log));
        }

        [Fact]
        public void Server_errors_reach_the_caller_and_the_Error_event()
        {
            var c = NewClient("Errors " + NewId());
            var d = NewDocument(c.Documents, "Locked", "");
            c.Documents.CheckOut(d);
            lock (Errors)
                Errors.Clear();
            // A second check-out of a document that is already checked out is refused with 400 Bad
            // Request. The same failure reaches Root's Error event as a single entry of type Web.
            var e = Assert.Throws<WebException>(() => c.Documents.CheckOut(d));
            Assert.Equal(HttpStatusCode.BadRequest, ((HttpWebResponse)e.Response).StatusCode);
            Assert.Contains("is checked out by", ((HttpWebResponse)e.Response).StatusDescription);
            lock (Errors)
                Assert.Equal("Web", Errors.Single().ErrorType);
        }

        [Fact]
        public void Invalid_ids_and_logon_names_are_refused_before_any_call()
        {
            lock (Errors)
                Errors.Clear();
            // Each call is refused in the library, yet each still raises Error. The first three
            // are ArgumentException cases: a non-GUID id and two logon names without a
            // backslash-separated domain. The fourth is the out-of-range level 15. The NewClient
            // calls succeed and add nothing to the list.
            Assert.Throws<ArgumentException>(() => Root.GetById("no guid"));
            Assert.Throws<ArgumentException>(() => Root.CreateClient(NewId(), "jdoe"));
            Assert.Throws<ArgumentException>(() => NewClient("x").Authorizations.CreateAuthorization("jane", 10));
            Assert.Throws<ArgumentOutOfRangeException>(() => NewClient("y").Authorizations.CreateAuthorization(Admin, 15));
            lock (Errors)
                Assert.Equal(new[] { "Argument", "Argument", "Argument", "ArgumentOutOfRange" }, Errors.Select(x => x.ErrorType));
        }

        [Fact]
        public void Long_lists_are_read_page_by_page()
        {
            var title = "Paging " + NewId();
            // Two full pages plus three: with a PageSize of 50, for example, that is 103 clients
            // over three pages. Matching count and distinct ids show that no page is lost or read
            // twice.
            for (var i = 0; i < RepositoryService.PageSize * 2 + 3; i++)
                NewClient(title + " " + i);
            var found = Root.GetByTitleContains(title);
            Assert.Equal(RepositoryService.PageSize * 2 + 3, found.Count);
            Assert.Equal(found.Count, found.Select(x => x.Id).Distinct().Count());
        }
    }
}
