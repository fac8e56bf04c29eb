using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ServiceModel;


namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport {
    [Serializable()]
    [DebuggerStepThrough()]
    [GeneratedCode("System.Xml", "4.0.30319.34230")]
    [DesignerCategory("code")]
    [XmlType(Namespace="urn:microsoft-dynamics-nav/xmlports/DocList")]
    public class DocumentDocument : INotifyPropertyChanged {
        private string docNoField;
        private string titleField;
        private string docIDField;
        private string linkField;
        private DateTime dateField;
        private DateTime timeField;
        private string descriptionField;
        private string employeeField;
        private string folderField;
        private string documentClassField;

        public DocumentDocument() {
            this.docIDField = "{00000000-0000-0000-0000-000000000000}";
            this.dateField = new DateTime(((long)(0)));
            this.timeField = new DateTime(((long)(0)));
        }

        [XmlElement(Order=0)]
        public string DocNo {
            get {
                return this.docNoField;
            }
            set {
                this.docNoField = value;
                this.RaisePropertyChanged("DocNo");
            }
        }

        [XmlElement(Order=1)]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
                this.RaisePropertyChanged("Title");
            }
        }

        [XmlElement(Order=2)]
        public string DocID {
            get {
                return this.docIDField;
            }
            set {
                this.docIDField = value;
                this.RaisePropertyChanged("DocID");
            }
        }

        [XmlElement(Order=3)]
        public string Link {
            get {
                return this.linkField;
            }
            set {
                this.linkField = value;
                this.RaisePropertyChanged("Link");
            }
        }

        [XmlElement(DataType="date", Order=4)]
        public DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
                this.RaisePropertyChanged("Date");
            }
        }

        [XmlElement(DataType="time", Order=5)]
        public DateTime Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
                this.RaisePropertyChanged("Time");
            }
        }

        [XmlElement(Order=6)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }

        [XmlElement(Order=7)]
        public string Employee {
            get {
                return this.employeeField;
            }
            set {
                this.employeeField = value;
                this.RaisePropertyChanged("Employee");
            }
        }

        [XmlElement(Order=8)]
        public string Folder {
            get {
                return this.folderField;
            }
            set {
                this.folderField = value;
                this.RaisePropertyChanged("Folder");
            }
        }

        [XmlElement(Order=9)]
        public string DocumentClass {
            get {
                return this.documentClassField;
            }
            set {
                this.documentClassField = value;
                this.RaisePropertyChanged("DocumentClass");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped=true, WrapperName="GetMatterDev", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/DocumentExport")]
    public class GetMatterDev {

        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/DocumentExport", Order=0)]
        public string matterNo;

        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/DocumentExport", Order=1)]
        public DocumentDevelopments documentDev;

        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/DocumentExport", Order=2)]
        public bool useCache;

        public GetMatterDev() {
        }

        public GetMatterDev(string matterNo, DocumentDevelopments documentDev, bool useCache) {
            this.matterNo = matterNo;
            this.documentDev = documentDev;
            this.useCache = useCache;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped=true, WrapperName="GetMatterDev_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/DocumentExport")]
    public class GetMatterDev_Result {

        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/DocumentExport", Order=0)]
        public DocumentDevelopments documentDev;

        public GetMatterDev_Result() {
        }

        public GetMatterDev_Result(DocumentDevelopments documentDev) {
            this.documentDev = documentDev;
        }
    }

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class DocumentExport_PortClient : ClientBase<DocumentExport_Port>, DocumentExport_Port {

        public DocumentExport_PortClient() {
        }

        public DocumentExport_PortClient(string endpointConfigurationName) :
            base(endpointConfigurationName) {
        }

        public DocumentExport_PortClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public DocumentExport_PortClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress) {
        }

        public DocumentExport_PortClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress) {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetMatterDev_Result DocumentExport_Port.GetMatterDev(GetMatterDev request) {
            return base.Channel.GetMatterDev(request);
        }

        public void GetMatterDev(string matterNo, ref DocumentDevelopments documentDev, bool useCache) {
            GetMatterDev inValue = new GetMatterDev();
            inValue.matterNo = matterNo;
            inValue.documentDev = documentDev;
            inValue.useCache = useCache;
            GetMatterDev_Result retVal = ((DocumentExport_Port)(this)).GetMatterDev(inValue);
            documentDev = retVal.documentDev;
        }
    }
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace="urn:microsoft-dynamics-schemas/codeunit/DocumentExport", ConfigurationName="DocumentExport.DocumentExport_Port")]
    public interface DocumentExport_Port {

        [XmlSerializerFormat(SupportFaults=true)]
        [OperationContract(Action="urn:microsoft-dynamics-schemas/codeunit/DocumentExport:GetMatterDev", ReplyAction="*")]
        GetMatterDev_Result GetMatterDev(GetMatterDev request);
    }
}
