namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter {
    using System.ServiceModel;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SearchRequestMobile", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", IsWrapped=true)]
    public class SearchRequestMobile {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=0)]
        public int _SearchType;
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=1)]
        public string query;
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=2)]
        public SearchResults searchResult;
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=3)]
        public int pageSize;

        [DebuggerStepThrough()]
        public SearchRequestMobile() {
        }

        [DebuggerStepThrough()]
        public SearchRequestMobile(int _SearchType, string query, SearchResults searchResult, int pageSize) {
            this._SearchType = _SearchType;
            this.query = query;
            this.searchResult = searchResult;
            this.pageSize = pageSize;
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="SearchRequestMobile_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", IsWrapped=true)]
    public class SearchRequestMobile_Result {
        
        [MessageBodyMemberAttribute(Namespace="urn:microsoft-dynamics-schemas/codeunit/SearchMatter", Order=0)]
        public SearchResults searchResult;

        [DebuggerStepThrough()]
        public SearchRequestMobile_Result() {
        }

        [DebuggerStepThrough()]
        public SearchRequestMobile_Result(SearchResults searchResult) {
            this.searchResult = searchResult;
        }
    }
}
