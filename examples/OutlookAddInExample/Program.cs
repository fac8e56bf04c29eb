// Example of the Outlook add-in: plays Outlook with one account, two mails in the Inbox (the second
// with an attachment and open in its own window), loads the add-in as Outlook does, shows the
// explorer and the open mail with the add-in's ribbon, and, once the add-in has found the service,
// presses "Journaliser..." for the two selected mails. Start it with outlook.sh.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.VisualStudio.Tools.Office;
using Ralberel.Zalsalor.Repository.MSOutlook;

static class Program
{
    [STAThread]
    static void Main()
    {
        var outlook = new ApplicationClass();
        outlook.AddAccount("Ralberel Advokater", "jens@ralberel.example");
        var inbox = outlook.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
        var first = NewMail(outlook, "Lejekontrakt Hansen", "hansen@example.dk", "Hermed den underskrevne lejekontrakt.");
        var second = NewMail(outlook, "Depositum", "kirsten@example.dk", "Kvittering for depositum vedlagt.");
        var receipt = Path.Combine(Path.GetTempPath(), "Kvittering.txt");
        File.WriteAllText(receipt, "Depositum 30.000 kr. modtaget.");
        second.Attachments.Add(receipt);
        first.Move(inbox);
        second.Move(inbox);
        var explorer = outlook.ActiveExplorer();
        explorer.AddToSelection(first);
        explorer.AddToSelection(second);
        second.Display();

        var addIn = new ThisAddIn();
        IEntryPoint entryPoint = addIn;
        entryPoint.Initialize(new Host(outlook));
        entryPoint.InitializeDataBindings();
        entryPoint.FinishInitialization();

        // Outlook opens the explorer first, then the mail's window.
        var window = Window(explorer.Caption, ((IOfficeEntryPoint)addIn).CreateRibbons(explorer), "TabMail");
        var mailWindow = Window(outlook.ActiveInspector().Caption, ((IOfficeEntryPoint)addIn).CreateRibbons(outlook.ActiveInspector()), "TabReadMessage");
        mailWindow.Controls.Add(new TextBox { Multiline = true, Dock = DockStyle.Fill, ReadOnly = true, Text = second.Body });
        mailWindow.Controls[1].BringToFront();
        var mails = new ListBox { Dock = DockStyle.Fill, SelectionMode = SelectionMode.MultiExtended, DisplayMember = "Subject" };
        mails.Items.AddRange(inbox.Items.Cast<object>().ToArray());
        mails.SelectedItems.Add(first);
        mails.SelectedItems.Add(second);
        mails.SelectedIndexChanged += (s, e) =>
        {
            explorer.ClearSelection();
            foreach (var mail in mails.SelectedItems)
                explorer.AddToSelection(mail);
        };
        window.Controls.Add(mails);
        mails.BringToFront();
        window.Shown += (s, e) => mailWindow.Show(window);

        // The add-in finds the service at its first refresh, three seconds after it loads.
        var press = new Timer { Interval = 5000 };
        press.Tick += (s, e) =>
        {
            press.Stop();
            ((Button)window.Controls.Find("saveToMatter2", true).Single()).PerformClick();
        };
        press.Start();
        System.Windows.Forms.Application.Run(window);
        entryPoint.OnShutdown();
    }

    static MailItem NewMail(ApplicationClass outlook, string subject, string from, string body)
    {
        var mail = (MailItem)outlook.CreateItem(OlItemType.olMailItem);
        mail.Subject = subject;
        mail.SenderEmailAddress = from;
        mail.Body = body;
        mail.Recipients.Add("jens@ralberel.example");
        mail.ReceivedTime = DateTime.Now.AddHours(-1);
        return mail;
    }

    /// <summary>A window of Outlook with the add-in's ribbon tab for it.</summary>
    static Form Window(string caption, System.Collections.Generic.IList<OfficeRibbon> ribbons, string tab)
    {
        var window = new Form { Text = caption, Width = 640, Height = 420 };
        window.Controls.Add(ribbons.SelectMany(r => r.Tabs).First(t => t.ControlId.OfficeId == tab).Control);
        return window;
    }

    /// <summary>Gives the add-in Outlook's Application.</summary>
    sealed class Host : IServiceProvider
    {
        private readonly object m_outlook;

        public Host(object outlook)
        {
            m_outlook = outlook;
        }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(m_outlook) ? m_outlook : null;
        }
    }
}
