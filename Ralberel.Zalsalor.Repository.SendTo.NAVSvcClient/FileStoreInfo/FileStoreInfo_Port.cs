#pragma warning disable 1591

namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.FileStoreInfo {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo", ConfigurationName="FileStoreInfo.FileStoreInfo_Port")]
    public interface FileStoreInfo_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo:GetClientPath", ReplyAction="*")]
        GetClientPath_Result GetClientPath(GetClientPath request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/FileStoreInfo:GetMatterPath", ReplyAction="*")]
        GetMatterPath_Result GetMatterPath(GetMatterPath request);
    }
}

#pragma warning restore 1591
