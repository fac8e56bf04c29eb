using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;


namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions {
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", ConfigurationName="LegalOfficeFunctions.LegalOfficeFunctions_Port")]
    public interface LegalOfficeFunctions_Port {

        [XmlSerializerFormat(SupportFaults=true)]
        [OperationContract(Action="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions:GetCompaniesList", ReplyAction="*")]
        GetCompaniesList_Result GetCompaniesList(GetCompaniesList request);

        [XmlSerializerFormat(SupportFaults=true)]
        [OperationContract(Action="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions:GetMatterNoMask", ReplyAction="*")]
        GetMatterNoMask_Result GetMatterNoMask(GetMatterNoMask request);
    }
}
