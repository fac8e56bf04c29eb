using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A WCF service interface for repository service supporting clients and client case authorizations
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IAuthorizations
    {
        /// <summary>
        /// Grant a client access to specified clients
        /// </summary>
        /// <param name="clientId">The client owning a client</param>
        /// <param name="auth">The access to specified client</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/{clientId}", Method = "POST")]
        void GrantClientAuthorizations(string clientId, Authorization[] auth);
        /// <summary>
        /// Revoke a client's access to specified clients
        /// </summary>
        /// <param name="clientId">The client owning a client</param>
        /// <param name="auth">The access to specified client</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/{clientId}", Method = "DELETE")]
        void RevokeClientAuthorizations(string clientId, Authorization[] auth);
        /// <summary>
        /// Grant a client access to specified clients
        /// </summary>
        /// <param name="clientId">The client owning a client</param>
        /// <param name="caseId">The client case</param>
        /// <param name="auth">The access to specified client</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/{clientId}/{caseId}", Method = "POST")]
        void GrantCaseAuthorizations(string clientId, string caseId, Authorization[] auth);
        /// <summary>
        /// Revoke a client's access to specified client case
        /// </summary>
        /// <param name="clientId">The client owning a client</param>
        /// <param name="caseId">The client case</param>
        /// <param name="auth">The access to specified client case</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/{clientId}/{caseId}", Method = "DELETE")]
        void RevokeCaseAuthorizations(string clientId, string caseId, Authorization[] auth);
    }
}
