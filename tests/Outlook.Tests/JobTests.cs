/*
 * Runs the Outlook add-in end to end. Each test builds a Host with mails and lets Host.Run load
 * the add-in, do the user's job and unload it, while the step functions answer the dialogs that
 * appear. Afterwards it checks the journal and upload folder of the shared NavFixture. All tests
 * sit in the Outlook collection, so xUnit runs them one after another against the same NAV and
 * repository servers. The journal grows across tests, so assertions look for lines with Contains.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

using Ralberel.Zalsalor.Repository.MSOutlook;
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using SendTo.Tests;
using Xunit;

namespace Outlook.Tests
{
    [Collection("Outlook")]
    public class JobTests
    {
        private readonly NavFixture m_nav;

        public JobTests(NavFixture nav)
        {
            m_nav = nav;
        }

        /// <summary>
        /// Send To's dialog as the user fills it for mails; then the error that Mono's feed client
        /// gives is closed: it can't send the feed's two-part request (NotImplementedException).
        /// </summary>
        internal static Func<Form[], bool>[] ChooseMatter(string query, string matterNo)
        {
            // Searches with the query, picks the matter and files under Korrespondance;
            // Ui.ChooseMatter turns this into the step list for Host.Run, ending with OK and then
            // Close.
            return Ui.ChooseMatter(query, matterNo, "Korrespondance", i => "Mail " + i, (view, forms) => Ui.Click(forms, "OK"), (view, forms) => Ui.Click(forms, "Close"));
        }

        [Fact]
        public void FilesTheSelectedMailsToTheMatter()
        {
            var host = new Host();
            var first = host.NewMail("Lejekontrakt Hansen", "hansen@example.dk");
            var second = host.NewMail("Depositum", "kirsten@example.dk", "Kvittering.txt:30.000 kr.");
            // Both mails go to the Inbox and are selected in the explorer, which is what the
            // ribbon's save acts on.
            first.Move(host.Inbox);
            second.Move(host.Inbox);
            host.Outlook.ActiveExplorer().AddToSelection(first);
            host.Outlook.ActiveExplorer().AddToSelection(second);

            host.Run(() =>
            {
                // Waits for the connection first, since until then the save buttons stay disabled.
                host.WaitConnected();
                // Press clicks the ribbon button's control; the dialog then opens and the steps
                // take over.
                Host.Press(host.ExplorerRibbon.SaveToMatter2);
            }, ChooseMatter("Lejekontrakt", "1000-001"));

            var journal = m_nav.Journal;
            Assert.Contains("SavingFile: client 1000, matter 1000-001, file Lejekontrakt Hansen.msg", journal);
            Assert.Contains("SavingFile: client 1000, matter 1000-001, file Depositum.msg", journal);
            // The second mail's sender and the host's user as recipient are recorded with the
            // file.
            Assert.Contains("from 'kirsten@example.dk', to '" + Host.User + "'", journal);
            // The .msg is stored under uploads by client and matter, and its text lists the
            // attachment.
            var uploaded = Directory.GetFiles(Path.Combine(m_nav.OutDir, "uploads", "1000", "1000-001"), "Depositum.msg", SearchOption.AllDirectories).Single();
            Assert.Contains("Attachment: Kvittering.txt", File.ReadAllText(uploaded));
            // After filing, the mail carries the matter number in its Sagsnr user property.
            Assert.Equal("1000-001", first.UserProperties.Find("Sagsnr").Value);
        }

        [Fact]
        public void FilesASentMailAndClearsWhatItCarriedOver()
        {
            var host = new Host();
            var mail = host.NewMail("Svar på tilbud", Host.User);
            mail.Recipients.Add("hansen@example.dk");
            // A matter number already on the mail must be replaced by the one chosen when it is
            // sent.
            mail.UserProperties.Add("Sagsnr", OlUserPropertyType.olText).Value = "9999-001";

            host.Run(() =>
            {
                host.WaitConnected();
                // Sending the mail opens the filing dialog.
                mail.Send();
            }, ChooseMatter("Inkasso", "1000-002"));

            Assert.Contains("SavingFile: client 1000, matter 1000-002, file Svar på tilbud.msg", m_nav.Journal);
            Assert.Equal("1000-002", mail.UserProperties.Find("Sagsnr").Value);
        }

        [Fact]
        public void ChecksInAnAttachmentAsNewVersion()
        {
            var host = new Host();
            var mail = host.NewMail("Rettet kontrakt", "hansen@example.dk", "Lejekontrakt.docx:ny version");
            mail.Move(host.Inbox);
            mail.Display();

            host.Run(() =>
            {
                host.WaitConnected();
                // With the mail open and the add-in connected, the inspector ribbon's import
                // button is enabled.
                Assert.True(host.InspectorRibbon.import1.Enabled);
                Host.Press(host.InspectorRibbon.import1);
            },
            forms =>
            {
                // Returns false until a form with the Query box is open, so the timer tries this
                // step again on its next tick.
                var text = forms.Select(f => Ui.Find<TextBox>(f, "Query")).FirstOrDefault(t => t != null);
                if (text == null)
                    return false;
                text.Text = "Lejekontrakt";
                return Ui.Click(forms, "Search");
            },
            forms =>
            {
                var documents = forms.Select(f => Ui.Find<ListBox>(f, "Documents")).First(l => l != null);
                // Waits until the search has listed at least two documents, then picks the second.
                if (documents.Items.Count < 2)
                    return false;
                documents.SelectedIndex = 1;
                // Column 3 of the first file row takes the check-in comment.
                Ui.Find<DataGridView>(documents.FindForm(), "Files").Rows[0].Cells[3].Value = "Fra mail";
                return Ui.Click(forms, "OK");
            });

            var journal = m_nav.Journal;
            // The second document's ID appears in the CheckInFile line together with the comment
            // entered.
            Assert.Contains("CheckInFile: client 1000, matter 1000-001, document {5B0C2F8E-4D8A-4C5C-9E0B-3F0D6A2E1C01}, comment 'Fra mail'", journal);
            // The attachment's content is uploaded into a folder named after the first part of the
            // document ID.
            Assert.Equal("Lejekontrakt.docx:ny version", File.ReadAllText(Path.Combine(m_nav.OutDir, "uploads", "1000", "1000-001", "5B0C2F8E", "Lejekontrakt.docx")));
        }

        [Fact]
        public void OptionsAreSavedAndTakeEffect()
        {
            // A second account named Privat is added so that it appears in the options list.
            var host = new Host("Privat");
            var mail = host.NewMail("Privat sag", "ven@example.dk");
            // This MAPI property ties the mail to the Privat account; with that account unchecked,
            // the add-in no longer treats the mail as active.
            mail.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E28001E", "0\u0001Privat");
            try
            {
                host.Run(() =>
                {
                    Host.Press(host.ExplorerRibbon.group2.DialogLauncher);
                },
                forms =>
                {
                    var accounts = forms.Select(f => Ui.Find<CheckedListBox>(f, "Accounts")).FirstOrDefault(l => l != null);
                    if (accounts == null)
                        return false;
                    // Unchecks Privat and turns on DisableSentEvents before OK saves the options.
                    accounts.SetItemChecked(accounts.Items.IndexOf("Privat"), false);
                    Ui.Find<CheckBox>(accounts.FindForm(), "DisableSentEvents").Checked = true;
                    return Ui.Click(forms, "OK");
                });

                // A new Host loads the add-in again, so the options have to come from what was
                // saved.
                var again = new Host("Privat");
                var work = again.NewMail("Arbejde", "a@example.dk");
                work.Move(again.Inbox);
                // Sent mails are no longer filed: sending shows no dialog.
                again.Run(() =>
                {
                    Assert.False(again.AddIn.IsActive(mail));
                    Assert.True(again.AddIn.IsActive(work));
                    again.WaitConnected();
                    again.NewMail("Sendt", Host.User).Send();
                });
                // The sent mail was not filed.
                Assert.DoesNotContain("file Sendt.msg", m_nav.Journal);
            }
            finally
            {
                // Deletes the saved options so later tests start from the defaults.
                File.Delete(Path.Combine(Ralberel.Zalsalor.Repository.SendTo.Core.Models.AppData.Directory, "OutlookSettings.bin"));
            }
        }

        [Fact]
        public void ShiftWithTheDialogLauncherShowsTheMailsProperties()
        {
            var host = new Host();
            var mail = host.NewMail("Dump", "hansen@example.dk");
            mail.Move(host.Inbox);
            mail.UserProperties.Add("Klientnr", OlUserPropertyType.olText).Value = "1000";
            mail.Display();
            string report = null;

            host.Run(() =>
            {
                // The user holds Shift in the mail's window and clicks the group's launcher.
                var window = new Form { Text = host.Outlook.ActiveInspector().Caption };
                // The inspector ribbon's tab is placed in a real form, so a window with the
                // inspector's caption exists for xdotool to focus.
                window.Controls.Add(host.InspectorRibbon.tab1.Control);
                window.Show();
                window.Activate();
                var end = DateTime.Now.AddSeconds(10);
                // xdotool focuses that window and holds Shift down; the loop waits up to 10
                // seconds for WinForms to see it in ModifierKeys.
                System.Diagnostics.Process.Start("xdotool", "search --name \"" + window.Text + "\" windowfocus --sync keydown shift").WaitForExit();
                while ((Control.ModifierKeys & Keys.Shift) == 0 && DateTime.Now < end)
                    System.Windows.Forms.Application.DoEvents();
                // With Shift held, the launcher shows a message box of the mail's properties; the
                // last step then cancels the dialog that follows.
                Host.Press(host.InspectorRibbon.group1.DialogLauncher);
                // Shift is released before the window closes, so it does not stay held for later
                // tests.
                System.Diagnostics.Process.Start("xdotool", "keyup shift").WaitForExit();
                window.Close();
            },
            forms =>
            {
                var box = forms.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return false;
                // The message box's type and text field are private, so its text is read by
                // reflection.
                report = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(box);
                box.Close();
                return true;
            },
            forms => Ui.Click(forms, "Cancel"));

            Assert.Contains("PR_SUBJECT:\tDump", report);
            Assert.Contains("PR_SENDER_EMAIL_ADDRESS:\thansen@example.dk", report);
            Assert.Contains("Klientnr:\t1000", report);
        }

        [Fact]
        public void TimerTickConnectsAndMarksMailsFiledByOthers()
        {
            var host = new Host();
            var mail = host.NewMail("Fra modparten", "modpart@example.dk");
            mail.Move(host.Inbox);
            var feed = (Ralberel.Zalsalor.Repository.IArchiveFeed)m_nav.Repository.SingletonInstance;
            // Tells the archive feed, before the add-in starts, that this user's mail was filed on
            // matter 1002-001.
            feed.ArchivedOnMatterv2("1002", "1002-001", new[] { Host.User }, new[] { mail.GetMailId() });

            host.Run(() =>
            {
                // Before connecting, the save button is disabled.
                Assert.False(host.ExplorerRibbon.saveToMatter1.Enabled);
                host.WaitConnected();
                host.Outlook.ActiveExplorer().AddToSelection(mail);
                var end = DateTime.Now.AddSeconds(10);
                // Polls for up to 10 seconds until the add-in sets Sagsnr from the feed, without
                // pumping messages.
                while (mail.UserProperties.Find("Sagsnr") == null && DateTime.Now < end)
                    System.Threading.Thread.Sleep(100);
                // One pump lets pending UI work update the button states.
                System.Windows.Forms.Application.DoEvents();
                Assert.True(host.ExplorerRibbon.SaveToMatter2.Enabled);
            });

            // Both the matter number and the client number from the feed are written to the mail.
            Assert.Equal("1002-001", mail.UserProperties.Find("Sagsnr").Value);
            Assert.Equal("1002", mail.UserProperties.Find("Klientnr").Value);
        }
    }
}
