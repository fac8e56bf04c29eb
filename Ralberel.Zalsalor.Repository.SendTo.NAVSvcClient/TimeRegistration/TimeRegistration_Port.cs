#pragma warning disable 1591

namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistration {
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/TimeRegistration", ConfigurationName="TimeRegistration.TimeRegistration_Port")]
    public interface TimeRegistration_Port {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:microsoft-dynamics-schemas/codeunit/TimeRegistration:AddTimeEntry", ReplyAction="*")]
        AddTimeEntry_Result AddTimeEntry(AddTimeEntry request);
    }
}

#pragma warning restore 1591
