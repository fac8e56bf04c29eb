namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions {
    using System.Xml.Serialization;

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/CompaniesExport")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1064.2")]
    public class TempCompany : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string[] baseAddressField;
        
        private string[] spnField;
        
        private string[] nTLMField;
        
        private string[] navBaseAddressField;
        
        private string[] navSpnField;
        
        private string[] matterMaskField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("BaseAddress", Order=1)]
        public string[] BaseAddress {
            get {
                return this.baseAddressField;
            }
            set {
                this.baseAddressField = value;
                this.RaisePropertyChanged("BaseAddress");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Spn", Order=2)]
        public string[] Spn {
            get {
                return this.spnField;
            }
            set {
                this.spnField = value;
                this.RaisePropertyChanged("Spn");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NTLM", Order=3)]
        public string[] NTLM {
            get {
                return this.nTLMField;
            }
            set {
                this.nTLMField = value;
                this.RaisePropertyChanged("NTLM");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NavBaseAddress", Order=4)]
        public string[] NavBaseAddress {
            get {
                return this.navBaseAddressField;
            }
            set {
                this.navBaseAddressField = value;
                this.RaisePropertyChanged("NavBaseAddress");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("NavSpn", Order=5)]
        public string[] NavSpn {
            get {
                return this.navSpnField;
            }
            set {
                this.navSpnField = value;
                this.RaisePropertyChanged("NavSpn");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("MatterMask", Order=6)]
        public string[] MatterMask {
            get {
                return this.matterMaskField;
            }
            set {
                this.matterMaskField = value;
                this.RaisePropertyChanged("MatterMask");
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
