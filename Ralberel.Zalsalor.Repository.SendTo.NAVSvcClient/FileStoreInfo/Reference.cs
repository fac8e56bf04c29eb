/*
 * Holds the request and reply pairs GetClientPath and GetMatterPath. The requests carry a client
 * number, or a client and a matter number, and each reply brings back one string in return_value.
 * The namespace is written out in each of the nine attributes instead of being held in a constant,
 * so a change must be made in every one of them.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.FileStoreInfo {
    using System.ServiceModel;

    [MessageContract(WrapperName="GetClientPath", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", IsWrapped=true)]
    public class GetClientPath {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", Order=0)] public string clientNo;
    }

    [MessageContract(WrapperName="GetClientPath_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", IsWrapped=true)]
    public class GetClientPath_Result {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", Order=0)] public string return_value;
    }

    [MessageContract(WrapperName="GetMatterPath", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", IsWrapped=true)]
    public class GetMatterPath {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", Order=0)] public string clientNo;
        /// <summary>
        /// By Order, matterNo follows clientNo in the body.
        /// </summary>
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", Order=1)] public string matterNo;
    }

    [MessageContract(WrapperName="GetMatterPath_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", IsWrapped=true)]
    public class GetMatterPath_Result {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", Order=0)] public string return_value;
    }
}
