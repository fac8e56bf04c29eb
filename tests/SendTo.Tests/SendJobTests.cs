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

        [Fact]
        public void SendsFilesToTheChosenMatter()
        {
            var dir = Ui.TempFolder();
            File.WriteAllText(Path.Combine(dir, "Brev.txt"), "Kære Hansen, vedlagt lejekontrakten.");
            File.WriteAllText(Path.Combine(dir, "Bilag.txt"), "Lejekontrakt, side 1.");
            string clientId = null, matterId = null;

            // A folder of two files, as Send To hands it on.
            Ui.Run(() => Process.Save(null, GetFiles(dir), ProgramSaveFile, ref clientId, ref matterId), Ui.ChooseMatter("Lejekontrakt", "1000-001", "Notat", i => "Brev om husleje " + i));

            Assert.Equal("1000", clientId);
            Assert.Equal("1000-001", matterId);
            var journal = m_nav.Journal;
            foreach (var name in new[] { "Brev.txt", "Bilag.txt" })
            {
                Assert.Contains("SavingFile: client 1000, matter 1000-001, file " + name, journal);
                var uploaded = Directory.GetFiles(Path.Combine(m_nav.OutDir, "uploads", "1000", "1000-001"), name, SearchOption.AllDirectories).Single();
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, name)), File.ReadAllBytes(uploaded));
            }
            Assert.Contains("Beskrivelse = Brev om husleje 0; Dokumenttype = Notat", journal);
            Assert.Contains("Beskrivelse = Brev om husleje 1; Dokumenttype = Notat", journal);
        }

        [Fact]
        public void FollowUpIsRefusedUntilCompleteThenSaved()
        {
            var dir = Ui.TempFolder();
            var file = Path.Combine(dir, "Referat.txt");
            File.WriteAllText(file, "referat");
            string clientId = null, matterId = null;
            Form help = null;

            Ui.Run(() => Process.Save(null, GetFiles(file), ProgramSaveFile, ref clientId, ref matterId), Ui.ChooseMatter("1002-001", "1002-001", "Notat", i => "Referat " + i,
                (view, forms) =>
                {
                    // Help opens at its design size, scaled by the form's font, and closes again.
                    view.BeginInvoke((Action)((ToolStripView)view.ToolStrip).OnHelp);
                    return true;
                },
                (view, forms) =>
                {
                    help = forms.FirstOrDefault(f => Ui.Find<AboutView>(f) != null);
                    if (help == null)
                        return false;
                    help.Close();
                    return true;
                },
                (view, forms) =>
                {
                    // More makes room: the matter list keeps its height.
                    var listHeight = Ui.Find<TargetGridView>(view).Height;
                    Ui.Find<ExpandoButton>(view, "More").PerformClick();
                    view.FindForm().PerformLayout();
                    Assert.Equal(listHeight, Ui.Find<TargetGridView>(view).Height);
                    // Focus leaves the date while the follow-up is incomplete.
                    var date = Ui.Find<TextBox>(view, "txtDate");
                    date.Focus();
                    date.Text = "7";
                    Ui.Find<ComboBox>(view, "cbbEmployee").Focus();
                    Assert.False(date.Focused);
                    var employees = Ui.Find<ComboBox>(view, "cbbEmployee");
                    employees.SelectedIndex = 0;
                    // The note is missing: OK is refused, the note box marked.
                    Ui.Click(forms, "OK");
                    return true;
                },
                (view, forms) =>
                {
                    Assert.Contains(view.FindForm(), forms);
                    Ui.Find<TextBox>(view, "txtNote").Text = "Ring til klienten";
                    return Ui.Click(forms, "OK");
                }));

            Assert.InRange(help.Height, 200, 1000);
            Assert.Equal("1002-001", matterId);
            Assert.Contains("Appointment: matter 1002-001, " + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd") + ", employee ", m_nav.Journal);
            Assert.Contains(": Ring til klienten", m_nav.Journal);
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
                Ui.ChooseMatter("1001", "1001-001", "Notat", i => "Notat " + i).Concat(new Func<Form[], bool>[] { forms => Ui.Click(forms, "Retry") }).ToArray());

            Assert.Equal(2, calls);
            Assert.Equal("1001-001", matterId);
            var journal = m_nav.Journal;
            Assert.Contains("NotSaved: ", journal);
            Assert.True(journal.LastIndexOf("SavingFile: client 1001, matter 1001-001, file Notat.txt") > journal.IndexOf("NotSaved: "));
        }
    }
}
