using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Xunit;

namespace SendTo.Tests
{
    [Collection("NAV")]
    public class SendJobTests
    {
        private readonly NavFixture m_nav;

        public SendJobTests(NavFixture nav)
        {
            m_nav = nav;
        }

        private static readonly Type m_program = typeof(Ralberel.Zalsalor.Repository.SendTo.Install.SendToShortCut).Assembly.GetType("Ralberel.Zalsalor.Repository.SendTo.Program");

        internal static IGrouping<DirectoryInfo, FileData>[] GetFiles(params string[] paths)
        {
            var files = m_program.GetMethod("GetFiles", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(System.Collections.Generic.IEnumerable<string>) }, null);
            return ((System.Collections.Generic.IEnumerable<IGrouping<DirectoryInfo, FileData>>)files.Invoke(null, new object[] { paths })).ToArray();
        }

        internal static SaveFile ProgramSaveFile
        {
            get { return (SaveFile)Delegate.CreateDelegate(typeof(SaveFile), m_program.GetMethod("SaveFile", BindingFlags.NonPublic | BindingFlags.Static)); }
        }

        /// <summary>
        /// The user's steps in the select-target dialog: search for one matter, pick its row,
        /// describe the file, choose a document type, OK.
        /// </summary>
        private static Func<Form[], bool>[] ChooseMatter(string query, string matterNo, string description)
        {
            SelectTargetView view = null;
            return new Func<Form[], bool>[]
            {
                forms =>
                {
                    // The first search, of the empty query, is let end first.
                    view = forms.Select(f => Ui.Find<SelectTargetView>(f)).FirstOrDefault(v => v != null);
                    if (view == null || !view.TargetGrid.Items.Any())
                        return false;
                    view.ToolStrip.ViewState = Scope.AllMatters;
                    view.ToolStrip.QueryText = query;
                    return true;
                },
                forms =>
                {
                    var rows = view.TargetGrid.Items.Cast<ITarget<SearchResult>>().ToArray();
                    if (rows.Length != 1 || rows[0].Item.MatterNo != matterNo)
                        return false;
                    view.TargetGrid.SelectedRowIndex = 0;
                    return true;
                },
                forms =>
                {
                    if (!view.Metadata.Items.Any())
                        return false;
                    view.Metadata.Items.First(x => x.Name == "Dokumenttype").Value = "Notat";
                    Ui.Find<DataGridView>(view, "Descriptions").Rows[0].Cells[1].Value = description;
                    return Ui.Click(forms, "OK");
                }
            };
        }

        [Fact]
        public void SendsFilesToTheChosenMatter()
        {
            var dir = Ui.TempFolder();
            var file = Path.Combine(dir, "Brev.txt");
            File.WriteAllText(file, "Kære Hansen, vedlagt lejekontrakten.");
            string clientId = null, matterId = null;

            Ui.Run(() => Process.Save(null, GetFiles(file), ProgramSaveFile, ref clientId, ref matterId), ChooseMatter("Lejekontrakt", "1000-001", "Brev om husleje"));

            Assert.Equal("1000", clientId);
            Assert.Equal("1000-001", matterId);
            var journal = m_nav.Journal;
            Assert.Contains("SavingFile: client 1000, matter 1000-001, file Brev.txt", journal);
            Assert.Contains("Beskrivelse = Brev om husleje; Dokumenttype = Notat", journal);
            var uploaded = Directory.GetFiles(Path.Combine(m_nav.OutDir, "uploads", "1000", "1000-001"), "Brev.txt", SearchOption.AllDirectories).Single();
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(uploaded));
        }

        [Fact]
        public void CancelGivesNoTarget()
        {
            var dir = Ui.TempFolder();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            string clientId = "1000", matterId = "1000-001";

            Ui.Run(() => Process.Save(null, GetFiles(dir), ProgramSaveFile, ref clientId, ref matterId), forms => Ui.Click(forms, "Cancel"));

            Assert.Null(clientId);
            Assert.Null(matterId);
        }

        [Fact]
        public void FailedUploadIsReportedNotSavedAndRetried()
        {
            var dir = Ui.TempFolder();
            var file = Path.Combine(dir, "Notat.txt");
            File.WriteAllText(file, "notat");
            var calls = 0;
            SaveFile failingOnce = (r, s, f, d, url, p) =>
            {
                if (++calls == 1)
                    throw new IOException("disk full");
                Process.Upload(f, url, p);
            };
            string clientId = null, matterId = null;

            Ui.Run(() => Process.Save(null, GetFiles(file), failingOnce, ref clientId, ref matterId),
                ChooseMatter("1001", "1001-001", "Notat").Concat(new Func<Form[], bool>[] { forms => Ui.Click(forms, "Retry") }).ToArray());

            Assert.Equal(2, calls);
            Assert.Equal("1001-001", matterId);
            var journal = m_nav.Journal;
            Assert.Contains("NotSaved: ", journal);
            Assert.True(journal.LastIndexOf("SavingFile: client 1001, matter 1001-001, file Notat.txt") > journal.IndexOf("NotSaved: "));
        }
    }
}
