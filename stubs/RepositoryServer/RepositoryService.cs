/*
 * Stand-in for the Zalsalor repository REST service: the in-memory store behind RepositoryServer.
 * Clients hold cases; clients and cases hold file properties, authorizations and documents;
 * documents hold their content, versions and property values. Calls run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using Ralberel.Zalsalor.Repository;
using Version = Ralberel.Zalsalor.Repository.Version;
using Authorization = Ralberel.Zalsalor.Repository.Authorization;

namespace Ralberel.Zalsalor.Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, UseSynchronizationContext = false)]
    public sealed class RepositoryService : IAuthorizations, IClientCases, IClients, IDocuments, IFileProperties,
        IPropertyValues, ITests, IVersions, IArchiveFeed, IContent
    {
        public const int PageSize = 10;

        /// <summary>
        /// A client, or a case of a client.
        /// </summary>
        private sealed class Owner
        {
            public Guid Id;
            public string Title, Administrator;
            public Uri Link;
            public Owner Client;
            public List<FileProperty> Properties = new List<FileProperty>();
            public List<Authorization> Authorizations = new List<Authorization>();
            public Dictionary<Guid, Owner> Cases = new Dictionary<Guid, Owner>();
        }

        private sealed class Doc
        {
            public Document D;
            public Owner Owner;
            public byte[] Content = new byte[0];
            public int LastVersion;
            public List<KeyValuePair<Version, byte[]>> Versions = new List<KeyValuePair<Version, byte[]>>();
            public Dictionary<Guid, object> Values = new Dictionary<Guid, object>();
        }

        private readonly string m_base;
        private readonly Dictionary<Guid, Owner> m_clients = new Dictionary<Guid, Owner>();
        private readonly Dictionary<Guid, Doc> m_docs = new Dictionary<Guid, Doc>();
        private readonly List<ArchiveFeedItem> m_archive = new List<ArchiveFeedItem>();
        private static readonly string Me = WindowsIdentity.GetCurrent().Name;

        public RepositoryService(string baseAddress)
        {
            m_base = baseAddress;
        }

        #region Store

        private static T Find<T>(IDictionary<Guid, T> items, string id, string what)
        {
            if (!Guid.TryParse(id, out var g) || !items.TryGetValue(g, out var item))
                throw new KeyNotFoundException(what + " " + id + " was not found.");
            return item;
        }

        private Owner ClientOf(string clientId) => Find(m_clients, clientId, "Client");

        private Owner CaseOf(string clientId, string caseId) => Find(ClientOf(clientId).Cases, caseId, "Case");

        private Doc DocOf(Owner owner, string documentId)
        {
            var d = Find(m_docs, documentId, "Document");
            if (d.Owner != owner)
                throw new KeyNotFoundException("Document " + documentId + " was not found.");
            return d;
        }

        private static TList Page<TList, T>(IEnumerable<T> all, int page) where TList : PagingList<T>, new()
        {
            var list = all.ToList();
            return new TList { Items = list.Skip(page * PageSize).Take(PageSize).ToArray(), Count = list.Count };
        }

        private static bool Contains(string text, string part) => (text ?? "").IndexOf(part ?? "", StringComparison.OrdinalIgnoreCase) >= 0;

        private static PermissionLevel Level(Owner o) => o.Authorizations
            .Where(a => string.Equals(a.LogonName, Me, StringComparison.OrdinalIgnoreCase))
            .Select(a => a.PermissionLevel).DefaultIfEmpty(PermissionLevel.Unknown).Max();

        private static Owner NewOwner(Entity e, FileProperty[] properties, Authorization[] authorizations, Uri link)
        {
            if (string.IsNullOrEmpty(e.Title))
                throw new ArgumentException("A title is required.");
            var o = new Owner { Id = e.Id, Title = e.Title, Link = link };
            o.Properties.AddRange(properties ?? new FileProperty[0]);
            o.Authorizations.AddRange(authorizations ?? new Authorization[0]);
            return o;
        }

        private Client ToClient(Owner o) => new Client
        {
            Id = o.Id, Title = o.Title, Link = o.Link, Administrator = o.Administrator, Properties = o.Properties.ToArray(),
            Authorizations = o.Authorizations.ToArray(), PermissionLevel = Level(o)
        };

        private ClientCase ToCase(Owner o) => new ClientCase
        {
            Id = o.Id, Title = o.Title, Link = o.Link, Properties = o.Properties.ToArray(),
            Authorizations = o.Authorizations.ToArray(), PermissionLevel = Level(o)
        };

        private Document ToDocument(Doc d)
        {
            d.D.PropertyValues = d.Owner.Properties
                .Select(p => new PropertyValue { Id = p.Id, Value = d.Values.TryGetValue(p.Id, out var v) ? v : null }).ToArray();
            d.D.ChildCount = m_docs.Values.Count(x => x.D.ParentId == d.D.Id);
            d.D.VersionLabel = d.Versions.Last().Key.VersionLabel;
            return d.D;
        }

        private void AddVersion(Doc d, string comment)
        {
            var label = ++d.LastVersion + ".0";
            var previous = d.Versions.Count == 0 ? null : d.Versions.Last().Value;
            d.Versions.Add(new KeyValuePair<Version, byte[]>(new Version
            {
                Title = d.D.Title, Link = new Uri(m_base + "content/" + d.D.Id + "/" + label), Comment = comment, Modified = DateTime.Now,
                ModifiedBy = Me, VersionLabel = label, FileChanged = previous == null || !previous.SequenceEqual(d.Content)
            }, d.Content));
        }

        private Uri AddDocument(Owner owner, Document doc, bool leaveCheckedOut)
        {
            if (m_docs.ContainsKey(doc.Id))
                throw new InvalidOperationException("Document " + doc.Id + " exists already.");
            if (string.IsNullOrEmpty(doc.Title))
                throw new ArgumentException("A title is required.");
            if (doc.ParentId.HasValue)
                DocOf(owner, doc.ParentId.ToString());
            doc.Link = new Uri(m_base + "content/" + doc.Id);
            doc.CreatedBy = doc.LastModifiedBy = Me;
            doc.CreateDate = doc.LastModifiedDate = DateTime.Now;
            doc.CheckedOutBy = leaveCheckedOut ? Me : null;
            var d = new Doc { D = doc, Owner = owner };
            m_docs.Add(doc.Id, d);
            SetValues(d, doc.PropertyValues, false);
            AddVersion(d, "");
            return doc.Link;
        }

        private static void UpdateDocument(Doc d, Document m, bool overrideAuditFields)
        {
            d.D.Title = m.Title;
            d.D.ParentId = m.ParentId;
            d.D.LastModifiedBy = overrideAuditFields ? m.LastModifiedBy : Me;
            d.D.LastModifiedDate = overrideAuditFields ? m.LastModifiedDate : DateTime.Now;
            if (overrideAuditFields)
            {
                d.D.CreatedBy = m.CreatedBy;
                d.D.CreateDate = m.CreateDate;
            }
        }

        private static void SetValues(Doc d, IEnumerable<PropertyValue> values, bool systemUpdate)
        {
            foreach (var v in values ?? new PropertyValue[0])
            {
                var p = d.Owner.Properties.FirstOrDefault(x => x.Id == v.Id);
                if (p == null)
                    throw new KeyNotFoundException("Property " + v.Id + " was not found.");
                if (p.Required && v.Value == null)
                    throw new ArgumentException("A value of " + p.Title + " is required.");
                d.Values[v.Id] = v.Value;
            }
            d.D.LastModifiedBy = systemUpdate ? "SYSTEM" : Me;
            d.D.LastModifiedDate = DateTime.Now;
        }

        private static void CheckOut(Doc d)
        {
            if (d.D.CheckedOutBy != null)
                throw new InvalidOperationException(d.D.Title + " is checked out by " + d.D.CheckedOutBy + ".");
            d.D.CheckedOutBy = Me;
        }

        private static void AssertCheckedOut(Doc d)
        {
            if (d.D.CheckedOutBy == null)
                throw new InvalidOperationException(d.D.Title + " is not checked out.");
            d.D.CheckedOutBy = null;
        }

        private void CheckIn(Doc d, string comment)
        {
            AssertCheckedOut(d);
            AddVersion(d, comment);
        }

        private static void UndoCheckOut(Doc d)
        {
            AssertCheckedOut(d);
            d.Content = d.Versions.Last().Value;
        }

        /// <summary>
        /// Content of a checked-out document waits for the check-in; else it is a new version.
        /// </summary>
        private void Upload(Doc d, Stream fileContents)
        {
            d.Content = ReadUpload(fileContents);
            if (d.D.CheckedOutBy == null)
                AddVersion(d, "");
        }

        private static byte[] ReadUpload(Stream body)
        {
            var m = new MemoryStream();
            body.CopyTo(m);
            return m.ToArray();
        }

        private Doc VersionedDoc(Owner owner, string documentId, string versionLabel, out int index)
        {
            var d = DocOf(owner, documentId);
            index = d.Versions.FindIndex(v => v.Key.VersionLabel == versionLabel);
            if (index < 0)
                throw new KeyNotFoundException("Version " + versionLabel + " was not found.");
            return d;
        }

        private void DeleteVersion(Owner owner, string documentId, string versionLabel)
        {
            var d = VersionedDoc(owner, documentId, versionLabel, out var i);
            if (i == d.Versions.Count - 1)
                throw new InvalidOperationException("The current version cannot be deleted.");
            d.Versions.RemoveAt(i);
        }

        private void RestoreVersion(Owner owner, string documentId, string versionLabel)
        {
            var d = VersionedDoc(owner, documentId, versionLabel, out var i);
            d.Content = d.Versions[i].Value;
            AddVersion(d, "Restored from " + versionLabel);
        }

        private SearchResultPagingList Find(Func<Doc, bool> scope, string query, int page)
        {
            Func<Doc, string> text = d => Encoding.UTF8.GetString(d.Content);
            return Page<SearchResultPagingList, SearchResult>(m_docs.Values.Where(d => scope(d) && (Contains(d.D.Title, query) || Contains(text(d), query)))
                .Select(d => new SearchResult
                {
                    Title = d.D.Title, Modified = d.D.LastModifiedDate, ModifiedBy = d.D.LastModifiedBy, Link = d.D.Link,
                    Summary = new string(text(d).Take(100).ToArray()), SizeKB = (d.Content.Length + 1023) / 1024,
                    ClientID = (d.Owner.Client ?? d.Owner).Id, CaseID = d.Owner.Client == null ? (Guid?)null : d.Owner.Id, DocumentId = d.D.Id
                }), page);
        }

        private DocumentPagingList Documents(Owner owner, Func<Document, bool> filter, int page)
            => Page<DocumentPagingList, Document>(m_docs.Values.Where(d => d.Owner == owner && filter(d.D)).Select(ToDocument), page);

        private static void Grant(Owner o, Authorization[] auth)
        {
            foreach (var a in auth)
            {
                o.Authorizations.RemoveAll(x => string.Equals(x.LogonName, a.LogonName, StringComparison.OrdinalIgnoreCase));
                o.Authorizations.Add(a);
            }
        }

        private static void Revoke(Owner o, Authorization[] auth)
        {
            foreach (var a in auth ?? RequestBody<Authorization[]>())
                o.Authorizations.RemoveAll(x => string.Equals(x.LogonName, a.LogonName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The body of a DELETE, which Mono's host leaves unread in its HttpListenerRequest.
        /// </summary>
        private static T RequestBody<T>()
        {
            var context = OperationContext.Current.RequestContext;
            var info = context.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Select(f => f.GetValue(context)).First(v => v?.GetType().GetProperty("Request") != null);
            var request = info.GetType().GetProperty("Request").GetValue(info);
            return (T)new DataContractSerializer(typeof(T)).ReadObject((Stream)request.GetType().GetProperty("InputStream").GetValue(request));
        }

        private static void AddProperty(Owner o, FileProperty p)
        {
            if (o.Properties.Any(x => x.Id == p.Id))
                throw new InvalidOperationException("Property " + p.Id + " exists already.");
            o.Properties.Add(p);
        }

        private static void UpdateProperty(Owner o, FileProperty p)
        {
            var i = o.Properties.FindIndex(x => x.Id == p.Id);
            if (i < 0)
                throw new KeyNotFoundException("Property " + p.Id + " was not found.");
            o.Properties[i] = p;
        }

        private static void DeleteProperty(Owner o, string propertyId)
        {
            if (o.Properties.RemoveAll(x => x.Id.ToString() == propertyId) == 0)
                throw new KeyNotFoundException("Property " + propertyId + " was not found.");
        }

        #endregion

        #region IClients

        public ClientPagingList GetClients(string title, int page)
            => Page<ClientPagingList, Client>(m_clients.Values.Where(c => Contains(c.Title, title)).OrderBy(c => c.Title).Select(ToClient), page);

        public Client GetClient(string clientId) => ToClient(ClientOf(clientId));

        public Uri AddClient(Client client)
        {
            if (m_clients.ContainsKey(client.Id))
                throw new InvalidOperationException("Client " + client.Id + " exists already.");
            var o = NewOwner(client, client.Properties, client.Authorizations, new Uri(m_base + "clients/" + client.Id));
            o.Administrator = client.Administrator;
            m_clients.Add(o.Id, o);
            return o.Link;
        }

        public void UpdateClient(Client modifiedClient)
        {
            var o = ClientOf(modifiedClient.Id.ToString());
            o.Title = modifiedClient.Title;
            o.Administrator = modifiedClient.Administrator;
        }

        #endregion

        #region IClientCases

        public CasePagingList GetCases(string clientId, string title, int page)
            => Page<CasePagingList, ClientCase>(ClientOf(clientId).Cases.Values.Where(c => Contains(c.Title, title)).OrderBy(c => c.Title).Select(ToCase), page);

        public ClientCase GetCase(string clientId, string caseId) => ToCase(CaseOf(clientId, caseId));

        public Uri AddCase(string clientId, ClientCase newCase)
        {
            var client = ClientOf(clientId);
            if (client.Cases.ContainsKey(newCase.Id))
                throw new InvalidOperationException("Case " + newCase.Id + " exists already.");
            var o = NewOwner(newCase, newCase.Properties, newCase.Authorizations, new Uri(m_base + "clientcases/" + clientId + "/" + newCase.Id));
            o.Client = client;
            client.Cases.Add(o.Id, o);
            return o.Link;
        }

        public void UpdateCase(string clientId, ClientCase modifiedCase) => CaseOf(clientId, modifiedCase.Id.ToString()).Title = modifiedCase.Title;

        #endregion

        #region IDocuments

        public SearchResultPagingList FindDocuments(string query, int page) => Find(d => true, query, page);

        public long WriteClientDocumentsToDb(string clientId)
        {
            var c = ClientOf(clientId);
            return m_docs.Values.LongCount(d => d.Owner == c);
        }

        public DocumentPagingList GetClientDocumentsByParent(string clientId, string parentId, int page)
            => Documents(ClientOf(clientId), d => d.ParentId.ToString() == parentId, page);

        public DocumentPagingList GetClientDocumentsByTitle(string clientId, string title, int page)
            => Documents(ClientOf(clientId), d => Contains(d.Title, title), page);

        public SearchResultPagingList FindClientDocuments(string clientId, string query, int page)
        {
            var c = ClientOf(clientId);
            return Find(d => d.Owner == c, query, page);
        }

        public Document GetClientDocument(string clientId, string documentId) => ToDocument(DocOf(ClientOf(clientId), documentId));

        public Uri AddClientDocument(string clientId, Document newDocument, bool leaveCheckedOut) => AddDocument(ClientOf(clientId), newDocument, leaveCheckedOut);

        public void UpdateClientDocument(string clientId, Document modifiedDocument, bool overrideAuditFields)
            => UpdateDocument(DocOf(ClientOf(clientId), modifiedDocument.Id.ToString()), modifiedDocument, overrideAuditFields);

        public void DeleteClientDocument(string clientId, string documentId) => m_docs.Remove(DocOf(ClientOf(clientId), documentId).D.Id);

        public void CheckInClientDocument(string clientId, string documentId, string comment) => CheckIn(DocOf(ClientOf(clientId), documentId), comment);

        public void CheckOutClientDocument(string clientId, string documentId) => CheckOut(DocOf(ClientOf(clientId), documentId));

        public void UndoCheckOutClientDocument(string clientId, string documentId) => UndoCheckOut(DocOf(ClientOf(clientId), documentId));

        public void UploadClientDocument(string clientId, string documentId, Stream fileContents) => Upload(DocOf(ClientOf(clientId), documentId), fileContents);

        public long WriteClientCaseDocumentsToDb(string clientId, string clientCaseId)
        {
            var c = CaseOf(clientId, clientCaseId);
            return m_docs.Values.LongCount(d => d.Owner == c);
        }

        public DocumentPagingList GetClientCaseDocumentsByParent(string clientId, string caseId, string parentId, int page)
            => Documents(CaseOf(clientId, caseId), d => d.ParentId.ToString() == parentId, page);

        public DocumentPagingList GetClientCaseDocumentsByTitle(string clientId, string caseId, string title, int page)
            => Documents(CaseOf(clientId, caseId), d => Contains(d.Title, title), page);

        public SearchResultPagingList FindClientCaseDocuments(string clientId, string caseId, string query, int page)
        {
            var c = CaseOf(clientId, caseId);
            return Find(d => d.Owner == c, query, page);
        }

        public Document GetClientCaseDocument(string clientId, string caseId, string documentId) => ToDocument(DocOf(CaseOf(clientId, caseId), documentId));

        public Uri AddClientCaseDocument(string clientId, string caseId, Document newDocument, bool leaveCheckedOut)
            => AddDocument(CaseOf(clientId, caseId), newDocument, leaveCheckedOut);

        public void UpdateClientCaseDocument(string clientId, string caseId, Document modifiedDocument, bool overrideAuditFields)
            => UpdateDocument(DocOf(CaseOf(clientId, caseId), modifiedDocument.Id.ToString()), modifiedDocument, overrideAuditFields);

        public void DeleteClientCaseDocument(string clientId, string caseId, string documentId) => m_docs.Remove(DocOf(CaseOf(clientId, caseId), documentId).D.Id);

        public void CheckInClientCaseDocument(string clientId, string caseId, string documentId, string comment)
            => CheckIn(DocOf(CaseOf(clientId, caseId), documentId), comment);

        public void CheckOutClientCaseDocument(string clientId, string caseId, string documentId) => CheckOut(DocOf(CaseOf(clientId, caseId), documentId));

        public void UndoCheckOutClientCaseDocument(string clientId, string caseId, string documentId) => UndoCheckOut(DocOf(CaseOf(clientId, caseId), documentId));

        public void UploadClientCaseDocument(string clientId, string caseId, string documentId, Stream fileContents)
            => Upload(DocOf(CaseOf(clientId, caseId), documentId), fileContents);

        public void Upload(string url, Stream fileContents)
        {
            var d = m_docs.Values.FirstOrDefault(x => x.D.Link.ToString() == url);
            if (d == null)
                throw new KeyNotFoundException("No document has the link " + url + ".");
            Upload(d, fileContents);
        }

        #endregion

        #region IVersions

        public Version[] GetClientDocumentVersions(string clientId, string documentId)
            => DocOf(ClientOf(clientId), documentId).Versions.Select(v => v.Key).ToArray();

        public void DeleteVersionClientDocument(string clientId, string documentId, string versionLabel) => DeleteVersion(ClientOf(clientId), documentId, versionLabel);

        public void RestoreVersionClientDocument(string clientId, string documentId, string versionLabel) => RestoreVersion(ClientOf(clientId), documentId, versionLabel);

        public Version[] GetClientCaseDocumentVersions(string clientId, string caseId, string documentId)
            => DocOf(CaseOf(clientId, caseId), documentId).Versions.Select(v => v.Key).ToArray();

        public void DeleteVersionClientCaseDocument(string clientId, string caseId, string documentId, string versionLabel)
            => DeleteVersion(CaseOf(clientId, caseId), documentId, versionLabel);

        public void RestoreVersionClientCaseDocument(string clientId, string caseId, string documentId, string versionLabel)
            => RestoreVersion(CaseOf(clientId, caseId), documentId, versionLabel);

        #endregion

        #region IFileProperties, IPropertyValues, IAuthorizations

        public void AddClientFileProperty(string clientId, FileProperty fileProperty) => AddProperty(ClientOf(clientId), fileProperty);

        public void UpdateClientFileProperty(string clientId, FileProperty fileProperty) => UpdateProperty(ClientOf(clientId), fileProperty);

        public void DeleteClientFileProperty(string clientId, string propertyId) => DeleteProperty(ClientOf(clientId), propertyId);

        public void AddCaseFileProperty(string clientId, string caseId, FileProperty fileProperty) => AddProperty(CaseOf(clientId, caseId), fileProperty);

        public void UpdateCaseFileProperty(string clientId, string caseId, FileProperty fileProperty) => UpdateProperty(CaseOf(clientId, caseId), fileProperty);

        public void DeleteCaseFileProperty(string clientId, string caseId, string propertyId) => DeleteProperty(CaseOf(clientId, caseId), propertyId);

        public void UpdateClientFilePropertyValues(string clientId, string documentId, bool systemUpdate, PropertyValue[] propertyValues)
            => SetValues(DocOf(ClientOf(clientId), documentId), propertyValues, systemUpdate);

        public void UpdateCaseFilePropertyValues(string clientId, string caseId, string documentId, bool systemUpdate, PropertyValue[] propertyValues)
            => SetValues(DocOf(CaseOf(clientId, caseId), documentId), propertyValues, systemUpdate);

        public void GrantClientAuthorizations(string clientId, Authorization[] auth) => Grant(ClientOf(clientId), auth);

        public void RevokeClientAuthorizations(string clientId, Authorization[] auth) => Revoke(ClientOf(clientId), auth);

        public void GrantCaseAuthorizations(string clientId, string caseId, Authorization[] auth) => Grant(CaseOf(clientId, caseId), auth);

        public void RevokeCaseAuthorizations(string clientId, string caseId, Authorization[] auth) => Revoke(CaseOf(clientId, caseId), auth);

        #endregion

        #region ITests

        public string Echo(string text) => text;

        public string Farm() => "RepositoryServer stand-in on " + Environment.MachineName;

        public void Fail() => throw new InvalidOperationException("Fail was called.");

        #endregion

        #region IArchiveFeed

        /// <summary>
        /// The mails archived for a recipient since If-Modified-Since, oldest first.
        /// </summary>
        public IEnumerable<ArchiveFeedItem> GetFeedv2(string mailAddresse)
        {
            var header = WebOperationContext.Current.IncomingRequest.Headers[HttpRequestHeader.IfModifiedSince];
            var since = header == null ? DateTime.MinValue
                : DateTime.Parse(header, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            return m_archive.Where(i => i.ArchiveDate > since && i.Recipients.Contains(mailAddresse, StringComparer.OrdinalIgnoreCase))
                .OrderBy(i => i.ArchiveDate).ToArray();
        }

        public void ArchivedOnClientv2(string clientId, IEnumerable<string> recipients, IEnumerable<string> archived)
            => ArchivedOnMatterv2(clientId, null, recipients, archived);

        public void ArchivedOnMatterv2(string clientId, string matterId, IEnumerable<string> recipients, IEnumerable<string> archived)
            => m_archive.AddRange(archived.Select(id => new ArchiveFeedItem(id, matterId, clientId, recipients)));

        public IEnumerable<ArchiveFeedItem> GetFeedNew(string mailAddresse) => throw new NotSupportedException();

        public void ArchivedOnClientNew(string clientId, IEnumerable<string> recipients, IEnumerable<string> archived) => throw new NotSupportedException();

        public void ArchivedOnMatterNew(string clientId, string matterId, IEnumerable<string> recipients, IEnumerable<string> archived) => throw new NotSupportedException();

        public IEnumerable<ArchiveFeedItem> GetFeed() => throw new NotSupportedException();

        public void ArchivedOnClient(string clientId, IEnumerable<string> archived) => throw new NotSupportedException();

        public void ArchivedOnMatter(string clientId, string matterId, IEnumerable<string> archived) => throw new NotSupportedException();

        #endregion

        #region IContent

        public Stream GetContent(string documentId) => Bytes(Find(m_docs, documentId, "Document").Content);

        public Stream GetVersionContent(string documentId, string versionLabel)
        {
            var d = Find(m_docs, documentId, "Document");
            return Bytes(d.Versions.First(v => v.Key.VersionLabel == versionLabel).Value);
        }

        private static Stream Bytes(byte[] bytes)
        {
            WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";
            return new MemoryStream(bytes);
        }

        #endregion
    }
}
