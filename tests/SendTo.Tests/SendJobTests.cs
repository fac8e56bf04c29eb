/*
 * Drives whole save runs through the dialogs against the fixture's server process, then checks
 * what reached it: journal lines, uploaded copies under its output folder, and the client and
 * matter handed back through the ref arguments. Each Ui.Run call runs a save and feeds the open
 * forms to a list of steps. A step returns false while what it waits for isn't there yet, and true
 * once it has acted. Program's private GetFiles and SaveFile are reached by reflection, so the
 * runs group and upload files the same way the program does. Other tests call UploadFile directly
 * to check its reference counting, and a slow-search model checks that late results don't replace
 * newer ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Core.Controllers;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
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

        /// <summary>
        /// Program isn't public, so it is looked up by name in the assembly of a public type that
        /// ships with it.
        /// </summary>
        private static readonly Type m_program = typeof(Ralberel.Zalsalor.Repository.SendTo.Install.SendToShortCut).Assembly.GetType("Ralberel.Zalsalor.Repository.SendTo.Program");

        internal static IGrouping<DirectoryInfo, FileData>[] GetFiles(params string[] paths)
        {
            // The overload is chosen by its parameter type. The string array is wrapped in an
            // object array so Invoke passes it as that one argument, not as the argument list.
            var files = m_program.GetMethod("GetFiles", BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(System.Collections.Generic.IEnumerable<string>) }, null);
            return ((System.Collections.Generic.IEnumerable<IGrouping<DirectoryInfo, FileData>>)files.Invoke(null, new object[] { paths })).ToArray();
        }

        internal static SaveFile ProgramSaveFile
        {
            // Binds the private static SaveFile to the SaveFile delegate type. CreateDelegate
            // throws if the signatures stop matching, so a change on either side shows up here.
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

            // Save hands the chosen client and matter back through the ref arguments, which both
            // start null.
            Assert.Equal("1000", clientId);
            Assert.Equal("1000-001", matterId);
            var journal = m_nav.Journal;
            foreach (var name in new[] { "Brev.txt", "Bilag.txt" })
            {
                Assert.Contains("SavingFile: client 1000, matter 1000-001, file " + name, journal);
                // Uploads land under uploads, then the client, then the matter, in the server's
                // output folder, and are searched for at any depth. Single also fails if a file
                // was stored twice.
                var uploaded = Directory.GetFiles(Path.Combine(m_nav.OutDir, "uploads", "1000", "1000-001"), name, SearchOption.AllDirectories).Single();
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, name)), File.ReadAllBytes(uploaded));
            }
            // The descriptions end in 0 and 1 because the description function passed to
            // ChooseMatter is given each file's index.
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
            string dateError = null;

            Ui.Run(() => Process.Save(null, GetFiles(file), ProgramSaveFile, ref clientId, ref matterId), Ui.ChooseMatter("1002-001", "1002-001", "Notat", i => "Referat " + i,
                (view, forms) =>
                {
                    // Help opens at its design size, scaled by the form's font, and closes again.
                    view.BeginInvoke((Action)((ToolStripView)view.ToolStrip).OnHelp);
                    // OnHelp was only queued by BeginInvoke, so this step returns at once even if
                    // help opens as a modal dialog. The next step finds that dialog and closes it.
                    return true;
                },
                (view, forms) =>
                {
                    // Waits for a form holding an AboutView, and keeps it for the height check at
                    // the end.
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
                    // The list height taken just before is compared again after More opens the
                    // panel and a layout is forced, so the panel has to grow the form rather than
                    // squeeze the list.
                    Ui.Find<ExpandoButton>(view, "More").PerformClick();
                    view.FindForm().PerformLayout();
                    Assert.Equal(listHeight, Ui.Find<TargetGridView>(view).Height);
                    // Focus leaves the date while the follow-up is incomplete.
                    var date = Ui.Find<TextBox>(view, "txtDate");
                    date.Focus();
                    // A day that doesn't exist is marked as no date.
                    date.Text = "3213";
                    // Moving focus away is what sets the error on the date box. The error is read
                    // through the appointment view's private errorProvider1 field.
                    Ui.Find<ComboBox>(view, "cbbEmployee").Focus();
                    dateError = ((ErrorProvider)typeof(AppointmentView).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view.Appointment)).GetError(date);
                    // The final journal check expects 7 to be read as seven days from today.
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
                    // The refused OK must have left the dialog open for this step to finish it.
                    Assert.Contains(view.FindForm(), forms);
                    Ui.Find<TextBox>(view, "txtNote").Text = "Ring til klienten";
                    return Ui.Click(forms, "OK");
                }));

            // A loose bound on the help form's height after its font scaling: it must lie between
            // 200 and 1000.
            Assert.InRange(help.Height, 200, 1000);
            Assert.Equal(Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.NotADate, dateError);
            Assert.Equal("1002-001", matterId);
            // The date must be seven days from today, written year-month-day. Which employee is
            // left open.
            Assert.Contains("Appointment: matter 1002-001, " + DateTime.Today.AddDays(7).ToString("yyyy-MM-dd") + ", employee ", m_nav.Journal);
            Assert.Contains(": Ring til klienten", m_nav.Journal);
        }

        [Fact]
        public void RefusedOkShowsWhy()
        {
            var file = Path.Combine(Ui.TempFolder(), "Udkast.txt");
            File.WriteAllText(file, "udkast");
            string clientId = null, matterId = null;
            SelectTargetView dialog = null;
            Control icon = null;
            bool iconShown = false, iconCleared = false, refused = false;
            string descriptionError = null;

            Ui.Run(() => Process.Save(null, GetFiles(file), ProgramSaveFile, ref clientId, ref matterId), new Func<Form[], bool>[]
                {
                    forms =>
                    {
                        // Waits for the select-target dialog and its first rows, then types a
                        // query that is expected to match nothing.
                        dialog = forms.Select(f => Ui.Find<SelectTargetView>(f)).FirstOrDefault(v => v != null);
                        if (dialog == null || !dialog.TargetGrid.Items.Any())
                            return false;
                        dialog.ToolStrip.QueryText = "Ingen sag";
                        return true;
                    },
                    forms =>
                    {
                        // OK when the search found nothing: the grid's mark stands inside the dialog, in front.
                        if (dialog.TargetGrid.Items.Any() || !Ui.Click(forms, "OK"))
                            return false;
                        // The mark is found as the dialog's one control that isn't docked. Single
                        // fails if there are none or several.
                        icon = dialog.Controls.Cast<Control>().Single(c => c.Dock == DockStyle.None);
                        // Shown means visible, wholly inside the client area, and first in the
                        // Controls collection, which in Windows Forms is the front of the z-order.
                        iconShown = icon.Visible && dialog.ClientRectangle.Contains(icon.Bounds) && dialog.Controls.IndexOf(icon) == 0;
                        // Clearing the query starts a new search, and the rows it brings should
                        // clear the mark.
                        dialog.ToolStrip.QueryText = string.Empty;
                        return true;
                    }
                }.Concat(Ui.ChooseMatter("1001-001", "1001-001", "Notat", i => string.Empty,
                (view, forms) =>
                {
                    // New rows clear the mark; OK without a description marks its cell.
                    iconCleared = !icon.Visible;
                    // The description function gives empty text, so this OK is refused and the
                    // first description cell carries the error.
                    Ui.Click(forms, "OK");
                    // Refused means the dialog's form is still among the open forms after the
                    // click.
                    refused = forms.Contains(view.FindForm());
                    var cell = Ui.Find<DataGridView>(view, "Descriptions").Rows[0].Cells[1];
                    descriptionError = cell.ErrorText;
                    cell.Value = "Udkast";
                    return Ui.Click(forms, "OK");
                })).ToArray());

            Assert.True(iconShown);
            Assert.True(iconCleared);
            Assert.True(refused);
            Assert.Equal(Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.DescriptionMissing, descriptionError);
            Assert.Equal("1001-001", matterId);
        }

        [Fact]
        public void FollowUpIsSavedAfterAnotherPickAndTheSizeWithoutThePanels()
        {
            var file = Path.Combine(Ui.TempFolder(), "Rykker.txt");
            File.WriteAllText(file, "rykker");
            string clientId = null, matterId = null;
            int height = 0, reopened = 0;
            var refused = false;
            string employeeError = null;
            ComboBox employees = null;

            Ui.Run(() => Process.Save(null, GetFiles(file), ProgramSaveFile, ref clientId, ref matterId), Ui.ChooseMatter("1000-002", "1000-002", "Notat", i => "Rykker " + i,
                (view, forms) =>
                {
                    // As in ChooseMatter: a late search may have dropped the pick.
                    if (view.TargetGrid.SelectedItem == null)
                        view.TargetGrid.SelectedRowIndex = 0;
                    // The employee list fills only after a matter is picked, so the step waits
                    // until it has items.
                    employees = Ui.Find<ComboBox>(view, "cbbEmployee");
                    if (employees.Items.Count == 0)
                        return false;
                    // This is the form's height with the panel still closed. The reopened dialog
                    // must come back at this size, so the size saved must leave the panel out.
                    height = view.FindForm().Height;
                    Ui.Find<ExpandoButton>(view, "More").PerformClick();
                    Ui.Find<TextBox>(view, "txtDate").Text = "10-03-2027";
                    Ui.Find<TextBox>(view, "txtNote").Text = "Ring til klient";
                    // An employee the list does not hold can't be saved: OK is refused, the box marked.
                    employees.Text = "Ukendt";
                    // OK is clicked with an employee name typed in, not picked from the list.
                    Ui.Click(forms, "OK");
                    refused = forms.Contains(view.FindForm());
                    // The error is read through the appointment view's private error provider, as
                    // in the follow-up test.
                    employeeError = ((ErrorProvider)typeof(AppointmentView).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view.Appointment)).GetError(employees);
                    employees.SelectedItem = employees.Items.Cast<ComboBoxRow>().Single(r => r.Name == "Anne Bech");
                    // Searches for another matter while the follow-up fields hold values. The next
                    // step waits for its single row.
                    view.ToolStrip.QueryText = "1000-001";
                    return true;
                },
                (view, forms) =>
                {
                    var rows = view.TargetGrid.Items.Cast<ITarget<SearchResult>>().ToArray();
                    // Waits until the search has settled on exactly this one matter before
                    // selecting it.
                    if (rows.Length != 1 || rows[0].Item.MatterNo != "1000-001")
                        return false;
                    view.TargetGrid.SelectedRowIndex = 0;
                    return true;
                },
                (view, forms) =>
                {
                    // The pick fills the employee list again; the box still names the employee.
                    if (employees.SelectedItem != null || employees.Items.Count == 0)
                        return false;
                    // Outside Send To and Outlook the pick puts the matter's description in place: it is given again.
                    Ui.Find<DataGridView>(view, "Descriptions").Rows[0].Cells[1].Value = "Rykker";
                    return Ui.Click(forms, "OK");
                }));
            // A second run with the same file only opens the dialog, notes its height and cancels.
            Ui.Run(() => Process.Save(null, GetFiles(file), ProgramSaveFile, ref clientId, ref matterId), forms =>
                {
                    var form = forms.FirstOrDefault(f => Ui.Find<SelectTargetView>(f) != null);
                    reopened = form == null ? 0 : form.Height;
                    return Ui.Click(forms, "Cancel");
                });

            Assert.True(refused);
            Assert.Equal(Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources.NotAnEmployee, employeeError);
            // The follow-up goes to the matter picked last, with the date and note typed before
            // that pick.
            Assert.Contains("Appointment: matter 1000-001, 2027-03-10, employee AB: Ring til klient", m_nav.Journal);
            Assert.Equal(height, reopened);
        }

        [Fact]
        public void CancelGivesNoTarget()
        {
            var dir = Ui.TempFolder();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            // The ids start filled, to show that Cancel sets them to null rather than leaving them
            // as they were.
            string clientId = "1000", matterId = "1000-001";

            Ui.Run(() => Process.Save(null, GetFiles(dir), ProgramSaveFile, ref clientId, ref matterId), forms => Ui.Click(forms, "Cancel"));

            Assert.Null(clientId);
            Assert.Null(matterId);
        }

        /// <summary>
        /// A model whose NAV refuses to register a file.
        /// </summary>
        private class RefusingModel : Model<DirectoryInfo>, IModel<DirectoryInfo>
        {
            /// <summary>
            /// new hides the base SaveFile. Because IModel&lt;DirectoryInfo&gt; is listed again
            /// among the bases, the interface is re-implemented, so calls made through IModel reach
            /// this method.
            /// </summary>
            public new Uri SaveFile(Guid documentId, string clientNo, string matterNo, string file, Guid? masterDocumentId)
            {
                throw new IOException("NAV refused");
            }
        }

        [Fact]
        public void UploadReleasesItsReferenceWhenEjectedOrRefused()
        {
            var file = Path.Combine(Ui.TempFolder(), "Notat.txt");
            File.WriteAllText(file, "notat");
            // A single item built from the file's group, shared by every pass below.
            var item = ItemDescription.FromFiles(GetFiles(file)).Single();
            const string name = "UploadTest";
            // Ejected before the file is registered, then after it.
            foreach (var ejectAfter in new[] { 0, 1 })
            {
                // The last argument to UploadFile is asked whether to eject. With ejectAfter 0,
                // the first question already gets yes. With 1, the first gets no and the second
                // yes.
                var asked = 0;
                // Each pass takes a reference, which UploadFile must let go of however the upload
                // ends.
                RefCounter.AddReference(name);
                var upload = System.Threading.Tasks.Task.Run(() => BaseUploadController.UploadFile(name, new Model<DirectoryInfo>(), ProgramSaveFile, "1000", "1000-001", p => { }, null, item, new MetaData[0], () => asked++ >= ejectAfter));
                // A 20-second limit makes an upload that waits forever after an eject fail the
                // test instead of hanging it.
                Assert.True(upload.Wait(TimeSpan.FromSeconds(20)), "the upload waits after an eject");
                Assert.False(RefCounter.StillReferenced(name));
            }
            RefCounter.AddReference(name);
            // The refusing model throws from SaveFile. The exception must reach the caller, and
            // the reference must still be released.
            Assert.Throws<IOException>(() => BaseUploadController.UploadFile(name, new RefusingModel(), ProgramSaveFile, "1000", "1000-001", p => { }, null, item, new MetaData[0], () => false));
            Assert.False(RefCounter.StillReferenced(name));
        }

        /// <summary>
        /// A model whose search for "Lejekontrakt" is slow.
        /// </summary>
        internal class SlowSearchModel : Model<DirectoryInfo>, IModel<DirectoryInfo>
        {
            /// <summary>
            /// Re-implements the interface in the same way as RefusingModel. The two-second sleep
            /// lets the search for this one text end after a later, faster search.
            /// </summary>
            public new System.Collections.Generic.IEnumerable<SearchResult> FindMatters(Scope scope, string query)
            {
                if (query == "Lejekontrakt")
                    System.Threading.Thread.Sleep(2000);
                return base.FindMatters(scope, query);
            }
        }

        /// <summary>
        /// The user types "Lejekontrakt", and "Inkasso*" after the pause that starts its slow
        /// search; once both searches have ended, the matters shown are kept and the dialog
        /// cancelled.
        /// </summary>
        internal static Func<Form[], bool>[] TypeOnDuringASlowSearch(Control view, IToolStripView bar, ITargetGridView grid, Action<string[]> shown)
        {
            // The value stays MaxValue until the first step types. Now minus MaxValue is a large
            // negative span, below both limits, so the later steps keep waiting until then.
            var typed = DateTime.MaxValue;
            return new Func<Form[], bool>[]
            {
                forms =>
                {
                    if (!forms.Contains(view.FindForm()))
                        return false;
                    // Sets the AllMatters scope, then types the query whose search the model slows
                    // down.
                    bar.ViewState = Scope.AllMatters;
                    bar.QueryText = "Lejekontrakt";
                    typed = DateTime.Now;
                    return true;
                },
                forms =>
                {
                    // One second after the first text, a second query is typed, and its search
                    // isn't slowed.
                    if (DateTime.Now - typed < TimeSpan.FromSeconds(1))
                        return false;
                    bar.QueryText = "Inkasso*";
                    return true;
                },
                forms =>
                {
                    // Four seconds after the first text is taken as enough for both searches to
                    // have ended, the slow one included, before the rows are read.
                    if (DateTime.Now - typed < TimeSpan.FromSeconds(4))
                        return false;
                    shown(grid.Items.Cast<ITarget<SearchResult>>().Select(x => x.Item.MatterNo).ToArray());
                    return Ui.Click(forms, "Cancel");
                }
            };
        }

        [Fact]
        public void AnEarlierSearchEndingLastLeavesTheRowsOfTheLatest()
        {
            var file = Path.Combine(Ui.TempFolder(), "Brev.txt");
            File.WriteAllText(file, "brev");
            string[] shown = null;

            // The view is made here, outside the run, so the steps can reach its tool strip and
            // grid while the controller's dialog is showing.
            using (var view = new SelectTargetView())
                Ui.Run(() =>
                    {
                        // ShowDialog blocks the run until the last step clicks Cancel. The
                        // controller and the form are disposed after that.
                        using (var controller = new SelectTargetController<DirectoryInfo>(new SlowSearchModel { Files = GetFiles(file) }, view))
                        using (var form = controller.CreateForm())
                            form.ShowDialog();
                    }, TypeOnDuringASlowSearch(view, view.ToolStrip, view.TargetGrid, x => shown = x));

            // Only the latest query's matter may be left, not the rows of the slow search that
            // ended last.
            Assert.Equal(new[] { "1000-002" }, shown);
        }

        [Fact]
        public void FailedUploadIsReportedNotSavedAndRetried()
        {
            var dir = Ui.TempFolder();
            var file = Path.Combine(dir, "Notat.txt");
            File.WriteAllText(file, "notat");
            var calls = 0;
            // The first call throws, as a failed disk write would. The second call uploads for
            // real.
            SaveFile failingOnce = (r, s, f, d, url, p) =>
            {
                if (++calls == 1)
                    throw new IOException("disk full");
                Process.Upload(f, url, p);
            };
            string clientId = null, matterId = null;

            // Once the matter is chosen and the first upload has failed, the extra step clicks the
            // Retry button of the form that reports the failure.
            Ui.Run(() => Process.Save(null, GetFiles(file), failingOnce, ref clientId, ref matterId),
                Ui.ChooseMatter("1001", "1001-001", "Notat", i => "Notat " + i).Concat(new Func<Form[], bool>[] { forms => Ui.Click(forms, "Retry") }).ToArray());

            Assert.Equal(2, calls);
            Assert.Equal("1001-001", matterId);
            var journal = m_nav.Journal;
            Assert.Contains("NotSaved: ", journal);
            // The file must be recorded as not saved first, and only after that registered again
            // by the retry.
            Assert.True(journal.LastIndexOf("SavingFile: client 1001, matter 1001-001, file Notat.txt") > journal.IndexOf("NotSaved: "));
        }
    }
}
