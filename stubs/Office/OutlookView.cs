// Stand-in for the part of Outlook that the NAV client's Outlook view (ClientAddin's UserControl2, OutlookApp)
// calls: a MAPI session over a mailbox of the default folders, Outlook's "Select Folder" dialog, and
// the explorer, which starts on the Inbox and shows its current folder in a window of its own.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderSentMail = 5, olFolderInbox = 6, olFolderContacts = 10 }

    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public partial interface Application
    {
        NameSpace GetNamespace(string Type);
        Explorer ActiveExplorer();
    }

    public partial interface NameSpace
    {
        void Logon([Optional] object Profile, [Optional] object Password, [Optional] object ShowDialog, [Optional] object NewSession);
        void Logoff();
        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
        MAPIFolder PickFolder();
    }

    public partial interface MAPIFolder
    {
        string FolderPath { get; }
        void Display();
    }

    public partial interface Explorer
    {
        MAPIFolder CurrentFolder { get; set; }
    }

    public partial class ApplicationClass
    {
        private static readonly Dictionary<OlDefaultFolders, string> s_defaultFolders = new Dictionary<OlDefaultFolders, string> { { OlDefaultFolders.olFolderInbox, "Inbox" }, { OlDefaultFolders.olFolderSentMail, "Sent Items" }, { OlDefaultFolders.olFolderContacts, "Contacts" } };
        private List<MAPIFolderClass> m_folders;
        private ExplorerClass m_explorer;

        private List<MAPIFolderClass> Folders
        {
            get
            {
                if (m_folders == null)
                    m_folders = new[] { "Inbox", "Drafts", "Sent Items", "Deleted Items", "Outbox", "Contacts" }.Select(n => new MAPIFolderClass(@"\\Mailbox\" + n)).ToList();
                return m_folders;
            }
        }

        public NameSpace GetNamespace(string Type)
        {
            // Type is ignored; Outlook accepts only MAPI.
            return this;
        }

        public Explorer ActiveExplorer()
        {
            // An explorer is made on the first call, where Outlook returns null while no explorer
            // is open.
            if (m_explorer == null)
                m_explorer = new ExplorerClass { CurrentFolder = GetDefaultFolder(OlDefaultFolders.olFolderInbox) };
            return m_explorer;
        }

        public void Logon(object Profile, object Password, object ShowDialog, object NewSession) { }

        public void Logoff() { }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            // Only Inbox, Sent Items and Contacts are known; any other type throws
            // KeyNotFoundException, unlike Outlook.
            return Folders.First(f => f.FolderPath.EndsWith(@"\" + s_defaultFolders[FolderType]));
        }

        /// <summary>Outlook's "Select Folder" dialog; null when the user cancels it.</summary>
        public MAPIFolder PickFolder()
        {
            using (var form = new Form { Text = "Select Folder", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new System.Drawing.Size(300, 200) })
            {
                var list = new ListBox { Dock = DockStyle.Top, Height = 160 };
                list.Items.AddRange(Folders.ToArray());
                list.SelectedIndex = 0;
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Top = 170, Left = 130 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Top = 170, Left = 215 };
                form.Controls.AddRange(new Control[] { list, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? (MAPIFolder)list.SelectedItem : null;
            }
        }

        partial class MAPIFolderClass : MAPIFolder
        {
            public MAPIFolderClass(string path)
            {
                FolderPath = path;
            }

            public string FolderPath { get; private set; }

            /// <summary>Opens the folder in an explorer window.</summary>
            public void Display()
            {
                // Shows an empty form titled with the path, not the folder's items.
                new Form { Text = FolderPath + " - Outlook" }.Show();
            }

            public override string ToString()
            {
                return FolderPath;
            }
        }

        partial class ExplorerClass : Explorer
        {
            public MAPIFolder CurrentFolder { get; set; }
        }
    }
}
