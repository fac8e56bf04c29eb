namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData {
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="TestFunc", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/MatterMetaData", IsWrapped=true)]
    public class TestFunc {
        
        [DebuggerStepThrough()]
        public TestFunc() {
        }
    }
    
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName="TestFunc_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/MatterMetaData", IsWrapped=true)]
    public class TestFunc_Result {
        
        [DebuggerStepThrough()]
        public TestFunc_Result() {
        }
    }
}
