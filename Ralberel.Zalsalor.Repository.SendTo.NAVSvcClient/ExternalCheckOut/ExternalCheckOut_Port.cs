#pragma warning disable 1591

namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.ExternalCheckOut {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/ExternalCheckOut", ConfigurationName="ExternalCheckOut.ExternalCheckOut_Port")]
    public interface ExternalCheckOut_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/ExternalCheckOut:GetCheckedOutDocuments", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetCheckedOutDocuments_Result GetCheckedOutDocuments(GetCheckedOutDocuments request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/ExternalCheckOut:CheckOutFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckOutFile_Result CheckOutFile(CheckOutFile request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/ExternalCheckOut:CheckInFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        CheckInFile_Result CheckInFile(CheckInFile request);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/ExternalCheckOut:UndoCheckOutFile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        UndoCheckOutFile_Result UndoCheckOutFile(UndoCheckOutFile request);
    }
}

#pragma warning restore 1591
