namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts {
    using System.Xml.Serialization;

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.34230")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/x6056408")]
    [System.Diagnostics.DebuggerStepThrough]
    public class MailContactData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string matterNoField;
        
        private string contactTypeField;
        
        private string noField;
        
        private string nameField;
        
        private string eMailField;
        
        private string partyField;
        
        private string subjectField;
        
        private string attentionField;
        
        private string categoryField;
        
        private string typeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string MatterNo {
            get {
                return this.matterNoField;
            }
            set {
                this.matterNoField = value;
                this.RaisePropertyChanged("MatterNo");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ContactType {
            get {
                return this.contactTypeField;
            }
            set {
                this.contactTypeField = value;
                this.RaisePropertyChanged("ContactType");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string No {
            get {
                return this.noField;
            }
            set {
                this.noField = value;
                this.RaisePropertyChanged("No");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
                this.RaisePropertyChanged("EMail");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Party {
            get {
                return this.partyField;
            }
            set {
                this.partyField = value;
                this.RaisePropertyChanged("Party");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
                this.RaisePropertyChanged("Subject");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string Attention {
            get {
                return this.attentionField;
            }
            set {
                this.attentionField = value;
                this.RaisePropertyChanged("Attention");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
                this.RaisePropertyChanged("Category");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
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
