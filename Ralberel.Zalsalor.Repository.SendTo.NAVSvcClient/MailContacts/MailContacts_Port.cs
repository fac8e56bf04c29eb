using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;


namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts {
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace="urn:microsoft-dynamics-schemas/codeunit/MailContacts", ConfigurationName="MailContacts.MailContacts_Port")]
    public interface MailContacts_Port {

        [XmlSerializerFormat(SupportFaults=true)]
        [OperationContract(Action="urn:microsoft-dynamics-schemas/codeunit/MailContacts:SearchRequest", ReplyAction="*")]
        SearchRequest_Result SearchRequest(SearchRequest request);
    }
}
