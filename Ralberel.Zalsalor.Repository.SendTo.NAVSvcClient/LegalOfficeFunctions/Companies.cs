namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions {
    using System.Xml.Serialization;

    [System.Serializable]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:microsoft-dynamics-nav/xmlports/CompaniesExport")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.6.1064.2")]
    public class Companies : object, System.ComponentModel.INotifyPropertyChanged {
        
        private TempCompany[] tempCompanyField;
        
        private string[] textField;

        [System.Xml.Serialization.XmlElementAttribute("TempCompany", Order=0)]
        public TempCompany[] TempCompany {
            get {
                return this.tempCompanyField;
            }
            set {
                this.tempCompanyField = value;
                this.RaisePropertyChanged("TempCompany");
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
