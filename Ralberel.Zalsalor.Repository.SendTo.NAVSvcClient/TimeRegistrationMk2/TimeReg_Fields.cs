#pragma warning disable 1591

namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistrationMk2 {
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.225")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-schemas/page/timereg")]
    public enum TimeReg_Fields {
        
        EmployeeNo,
        
        Date,
        
        LineNo,
        
        Worktype,
        
        Description,
        
        MatterNo,
        
        Minutes,
        
        MatterSubject,
        
        UserID,
    }
}

#pragma warning restore 1591
