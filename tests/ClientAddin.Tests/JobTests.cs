/*
 * Drives the client add-ins through the Host: `Host.Run` hosts each job, `host.Create` builds an
 * add-in by name and `Host.SetValue` hands it a value. `Host.Pump` keeps the message loop turning
 * until a condition holds, so downloads and timer ticks can finish inside the test. The browser
 * test pairs this with a FeedServer whose `Answer` decides each HTTP reply. `host.Events` collects
 * what the add-ins raise, each entry compared as an index, a space and then the data. `Rss` and
 * `MailDrop` build inputs that the rules tests reuse as well.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AxMicrosoft.Office.Interop.OutlookViewCtl;
using Xunit;
using WebBrowser = Ralberel.Zalsalor.ClientAddin.WebBrowser;

namespace ClientAddin.Tests
{
    public class JobTests
    {
        /// <summary>
        /// Builds a one-item RSS 2.0 document by plain concatenation, so title, link and
        /// description go in unescaped and must already be valid XML text. The encoding only names
        /// the charset in the declaration; the caller must encode the bytes to match, as the
        /// ISO-8859-1 test does.
        /// </summary>
        internal static string Rss(string title, string link, string description, string encoding = "utf-8")
        {
            return "<?xml version=\"1.0\" encoding=\"" + encoding + "\"?><rss version=\"2.0\"><channel><title>Nyheder</title>" +
                "<item><title>" + title + "</title><link>" + link + "</link><description>" + description + "</description></item></channel></rss>";
        }

        [Fact]
        public void FeedBrowserShowsTheItemsAsLinksAndOpensAClickedLinkOutside()
        {
            using (var feed = new FeedServer())
            {
                // The charset is named in the Content-Type header, so the non-ASCII letters in the
                // title must come through as UTF-8.
                feed.Answer = FeedServer.Send("application/rss+xml; charset=utf-8", Encoding.UTF8.GetBytes(Rss("Lejeloven ændres", "http://127.0.0.1/news/1", "Nye regler for opsigelse.")));
                Host.Run(host =>
                {
                    var addIn = host.Create("Ralberel.ZalsalorPremium.Browser");
                    var page = Host.Find<WebBrowser>(addIn.Control);
                    Host.SetValue(addIn, feed.Url);
                    // Right after the URL is set, before any pumping, the page already reads
                    // Loading, so setting the value does not wait for the download.
                    Assert.Contains("Loading", page.DocumentText);

                    // Pump returns whether the condition came true; the page text is the failure
                    // message, so a timeout shows what was rendered.
                    Assert.True(Host.Pump(() => page.DocumentText.Contains("<a ")), page.DocumentText);
                    // Each item becomes an anchor whose href is the item's link and whose text is
                    // its title.
                    Assert.Contains("<a href=\"http://127.0.0.1/news/1\">Lejeloven ændres</a>", page.DocumentText);
                    Assert.Contains("Nye regler for opsigelse.", page.DocumentText);

                    // The click is cancelled in the control and handed to the system's browser.
                    var html = page.DocumentText;
                    // The page holds a LinkLabel for the item, found by its title text.
                    var link = Host.Find<LinkLabel>(page, "Lejeloven ændres");
                    // OnLinkClicked is protected, so it is invoked by reflection to raise a click
                    // on the label's first link.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                    // Unchanged page text shows the control did not navigate to the link.
                    Assert.Equal(html, page.DocumentText);
                });
            }
        }

        [Fact]
        public void DropAddInRaisesClicksDroppedFilesAndMailsOnTheNamedListsRows()
        {
            // A uniquely named .docx in the temp folder is the dropped file; the event carries its
            // path.
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".docx");
            File.WriteAllText(file, "Lejekontrakt");
            // Where the dropped mail is expected to be written: a folder named after the matter
            // number under the temp folder, then the mail's own name. It is read back after the
            // run.
            var mail = Path.Combine(Path.GetTempPath(), "1000-002", "Re: Testamente.msg");
            Host.Run(host =>
            {
                var addIn = host.Create("Ralberel.ZalsalorPremium.DragDrop");
                // The drop add-in's own control is only 1×1 pixels; clicks and drops come through
                // the host's grid.
                Assert.Equal(new System.Drawing.Size(1, 1), addIn.Control.Size);
                Host.SetValue(addIn, "Matters");

                // A click on row 1 raises an event with empty data, the first entry "1 ".
                host.Grid.ClickRow(1);
                host.Grid.Drop(0, new DataObject(DataFormats.FileDrop, new[] { file }));
                host.Grid.Drop(1, MailDrop("Re: Testamente.msg", "Testamentet er underskrevet."));
                // This drop lands near the grid's bottom edge and is expected to raise no event,
                // so four actions give three events.
                host.Grid.Drop(new System.Drawing.Point(5, host.Grid.Height - 5), new DataObject(DataFormats.FileDrop, new[] { file }));

                // Click, file drop and mail drop give, in order, empty data, the file's path and
                // the saved mail's path.
                Assert.Equal(new[] { "1 ", "0 " + file, "1 " + mail }, host.Events);
            });
            // The FileContents stream was written to that path.
            Assert.Equal("Testamentet er underskrevet.", File.ReadAllText(mail));
        }

        /// <summary>What Outlook hands on when a mail is dragged: its name in a descriptor, its bytes.</summary>
        internal static DataObject MailDrop(string name, string content)
        {
            // The first byte is set to 1 and the name is written as UTF-16 starting at byte 76;
            // every other byte stays zero.
            var descriptor = new byte[4 + 592];
            descriptor[0] = 1;
            Encoding.Unicode.GetBytes(name, 0, name.Length, descriptor, 4 + 72);
            var data = new DataObject();
            data.SetData("FileGroupDescriptorW", new MemoryStream(descriptor));
            // FileContents carries the mail's text as UTF-8, which the test reads back from the
            // saved file.
            data.SetData("FileContents", new MemoryStream(Encoding.UTF8.GetBytes(content)));
            return data;
        }

        [Fact]
        public void OutlookViewOpensNewMailPicksAFolderForViewAndExplorerAndOpensIt()
        {
            Host.Run(host =>
            {
                var addIn = host.Create("Ralberel.ZalsalorPremium.Outlook");
                var view = Host.Find<AxViewCtl>(addIn.Control);
                // The view control starts on the view named Zalsalor.
                Assert.Equal("Zalsalor", view.View);

                Host.Find<Button>(addIn.Control, "Open folder").PerformClick();
                Host.Find<Button>(addIn.Control, "New mail").PerformClick();
                // Open folder and New mail each open a visible form; OpenWindows lists their
                // captions in the order they opened.
                Assert.Equal(new[] { @"\\Mailbox\Inbox - Outlook", "Untitled - Message (HTML)" }, OpenWindows(host));

                // Choose folder... shows a modal dialog and the click does not return until it
                // closes. A timer armed beforehand therefore fills the dialog from inside the
                // dialog's message loop, polling every 100 ms until it is visible.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Select Folder" && f.Visible);
                    if (dialog == null)
                        return;
                    // Stopped first, so a later tick can't act on another dialog.
                    timer.Stop();
                    var folders = Host.Find<ListBox>(dialog);
                    // Single fails the test if no folder, or more than one, ends in Sent Items.
                    folders.SelectedItem = folders.Items.Cast<object>().Single(f => f.ToString().EndsWith(@"\Sent Items"));
                    Host.Find<Button>(dialog, "OK").PerformClick();
                };
                timer.Start();
                Host.Find<Button>(addIn.Control, "Choose folder...").PerformClick();
                // Once the dialog closes, the chosen folder's path is the view's Folder.
                Assert.Equal(@"\\Mailbox\Sent Items", view.Folder);

                Host.Find<Button>(addIn.Control, "Open folder").PerformClick();
                // Open folder now opens the chosen folder, which is the newest window.
                Assert.Equal(@"\\Mailbox\Sent Items - Outlook", OpenWindows(host).Last());
            });
        }

        private static string[] OpenWindows(Host host)
        {
            // Leaves out the host's own page, so only windows the add-in opened are counted.
            return Application.OpenForms.Cast<Form>().Where(f => f != host.Page && f.Visible).Select(f => f.Text).ToArray();
        }

        [Fact]
        public void TimerRaisesACountingTickEveryValueTenthsOfASecond()
        {
            Host.Run(host =>
            {
                var addIn = host.Create("Ralberel.ZalsalorPremium.Timer");
                // Taken before the value is set, so the elapsed time covers all three ticks.
                var started = DateTime.Now;
                Host.SetValue(addIn, "2");
                // Value 2 means a tick every two tenths of a second, and the count starts at 0.
                Assert.True(Host.Pump(() => host.Events.Count == 3));
                Assert.Equal(new[] { "0 ", "1 ", "2 " }, host.Events);
                // Three ticks 200 ms apart take about 600 ms; checking for 550 leaves room for
                // timer slack.
                Assert.True(DateTime.Now - started >= TimeSpan.FromMilliseconds(550));
            });
        }
    }
}
