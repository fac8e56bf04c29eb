/*
 * Holds one checked-out document's client, matter, document and checkout details as a record whose
 * properties can only be set by its own code, built either directly or from a service Document
 * through From. ToString yields the document link, so a list bound to these objects shows their
 * URLs. Empty stands for the case with no files.
 */
using System;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.ExternalCheckOut;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
    internal class CheckedOutFile
    {
        /// <summary>
        /// Placeholder whose only meaningful text is the resource title; its link is a fixed
        /// absolute URI so ToString never meets a null Link, and DateTime.MaxValue is later than
        /// any real checkout date.
        /// </summary>
        public static readonly CheckedOutFile Empty = new CheckedOutFile(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, Resources.EmptyCheckedOutFile, string.Empty, new Uri("http://www.vendor.example/"), string.Empty, DateTime.MaxValue);

        public CheckedOutFile(string clientId, string clientName, string matterId, string matterSubject, string documentId, string title, string description, Uri link, string checkedOutBy, DateTime checkedOutDate)
        {
            this.ClientId = clientId;
            this.ClientName = clientName;
            this.MatterId = matterId;
            this.MatterSubject = matterSubject;
            this.DocumentId = documentId;
            this.Title = title;
            this.Description = description;
            this.Link = link;
            this.CheckedOutBy = checkedOutBy;
            this.CheckedOutDate = checkedOutDate;
        }

        public string ClientId { get; private set; }

        public string ClientName { get; private set; }

        public string MatterId { get; private set; }

        public string MatterSubject { get; private set; }

        public string DocumentId { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public Uri Link { get; private set; }

        public string CheckedOutBy { get; private set; }

        public DateTime CheckedOutDate { get; private set; }

        public override string ToString()
        {
            return this.Link.ToString();
        }

        /// <summary>
        /// Maps service field names onto this type: ClientNo to ClientId, MatterNo to MatterId,
        /// DocumentID to DocumentId, UserName to CheckedOutBy and Added to CheckedOutDate. FileURL
        /// must be an absolute URI; a relative or malformed value makes the Uri constructor throw,
        /// so no object is returned.
        /// </summary>
        public static CheckedOutFile From(Document d)
        {
            var result = new CheckedOutFile(
                d.ClientNo,
                d.ClientName,
                d.MatterNo,
                d.MatterSubject,
                d.DocumentID,
                d.Title,
                d.Description,
                new Uri(d.FileURL, UriKind.Absolute),
                d.UserName,
                d.Added);
            return result;
        }
    }
}
