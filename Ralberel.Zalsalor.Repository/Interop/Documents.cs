/*
 * Exposes the documents of one client or one case to COM callers. Each call is delegated to a
 * strategy fixed at construction: the client strategy sends only the client id, and the case
 * strategy sends both the client and case ids. Public methods first check their inputs inside
 * Safe, then make the service call inside SafeService, which hands the strategy an IDocuments
 * channel. Title, parent and search listings instead return enumerators built from a page-number
 * callback, and each page opens its own channel. Copy chains GetById, a download, CreateDocument,
 * Add, UploadStream, a property update and CheckIn, and deletes the new document if a later step
 * fails.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using Ralberel.Zalsalor.Repository.Extensions;

using Assert = Ralberel.Zalsalor.Repository.Extensions.Assert;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("391922FF-7172-4C0D-8313-0D5C26D99E5C")]
    [ProgId("Documents")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IDocuments))]
    public sealed class Documents : ComBase, IDocuments
    {
        #region Nested IDocumentsStrategy Interface

        /// <summary>
        /// Every operation is scoped to one owner, a client or a case. Methods that take svc run on
        /// the channel the caller already opened. The enumerator methods take no svc because their
        /// page callbacks open channels themselves.
        /// </summary>
        private interface IDocumentsStrategy
        {
            Uri Add(Repository.IDocuments svc, Repository.Document document, bool leaveCheckedOut);
            Document GetById(Repository.IDocuments svc, string documentId);
            SearchResultEnumerator Find(string query);

            DocumentEnumerator GetByTitleContains(string title);
            DocumentEnumerator GetByParentId(string parentId);
            
            void Update(Repository.IDocuments svc, Document document, bool overrideAuditFields);
            void Remove(Repository.IDocuments svc, Document document);

            void CheckIn(Repository.IDocuments svc, Document document, string comment);
            void CheckOut(Repository.IDocuments svc, Document document);
            void UndoCheckOut(Repository.IDocuments svc, Document document);
            void Upload(Repository.IDocuments svc, Document document, Stream stream);

            long WriteDocumentsToDb(Repository.IDocuments svc);
        }

        #endregion

        #region Nested ClientDocuments Class

        private sealed class ClientDocuments : IDocumentsStrategy
        {
            /// <summary>
            /// The id is read once at construction and sent with every call. The client object is
            /// kept so that mapped documents and enumerators are attached to it.
            /// </summary>
            private readonly string m_clientId;
            private Client m_client;


            public ClientDocuments(Client client)
            {
                m_clientId = client.Id;
                m_client = client;
            }


            public Uri Add(Repository.IDocuments svc, Repository.Document document, bool leaveCheckedOut)
            {
                // The strategy receives the service contract form of the document, already mapped
                // by the caller, and returns the Uri of the stored document.
                return svc.AddClientDocument(m_clientId, document, leaveCheckedOut);
            }

            public Document GetById(Repository.IDocuments svc, string documentId)
            {
                var doc = svc.GetClientDocument(m_clientId, documentId);
                // Map attaches the client as the owner of the returned interop document.
                return Document.Map(m_client, doc);
            }

            public DocumentEnumerator GetByTitleContains(string title)
            {
                // The lambda captures the client id and title. Each page number passed in makes a
                // separate Channel<Repository.IDocuments>.Use round trip, outside any SafeService wrapper.
                Func<int, PagingList<Repository.Document>> pageProvider = page => Channel<Repository.IDocuments>.Use(svc => svc.GetClientDocumentsByTitle(m_clientId, title, page));
                return new DocumentEnumerator(m_client, pageProvider);
            }

            public DocumentEnumerator GetByParentId(string parentId)
            {
                Func<int, PagingList<Repository.Document>> pageProvider = page => Channel<Repository.IDocuments>.Use(svc => svc.GetClientDocumentsByParent(m_clientId, parentId, page));
                return new DocumentEnumerator(m_client, pageProvider);
            }

            public SearchResultEnumerator Find(string query)
            {
                Func<int, PagingList<Repository.SearchResult>> pageProvider = page => Channel<Repository.IDocuments>.Use(svc => svc.FindClientDocuments(m_clientId, query, page));
                return new SearchResultEnumerator(pageProvider);

            }

            public void Update(Repository.IDocuments svc, Document document, bool overrideAuditFields)
            {
                // document.Map converts the interop document back to the service contract before
                // sending.
                svc.UpdateClientDocument(m_clientId, document.Map(), overrideAuditFields);
            }

            /// <summary>
            /// Only the document's Id is sent; the rest of the object is not used.
            /// </summary>
            public void Remove(Repository.IDocuments svc, Document document)
            {
                svc.DeleteClientDocument(m_clientId, document.Id);
            }


            public void CheckIn(Repository.IDocuments svc, Document document, string comment)
            {
                svc.CheckInClientDocument(m_clientId, document.Id, comment);
            }

            public void CheckOut(Repository.IDocuments svc, Document document)
            {
                svc.CheckOutClientDocument(m_clientId, document.Id);
            }

            public void UndoCheckOut(Repository.IDocuments svc, Document document)
            {
                svc.UndoCheckOutClientDocument(m_clientId, document.Id);
            }

            public void Upload(Repository.IDocuments svc, Document document, Stream stream)
            {
                svc.UploadClientDocument(m_clientId, document.Id, stream);
            }

            public long WriteDocumentsToDb(Repository.IDocuments svc)
            {
                return svc.WriteClientDocumentsToDb(m_clientId);
            }
        }

        #endregion

        #region Nested CaseDocuments Class

        private sealed class CaseDocuments : IDocumentsStrategy
        {
            private ClientCase m_clientCase;
            private readonly string m_clientId;
            private readonly string m_caseId;

            public CaseDocuments(ClientCase clientCase)
            {
                m_clientCase = clientCase;
                // The client id comes from the case's parent Client, so the case must already hang
                // under a Client when this strategy is built.
                m_clientId = clientCase.GetParent<Client>().Id;
                m_caseId = clientCase.Id;
            }


            public Uri Add(Repository.IDocuments svc, Repository.Document document, bool leaveCheckedOut)
            {
                return svc.AddClientCaseDocument(m_clientId, m_caseId, document, leaveCheckedOut);
            }

            public Document GetById(Repository.IDocuments svc, string documentId)
            {
                var doc = svc.GetClientCaseDocument(m_clientId, m_caseId, documentId);
                return Document.Map(m_clientCase, doc);
            }

            public DocumentEnumerator GetByTitleContains(string title)
            {
                // Same paging pattern as the client strategy, but both ids are captured in the
                // callback.
                Func<int, PagingList<Repository.Document>> pageProvider = page => Channel<Repository.IDocuments>.Use(svc => svc.GetClientCaseDocumentsByTitle(m_clientId, m_caseId, title, page));
                return new DocumentEnumerator(m_clientCase, pageProvider);
            }

            public DocumentEnumerator GetByParentId(string parentId)
            {
                Func<int, PagingList<Repository.Document>> pageProvider = page => Channel<Repository.IDocuments>.Use(svc => svc.GetClientCaseDocumentsByParent(m_clientId, m_caseId, parentId, page));
                return new DocumentEnumerator(m_clientCase, pageProvider);
            }

            public SearchResultEnumerator Find(string query)
            {
                Func<int, PagingList<Repository.SearchResult>> pageProvider = page => Channel<Repository.IDocuments>.Use(svc => svc.FindClientCaseDocuments(m_clientId, m_caseId, query, page));
                return new SearchResultEnumerator(pageProvider);
            }

            public void Update(Repository.IDocuments svc, Document document, bool overrideAuditFields)
            {
                svc.UpdateClientCaseDocument(m_clientId, m_caseId, document.Map(), overrideAuditFields);
            }

            public void Remove(Repository.IDocuments svc, Document document)
            {
                svc.DeleteClientCaseDocument(m_clientId, m_caseId, document.Id);
            }


            public void CheckIn(Repository.IDocuments svc, Document document, string comment)
            {
                svc.CheckInClientCaseDocument(m_clientId, m_caseId, document.Id, comment);
            }

            public void CheckOut(Repository.IDocuments svc, Document document)
            {
                svc.CheckOutClientCaseDocument(m_clientId, m_caseId, document.Id);
            }

            public void UndoCheckOut(Repository.IDocuments svc, Document document)
            {
                svc.UndoCheckOutClientCaseDocument(m_clientId, m_caseId, document.Id);
            }

            public void Upload(Repository.IDocuments svc, Document document, Stream stream)
            {
                svc.UploadClientCaseDocument(m_clientId, m_caseId, document.Id, stream);
            }

            public long WriteDocumentsToDb(Repository.IDocuments svc)
            {
                return svc.WriteClientCaseDocumentsToDb(m_clientId, m_caseId);
            }
        }

        #endregion

        #region Declarations

        /// <summary>
        /// Set once by the private constructor, so one instance always works against the same
        /// owner.
        /// </summary>
        private IDocumentsStrategy m_strategy;


        /// <summary>
        /// Instances come only from FromClient and FromCase. The owning client or case is passed to
        /// ComBase as context.
        /// </summary>
        private Documents(ComBase context, IDocumentsStrategy strategy)
            : base(context)
        {
            m_strategy = strategy;
        }

        #endregion

        #region IDocuments Members

        public string Add(ref Document document, bool leaveCheckedout)
        {
            // The ref parameter is copied to a local because C# lambdas cannot capture ref
            // parameters.
            Document doc = document; 

            Safe(() => doc.Validate());

            // The returned Uri is turned into a string and stored as the document's Link. Because
            // the parameter is ref, the COM caller sees the updated object.
            document.Link = SafeService(svc => m_strategy.Add(svc, doc.Map(), leaveCheckedout).ToString());

            return document.Link;
        }

        public void AddAsync(Document document, object userState, bool leaveCheckedOut)
        {
            Document doc = document; 

            Safe(() => doc.Validate());

            // Validation runs synchronously, so bad input fails before any background work starts.
            // The add then runs through Common.InvokeAsync on its own channel, and its link string
            // is delivered to OnAddDocumentCompleted together with userState. Unlike Add, this
            // does not set document.Link.
            Common.InvokeAsync(userState, OnAddDocumentCompleted, () => Channel<Repository.IDocuments>.Use(svc => m_strategy.Add(svc, doc.Map(), leaveCheckedOut).ToString()));
        }

        public Document GetById(string documentId)
        {
            // The id must be a GUID before any service call is made.
            Safe(() => Assert.IsGuid(documentId, "documentId"));

            return SafeService(svc => m_strategy.GetById(svc, documentId));
        }

        public DocumentEnumerator GetByTitleContains(string title)
        {
            Safe(() => Assert.IsNotNull(title, "title"));

            // No service call happens here; pages are fetched only when the enumerator asks for
            // them.
            return Safe(() => m_strategy.GetByTitleContains(title));
        }

        public DocumentEnumerator GetByParentId(string parentId)
        {
            // parentId is passed on unchecked, unlike the id checks in GetById and CreateDocument.
            return Safe(() => m_strategy.GetByParentId(parentId));
        }

        public SearchResultEnumerator Find(string query)
        {
            return Safe(() =>
            {
                // Query validation and enumerator creation run inside the same Safe call.
                Common.ValidateQuery(query);
                return m_strategy.Find(query);
            });
        }
            

        public Document CreateDocument(string documentId, string parentId)
        {
            return Safe(() =>
                {
                    Assert.IsGuid(documentId, "documentId");
                    // parentId is optional: a null or empty value skips the check, and any other
                    // value must be a GUID.
                    if (!string.IsNullOrEmpty(parentId))
                        Assert.IsGuid(parentId, "parentId");
                    // The document is only built locally and bound to this collection; nothing is
                    // stored until Add is called.
                    return Document.CreateNew(this, documentId, parentId);
                });
        }

        public void Remove(Document document)
        {
            Safe(document.Validate);

            SafeService(svc => m_strategy.Remove(svc, document));
        }

        public void Update(Document document)
        {
            Safe(document.Validate);

            // Passes overrideAuditFields as false; UpdateOverrideAuditFields is identical except
            // that it passes true.
            SafeService(svc => m_strategy.Update(svc, document, false));
        }

        public void UpdateOverrideAuditFields(Document document)
        {
            Safe(document.Validate);

            SafeService(svc => m_strategy.Update(svc, document, true));
        }


        public void CheckIn(Document document, string comment)
        {
            Safe(() =>
            {
                document.Validate();
                // The comment must be non-null.
                Assert.IsNotNull(comment, "comment");
            });

            SafeService(svc => m_strategy.CheckIn(svc, document, comment));
        }

        public void CheckOut(Document document)
        {
            Safe(document.Validate);

            SafeService(svc => m_strategy.CheckOut(svc, document));
        }

        public void UndoCheckOut(Document document)
        {
            Safe(document.Validate);

            SafeService(svc => m_strategy.UndoCheckOut(svc, document));
        }

        public void Upload(Document document, string filePath)
        {
            // The file is opened inside the service callback, and the using block closes it before
            // SafeService returns.
            SafeService(svc =>
            {
                using (var stream = File.OpenRead(filePath))
                    m_strategy.Upload(svc, document, stream);
            });

            //WORKAROUND: Make sure that the file is no longer locked.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public void UploadStream(Document document, object source)
        {
            SafeService(svc =>
            {
                // source may be a .NET Stream, as Copy passes, or a COM IStream, which is wrapped
                // in ComStreamWrapper. Any other object fails the cast with InvalidCastException.
                // The using block disposes the stream even when the caller supplied it.
                var stream = source as Stream ?? new ComStreamWrapper((IStream)source);
                using (stream)
                    m_strategy.Upload(svc, document, stream);
            });

            //WORKAROUND: Make sure that the file is no longer locked.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public Document Copy(string existingDocumentId, string newDocumentId, string newTitle, bool leaveCheckedOut)
        {
            // All three inputs are checked before any service or network call.
            Safe(() =>
            {
                Assert.IsGuid(existingDocumentId, "existingDocumentId");
                Assert.IsGuid(newDocumentId, "newDocumentId");
                Assert.IsTitle(newTitle);
            });


            Document existingDoc = null;
            byte[] fileContents = null;

            Safe(() =>
            {
                // Reads the original's metadata, then downloads its whole file into memory from
                // its Link, using the current Windows credentials.
                existingDoc = GetById(existingDocumentId);
                using (var wc = new WebClient { UseDefaultCredentials = true })
                    fileContents = wc.DownloadData(existingDoc.Link);
            });


            // The copy gets the same parent as the original, so it sits next to it.
            var newDoc = CreateDocument(newDocumentId, existingDoc.ParentId);
            newDoc.Title = newTitle;

            // The document is added checked out so its content and properties can be written
            // before it is checked in. Add also sets newDoc.Link through the ref parameter.
            Add(ref newDoc, true);
            try
            {
                // Re-reads the document from the service so that its PropertyValues collection can be
                // filled below.
                newDoc = GetById(newDocumentId);
                using (var stream = new MemoryStream(fileContents))
                    UploadStream(newDoc, stream);

                // Drops the reference to the downloaded buffer once the upload is done.
                fileContents = null;

                bool missingRequiredProperty = false;
                // Copies every property value, matched by FileProperty id. If any required
                // property is null on the original, the flag is set and no values are saved. For
                // example, with two properties where one is required and null, the flag ends up
                // true and Update is skipped.
                foreach (PropertyValue existingPropertyValue in existingDoc.PropertyValues)
                {
                    var newPropertyValue = newDoc.PropertyValues.GetById(existingPropertyValue.FileProperty.Id);

                    newPropertyValue.Value = existingPropertyValue.Value;
                    missingRequiredProperty |= newPropertyValue.FileProperty.Required && existingPropertyValue.Value == null;
                }

                if (!missingRequiredProperty)
                    newDoc.PropertyValues.Update();

                // The check-in comment names the source; copying from a document titled "Lease"
                // gives "From Lease".
                if (!leaveCheckedOut)
                    CheckIn(newDoc, "From " + existingDoc.Title);
            }
            catch
            {
                // Any failure after Add deletes the half-built copy and then rethrows the original
                // exception. Failures before Add, such as a failed download, leave nothing to
                // remove.
                Remove(newDoc);
                throw;
            }

            return newDoc;
        }


        public string WriteDocumentsToDb()
        {
            // fromId starts at 0 and changes only when the service result is assigned.
            long fromId = 0;
            SafeService(svc => fromId = m_strategy.WriteDocumentsToDb(svc));
            // Uses the invariant culture so the number never picks up locale formatting; 12345 is
            // always returned as "12345".
            return fromId.ToString(CultureInfo.InvariantCulture);              
        }
        #endregion

 


        #region Internal Methods

        /// <summary>
        /// The client serves as both the ComBase context and the strategy's owner.
        /// </summary>
        internal static Documents FromClient(Client client)
        {
            return new Documents(client, new ClientDocuments(client));
        }

        /// <summary>
        /// The case serves as the context. Building CaseDocuments reads the case's parent Client at
        /// this point.
        /// </summary>
        internal static Documents FromCase(ClientCase theCase)
        {
            return new Documents(theCase, new CaseDocuments(theCase));
        }

        #endregion
    }
}
