namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions {
    using System.ServiceModel;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetCompaniesList", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", IsWrapped=true)]
    public class GetCompaniesList {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", Order=0)]
        public Companies companyListXMLPort;

        [DebuggerStepThrough()]
        public GetCompaniesList() {
        }

        [DebuggerStepThrough()]
        public GetCompaniesList(Companies companyListXMLPort) {
            this.companyListXMLPort = companyListXMLPort;
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetCompaniesList_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", IsWrapped=true)]
    public class GetCompaniesList_Result {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", Order=0)]
        public Companies companyListXMLPort;

        [DebuggerStepThrough()]
        public GetCompaniesList_Result() {
        }

        [DebuggerStepThrough()]
        public GetCompaniesList_Result(Companies companyListXMLPort) {
            this.companyListXMLPort = companyListXMLPort;
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetMatterNoMask", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", IsWrapped=true)]
    public class GetMatterNoMask {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", Order=0)]
        public string matterNoMask;

        [DebuggerStepThrough()]
        public GetMatterNoMask() {
        }

        [DebuggerStepThrough()]
        public GetMatterNoMask(string matterNoMask) {
            this.matterNoMask = matterNoMask;
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="GetMatterNoMask_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", IsWrapped=true)]
    public class GetMatterNoMask_Result {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/LegalOfficeFunctions", Order=0)]
        public string matterNoMask;

        [DebuggerStepThrough()]
        public GetMatterNoMask_Result() {
        }

        [DebuggerStepThrough()]
        public GetMatterNoMask_Result(string matterNoMask) {
            this.matterNoMask = matterNoMask;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class LegalOfficeFunctions_PortClient : System.ServiceModel.ClientBase<LegalOfficeFunctions_Port>, LegalOfficeFunctions_Port {
        
        public LegalOfficeFunctions_PortClient() {
        }
        
        public LegalOfficeFunctions_PortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LegalOfficeFunctions_PortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LegalOfficeFunctions_PortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LegalOfficeFunctions_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetCompaniesList_Result LegalOfficeFunctions_Port.GetCompaniesList(GetCompaniesList request) {
            return base.Channel.GetCompaniesList(request);
        }
        
        public void GetCompaniesList(ref Companies companyListXMLPort) {
            GetCompaniesList inValue = new GetCompaniesList();
            inValue.companyListXMLPort = companyListXMLPort;
            LegalOfficeFunctions.GetCompaniesList_Result retVal = ((LegalOfficeFunctions_Port)(this)).GetCompaniesList(inValue);
            companyListXMLPort = retVal.companyListXMLPort;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetMatterNoMask_Result LegalOfficeFunctions_Port.GetMatterNoMask(GetMatterNoMask request) {
            return base.Channel.GetMatterNoMask(request);
        }
        
        public void GetMatterNoMask(ref string matterNoMask) {
            GetMatterNoMask inValue = new GetMatterNoMask();
            inValue.matterNoMask = matterNoMask;
            LegalOfficeFunctions.GetMatterNoMask_Result retVal = ((LegalOfficeFunctions_Port)(this)).GetMatterNoMask(inValue);
            matterNoMask = retVal.matterNoMask;
        }
    }
}
