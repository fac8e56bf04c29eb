using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A WCF service interface for repository service, supporting document versioning.
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IVersions
    {
        /// <summary>
        /// Get client documents versions
        /// </summary>
        /// <param name="clientId">The client owning matters</param>
        /// <param name="documentId">The client document</param>
        /// <returns>Returns an array of version of the client document</returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{documentId}")]
        Version[] GetClientDocumentVersions(string clientId, string documentId);
        /// <summary>
        /// Delete client document version
        /// </summary>
        /// <param name="clientId">The client owning the client</param>
        /// <param name="documentId">The client document containing the version to delete</param>
        /// <param name="versionLabel">The client document version to delete</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}/version", Method = "PUT")]
        void DeleteVersionClientDocument(string clientId, string documentId, string versionLabel);
        /// <summary>
        /// Restore client document version
        /// </summary>
        /// <param name="clientId">The client owning the client</param>
        /// <param name="documentId">The client document containing the version to delete</param>
        /// <param name="versionLabel">The client document version to restore</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}/restore", Method = "PUT")]
        void RestoreVersionClientDocument(string clientId, string documentId, string versionLabel);
        /// <summary>
        /// Get client case documents versions
        /// </summary>
        /// <param name="clientId">The client owning matters</param>
        /// <param name="caseId">The client case containing client documents</param>
        /// <param name="documentId">The client case document</param>
        /// <returns>Returns an array of version of the client case document</returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{caseId}/{documentId}")]
        Version[] GetClientCaseDocumentVersions(string clientId, string caseId, string documentId);
        /// <summary>
        /// Delete client case document version
        /// </summary>
        /// <param name="clientId">The client owning the client case</param>
        /// <param name="caseId">The client case containing client case documents</param>
        /// <param name="documentId">The client case document containing the version to delete</param>
        /// <param name="versionLabel">The client case document version to delete</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}/version", Method = "PUT")]
        void DeleteVersionClientCaseDocument(string clientId, string caseId, string documentId, string versionLabel);
        /// <summary>
        /// Restore client case document version
        /// </summary>
        /// <param name="clientId">The client owning the client matter</param>
        /// <param name="caseId">The client case containing client case documents</param>
        /// <param name="documentId">The client case document containing the version to restore</param>
        /// <param name="versionLabel">The client case document version to restore</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}/restore", Method = "PUT")]
        void RestoreVersionClientCaseDocument(string clientId, string caseId, string documentId, string versionLabel);
    }
}
