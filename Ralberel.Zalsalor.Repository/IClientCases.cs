using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A WCF service interface for repository service, supporting cases
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IClientCases
    {
        /// <summary>
        /// Used to get a list of client cases
        /// </summary>
        /// <param name="clientId">The client owning all the cases that are requested</param>
        /// <param name="title">The title of the cases the client wants returned</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}?q={title}&p={page}")]
        CasePagingList GetCases(string clientId, string title, int page);
       
        /// <summary>
        ///  Used to get a specific client case, uses the client id and case id as search criteria.
        /// </summary>
        /// <param name="clientId">The client owning the case that is requested</param>
        /// <param name="caseId">The case the client wants returned</param>
        /// <returns>If found, a client case is returned, otherwise web status code not found is returned to the client. All other operation configurations are unknown</returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}/{caseId}")]
        ClientCase GetCase(string clientId, string caseId);
        /// <summary>
        ///  Used to add new case with specific title.
        /// </summary>
        /// <param name="clientId">The client owning the case that is requested</param>
        /// <param name="newCase">new client case to add</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}", Method = "POST")]
        System.Uri AddCase(string clientId,  ClientCase newCase);
        /// <summary>
        /// Used to update client cases. 
        /// </summary>
        /// <param name="clientId">The client owning the case that is requested</param>
        /// <param name="modifiedCase">A client case previously loaded that has been modified</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}", Method = "PUT")]
        void UpdateCase(string clientId, ClientCase modifiedCase);
    }
}
