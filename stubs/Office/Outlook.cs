// Stand-in for Microsoft.Office.Interop.Outlook: the Outlook that the Send To core's converter opens mails (.msg)
// with, and the Outlook that the Outlook add-in runs in. An opened mail's subject is its file name and
// its body is empty; a mail made here is saved as a text .msg of its headers and body. The host that
// plays Outlook adds accounts, places mails in folders (Move), selects them in the explorer
// (AddToSelection), opens them (Display) and sends them (Send). There are no command bars.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType { olMSG = 3, olHTML = 5 }
    public enum OlInspectorClose { olSave = 0, olDiscard = 1 }
    public enum OlItemType { olMailItem = 0, olContactItem = 2 }
    public enum OlAttachmentType { olByValue = 1, olByReference = 4 }
    public enum OlUserPropertyType { olText = 1, olDateTime = 5 }
    public enum OlAddressEntryUserType { olExchangeUserAddressEntry = 0, olExchangeRemoteUserAddressEntry = 5, olSmtpAddressEntry = 30 }
    public enum OlExchangeConnectionMode { olNoExchange = 0, olOffline = 100, olCachedOffline = 200, olDisconnected = 300, olCachedDisconnected = 400, olCachedConnectedHeaders = 500, olCachedConnectedDrizzle = 600, olCachedConnectedFull = 700, olOnline = 800 }

    public delegate void ApplicationEvents_11_ItemSendEventHandler(object Item, ref bool Cancel);
    public delegate void ApplicationEvents_11_ItemContextMenuDisplayEventHandler(CommandBar CommandBar, Selection Selection);
    public delegate void ApplicationEvents_11_AttachmentContextMenuDisplayEventHandler(CommandBar CommandBar, AttachmentSelection Attachments);
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();

    public partial interface Application
    {
        NameSpace Session { get; }
        string Version { get; }
        LanguageSettings LanguageSettings { get; }
        Inspector ActiveInspector();
        object ActiveWindow();
        object CreateItem(OlItemType ItemType);
        void Quit();
        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ItemContextMenuDisplay;
        event ApplicationEvents_11_AttachmentContextMenuDisplayEventHandler AttachmentContextMenuDisplay;
    }

    public partial interface NameSpace
    {
        OlExchangeConnectionMode ExchangeConnectionMode { get; }
        Accounts Accounts { get; }
        Recipient CurrentUser { get; }
        object OpenSharedItem(string Path);
    }

    public partial interface MAPIFolder
    {
        Items Items { get; }
    }

    public partial interface Explorer
    {
        string Caption { get; }
        Selection Selection { get; }
        CommandBars CommandBars { get; }
        void AddToSelection(object Item);
        void ClearSelection();
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
    }

    public interface Inspector
    {
        string Caption { get; }
        object CurrentItem { get; }
    }

    public interface Selection : IEnumerable { int Count { get; } }
    public interface AttachmentSelection : IEnumerable { int Count { get; } }
    public interface Accounts : IEnumerable { int Count { get; } }
    public interface Account { string DisplayName { get; } string SmtpAddress { get; } }

    public interface Items : IEnumerable
    {
        int Count { get; }
        object Find(string Filter);
        object Add([Optional] object Type);
        event ItemsEvents_ItemAddEventHandler ItemAdd;
    }

    public interface ContactItem
    {
        string LastName { get; set; }
        string FileAs { get; set; }
        string BillingInformation { get; set; }
        void Save();
    }

    public interface MailItem
    {
        string Subject { get; set; }
        string Body { get; set; }
        string To { get; }
        string SenderName { get; set; }
        string SenderEmailAddress { get; set; }
        string SenderEmailType { get; }
        AddressEntry Sender { get; }
        DateTime SentOn { get; }
        DateTime ReceivedTime { get; set; }
        string BillingInformation { get; set; }
        string Mileage { get; set; }
        Attachments Attachments { get; }
        Recipients Recipients { get; }
        UserProperties UserProperties { get; }
        PropertyAccessor PropertyAccessor { get; }
        void SaveAs(string Path, object Type = null);
        void Save();
        void Display();
        void Send();
        object Move(MAPIFolder DestFldr);
        void Close(OlInspectorClose SaveMode);
    }

    public interface Attachments : IEnumerable
    {
        int Count { get; }
        Attachment Add(object Source);
    }

    public interface Attachment
    {
        string FileName { get; }
        OlAttachmentType Type { get; }
        object Parent { get; }
        void SaveAsFile(string Path);
    }

    public interface Recipients : IEnumerable
    {
        int Count { get; }
        Recipient Add(string Name);
    }

    public interface Recipient
    {
        string Name { get; }
        string Address { get; }
        AddressEntry AddressEntry { get; }
        PropertyAccessor PropertyAccessor { get; }
    }

    public interface AddressEntry
    {
        string Address { get; }
        OlAddressEntryUserType AddressEntryUserType { get; }
        ExchangeUser GetExchangeUser();
        PropertyAccessor PropertyAccessor { get; }
    }

    public interface ExchangeUser { string PrimarySmtpAddress { get; } }

    public interface UserProperties : IEnumerable
    {
        int Count { get; }
        UserProperty Find(string Name, [Optional] object Custom);
        UserProperty Add(string Name, OlUserPropertyType Type, [Optional] object AddToFolderFields, [Optional] object DisplayFormat);
        void Remove(int Index);
    }

    public interface UserProperty
    {
        string Name { get; }
        object Value { get; set; }
    }

    public interface PropertyAccessor
    {
        object GetProperty(string SchemaName);
        void SetProperty(string SchemaName, object Value);
        string BinaryToString(object Value);
    }

    public partial class ApplicationClass : Application, NameSpace, LanguageSettings
    {
        private readonly List<Account> m_accounts = new List<Account>();
        private Inspector m_inspector;

        public ApplicationClass()
        {
            // The version is fixed here, where Outlook reports the installed build; language and
            // connection mode also start at set values that callers may overwrite.
            Version = "14.0.0.7015";
            LanguageID = 1033;
            ExchangeConnectionMode = OlExchangeConnectionMode.olCachedConnectedFull;
        }

        public NameSpace Session { get { return this; } }
        public string Version { get; set; }
        public int LanguageID { get; set; }
        public OlExchangeConnectionMode ExchangeConnectionMode { get; set; }
        public LanguageSettings LanguageSettings { get { return this; } }
        public Accounts Accounts { get { return new Collection<Account>(m_accounts); } }
        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;
        public event ApplicationEvents_11_ItemContextMenuDisplayEventHandler ItemContextMenuDisplay;
        public event ApplicationEvents_11_AttachmentContextMenuDisplayEventHandler AttachmentContextMenuDisplay;

        /// <summary>The first account's owner is the current user.</summary>
        public void AddAccount(string displayName, string smtpAddress)
        {
            m_accounts.Add(new AccountClass { DisplayName = displayName, SmtpAddress = smtpAddress });
        }

        public Recipient CurrentUser
        {
            // The current user here is the first added account's SMTP address, or null while no
            // account is added, and its Name is that address rather than a display name as in
            // Outlook.
            get { return m_accounts.Count == 0 ? null : new RecipientClass(m_accounts[0].SmtpAddress); }
        }

        public int get_LanguageID(MsoAppLanguageID Id)
        {
            return LanguageID;
        }

        public Inspector ActiveInspector()
        {
            return m_inspector;
        }

        /// <summary>The open mail's window, else the explorer.</summary>
        public object ActiveWindow()
        {
            return (object)m_inspector ?? ActiveExplorer();
        }

        public object CreateItem(OlItemType ItemType)
        {
            // Only mails are created here; Outlook creates each item type.
            if (ItemType != OlItemType.olMailItem)
                throw new NotSupportedException("Outlook stand-in: only mails are created");
            return new MailItemClass(this, null);
        }

        public object OpenSharedItem(string Path)
        {
            if (!File.Exists(Path))
                throw new FileNotFoundException("Outlook can't open the item", Path);
            // The file is not read. The subject comes from the file name and the body is empty,
            // where Outlook loads both from the .msg.
            return new MailItemClass(this, Path) { Subject = System.IO.Path.GetFileNameWithoutExtension(Path), Body = "" };
        }

        public void Quit() { }

        internal void Open(MailItemClass mail, bool open)
        {
            // Only one inspector is tracked, so displaying a second mail replaces the first,
            // whereas Outlook keeps an inspector for each open item.
            if (open)
                m_inspector = new InspectorClass { CurrentItem = mail };
            else if (m_inspector != null && m_inspector.CurrentItem == mail)
                m_inspector = null;
        }

        /// <summary>Raises ItemSend; false when a handler cancels the sending.</summary>
        internal bool OnItemSend(MailItem mail)
        {
            var cancel = false;
            var handler = ItemSend;
            if (handler != null)
                handler(mail, ref cancel);
            return !cancel;
        }

        partial class MAPIFolderClass
        {
            private readonly ItemsClass m_items = new ItemsClass();

            public Items Items { get { return m_items; } }
        }

        partial class ExplorerClass
        {
            private readonly List<object> m_selection = new List<object>();

            public string Caption { get { return CurrentFolder.FolderPath.Substring(CurrentFolder.FolderPath.LastIndexOf('\\') + 1) + " - Outlook"; } }
            public Selection Selection { get { return new Collection<object>(m_selection.ToArray()); } }
            /// <summary>
            /// Throws, where Outlook returns the explorer's command bar collection.
            /// </summary>
            public CommandBars CommandBars { get { throw new NotSupportedException("Outlook stand-in: no command bars, the ribbon shows the add-in's buttons"); } }
            public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

            public void AddToSelection(object Item)
            {
                // Any object is accepted, repeats included; Outlook selects only items in the
                // explorer's current folder.
                m_selection.Add(Item);
                SelectionChange?.Invoke();
            }

            public void ClearSelection()
            {
                m_selection.Clear();
                SelectionChange?.Invoke();
            }
        }

        class InspectorClass : Inspector
        {
            public object CurrentItem { get; set; }
            public string Caption { get { return ((MailItem)CurrentItem).Subject + " - Message"; } }
        }
    }

    /// <summary>
    /// A read-only list of Outlook objects.
    /// </summary>
    class Collection<T> : Selection, Accounts, IEnumerable<T>
    {
        private readonly IList<T> m_items;

        public Collection(IList<T> items)
        {
            m_items = items;
        }

        public int Count { get { return m_items.Count; } }
        public IEnumerator<T> GetEnumerator() { return m_items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    class AccountClass : Account
    {
        public string DisplayName { get; set; }
        public string SmtpAddress { get; set; }
    }

    /// <summary>
    /// The items of a folder; Find knows the filter "[Property]='value'".
    /// </summary>
    class ItemsClass : Collection<object>, Items
    {
        private readonly List<object> m_list;

        public ItemsClass() : this(new List<object>()) { }

        private ItemsClass(List<object> list) : base(list)
        {
            m_list = list;
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        public object Find(string Filter)
        {
            // Only a single [Property]='value' condition is understood. It is matched
            // case-sensitively against a .NET property of the item, so a non-string property never
            // matches; Outlook's filters also take AND, OR and other operators.
            var match = Regex.Match(Filter, @"^\[(\w+)\]\s*=\s*'(.*)'$");
            if (!match.Success)
                throw new COMException("Cannot parse condition: " + Filter);
            return m_list.FirstOrDefault(i =>
            {
                var property = i.GetType().GetProperty(match.Groups[1].Value);
                return property != null && match.Groups[2].Value.Equals(property.GetValue(i));
            });
        }

        public object Add(object Type)
        {
            // Folders here take only new contacts; Outlook's Items.Add creates any item type.
            if (!(Type is OlItemType) || (OlItemType)Type != OlItemType.olContactItem)
                throw new NotSupportedException("Outlook stand-in: only contacts are added to a folder; mails are moved there");
            return Insert(new ContactItemClass());
        }

        internal object Insert(object item)
        {
            m_list.Add(item);
            ItemAdd?.Invoke(item);
            return item;
        }

        internal void Remove(object item)
        {
            m_list.Remove(item);
        }
    }

    class ContactItemClass : ContactItem
    {
        public string LastName { get; set; }
        public string FileAs { get; set; }
        public string BillingInformation { get; set; }
        public void Save() { }
    }

    /// <summary>
    /// A mail; its MAPI properties, the typed ones among them, are kept in its property accessor.
    /// </summary>
    public class MailItemClass : MailItem
    {
        private const string PR_SUBJECT = "http://schemas.microsoft.com/mapi/proptag/0x0037001E";
        private const string PR_CLIENT_SUBMIT_TIME = "http://schemas.microsoft.com/mapi/proptag/0x00390040";
        private const string PR_DELIVERY_TIME = "http://schemas.microsoft.com/mapi/proptag/0x0E060040";
        private const string PR_SENDER_NAME = "http://schemas.microsoft.com/mapi/proptag/0x0C1A001E";
        private const string PR_SENDER_EMAIL_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x0C1F001E";
        private const string PR_DISPLAY_TO = "http://schemas.microsoft.com/mapi/proptag/0x0E04001E";
        private const string PR_INTERNET_MESSAGE_ID = "http://schemas.microsoft.com/mapi/proptag/0x1035001E";
        private const string PR_PRIMARY_SEND_ACCT = "http://schemas.microsoft.com/mapi/proptag/0x0E28001E";

        private readonly ApplicationClass m_application;
        private readonly string m_fileName;
        private readonly PropertyAccessorClass m_properties = new PropertyAccessorClass();
        private readonly List<object> m_attachments = new List<object>();
        private readonly List<object> m_recipients = new List<object>();
        private readonly UserPropertiesClass m_userProperties = new UserPropertiesClass();
        private ItemsClass m_folder;

        internal MailItemClass(ApplicationClass application, string fileName)
        {
            m_application = application;
            m_fileName = fileName;
            m_properties.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x001A001E", "IPM.Note");
            m_properties.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x300B0102", Guid.NewGuid().ToByteArray());
            Body = string.Empty;
        }

        public string Subject { get { return (string)Get(PR_SUBJECT); } set { m_properties.SetProperty(PR_SUBJECT, value); } }
        public string Body { get; set; }
        public string SenderName { get { return (string)Get(PR_SENDER_NAME); } set { m_properties.SetProperty(PR_SENDER_NAME, value); } }
        public string SenderEmailAddress { get { return (string)Get(PR_SENDER_EMAIL_ADDRESS); } set { m_properties.SetProperty(PR_SENDER_EMAIL_ADDRESS, value); } }
        /// <summary>
        /// Always SMTP, where Outlook gives EX for an Exchange sender.
        /// </summary>
        public string SenderEmailType { get { return "SMTP"; } }
        public AddressEntry Sender { get { return SenderEmailAddress == null ? null : new RecipientClass(SenderEmailAddress).AddressEntry; } }
        public DateTime SentOn { get { return (DateTime)(Get(PR_CLIENT_SUBMIT_TIME) ?? DateTime.MinValue); } set { m_properties.SetProperty(PR_CLIENT_SUBMIT_TIME, value); } }
        /// <summary>
        /// ReceivedTime is read-only in Outlook; setting it here also fills SentOn while that is
        /// unset.
        /// </summary>
        public DateTime ReceivedTime { get { return (DateTime)(Get(PR_DELIVERY_TIME) ?? DateTime.MinValue); } set { m_properties.SetProperty(PR_DELIVERY_TIME, value); if (Get(PR_CLIENT_SUBMIT_TIME) == null) SentOn = value; } }
        public string BillingInformation { get; set; }
        public string Mileage { get; set; }
        public Attachments Attachments { get { return new AttachmentsClass(this, m_attachments); } }
        public Recipients Recipients { get { return new RecipientsClass(this, m_recipients); } }
        public UserProperties UserProperties { get { return m_userProperties; } }
        public PropertyAccessor PropertyAccessor { get { return m_properties; } }

        /// <summary>The recipients' names, as Outlook shows them.</summary>
        public string To
        {
            get { return string.Join("; ", m_recipients.Cast<Recipient>().Select(r => r.Name)); }
        }

        private object Get(string property)
        {
            object value;
            return m_properties.Values.TryGetValue(property, out value) ? value : null;
        }

        /// <summary>
        /// An HTML save writes only the subject and body. Otherwise an opened mail's file is
        /// copied, and a created mail becomes plain text of its headers and body instead of
        /// Outlook's compound .msg format; any other Type acts as olMSG.
        /// </summary>
        public void SaveAs(string Path, object Type)
        {
            if (Type is OlSaveAsType && (OlSaveAsType)Type == OlSaveAsType.olHTML)
                File.WriteAllText(Path, "<html><body><h1>" + WebUtility.HtmlEncode(Subject) + "</h1><pre>" + WebUtility.HtmlEncode(Body) + "</pre></body></html>");
            else if (m_fileName != null)
                File.Copy(m_fileName, Path, true);
            else
            {
                var text = new StringBuilder();
                text.AppendLine("From: " + SenderName + " <" + SenderEmailAddress + ">");
                text.AppendLine("To: " + To);
                text.AppendLine("Subject: " + Subject);
                text.AppendLine("Date: " + SentOn.ToString("R"));
                foreach (Attachment attachment in m_attachments)
                    text.AppendLine("Attachment: " + attachment.FileName);
                text.AppendLine();
                text.Append(Body);
                File.WriteAllText(Path, text.ToString());
            }
        }

        /// <summary>
        /// Does nothing, where Outlook saves the item.
        /// </summary>
        public void Save() { }

        /// <summary>Opens the mail in an inspector, which becomes the active one.</summary>
        public void Display()
        {
            m_application.Open(this, true);
        }

        public void Close(OlInspectorClose SaveMode)
        {
            // SaveMode is ignored; closing only drops the inspector.
            m_application.Open(this, false);
        }

        /// <summary>Sends the mail from the current user, unless an ItemSend handler cancels it, and files it in Sent Items.</summary>
        public void Send()
        {
            // No transport runs. Unless a handler cancels, the mail takes the current user's
            // address and the current time and goes straight to Sent Items, where Outlook sends it
            // through the Outbox.
            if (!m_application.OnItemSend(this))
                return;
            m_application.Open(this, false);
            SenderEmailAddress = m_application.CurrentUser.Address;
            ReceivedTime = SentOn = DateTime.Now;
            Move(m_application.GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
        }

        /// <summary>Files the mail in a folder; a mail that came through no account yet is the first account's, with a message id.</summary>
        public object Move(MAPIFolder DestFldr)
        {
            // The account and message id are set here on a first move; the return value is this
            // same object.
            var account = m_application.Accounts.Cast<Account>().FirstOrDefault();
            if (Get(PR_PRIMARY_SEND_ACCT) == null && account != null)
                m_properties.SetProperty(PR_PRIMARY_SEND_ACCT, "0\u0001" + account.DisplayName);
            if (Get(PR_INTERNET_MESSAGE_ID) == null)
                m_properties.SetProperty(PR_INTERNET_MESSAGE_ID, "<" + Guid.NewGuid().ToString("N") + "@example.dk>");
            if (m_folder != null)
                m_folder.Remove(this);
            m_folder = (ItemsClass)DestFldr.Items;
            return m_folder.Insert(this);
        }
    }

    class AttachmentsClass : Collection<object>, Attachments
    {
        private readonly MailItem m_mail;
        private readonly List<object> m_list;

        public AttachmentsClass(MailItem mail, List<object> list) : base(list)
        {
            m_mail = mail;
            m_list = list;
        }

        /// <summary>Attaches a copy of the file.</summary>
        public Attachment Add(object Source)
        {
            // Source must be a file path, read whole at once; Outlook also takes an Outlook item
            // as Source.
            var attachment = new AttachmentClass { FileName = Path.GetFileName((string)Source), Parent = m_mail, Content = File.ReadAllBytes((string)Source) };
            m_list.Add(attachment);
            return attachment;
        }
    }

    class AttachmentClass : Attachment
    {
        public byte[] Content;
        public string FileName { get; set; }
        /// <summary>
        /// Always by value, where Outlook reports each attachment's own type.
        /// </summary>
        public OlAttachmentType Type { get { return OlAttachmentType.olByValue; } }
        public object Parent { get; set; }

        public void SaveAsFile(string Path)
        {
            File.WriteAllBytes(Path, Content);
        }
    }

    class RecipientsClass : Collection<object>, Recipients
    {
        private readonly List<object> m_list;

        public RecipientsClass(MailItem mail, List<object> list) : base(list)
        {
            m_list = list;
        }

        public Recipient Add(string Name)
        {
            // The name is kept as the address without being resolved; Outlook resolves a name
            // against the address book.
            var recipient = new RecipientClass(Name);
            m_list.Add(recipient);
            return recipient;
        }
    }

    /// <summary>An Internet (SMTP) address; the stand-in knows no Exchange users.</summary>
    class RecipientClass : Recipient, AddressEntry
    {
        private const string PR_SMTP_ADDRESS = "http://schemas.microsoft.com/mapi/proptag/0x39FE001E";
        private readonly PropertyAccessorClass m_properties = new PropertyAccessorClass();

        public RecipientClass(string address)
        {
            Address = address;
            m_properties.SetProperty(PR_SMTP_ADDRESS, address);
        }

        public string Name { get { return Address; } }
        public string Address { get; private set; }
        public AddressEntry AddressEntry { get { return this; } }
        public OlAddressEntryUserType AddressEntryUserType { get { return OlAddressEntryUserType.olSmtpAddressEntry; } }
        public PropertyAccessor PropertyAccessor { get { return m_properties; } }
        public ExchangeUser GetExchangeUser() { return null; }
    }

    class UserPropertiesClass : Collection<object>, UserProperties
    {
        private readonly List<object> m_list;

        public UserPropertiesClass() : this(new List<object>()) { }

        private UserPropertiesClass(List<object> list) : base(list)
        {
            m_list = list;
        }

        public UserProperty Find(string Name, object Custom)
        {
            return m_list.Cast<UserProperty>().FirstOrDefault(p => p.Name == Name);
        }

        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields, object DisplayFormat)
        {
            var property = Find(Name, null);
            if (property == null)
                m_list.Add(property = new UserPropertyClass { Name = Name });
            return property;
        }

        /// <summary>Index counts from 1, as in Outlook.</summary>
        public void Remove(int Index)
        {
            m_list.RemoveAt(Index - 1);
        }
    }

    class UserPropertyClass : UserProperty
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    class PropertyAccessorClass : PropertyAccessor
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        /// <summary>A property the item doesn't have throws, as Outlook does (MAPI_E_NOT_FOUND).</summary>
        public object GetProperty(string SchemaName)
        {
            object value;
            if (!Values.TryGetValue(SchemaName, out value))
                throw new COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.", unchecked((int)0x8004010F));
            return value;
        }

        public void SetProperty(string SchemaName, object Value)
        {
            Values[SchemaName] = Value;
        }

        public string BinaryToString(object Value)
        {
            return BitConverter.ToString((byte[])Value).Replace("-", "");
        }
    }
}
