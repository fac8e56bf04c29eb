/*
 * A document of a client or of a client case, as COM callers see it. It hangs under the client,
 * the case or the Documents collection it was made from, and finds its client and case through
 * that chain. Its versions and property values are read and written through the service.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("A3C55B8E-6C7D-4E1B-9E5F-3B2D7C0F8A14")]
    [ProgId("Document")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDocument))]
    public sealed class Document : ComBase, IDocument
    {
        /// <summary>
        /// An empty parentId becomes null, so Map() sends a null ParentId and never calls new Guid
        /// on an empty string, which would throw FormatException.
        /// </summary>
        private Document(ComBase context, string id, string parentId)
            : base(context)
        {
            Id = id;
            ParentId = string.IsNullOrEmpty(parentId) ? null : parentId;
        }

        public string Id { get; private set; }
        public string Title { get; set; }
        public string Link { get; internal set; }
        /// <summary>
        /// Client and ClientCase are found by walking up the context chain. ClientCase is null for
        /// a document made directly under a client, and that null selects the client-level version
        /// calls below.
        /// </summary>
        public Client Client => GetParent<Client>();
        public ClientCase ClientCase => GetParent<ClientCase>();
        public PropertyValues PropertyValues { get; private set; }
        public string ParentId { get; private set; }
        public string CheckedOutBy { get; private set; }
        public int ChildCount { get; private set; }
        public string VersionLabel { get; private set; }
        public string CreatedBy { get; set; }
        public DateTime CreateDate { get; set; }
        public string LastModifiedBy { get; set; }
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// The time of day of CreateDate in seconds, for callers without dates.
        /// </summary>
        public int CreateDateN
        {
            get { return CreateDate.GetSecondsToday(); }
            // Keeps the date and replaces the time of day. For example, value 3661 gives 01:01:01
            // on the same day. Because AddSeconds is used, 86400 or more rolls into the following
            // days.
            set { CreateDate = CreateDate.Date.AddSeconds(value); }
        }

        public int LastModifiedDateN
        {
            get { return LastModifiedDate.GetSecondsToday(); }
            set { LastModifiedDate = LastModifiedDate.Date.AddSeconds(value); }
        }

        public VersionEnumerator GetVersions()
        {
            return Safe(() => VersionEnumerator.FromDocument(this));
        }

        public void DeleteVersion(string versionLabel)
        {
            // An empty label fails inside Safe, so Error is raised before any service call.
            Safe(() => Assert.IsNotEmpty(versionLabel, "versionLabel"));
            // The case is read once, outside the lambda. A case document is then addressed by
            // client, case and document id, and a client document by client and document id only.
            var cc = ClientCase;
            SafeService<IVersions>(svc =>
            {
                if (cc != null)
                    svc.DeleteVersionClientCaseDocument(Client.Id, cc.Id, Id, versionLabel);
                else
                    svc.DeleteVersionClientDocument(Client.Id, Id, versionLabel);
            });
        }

        public void RestoreVersion(string versionLabel)
        {
            Safe(() => Assert.IsNotEmpty(versionLabel, "versionLabel"));
            var cc = ClientCase;
            SafeService<IVersions>(svc =>
            {
                if (cc != null)
                    svc.RestoreVersionClientCaseDocument(Client.Id, cc.Id, Id, versionLabel);
                else
                    svc.RestoreVersionClientDocument(Client.Id, Id, versionLabel);
            });
        }

        /// <summary>
        /// A new document, stored only when it is added; its values start empty.
        /// </summary>
        internal static Document CreateNew(Documents context, string id, string parentId)
        {
            var d = new Document(context, id, parentId);
            // An empty array, not null, so Map() can read PropertyValues.Items before any value
            // has been set.
            d.PropertyValues = new PropertyValues(d, new PropertyValue[0]);
            return d;
        }

        /// <summary>
        /// Maps a service document under its client or case.
        /// </summary>
        internal static Document Map(ComBase context, Repository.Document doc)
        {
            // Service Guids become invariant strings. A null ParentId stays null and the
            // constructor keeps it so.
            var d = new Document(context, doc.Id.ToStringInvariant(), doc.ParentId?.ToStringInvariant())
            {
                Title = doc.Title,
                Link = doc.Link?.ToString(),
                CheckedOutBy = doc.CheckedOutBy,
                ChildCount = doc.ChildCount,
                VersionLabel = doc.VersionLabel,
                CreatedBy = doc.CreatedBy,
                CreateDate = doc.CreateDate,
                LastModifiedBy = doc.LastModifiedBy,
                LastModifiedDate = doc.LastModifiedDate
            };
            // A null value list from the service becomes an empty one before its values are mapped
            // against d.
            d.PropertyValues = new PropertyValues(d, (doc.PropertyValues ?? new Repository.PropertyValue[0]).Map(d).ToArray());
            return d;
        }

        /// <summary>
        /// Id must parse as a Guid, or new Guid throws FormatException. An empty Link and a null
        /// ParentId go out as null.
        /// </summary>
        internal Repository.Document Map()
        {
            return new Repository.Document
            {
                Id = new Guid(Id),
                Title = Title,
                Link = string.IsNullOrEmpty(Link) ? null : new Uri(Link),
                PropertyValues = PropertyValues.Items.Map().ToArray(),
                CheckedOutBy = CheckedOutBy,
                ParentId = ParentId == null ? (Guid?)null : new Guid(ParentId),
                ChildCount = ChildCount,
                CreatedBy = CreatedBy,
                CreateDate = CreateDate,
                LastModifiedBy = LastModifiedBy,
                LastModifiedDate = LastModifiedDate,
                VersionLabel = VersionLabel
            };
        }
    }
}
