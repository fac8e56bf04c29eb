using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A WCF service interface for repository service, supporting properties and property values
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IPropertyValues
    {
        /// <summary>
        /// Used to update property values for a client document
        /// </summary>
        /// <param name="clientId">The client owning the client document</param>
        /// <param name="documentId">The client document to be modifed</param>
        /// <param name="systemUpdate">If true the initiator is set to the Zalsalor Service SYSTEM user</param>
        /// <param name="propertyValues">The modified property values</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{documentId}?sys={systemUpdate}", Method = "PUT")]
        void UpdateClientFilePropertyValues(string clientId, string documentId, bool systemUpdate, PropertyValue[] propertyValues);
        /// <summary>
        /// Used to update property values for a client case document
        /// </summary>
        /// <param name="clientId">The client owning the case document</param>
        /// <param name="caseId">The client case</param>
        /// <param name="documentId">The client case document to be modifed</param>
        /// <param name="systemUpdate">If true the initiator is set to the Zalsalor Service SYSTEM user</param>
        /// <param name="propertyValues">The modified property values</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{caseId}/{documentId}?sys={systemUpdate}", Method = "PUT")]
        void UpdateCaseFilePropertyValues(string clientId, string caseId, string documentId, bool systemUpdate, PropertyValue[] propertyValues);
    }
}
