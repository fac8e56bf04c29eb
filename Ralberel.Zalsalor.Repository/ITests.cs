using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// Test service
    /// </summary>
    [ServiceContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public interface ITests
    {
        /// <summary>
        /// Test connection service
        /// </summary>
        /// <param name="text">Any text</param>
        /// <returns>Your string is returned</returns>
        [OperationContract]
        [WebGet(UriTemplate = "echo/{text}")]
        string Echo(string text);
        /// <summary>
        /// Test connection service
        /// </summary>
        /// <returns>Returns your NLog message</returns>
        [OperationContract]
        [WebGet(UriTemplate = "farm")]
        string Farm();
        /// <summary>
        /// Test status service
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "fail")]
        void Fail();
    }
}
