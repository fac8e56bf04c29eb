/*
 * Checks the rules beneath the dialogs directly. These are how command-line paths become file
 * groups, how ProcessItems spreads progress over items and retries failures, the round trip of the
 * cached view settings, and the minutes billed for a span of time. The class joins the shared
 * collection, so the journal it reads comes from the single fixture process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Core.Controllers;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Xunit;

namespace SendTo.Tests
{
    [Collection("NAV")]
    public class RulesTests
    {
        private readonly NavFixture m_nav;

        public RulesTests(NavFixture nav)
        {
            m_nav = nav;
        }

        /// <summary>
        /// A subclass whose only job is to let the tests reach the protected ProcessItems.
        /// </summary>
        private class Uploader : BaseUploadController
        {
            public IEnumerable<T> Run<T>(IList<T> items, Action<T, Action<int>> process, Func<IEnumerable<KeyValuePair<T, Exception>>, bool> retry, Action<int> progress)
            {
                return ProcessItems(items, process, retry, progress);
            }
        }

        [Fact]
        public void CommandLinePathsAreWalkedAndGroupedByFolder()
        {
            var dir = Ui.TempFolder();
            var sub = Directory.CreateDirectory(Path.Combine(dir, "Sag", "Bilag")).FullName;
            File.WriteAllText(Path.Combine(dir, "Sag", "a.txt"), "a");
            File.WriteAllText(Path.Combine(sub, "b.txt"), "b");
            var single = Path.Combine(Ui.TempFolder(), "Brev.docx");
            File.WriteAllText(single, "c");

            // The arguments are a folder, a lone file and a path that doesn't exist. The last must
            // yield no group.
            var groups = SendJobTests.GetFiles(Path.Combine(dir, "Sag"), single, Path.Combine(dir, "missing"));

            Assert.Equal(new[] { Path.Combine(dir, "Sag"), sub, Path.GetDirectoryName(single) }, groups.Select(g => g.Key.FullName));
            // Files found under a folder argument, even in its subfolder, take that argument's
            // folder name as their description. The lone file takes its own name without the
            // extension.
            Assert.Equal(new[] { "Sag", "Sag", "Brev" }, groups.SelectMany(g => g).Select(f => f.Description));
            Assert.Equal(Path.Combine(sub, "b.txt"), groups[1].Single().FileName);
        }

        [Fact]
        public void ProgressMapsEachItemIntoItsSliceAndRetriesOnlyFailures()
        {
            var progress = new List<int>();
            var tries = new List<string>();
            var retries = 0;
            var completed = new Uploader().Run(new[] { "a", "b", "c", "d" },
                (item, p) =>
                {
                    tries.Add(item);
                    p(50);
                    // Only the first try at b fails. The retry callback agrees to exactly one
                    // retry, and only when b alone failed.
                    if (item == "b" && retries == 0)
                        throw new IOException();
                },
                failures => ++retries == 1 && failures.Single().Key == "b",
                progress.Add);

            Assert.Equal(new[] { "a", "b", "c", "d" }, completed.OrderBy(x => x));
            Assert.Equal(new[] { "a", "b", "c", "d", "b" }, tries);
            // 37 is b's halfway mark. Each of the four items owns 25 points, so b at 50 percent
            // gives 25 + 25 × 50 / 100 = 37.5, expected here as 37.
            Assert.Contains(37, progress);
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void AnItemListedTwiceRunsOnceAndCountsForBoth()
        {
            var tries = 0;
            // Runs on a task so that passes which never end fail the test after ten seconds
            // instead of hanging it. Both entries of a must come back, while its work runs only
            // once.
            var run = System.Threading.Tasks.Task.Run(() => new Uploader().Run(new[] { "a", "a" }, (item, p) => tries++, failures => false, p => { }).Count());

            Assert.True(run.Wait(TimeSpan.FromSeconds(10)), "the passes never end");
            Assert.Equal(2, run.Result);
            Assert.Equal(1, tries);
        }

        [Fact]
        public void ViewSettingsComeBackFromTheCacheAndForeignTypesAreRefused()
        {
            var matter = new SearchResult { MatterNo = "1000-001", ClientNo = "1000", MatterSubject = "Lejekontrakt" };
            new ViewSettings(Scope.Matters, 0, new ITarget[] { new Target(matter) }, new MetaDataViewRow[0], new Rectangle(1, 2, 300, 200),
                TimeSpan.FromMinutes(5), new ComboBoxRow[0], new ComboBoxRow[0]).Save();

            var loaded = ViewSettings.Load();
            Assert.Equal(Scope.Matters, loaded.Scope);
            Assert.Equal(new Rectangle(1, 2, 300, 200), loaded.FormBounds);
            Assert.Equal("1000-001", ((Target)loaded.Rows.Single()).Item.MatterNo);

            var cache = Path.Combine(AppData.Directory, Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Settings.Default.CacheFileName);
            // Overwrites the cache with a serialized object of a type ViewSettings doesn't accept.
            // Load must then give null, not that object and not an exception.
            using (var stream = File.Create(cache))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new System.Security.PermissionSet(System.Security.Permissions.PermissionState.None));
            Assert.Null(ViewSettings.Load());
        }

        [Fact]
        public void BilledTimeIsRoundedUpToWholeMinutes()
        {
            var model = new Model<string>();
            model.Bill("1002-001", new DateTime(2026, 1, 5), TimeSpan.FromSeconds(90), "RAAD", "Telefon");
            model.Bill("1002-001", new DateTime(2026, 1, 5), TimeSpan.FromSeconds(120.5), "RAAD", "Brev");

            // 90 seconds must be billed as 2 minutes, rounded up to the whole minute.
            Assert.Contains("matter 1002-001, 2026-01-05, employee AB, 2 min RAAD: Telefon", m_nav.Journal);
            Assert.Contains("2 min RAAD: Brev", m_nav.Journal);
        }
    }
}
