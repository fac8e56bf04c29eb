/*
 * Drives the Outlook add-in through a Host in the "Outlook" collection and checks when its filing
 * buttons are enabled. The first test saves options that switch the Privat account off. It selects
 * mails one at a time to see which of them enable SaveToMatter2, then sends a mail and reads the
 * NAV fixture's journal. The second test flips Outlook's Exchange connection mode and checks that
 * the explorer and inspector buttons follow it.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Interop.Outlook;
using Ralberel.Zalsalor.Repository.MSOutlook;
using Xunit;

namespace Outlook.Tests
{
    [Collection("Outlook")]
    public class RulesTests
    {
        private readonly NavFixture m_nav;

        public RulesTests(NavFixture nav)
        {
            m_nav = nav;
        }

        [Fact]
        public void MarkedMailsAndMailsOfSwitchedOffAccountsAreNotFiled()
        {
            var options = OptionsModel.Load();
            // The false key switches the Privat account off, so mails tied to that account are not
            // to be filed.
            options.Accounts = new[] { new KeyValuePair<bool, string>(false, "Privat") };
            options.Save();
            try
            {
                var host = new Host("Privat");
                var marked = host.NewMail("Bestyrelse", "b@example.dk");
                marked.BillingInformation = "BST";
                var privat = host.NewMail("Fest", "ven@example.dk");
                // The property value names Privat, the account just switched off, which ties this
                // mail to it.
                privat.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x0E28001E", "0\u0001Privat");
                var work = host.NewMail("Arbejde", "a@example.dk");
                foreach (var mail in new[] { marked, privat, work })
                    mail.Move(host.Inbox);
                var fromNav = host.NewMail("Fra NAV", Host.User);
                fromNav.Mileage = "NAV";

                host.Run(() =>
                {
                    host.WaitConnected();
                    var explorer = host.Outlook.ActiveExplorer();
                    explorer.AddToSelection(marked);
                    explorer.AddToSelection(privat);
                    // Only the marked mail and the Privat mail are selected, and neither may be
                    // filed, so the button stays off; adding the plain mail turns it on.
                    Assert.False(host.ExplorerRibbon.SaveToMatter2.Enabled);
                    explorer.AddToSelection(work);
                    Assert.True(host.ExplorerRibbon.SaveToMatter2.Enabled);
                    // Sent, it is not filed: no dialog opens.
                    fromNav.Send();
                });
                // Had sending filed the mail, the journal would hold a file entry for its .msg.
                Assert.DoesNotContain("file Fra NAV.msg", m_nav.Journal);
            }
            finally
            {
                // Removes the options file saved above, so the switched-off account does not carry
                // into later tests.
                File.Delete(Path.Combine(Ralberel.Zalsalor.Repository.SendTo.Core.Models.AppData.Directory, "OutlookSettings.bin"));
            }
        }

        [Fact]
        public void OfflineDisablesTheButtonsAndOnlineEnablesThemAgain()
        {
            var host = new Host();
            var mail = host.NewMail("Bilag", "hansen@example.dk", "Bilag.pdf:pdf");
            mail.Move(host.Inbox);
            // Display opens the mail in an inspector, whose ribbon buttons the assertions read
            // alongside the explorer's.
            mail.Display();

            host.Run(() =>
            {
                host.WaitConnected();
                var explorer = host.Outlook.ActiveExplorer();
                explorer.AddToSelection(mail);
                Assert.True(host.InspectorRibbon.saveToMatter1.Enabled && host.InspectorRibbon.import1.Enabled && host.ExplorerRibbon.SaveToMatter2.Enabled);

                // Offline, all three buttons in both ribbons must be off; back online with the
                // mail selected again, all of them come back on.
                host.Outlook.ExchangeConnectionMode = OlExchangeConnectionMode.olOffline;
                explorer.ClearSelection();
                Assert.False(host.InspectorRibbon.saveToMatter1.Enabled || host.InspectorRibbon.import1.Enabled || host.ExplorerRibbon.SaveToMatter2.Enabled);

                host.Outlook.ExchangeConnectionMode = OlExchangeConnectionMode.olOnline;
                explorer.AddToSelection(mail);
                Assert.True(host.InspectorRibbon.saveToMatter1.Enabled && host.InspectorRibbon.import1.Enabled && host.ExplorerRibbon.SaveToMatter2.Enabled);
            });
        }
    }
}
