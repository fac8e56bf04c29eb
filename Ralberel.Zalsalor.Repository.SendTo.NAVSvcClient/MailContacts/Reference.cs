namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts {
    using System.ServiceModel;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SearchRequest", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/MailContacts", IsWrapped=true)]
    public class SearchRequest {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/MailContacts", Order=0)]
        public string matterNo;
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/MailContacts", Order=1)]
        public MailContactDataset mailContactsWS;

        [DebuggerStepThrough()]
        public SearchRequest() {
        }

        [DebuggerStepThrough()]
        public SearchRequest(string matterNo, MailContactDataset mailContactsWS) {
            this.matterNo = matterNo;
            this.mailContactsWS = mailContactsWS;
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SearchRequest_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/MailContacts", IsWrapped=true)]
    public class SearchRequest_Result {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/MailContacts", Order=0)]
        public MailContactDataset mailContactsWS;

        [DebuggerStepThrough()]
        public SearchRequest_Result() {
        }

        [DebuggerStepThrough()]
        public SearchRequest_Result(MailContactDataset mailContactsWS) {
            this.mailContactsWS = mailContactsWS;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class MailContacts_PortClient : System.ServiceModel.ClientBase<MailContacts_Port>, MailContacts_Port {
        
        public MailContacts_PortClient() {
        }
        
        public MailContacts_PortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MailContacts_PortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MailContacts_PortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MailContacts_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchRequest_Result MailContacts_Port.SearchRequest(SearchRequest request) {
            return base.Channel.SearchRequest(request);
        }
        
        public void SearchRequest(string matterNo, ref MailContactDataset mailContactsWS) {
            SearchRequest inValue = new SearchRequest();
            inValue.matterNo = matterNo;
            inValue.mailContactsWS = mailContactsWS;
            MailContacts.SearchRequest_Result retVal = ((MailContacts_Port)(this)).SearchRequest(inValue);
            mailContactsWS = retVal.mailContactsWS;
        }
    }
}
