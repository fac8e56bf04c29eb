using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// interface for Repository Service Subscription. 
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface IArchiveFeed
    {
        /// <summary>
        /// Polling service
        /// </summary>
        /// <param name="mailAddresse"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(ArchiveFeedItem[]))]
        [WebGet(UriTemplate = "{mailAddresse}/new")]
        IEnumerable<ArchiveFeedItem> GetFeedNew(string mailAddresse);
        /// <summary>
        /// Polling service
        /// </summary>
        /// <param name="mailAddresse"></param>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(ArchiveFeedItem[]))]
        [WebGet(UriTemplate = "{mailAddresse}/v2")]
        IEnumerable<ArchiveFeedItem> GetFeedv2(string mailAddresse);
        /// <summary>
        /// Archive notification service
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="recipients"></param>
        /// <param name="archived"></param>
        [OperationContract]
        [ServiceKnownType(typeof(string[]))]
        [WebInvoke(UriTemplate = "{clientId}/v2", Method = "POST", RequestFormat = WebMessageFormat.Xml, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [ServiceKnownType(typeof(string[]))]
        void ArchivedOnClientv2(string clientId, IEnumerable<string> recipients, IEnumerable<string> archived);
        /// <summary>
        /// Archive notification service
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="matterId"></param>
        /// <param name="recipients"></param>
        /// <param name="archived"></param>
        [OperationContract]
        [ServiceKnownType(typeof(string[]))]
        [WebInvoke(UriTemplate = "{clientId}/{matterId}/v2", Method = "POST", RequestFormat = WebMessageFormat.Xml, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [ServiceKnownType(typeof(string[]))]
        void ArchivedOnMatterv2(string clientId, string matterId, IEnumerable<string> recipients, IEnumerable<string> archived);
        /// <summary>
        /// Archive notification service
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="recipients"></param>
        /// <param name="archived"></param>
        [OperationContract]
        [ServiceKnownType(typeof(string[]))]
        [WebInvoke(UriTemplate = "{clientId}/new", Method = "POST", RequestFormat = WebMessageFormat.Xml, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [ServiceKnownType(typeof(string[]))]
        void ArchivedOnClientNew(string clientId, IEnumerable<string> recipients, IEnumerable<string> archived);
        /// <summary>
        /// Archive notification service
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="matterId"></param>
        /// <param name="recipients"></param>
        /// <param name="archived"></param>
        [OperationContract]
        [ServiceKnownType(typeof(string[]))]
        [WebInvoke(UriTemplate = "{clientId}/{matterId}/new", Method = "POST", RequestFormat = WebMessageFormat.Xml, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [ServiceKnownType(typeof(string[]))]
        void ArchivedOnMatterNew(string clientId, string matterId, IEnumerable<string> recipients, IEnumerable<string> archived);
        /// <summary>
        /// Polling service
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [ServiceKnownType(typeof(ArchiveFeedItem[]))]
        [WebGet(UriTemplate = "/")]
        IEnumerable<ArchiveFeedItem> GetFeed();
        /// <summary>
        /// Archive notification service
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="archived"></param>
        [ServiceKnownType(typeof(string[]))]
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}", Method = "POST")]
        void ArchivedOnClient(string clientId, IEnumerable<string> archived);
        /// <summary>
        /// Archive notification service
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="matterId"></param>
        /// <param name="archived"></param>
        [ServiceKnownType(typeof(string[]))]
        [OperationContract]
        [WebInvoke(UriTemplate = "{clientId}/{matterId}", Method = "POST")]
        void ArchivedOnMatter(string clientId, string matterId, IEnumerable<string> archived);
    }
}
