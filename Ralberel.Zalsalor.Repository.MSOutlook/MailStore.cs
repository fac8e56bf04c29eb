/*
 * The mails as the Send To dialogs see them, and their archive marks. A mail is offered as one file,
 * named after its subject with ".msg"; attachments are grouped under their mail. A filed mail is
 * marked with four user properties (client, matter, date, by whom) and announced to the archive
 * feed, through which the marks reach the other recipients' Outlook when it refreshes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Ralberel.Zalsalor.Repository.MSOutlook.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core;

namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    class MailStore
    {
        private readonly NameSpace m_session;
        private readonly ArchiveFeed m_feed = new ArchiveFeed();

        public MailStore(NameSpace session)
        {
            m_session = session;
        }

        public IEnumerable<IGrouping<MailItem, FileData>> GetFileGroups(IEnumerable<MailItem> mailItems)
        {
            return mailItems.Select(m => new Grouping<MailItem, FileData>(m, new[] { new FileData(GetMailFileName(m), m.Subject) })).ToArray();
        }

        public IEnumerable<IGrouping<MailItem, FileData>> GetFileGroups(IEnumerable<Attachment> attachments)
        {
            return attachments.GroupBy(a => (MailItem)a.Parent)
                .Select(g => new Grouping<MailItem, FileData>(g.Key, g.Select(a => GetAttachmentFileName(g.Key.Attachments, a))
                    .Select(n => new FileData(n, Path.GetFileNameWithoutExtension(n))).ToArray()))
                .ToArray();
        }

        /// <summary>
        /// Marks the mails as filed on the client's matter (matterId may be empty) and announces
        /// them to the archive feed for their sender and recipients.
        /// </summary>
        public void MarkArchived(string clientId, string matterId, IEnumerable<MailItem> mailItems)
        {
            var mails = mailItems.ToArray();
            var now = DateTime.Now;
            foreach (var mail in mails)
                Mark(mail, clientId, matterId, now, Environment.UserName);
            var recipients = mails.SelectMany(m => m.GetRecipients().Concat(new[] { m.GetSenderSMTPAddress() }))
                .Where(r => !string.IsNullOrEmpty(r)).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
            var ids = mails.Select(m => m.GetMailId()).ToArray();
            if (string.IsNullOrEmpty(matterId))
                m_feed.AddItems(clientId, ids, recipients);
            else
                m_feed.AddItems(clientId, matterId, ids, recipients);
        }

        /// <summary>
        /// Marks the mails in Inbox and Sent Items that others filed since the last refresh, as the
        /// feed of the current user's address tells, and keeps the time of the newest.
        /// </summary>
        public void RefreshArchivedMails()
        {
            var since = m_session.GetLastModified();
            var items = m_feed.GetFeed(since, m_session.GetCurrentUserAddress()).ToArray();
            if (items.Length == 0)
                return;
            var mails = new[] { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderSentMail }
                .SelectMany(f => m_session.GetDefaultFolder(f).Items.OfType<MailItem>())
                .ToLookup(m => m.GetMailId());
            foreach (var item in items.OrderBy(i => i.ArchiveDate))
                foreach (var mail in mails[item.MailId])
                    Mark(mail, item.ClientId, item.MatterId, item.ArchiveDate.ToLocalTime(), item.ArchivedBy);
            m_session.SetLastModified(items.Max(i => i.ArchiveDate));
        }

        private static void Mark(MailItem mail, string clientId, string matterId, DateTime date, string by)
        {
            var properties = mail.UserProperties;
            properties.Add(Resources.ClientNo, OlUserPropertyType.olText).Value = clientId;
            properties.Add(Resources.MatterNo, OlUserPropertyType.olText).Value = matterId ?? string.Empty;
            properties.Add(Resources.ArchiveDate, OlUserPropertyType.olDateTime).Value = date;
            properties.Add(Resources.ArchivedBy, OlUserPropertyType.olText).Value = by;
            mail.Save();
        }

        /// <summary>
        /// The subject, with the characters a file name can't hold as '_', and ".msg".
        /// </summary>
        public static string GetMailFileName(MailItem mailItem)
        {
            var name = string.IsNullOrWhiteSpace(mailItem.Subject) ? "Mail" : mailItem.Subject.Trim();
            return FileData.ToFileName(name) + ".msg";
        }

        /// <summary>
        /// The attachment's file name; a later attachment of the same name gets " (2)", " (3)"...
        /// </summary>
        public static string GetAttachmentFileName(Attachments attachments, Attachment attachment)
        {
            var same = attachments.Cast<Attachment>().TakeWhile(a => a != attachment).Count(a => a.FileName == attachment.FileName);
            return same == 0 ? attachment.FileName
                : Path.GetFileNameWithoutExtension(attachment.FileName) + " (" + (same + 1) + ")" + Path.GetExtension(attachment.FileName);
        }
    }
}
