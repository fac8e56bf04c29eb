using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A WCF service interface for repository service, supporting documents
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IDocuments
    {
        /// <summary>
        /// Find documents
        /// </summary>
        /// <param name="query">Free text search query goes here.</param>
        /// <param name="page">The page to retrieve.</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "find?q={query}&p={page}")]
        SearchResultPagingList FindDocuments(string query, int page);        

        /// <summary>
        /// Write documents to Zalsalor DB. 
        /// </summary>
        /// <param name="clientId">The client owning client docuemnts</param>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/bulk")]
        long WriteClientDocumentsToDb(string clientId);

        /// <summary>
        /// Used to get client documents by parent. 
        /// </summary>
        /// <param name="clientId">The client owning client docuemnts</param>
        /// <param name="parentId">The document owning the client documents.</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/parent/{parentId}?p={page}")]
        DocumentPagingList GetClientDocumentsByParent(string clientId, string parentId, int page);

        /// <summary>
        /// Used to get client documents by title. 
        /// </summary>
        /// <param name="clientId">The client that owns the client case</param>
        /// <param name="title">The title of the client documents the client wants returned</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/title?q={title}&p={page}")]
        DocumentPagingList GetClientDocumentsByTitle(string clientId, string title, int page);

        /// <summary>
        /// Find documents at client level
        /// </summary>
        /// <param name="clientId">The client owning client docuemnts</param>
        /// <param name="query">Free text search query goes here.</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/find?q={query}&p={page}")]
        SearchResultPagingList FindClientDocuments(string clientId, string query, int page);
        /// <summary>
        ///  Used to get a specific client document, uses the client id and client ID as search criteria.
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="documentId">The document ID the client wants returned.</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{documentId}")]
        Document GetClientDocument(string clientId, string documentId);
        /// <summary>
        ///  Used to add new docuemnt in which the title is used for search. 
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="newDocument">new client document to add</param>
        /// <param name="leaveCheckedOut">Leave it checked out</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/add?checkout={leaveCheckedOut}", Method = "POST")]
        System.Uri AddClientDocument(string clientId, Document newDocument, bool leaveCheckedOut);
        /// <summary>
        /// Used to update client document. 
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="modifiedDocument">A client document previously loaded that has been modified</param>
        /// <param name="overrideAuditFields">Should Created and Modified audit fields be overriden. If not true then Created and Modified will be set to
        /// current time and current user.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/update?overrideauditfields={overrideAuditFields}", Method = "PUT")]
        void UpdateClientDocument(string clientId, Document modifiedDocument, bool overrideAuditFields);


        /// <summary>
        /// Used to delete client document. 
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="documentId">A client document Id</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}", Method = "DELETE")]
        void DeleteClientDocument(string clientId, string documentId);
        /// <summary>
        /// Check a client document in. 
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="documentId">A client document Id </param>
        /// <param name="comment">Comment</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}/checkin", Method = "PUT")]
        void CheckInClientDocument(string clientId, string documentId, string comment);
        /// <summary>
        /// Used to checkout a client document
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="documentId">A client document Id </param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}/checkout", Method = "PUT")]
        void CheckOutClientDocument(string clientId, string documentId);
        /// <summary>
        /// Used to undo checkout for a client document
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="documentId">A client document Id </param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}/undocheckout", Method = "PUT")]
        void UndoCheckOutClientDocument(string clientId, string documentId);
        /// <summary>
        /// Used to upload a client document
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="documentId">A client document Id </param>
        /// <param name="fileContents">The file content of the payload to upload</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}/upload", Method = "POST")]
        void UploadClientDocument(string clientId, string documentId, Stream fileContents);
        #region ClientCaseDocuments
        /// <summary>
        /// Write case client documents to Zalsalor DB. 
        /// </summary>
        /// <param name="clientId">The client owning the case</param>
        /// <param name="clientCaseId">The client case</param>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{clientCaseId}/bulk")]
        long WriteClientCaseDocumentsToDb(string clientId, string clientCaseId);

        /// <summary>
        /// Used to get client case documents by parent. 
        /// </summary>
        /// <param name="clientId">The client owning the case</param>
        /// <param name="caseId">The client case</param>
        /// <param name="parentId">The document owning the client case documents.</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{caseId}/parent/{parentId}?p={page}")]
        DocumentPagingList GetClientCaseDocumentsByParent(string clientId, string caseId, string parentId, int page);

        /// <summary>
        /// Used to get client case documents by title. 
        /// </summary>
        /// <param name="clientId">The client that owns the client case</param>
        /// <param name="caseId">The client case owning client case documents.</param>
        /// <param name="title">The title of the client case documents the client wants returned</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{caseId}/title?q={title}&p={page}")]
        DocumentPagingList GetClientCaseDocumentsByTitle(string clientId, string caseId, string title, int page);

        /// <summary>
        /// Find documents
        /// </summary>
        /// <param name="clientId">The client owning client docuemnts</param>
        /// <param name="caseId">The client case owning documents</param>
        /// <param name="query">Free text search query goes here.</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{caseId}/find?q={query}&p={page}")]
        SearchResultPagingList FindClientCaseDocuments(string clientId, string caseId, string query, int page);
        /// <summary>
        ///  Used to get a specific client case document, uses the client id and client ID as search criteria.
        /// </summary>
        /// <param name="clientId">The client owning client case document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="documentId">The document ID the client wants returned.</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{caseId}/{documentId}")]
        Document GetClientCaseDocument(string clientId, string caseId, string documentId);
        /// <summary>
        ///  Used to add new client case docuemnt. 
        /// </summary>
        /// <param name="clientId">The client owning client case document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="newDocument">new client case document to add</param>
        /// <param name="leaveCheckedOut">Leave checked out document</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/add?checkout={leaveCheckedOut}", Method = "POST")]
        System.Uri AddClientCaseDocument(string clientId, string caseId, Document newDocument, bool leaveCheckedOut);
        /// <summary>
        /// Used to update client document. 
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="modifiedDocument">A client case document previously loaded that has been modified</param>
        /// <param name="overrideAuditFields">Should Created and Modified audit fields be overriden. If not true then Created and Modified will be set to
        /// current time and current user.</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/update?overrideauditfields={overrideAuditFields}", Method = "PUT")]
        void UpdateClientCaseDocument(string clientId, string caseId, Document modifiedDocument, bool overrideAuditFields);

        /// <summary>
        /// Used to delete client case document. 
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="documentId">A client document Id</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}", Method = "DELETE")]
        void DeleteClientCaseDocument(string clientId, string caseId, string documentId);
        /// <summary>
        /// Check a client document in. 
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="documentId">A client document Id </param>
        /// <param name="comment">Comment</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}/checkin", Method = "PUT")]
        void CheckInClientCaseDocument(string clientId, string caseId, string documentId, string comment);
        /// <summary>
        /// Used to checkout a client document
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="documentId">A client document Id </param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}/checkout", Method = "PUT")]
        void CheckOutClientCaseDocument(string clientId, string caseId, string documentId);
        /// <summary>
        /// Used to undo checkout for a client document
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="documentId">A client document Id </param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}/checkout", Method = "DELETE")]
        void UndoCheckOutClientCaseDocument(string clientId, string caseId, string documentId);
        /// <summary>
        /// Used to upload a client document
        /// </summary>
        /// <param name="clientId">The client owning client document</param>
        /// <param name="caseId">The case owning client case document</param>
        /// <param name="documentId">A client document Id </param>
        /// <param name="fileContents">The file content of the payload to upload</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}/upload", Method = "POST")]
        void UploadClientCaseDocument(string clientId, string caseId, string documentId, Stream fileContents);
        #endregion
        /// <summary>
        /// Used to upload a document
        /// </summary>
        /// <param name="url">The url to post to, post/upload.ashx, needs to be passed here</param>
        /// <param name="fileContents">The file content of the payload to upload</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "upload?url={url}", Method = "POST")]
        void Upload(string url, Stream fileContents);
    }    
}
