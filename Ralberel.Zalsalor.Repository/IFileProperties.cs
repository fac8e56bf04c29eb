using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A WCF service interface for repository service, supporting properties and property values
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IFileProperties
    {
        /// <summary>
        /// Used to add a property for a client
        /// </summary>
        /// <param name="clientId">The client owning the client</param>
        /// <param name="fileProperty">The property to be added</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}", Method = "POST")]
        void AddClientFileProperty(string clientId, FileProperty fileProperty);
        /// <summary>
        /// Used to update a property for a client
        /// </summary>
        /// <param name="clientId">The client owning the client</param>
        /// <param name="fileProperty">The property to be updated</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}", Method = "PUT")]
        void UpdateClientFileProperty(string clientId, FileProperty fileProperty);
        /// <summary>
        /// Used to delete a property for a client
        /// </summary>
        /// <param name="clientId">The client owning the client</param>
        /// <param name="propertyId">The property to be deleted</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{propertyId}", Method = "DELETE")]
        void DeleteClientFileProperty(string clientId, string propertyId);
        /// <summary>
        /// Used to add a property for a client case
        /// </summary>
        /// <param name="clientId">The client owning the case</param>
        /// <param name="caseId">The client case</param>
        /// <param name="fileProperty">The property to be added</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}", Method = "POST")]
        void AddCaseFileProperty(string clientId, string caseId, FileProperty fileProperty);
        /// <summary>
        /// Used to update a property for a client case
        /// </summary>
        /// <param name="clientId">The client owning the case</param>
        /// <param name="caseId">The client case</param>
        /// <param name="fileProperty">The property to be updated</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}", Method = "PUT")]
        void UpdateCaseFileProperty(string clientId, string caseId, FileProperty fileProperty);
        /// <summary>
        /// Used to delete a property for a client case
        /// </summary>
        /// <param name="clientId">The client owning the case</param>
        /// <param name="caseId">The client case</param>
        /// <param name="propertyId">The property to be deleted</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{propertyId}", Method = "DELETE")]
        void DeleteCaseFileProperty(string clientId, string caseId, string propertyId);
    }
}
