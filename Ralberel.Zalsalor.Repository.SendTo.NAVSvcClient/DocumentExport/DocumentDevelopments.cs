namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport {
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/DocList")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.34230")]
    [System.ComponentModel.DesignerCategory("code")]
    public class DocumentDevelopments : object, System.ComponentModel.INotifyPropertyChanged {
        
        private DocumentDocument[] documentDocumentField;
        
        private string[] textField;

        [System.Xml.Serialization.XmlElementAttribute("DocumentDocument", Order=0)]
        public DocumentDocument[] DocumentDocument {
            get {
                return this.documentDocumentField;
            }
            set {
                this.documentDocumentField = value;
                this.RaisePropertyChanged("DocumentDocument");
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
                this.RaisePropertyChanged("Text");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
