/*
 * Tests the Outlook add-in's mail dialog, Process.FindMatter, by scripting its forms through
 * Ui.Run against the NAV fixture's data. Each step receives the open forms and returns false until
 * the controls it needs are present. In finds the latest control of a type, Dialog finds the form
 * hosting the matter view, and Press clicks a button after the step returns. PickMatter is the
 * shared opening: it searches all matters for a query and selects the single expected row, after
 * which each test adds its own steps. Results are read from the ref arguments and from the
 * RalberelEmailItemProxy the dialog filled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Core.Controllers;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Xunit;

namespace SendTo.Tests
{
    /// <summary>
    /// The mail dialog of the Outlook add-in, Process.FindMatter, against the NAV stand-in.
    /// </summary>
    [Collection("NAV")]
    public class FindMatterTests
    {
        public FindMatterTests(NavFixture nav)
        {
        }

        private static Form Dialog(Form[] forms)
        {
            var view = In<SelectMatterView>(forms);
            return view == null ? null : view.ParentForm;
        }

        /// <summary>
        /// Passes nulls and an empty dictionary for the other arguments; only matterNo and mail
        /// come back to the test.
        /// </summary>
        private static DialogResult FindMatter(ref string matterNo, ref RalberelEmailItemProxy mail)
        {
            return Process.FindMatter<object>(ref matterNo, ref mail, null, null, new Dictionary<string, string>());
        }

        private static T In<T>(Form[] forms) where T : Control
        {
            // LastOrDefault takes the latest form that holds such a control, so a dialog opened on
            // top wins over the form beneath it.
            return forms.Select(f => Ui.Find<T>(f)).LastOrDefault(v => v != null);
        }

        /// <summary>
        /// Clicks after the step, so that a dialog it opens does not hold up the steps.
        /// </summary>
        private static bool Press(Control parent, string name)
        {
            // BeginInvoke queues the click, so a modal dialog it opens does not block the step.
            // Returns false when the parent or the button is missing.
            var button = parent == null ? null : Ui.Find<Button>(parent, name);
            if (button != null)
                button.BeginInvoke((Action)button.PerformClick);
            return button != null;
        }

        /// <summary>
        /// Searches the query, then picks the one row of matterNo.
        /// </summary>
        private static Func<Form[], bool>[] PickMatter(string query, string matterNo)
        {
            return new Func<Form[], bool>[]
            {
                forms =>
                {
                    var view = In<SelectMatterView>(forms);
                    // Waits until the grid shows its first rows, then switches to all matters and
                    // enters the query.
                    if (view == null || view.TargetGrid.Items.Any() == false)
                        return false;
                    view.ToolStrip.ViewState = Scope.AllMatters;
                    view.ToolStrip.QueryText = query;
                    return true;
                },
                forms =>
                {
                    var view = In<SelectMatterView>(forms);
                    var rows = view.TargetGrid.Items.Cast<Target>().ToArray();
                    // Waits until the search leaves exactly one row and that row is matterNo, then
                    // selects row 0.
                    if (rows.Length != 1 || rows[0].Item.MatterNo != matterNo)
                        return false;
                    view.TargetGrid.SelectedRowIndex = 0;
                    return true;
                }
            };
        }

        [Fact]
        public void AnEarlierSearchEndingLastLeavesTheRowsOfTheLatest()
        {
            string[] shown = null;

            using (var view = new SelectMatterView())
                Ui.Run(() =>
                    {
                        using (var controller = new SelectMatterController<DirectoryInfo>(new SendJobTests.SlowSearchModel(), view))
                        using (var form = controller.CreateForm())
                            form.ShowDialog();
                    }, SendJobTests.TypeOnDuringASlowSearch(view, view.ToolStrip, view.TargetGrid, x => shown = x));

            // The slow search started earlier finishes last, yet the grid keeps the rows of the
            // later search, 1000-002.
            Assert.Equal(new[] { "1000-002" }, shown);
        }

        [Fact]
        public void MailToMatterWithRecipientAndPdfAttachment()
        {
            string matterNo = null;
            var mail = new RalberelEmailItemProxy();
            var result = DialogResult.None;
            var steps = PickMatter("1000-001", "1000-001").Concat(new Func<Form[], bool>[]
            {
                forms => Press(In<SelectMatterView>(forms), "bntTo"),
                forms =>
                {
                    // Waits for the recipients list to fill, selects the wanted name and adds it
                    // with the view's own bntTo. The next step's OK closes the view.
                    var view = In<AddRecipientsView>(forms);
                    var list = view == null ? null : Ui.Find<ListView>(view, "lvRecipients");
                    if (list == null || list.Items.Count == 0)
                        return false;
                    list.Items.Cast<ListViewItem>().First(i => i.Text == "Hansen Byg ApS").Selected = true;
                    return Press(view, "bntTo");
                },
                forms => Press(In<AddRecipientsView>(forms).ParentForm, "OK"),
                forms => In<AddRecipientsView>(forms) == null && Press(In<SelectMatterView>(forms), "bntAttachments"),
                forms =>
                {
                    // Marks the Lejekontrakt row both to attach and to convert, then clicks
                    // Convert through BeginInvoke. The following step waits until a link ends in
                    // .pdf before pressing OK.
                    var view = In<SelectDocumentView>(forms);
                    var tree = view == null ? null : Ui.Find<DataGridView>(view, "Tree");
                    var row = tree == null ? null : tree.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => (r.Cells["colTitle"].Value as string) == "Lejekontrakt");
                    if (row == null)
                        return false;
                    row.Cells["TreeGridViewColumnSelected"].Value = true;
                    row.Cells["colConvert"].Value = true;
                    view.BeginInvoke((Action)Ui.Find<ToolStrip>(view).Items["Convert"].PerformClick);
                    return true;
                },
                forms =>
                {
                    var view = In<SelectDocumentView>(forms);
                    var tree = Ui.Find<DataGridView>(view, "Tree");
                    if (!tree.Rows.Cast<DataGridViewRow>().Any(r => ((r.Cells["colLink"].Value as string) ?? "").EndsWith(".pdf")))
                        return false;
                    return Press(view.ParentForm, "OK");
                },
                forms => In<SelectDocumentView>(forms) == null && Press(In<SelectMatterView>(forms).ParentForm, "OK")
            }).ToArray();

            Ui.Run(() => result = FindMatter(ref matterNo, ref mail), steps);

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("1000-001", matterNo);
            // The subject joins the matter number and the matter title with " - ".
            Assert.Equal("1000-001 - Lejekontrakt Vestergade 12", mail.EmailSubject);
            Assert.Contains("post@hansenbyg.example", mail.RecipientsTo.Select(x => x.Trim()));
            var attachment = mail.Attachments.Single();
            Assert.Equal(".pdf", Path.GetExtension(attachment.FileNameUri));
            // The converted attachment is a .pdf that exists on disk.
            Assert.True(File.Exists(attachment.FileNameUri));
        }

        /// <summary>
        /// A mail's recipient comes back once, and no empty ones; with no recipient picked the subject
        /// comes from the picked matter, and the dialog's bounds are kept for the next time; Cancel
        /// gives back no matter.
        /// </summary>
        [Fact]
        public void PickedMatterNamesTheSubject_BoundsComeBack_CancelGivesNoMatter()
        {
            string matterNo = null;
            var mail = new RalberelEmailItemProxy();
            mail.RecipientsTo.Add("post@hansenbyg.example");
            // Set on the dialog before OK in the first run; the second run reads the bounds it
            // opens with and compares them to these.
            var bounds = new System.Drawing.Rectangle(12, 14, 420, 400);
            Ui.Run(() => FindMatter(ref matterNo, ref mail), PickMatter("Inkasso*", "1000-002").Concat(new Func<Form[], bool>[]
            {
                forms =>
                {
                    Dialog(forms).Bounds = bounds;
                    return Press(Dialog(forms), "OK");
                }
            }).ToArray());
            Assert.Equal("1000-002", matterNo);
            Assert.Equal("1000-002 - Inkasso faktura 4711", mail.EmailSubject);
            // The address set before the dialog is still there exactly once, and CC gets no
            // entries.
            Assert.Equal(new[] { "post@hansenbyg.example" }, mail.RecipientsTo);
            Assert.Empty(mail.RecipientsCC);

            string cancelled = null;
            var shown = System.Drawing.Rectangle.Empty;
            mail = new RalberelEmailItemProxy();
            Ui.Run(() => FindMatter(ref cancelled, ref mail), PickMatter("1001-001", "1001-001").Concat(new Func<Form[], bool>[]
            {
                forms =>
                {
                    shown = Dialog(forms).Bounds;
                    return Press(Dialog(forms), "Cancel");
                }
            }).ToArray());
            // Cancel returns no matter even though a row was selected, and the dialog opened at
            // the bounds saved by the first run.
            Assert.Null(cancelled);
            Assert.Equal(bounds, shown);
        }

        /// <summary>
        /// Of two attachments with one name, the one whose remove icon is clicked leaves the mail.
        /// </summary>
        [Fact]
        public void RemovedAttachmentIsTheOneClicked()
        {
            string matterNo = null;
            var mail = new RalberelEmailItemProxy();
            // Both attachments have the same caption and file name in different temp folders, so
            // only the instance tells them apart.
            foreach (var dir in new[] { Ui.TempFolder(), Ui.TempFolder() })
                mail.Attachments.Add(new RalberelAttachment { Caption = "Bilag", FileNameUri = Path.Combine(dir, "Bilag.txt") });
            var kept = mail.Attachments[0];
            Ui.Run(() => FindMatter(ref matterNo, ref mail), PickMatter("1000-001", "1000-001").Concat(new Func<Form[], bool>[]
            {
                forms =>
                {
                    var icon = Ui.Find<PictureBox>(mail.Attachments[1].UIObject);
                    // OnClick is protected on Control, so reflection invokes it on the second
                    // attachment's PictureBox, acting as a click on its remove icon.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(icon, new object[] { EventArgs.Empty });
                    return Press(Dialog(forms), "OK");
                }
            }).ToArray());
            // Same compares identity: the first instance must be the one left.
            Assert.Same(kept, mail.Attachments.Single());
        }

        /// <summary>
        /// Asked for the company, the dialog lists NAV's companies with the active one marked; the
        /// one picked becomes the company searched, and the attachments it clears leave the mail.
        /// </summary>
        [Fact]
        public void CompanyListMarksTheActiveCompany_PickedOneIsSearched()
        {
            // Picking a company changes this base address, so it is saved here and restored in
            // finally for later tests.
            var address = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Channel.m_NavBaseAddress;
            string marked = null, matterNo = null, caption = null;
            var mail = new RalberelEmailItemProxy();
            mail.Attachments.Add(new RalberelAttachment { Caption = "Bilag", FileNameUri = Path.Combine(Ui.TempFolder(), "Bilag.txt") });
            var attached = -1;
            try
            {
                // Take(1) keeps only PickMatter's first step, which enters the "*" query; the
                // company view is opened instead of selecting a row.
                Ui.Run(() => FindMatter(ref matterNo, ref mail), PickMatter("*", "1000-001").Take(1).Concat(new Func<Form[], bool>[]
                {
                    forms =>
                    {
                        var view = In<SelectMatterView>(forms);
                        view.BeginInvoke((Action)view.ToolStrip.ShowCompanyView);
                        return true;
                    },
                    forms =>
                    {
                        var list = forms.Select(f => Ui.Find<ListView>(f, "ListViewCompanies")).FirstOrDefault(l => l != null);
                        if (list == null || list.Items.Count == 0)
                            return false;
                        // Records which companies are selected when the list first shows, which is
                        // how the active one is marked. The test company is then picked and OK
                        // pressed.
                        marked = string.Join(",", list.SelectedItems.Cast<ListViewItem>().Select(x => x.Text));
                        list.Items.Cast<ListViewItem>().Single(x => x.Text == "Ralberel Test").Selected = true;
                        return Press(list.FindForm(), "OK");
                    },
                    forms =>
                    {
                        // Waits for the company view to close before reading the dialog's caption
                        // and attachment count, then cancels.
                        if (forms.Any(f => Ui.Find<CompanyView>(f) != null))
                            return false;
                        caption = Dialog(forms).Text;
                        attached = In<SelectMatterView>(forms).MailItem.Attachments.Count;
                        return Press(Dialog(forms), "Cancel");
                    }
                }).ToArray());
                // After the company change, the attachment added before the run is gone and the
                // caption names the new company. The base address ends with that name as a path
                // segment, its space encoded as %20.
                Assert.Equal("Ralberel Advokater", marked);
                Assert.Equal(0, attached);
                Assert.EndsWith("Ralberel Test", caption);
                Assert.EndsWith("/Ralberel%20Test/", Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Channel.m_NavBaseAddress);
            }
            finally
            {
                Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Channel.ChangeBaseAddress(address, "", "", "", false, "");
            }
        }
    }
}
