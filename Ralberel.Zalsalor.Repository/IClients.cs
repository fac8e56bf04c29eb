using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A WCF service interface for repository service, supporting clients
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IClients
    {
        /// <summary>
        /// Used to get a list of clients
        /// </summary>
        /// <param name="title">The title of the clients the client wants returned</param>
        /// <param name="page">The page number</param>
        /// <returns></returns>
        [OperationContract]
        [WebGet(UriTemplate = "/?q={title}&p={page}")]
        ClientPagingList GetClients(string title, int page);
        /// <summary>
        ///  Used to get a specific client, uses the client id and client id as search criteria.
        /// </summary>
        /// <param name="clientId">The client owning a client</param>
        /// <returns>If found, a Client is returned, otherwise web status code not found is returned to the client. All other operation configurations are unknown</returns>
        [OperationContract]
        [WebGet(UriTemplate = "{clientId}")]
        Client GetClient(string clientId);
        /// <summary>
        ///  Used to add new client with specific title.
        /// </summary>
        /// <param name="client">The client to add</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "", Method = "POST")]
        System.Uri AddClient(Client client);
        /// <summary>
        /// Used to update client. 
        /// </summary>
        /// <param name="modifiedClient">A Client previously loaded that has been modified</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "", Method = "PUT")]
        void UpdateClient(Client modifiedClient);
    }
}
