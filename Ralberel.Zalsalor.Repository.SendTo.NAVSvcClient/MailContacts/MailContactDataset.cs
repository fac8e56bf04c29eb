namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts {
    using System.Xml.Serialization;

    [System.Serializable]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/x6056408")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.34230")]
    public class MailContactDataset : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MailContactData[] mailContactDataField;
        
        private string[] textField;

        [System.Xml.Serialization.XmlElementAttribute("MailContactData", Order=0)]
        public MailContactData[] MailContactData {
            get {
                return this.mailContactDataField;
            }
            set {
                this.mailContactDataField = value;
                this.RaisePropertyChanged("MailContactData");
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
