/*
 * Checks the edge rules of the feed browser and timer add-ins with the same Host, FeedServer and
 * JobTests.Rss helpers. It covers how the feed's charset is found, how a long description is cut,
 * what a failed or overlapping download does to the page, and how a new or zero timer value resets
 * or stops the ticks. ShowFeed gives the feed tests a browser whose first page is rendered before
 * they change anything.
 */
using System;
using System.Text;
using System.Threading;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Ralberel.Zalsalor.ClientAddin;
using Xunit;
using WebBrowser = Ralberel.Zalsalor.ClientAddin.WebBrowser;

namespace ClientAddin.Tests
{
    public class RulesTests
    {
        /// <summary>Shows the feed that server answers and returns the feed browser once it is written.</summary>
        private static CompactBrowserControl ShowFeed(Host host, FeedServer feed)
        {
            var addIn = host.Create("Ralberel.ZalsalorPremium.Browser");
            Host.SetValue(addIn, feed.Url);
            var control = (CompactBrowserControl)addIn.Control;
            // The first anchor is the sign that the feed has been rendered.
            Assert.True(Host.Pump(() => Host.Find<WebBrowser>(control).DocumentText.Contains("<a ")));
            return control;
        }

        [Fact]
        public void FeedCharsetComesFromTheXmlDeclarationWhenTheHeadersNameNone()
        {
            using (var feed = new FeedServer())
            {
                // The header names no charset and the bytes are ISO-8859-1, so the letters read
                // correctly only if the XML declaration's encoding is used.
                feed.Answer = FeedServer.Send("text/xml", Encoding.GetEncoding("iso-8859-1").GetBytes(JobTests.Rss("Ændret lov om lejeforhold", "http://127.0.0.1/1", "Gælder fra 1. juli.", "iso-8859-1")));
                Host.Run(host =>
                {
                    var page = Host.Find<WebBrowser>(ShowFeed(host, feed));
                    Assert.Contains(">Ændret lov om lejeforhold</a>", page.DocumentText);
                    Assert.Contains("Gælder fra 1. juli.", page.DocumentText);
                });
            }
        }

        [Fact]
        public void DescriptionIsCutAtBodyLength()
        {
            using (var feed = new FeedServer())
            {
                Host.Run(host =>
                {
                    var addIn = host.Create("Ralberel.ZalsalorPremium.Browser");
                    // MaxLength is read from the control, so the test follows whatever length the
                    // add-in cuts at.
                    var length = ((CompactBrowserControl)addIn.Control).MaxLength;
                    // The description is MaxLength copies of 'a' followed by "bcd"; cutting at
                    // MaxLength keeps only the 'a's.
                    feed.Answer = FeedServer.Send("text/xml; charset=utf-8", Encoding.UTF8.GetBytes(JobTests.Rss("Lang nyhed", "http://127.0.0.1/1", new string('a', length) + "bcd")));
                    Host.SetValue(addIn, feed.Url);
                    var page = Host.Find<WebBrowser>(addIn.Control);
                    Assert.True(Host.Pump(() => page.DocumentText.Contains("<a ")));
                    // The kept text follows a line break and ends in an ellipsis just before the
                    // paragraph closes.
                    Assert.Contains("<br />" + new string('a', length) + "...</p>", page.DocumentText);
                    // "ab" could appear only if the first cut-off letter had been kept after the
                    // 'a's.
                    Assert.DoesNotContain("ab", page.DocumentText);
                });
            }
        }

        [Fact]
        public void FailedDownloadKeepsTheOldPage()
        {
            using (var feed = new FeedServer())
            {
                feed.Answer = FeedServer.Send("text/xml; charset=utf-8", Encoding.UTF8.GetBytes(JobTests.Rss("Første nyhed", "http://127.0.0.1/1", "Tekst.")));
                Host.Run(host =>
                {
                    var control = ShowFeed(host, feed);
                    var page = Host.Find<WebBrowser>(control);
                    // The page from the first, successful download must survive the failed one.
                    var html = page.DocumentText;

                    // From now on the server answers every request with status 500.
                    feed.Answer = r => r.StatusCode = 500;
                    // Setting Url on the control starts another download, here of a different
                    // address.
                    control.Url = feed.Url + "?again";
                    Assert.Contains("Loading", page.DocumentText);
                    // Loading goes away once the failed download ends, and the earlier feed page
                    // comes back.
                    Assert.True(Host.Pump(() => !page.DocumentText.Contains("Loading")));
                    Assert.Equal(html, page.DocumentText);
                });
            }
        }

        [Fact]
        public void ReloadDuringASlowDownloadLoadsTheFeedOnceMore()
        {
            using (var feed = new FeedServer())
            {
                var requests = 0;
                var answer = FeedServer.Send("text/xml; charset=utf-8", Encoding.UTF8.GetBytes(JobTests.Rss("Ny dom", "http://127.0.0.1/1", "Tekst.")));
                // Each request is counted and held for a second, so the Reload below arrives while
                // the first download is still running.
                feed.Answer = r => { requests++; Thread.Sleep(1000); answer(r); };
                Host.Run(host =>
                {
                    var addIn = host.Create("Ralberel.ZalsalorPremium.Browser");
                    Host.SetValue(addIn, feed.Url);
                    ((CompactBrowserControl)addIn.Control).Reload();
                    var page = Host.Find<WebBrowser>(addIn.Control);
                    // Two requests show the reload during the running download was not dropped,
                    // and the page still ends up rendered.
                    Assert.True(Host.Pump(() => requests == 2 && page.DocumentText.Contains("<a ")));
                });
            }
        }

        [Fact]
        public void NewTimerValueRestartsTheCountAndZeroStopsIt()
        {
            Host.Run(host =>
            {
                var addIn = host.Create("Ralberel.ZalsalorPremium.Timer");
                Host.SetValue(addIn, "1");
                // Value 1 gives ticks 0 and 1.
                Assert.True(Host.Pump(() => host.Events.Count == 2));
                Host.SetValue(addIn, "2");
                Assert.True(Host.Pump(() => host.Events.Count == 3));
                // The new value restarts the count at 0 instead of going on to 2.
                Assert.Equal(new[] { "0 ", "1 ", "0 " }, host.Events);

                Host.SetValue(addIn, "0");
                // The condition never holds, so Pump just runs the loop for 0.6 seconds, time for
                // three ticks at the earlier 200 ms interval. No tick may come.
                Host.Pump(() => false, 0.6);
                Assert.Equal(3, host.Events.Count);
            });
        }

        [Fact]
        public void ZeroSetOnATickStopsTheTimer()
        {
            Host.Run(host =>
            {
                var addIn = host.Create("Ralberel.ZalsalorPremium.Timer");
                ((IEventControlAddInDefinition)addIn).ControlAddIn += (index, data) => Host.SetValue(addIn, "0");
                Host.SetValue(addIn, "1");
                Host.Pump(() => false, 0.6);
                // Only the first tick is raised: zero set during a tick stops the timer before the
                // next one.
                Assert.Equal(new[] { "0 " }, host.Events);
            });
        }
    }
}
