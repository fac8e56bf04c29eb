using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Principal;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A serialized archive feed item.
    /// </summary>
    [DataContract(Name = "AFItem", Namespace = Constants.WCF_NAMESPACE), Serializable]
    public sealed class ArchiveFeedItem : IComparable<ArchiveFeedItem>, IEquatable<ArchiveFeedItem>
    {
        /// <summary>
        /// Constructs a new instance of ArchiveFeedItem (Mailroom).
        /// </summary>
        /// <param name="mailId">The mail ID.</param>
        /// <param name="matterId">The matter ID.</param>
        /// <param name="clientId">The client ID.</param>
        /// <param name="recipients">Unique list of recipients.</param>
        public ArchiveFeedItem(string mailId, string matterId, string clientId, IEnumerable<string> recipients)
        {
            // In this Mailroom overload the time is stamped in UTC and the archiver is the current
            // Windows account.
            ArchiveDate = DateTime.UtcNow;
            MailId = mailId;
            MatterId = matterId;
            ArchivedBy = WindowsIdentity.GetCurrent().Name;
            ClientId = clientId;
            // Copying recipients into a HashSet drops duplicates. A null recipients argument
            // throws here.
            Recipients = new HashSet<string>(recipients);
        }

        /// <summary>
        /// Initializes a new instance of ArchiveFeedItem (Notification)
        /// </summary>
        /// <param name="archiveDate">When the mail was archived.</param>
        /// <param name="mailId">The mail ID.</param>
        /// <param name="matterId">The matter ID.</param>
        /// <param name="archivedBy">The person who archived the mail.</param>
        /// <param name="clientId">The client ID.</param>
        /// <param name="recipients">Unique list of recipients.</param>
        public ArchiveFeedItem(DateTime archiveDate, string mailId, string matterId, string archivedBy, string clientId, IEnumerable<string> recipients)
        {
            ArchiveDate = archiveDate;
            MailId = mailId;
            MatterId = matterId;
            ArchivedBy = archivedBy;
            ClientId = clientId;
            Recipients = new HashSet<string>(recipients);
        }


        /// <summary>
        /// Gets the archive date, in UTC time. 
        /// </summary>
        [DataMember(Name = "Dt")]
        public DateTime ArchiveDate { get; private set; }

        /// <summary>
        /// Gets the mail ID.
        /// </summary>
        [DataMember(Name = "Id")]
        public string MailId { get; private set; }

        /// <summary>
        /// Gets the archived by user id.
        /// </summary>
        [DataMember(Name = "By")]
        public string ArchivedBy { get; private set; }

        /// <summary>
        /// Gets the matter ID.
        /// </summary>
        [DataMember(Name = "MNo")]
        public string MatterId { get; private set; }

        /// <summary>
        /// Gets the client ID
        /// </summary>
        [DataMember(Name = "CNo")]
        public string ClientId { get; private set; }

        /// <summary>
        /// Gets the unique list of recipients.
        /// </summary>
        [IgnoreDataMember]
        public HashSet<string> Recipients { get; private set; }

        /// <summary>
        /// Gets a hash code from archive date.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // The hash uses only ArchiveDate, which is one of the fields Equals compares, so equal
            // items always hash alike.
            return ArchiveDate.GetHashCode();
        }

        /// <summary>
        /// Compares this instance against another object, by type.
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>True if this instance equals the specified object.</returns>
        public override bool Equals(Object obj)
        {
            return Equals(obj as ArchiveFeedItem);
        }

        /// <summary>
        /// Returns a sortable text representation of this instance.
        /// </summary>
        /// <returns>String repesentation of this instance.</returns>
        public override string ToString()
        {
            return ArchiveDate.ToString() + ": " + MailId;
        }
        /// <summary>
        /// Compares this instance against another instance, by archive date.
        /// </summary>
        /// <param name="other">Instance to compare this instance to.</param>
        /// <returns>A 32-bit signed integer that indicates whether this instance precedes, follows, or appears in the same position in the sort order as the value parameter.</returns>
        public int CompareTo(ArchiveFeedItem other)
        {
            // Items are ordered only by date, so two different mails archived at the same instant
            // compare as 0 even though Equals says they differ.
            return ArchiveDate.CompareTo(other.ArchiveDate);
        }

        /// <summary>
        /// Returns a value whether this instance equals another instance.
        /// </summary>
        /// <param name="other">Instance to compare this instance to.</param>
        /// <returns>True if this instance equals another instance</returns>
        public bool Equals(ArchiveFeedItem other)
        {
            // ClientId and Recipients are ignored, so two items that differ only in those fields
            // count as equal.
            return other != null && ArchiveDate == other.ArchiveDate && MailId == other.MailId && ArchivedBy == other.ArchivedBy && MatterId == other.MatterId;
        }
    }
}
