namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;
    using System.Xml.Schema;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="Read", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Read
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public string MatterNo;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=1)]
        public System.DateTime Date;
        
        public Read()
        {
        }
        
        public Read(string MatterNo, System.DateTime Date)
        {
            this.MatterNo = MatterNo;
            this.Date = Date;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="Read_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Read_Result
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment;
        
        public Read_Result()
        {
        }
        
        public Read_Result(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            this.Appointment = Appointment;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="ReadByRecId", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class ReadByRecId
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public string recId;
        
        public ReadByRecId()
        {
        }
        
        public ReadByRecId(string recId)
        {
            this.recId = recId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="ReadByRecId_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class ReadByRecId_Result
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment;
        
        public ReadByRecId_Result()
        {
        }
        
        public ReadByRecId_Result(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            this.Appointment = Appointment;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="ReadMultiple", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class ReadMultiple
    {
        
        [System.Xml.Serialization.XmlElementAttribute("filter")]
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Filter[] filter;
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=1)]
        public string bookmarkKey;
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=2)]
        public int setSize;
        
        public ReadMultiple()
        {
        }
        
        public ReadMultiple(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Filter[] filter, string bookmarkKey, int setSize)
        {
            this.filter = filter;
            this.bookmarkKey = bookmarkKey;
            this.setSize = setSize;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="ReadMultiple_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class ReadMultiple_Result
    {
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [MessageBodyMember(Name="ReadMultiple_Result", Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] ReadMultiple_Result1;
        
        public ReadMultiple_Result()
        {
        }
        
        public ReadMultiple_Result(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] ReadMultiple_Result1)
        {
            this.ReadMultiple_Result1 = ReadMultiple_Result1;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="IsUpdated_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class IsUpdated_Result
    {
        
        [MessageBodyMember(Name="IsUpdated_Result", Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public bool IsUpdated_Result1;
        
        public IsUpdated_Result()
        {
        }
        
        public IsUpdated_Result(bool IsUpdated_Result1)
        {
            this.IsUpdated_Result1 = IsUpdated_Result1;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="GetRecIdFromKey_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class GetRecIdFromKey_Result
    {
        
        [MessageBodyMember(Name="GetRecIdFromKey_Result", Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public string GetRecIdFromKey_Result1;
        
        public GetRecIdFromKey_Result()
        {
        }
        
        public GetRecIdFromKey_Result(string GetRecIdFromKey_Result1)
        {
            this.GetRecIdFromKey_Result1 = GetRecIdFromKey_Result1;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="Create", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Create
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment;
        
        public Create()
        {
        }
        
        public Create(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            this.Appointment = Appointment;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="Create_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Create_Result
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment;
        
        public Create_Result()
        {
        }
        
        public Create_Result(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            this.Appointment = Appointment;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="CreateMultiple", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class CreateMultiple
    {
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List;
        
        public CreateMultiple()
        {
        }
        
        public CreateMultiple(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List)
        {
            this.Appointment_List = Appointment_List;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="CreateMultiple_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class CreateMultiple_Result
    {
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List;
        
        public CreateMultiple_Result()
        {
        }
        
        public CreateMultiple_Result(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List)
        {
            this.Appointment_List = Appointment_List;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="Update", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Update
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment;
        
        public Update()
        {
        }
        
        public Update(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            this.Appointment = Appointment;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="Update_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Update_Result
    {
        
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment;
        
        public Update_Result()
        {
        }
        
        public Update_Result(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            this.Appointment = Appointment;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="UpdateMultiple", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class UpdateMultiple
    {
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List;
        
        public UpdateMultiple()
        {
        }
        
        public UpdateMultiple(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List)
        {
            this.Appointment_List = Appointment_List;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="UpdateMultiple_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class UpdateMultiple_Result
    {
        
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List;
        
        public UpdateMultiple_Result()
        {
        }
        
        public UpdateMultiple_Result(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List)
        {
            this.Appointment_List = Appointment_List;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName="Delete_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Delete_Result
    {
        
        [MessageBodyMember(Name="Delete_Result", Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)]
        public bool Delete_Result1;
        
        public Delete_Result()
        {
        }
        
        public Delete_Result(bool Delete_Result1)
        {
            this.Delete_Result1 = Delete_Result1;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class Appointment_PortClient : System.ServiceModel.ClientBase<Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port>, Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port
    {
        
        public Appointment_PortClient()
        {
        }
        
        public Appointment_PortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public Appointment_PortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public Appointment_PortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public Appointment_PortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Read_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.Read(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Read request)
        {
            return base.Channel.Read(request);
        }
        
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Read(string MatterNo, System.DateTime Date)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Read inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Read();
            inValue.MatterNo = MatterNo;
            inValue.Date = Date;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Read_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).Read(inValue);
            return retVal.Appointment;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadByRecId_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.ReadByRecId(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadByRecId request)
        {
            return base.Channel.ReadByRecId(request);
        }
        
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment ReadByRecId(string recId)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadByRecId inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadByRecId();
            inValue.recId = recId;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadByRecId_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).ReadByRecId(inValue);
            return retVal.Appointment;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadMultiple_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.ReadMultiple(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadMultiple request)
        {
            return base.Channel.ReadMultiple(request);
        }
        
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] ReadMultiple(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Filter[] filter, string bookmarkKey, int setSize)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadMultiple inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadMultiple();
            inValue.filter = filter;
            inValue.bookmarkKey = bookmarkKey;
            inValue.setSize = setSize;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.ReadMultiple_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).ReadMultiple(inValue);
            return retVal.ReadMultiple_Result1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.IsUpdated_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.IsUpdated(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.IsUpdated request)
        {
            return base.Channel.IsUpdated(request);
        }
        
        public bool IsUpdated(string Key)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.IsUpdated inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.IsUpdated();
            inValue.Key = Key;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.IsUpdated_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).IsUpdated(inValue);
            return retVal.IsUpdated_Result1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.GetRecIdFromKey_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.GetRecIdFromKey(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.GetRecIdFromKey request)
        {
            return base.Channel.GetRecIdFromKey(request);
        }
        
        public string GetRecIdFromKey(string Key)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.GetRecIdFromKey inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.GetRecIdFromKey();
            inValue.Key = Key;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.GetRecIdFromKey_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).GetRecIdFromKey(inValue);
            return retVal.GetRecIdFromKey_Result1;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Create_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.Create(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Create request)
        {
            return base.Channel.Create(request);
        }
        
        public void Create(ref Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Create inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Create();
            inValue.Appointment = Appointment;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Create_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).Create(inValue);
            Appointment = retVal.Appointment;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.CreateMultiple_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.CreateMultiple(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.CreateMultiple request)
        {
            return base.Channel.CreateMultiple(request);
        }
        
        public void CreateMultiple(ref Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.CreateMultiple inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.CreateMultiple();
            inValue.Appointment_List = Appointment_List;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.CreateMultiple_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).CreateMultiple(inValue);
            Appointment_List = retVal.Appointment_List;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Update_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.Update(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Update request)
        {
            return base.Channel.Update(request);
        }
        
        public void Update(ref Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment Appointment)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Update inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Update();
            inValue.Appointment = Appointment;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Update_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).Update(inValue);
            Appointment = retVal.Appointment;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.UpdateMultiple_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.UpdateMultiple(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.UpdateMultiple request)
        {
            return base.Channel.UpdateMultiple(request);
        }
        
        public void UpdateMultiple(ref Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment[] Appointment_List)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.UpdateMultiple inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.UpdateMultiple();
            inValue.Appointment_List = Appointment_List;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.UpdateMultiple_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).UpdateMultiple(inValue);
            Appointment_List = retVal.Appointment_List;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Delete_Result Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port.Delete(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Delete request)
        {
            return base.Channel.Delete(request);
        }
        
        public bool Delete(string Key)
        {
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Delete inValue = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Delete();
            inValue.Key = Key;
            Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Delete_Result retVal = ((Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port)(this)).Delete(inValue);
            return retVal.Delete_Result1;
        }
    }
}
