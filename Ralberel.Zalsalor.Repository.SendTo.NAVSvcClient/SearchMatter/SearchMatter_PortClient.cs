namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter {
    /// <summary>
    /// The request wrapper.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchRequest", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", IsWrapped=true)]
    public class SearchRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=0)]
        public int _SearchType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=1)]
        public string query;
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=2)]
        public SearchResults searchResult;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=3)]
        public int pageSize;
        public SearchRequest() {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SearchRequest" /> class.
        /// </summary>
        public SearchRequest(int _SearchType, string query, SearchResults searchResult, int pageSize) {
            this._SearchType = _SearchType;
            this.query = query;
            this.searchResult = searchResult;
            this.pageSize = pageSize;
        }
    }

    /// <summary>
    /// The response wrapper.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SearchRequest_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", IsWrapped=true)]
    public class SearchRequest_Result {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=0)]
        public SearchResults searchResult;
        public SearchRequest_Result() {
        }
        public SearchRequest_Result(SearchResults searchResult) {
            this.searchResult = searchResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SearchMatter_PortClient : System.ServiceModel.ClientBase<SearchMatter_Port>, SearchMatter_Port {
        public SearchMatter_PortClient() {
        }
        
        public SearchMatter_PortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SearchMatter_PortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchMatter_PortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SearchMatter_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchRequest_Result SearchMatter_Port.SearchRequest(SearchRequest request) {
            return base.Channel.SearchRequest(request);
        }
        
        public void SearchRequest(int _SearchType, string query, ref SearchResults searchResult, int pageSize) {
            SearchRequest inValue = new SearchRequest();
            inValue._SearchType = _SearchType;
            inValue.query = query;
            inValue.searchResult = searchResult;
            inValue.pageSize = pageSize;
            SearchRequest_Result retVal = ((SearchMatter_Port)(this)).SearchRequest(inValue);
            searchResult = retVal.searchResult;
        }
    }
}
