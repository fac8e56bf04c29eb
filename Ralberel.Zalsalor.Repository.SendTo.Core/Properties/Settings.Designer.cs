#pragma warning disable 1591

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("{0}*")]
        public string CasesQueryFormat {
            get {
                return ((string)(this["CasesQueryFormat"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int MaxCases {
            get {
                return ((int)(this["MaxCases"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int PageSize {
            get {
                return ((int)(this["PageSize"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("forms.bin")]
        public string CacheFileName {
            get {
                return ((string)(this["CacheFileName"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("System")]
        public global::System.Windows.Forms.ToolStripManagerRenderMode RenderMode {
            get {
                return ((global::System.Windows.Forms.ToolStripManagerRenderMode)(this["RenderMode"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool VisualStylesEnabled {
            get {
                return ((bool)(this["VisualStylesEnabled"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Beskrivelse")]
        public string DokumentBeskrivelse {
            get {
                return ((string)(this["DokumentBeskrivelse"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w" +
            "3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">\r\n  <" +
            "string>.ade</string>\r\n  <string>.adp</string>\r\n  <string>.app</string>\r\n  <strin" +
            "g>.asa</string>\r\n  <string>.ashx</string>\r\n  <string>.asmx</string>\r\n  <string>.a" +
            "sp</string>\r\n  <string>.bas</string>\r\n  <string>.bat</string>\r\n  <string>.cdx</st" +
            "ring>\r\n  <string>.cer</string>\r\n  <string>.chm</string>\r\n  <string>.class</string" +
            ">\r\n  <string>.cmd</string>\r\n  <string>.cnt</string>\r\n  <string>.com</string>\r\n  <" +
            "string>.config</string>\r\n  <string>.cpl</string>\r\n  <string>.crt</string>\r\n  <strin" +
            "g>.csh</string>\r\n  <string>.der</string>\r\n  <string>.dll</string>\r\n  <string>.exe<" +
            "/string>\r\n  <string>.fxp</string>\r\n  <string>.gadget</string>\r\n  <string>.grp</stri" +
            "ng>\r\n  <string>.hlp</string>\r\n  <string>.hpj</string>\r\n  <string>.hta</string>\r\n  <s" +
            "tring>.htr</string>\r\n  <string>.htw</string>\r\n  <string>.ida</string>\r\n  <string>.id" +
            "c</string>\r\n  <string>.idq</string>\r\n  <string>.ins</string>\r\n  <string>.isp</strin" +
            "g>\r\n  <string>.its</string>\r\n  <string>.jse</string>\r\n  <string>.ksh</string>\r\n  <st" +
            "ring>.lnk</string>\r\n  <string>.mad</string>\r\n  <string>.maf</string>\r\n  <string>.mag" +
            "</string>\r\n  <string>.mam</string>\r\n  <string>.maq</string>\r\n  <string>.mar</string" +
            ">\r\n  <string>.mas</string>\r\n  <string>.mat</string>\r\n  <string>.mau</string>\r\n  <str" +
            "ing>.mav</string>\r\n  <string>.maw</string>\r\n  <string>.mcf</string>\r\n  <string>.mda<" +
            "/string>\r\n  <string>.mdb</string>\r\n  <string>.mde</string>\r\n  <string>.mdt</string>\r" +
            "\n  <string>.mdw</string>\r\n  <string>.mdz</string>\r\n  <string>.msc</string>\r\n  <strin" +
            "g>.msh</string>\r\n  <string>.msh1</string>\r\n  <string>.msh1xml</string>\r\n  <string>.ms" +
            "h2</string>\r\n  <string>.msh2xml</string>\r\n  <string>.mshxml</string>\r\n  <string>.msi<" +
            "/string>\r\n  <string>.msp</string>\r\n  <string>.mst</string>\r\n  <string>.ops</string>\r" +
            "\n  <string>.pcd</string>\r\n  <string>.pif</string>\r\n  <string>.pl</string>\r\n  <string>." +
            "prf</string>\r\n  <string>.prg</string>\r\n  <string>.printer</string>\r\n  <string>.ps1</s" +
            "tring>\r\n  <string>.ps1xml</string>\r\n  <string>.ps2</string>\r\n  <string>.ps2xml</stri" +
            "ng>\r\n  <string>.psc1</string>\r\n  <string>.psc2</string>\r\n  <string>.pst</string>\r\n  <" +
            "string>.reg</string>\r\n  <string>.rem</string>\r\n  <string>.scf</string>\r\n  <string>.sc" +
            "r</string>\r\n  <string>.sct</string>\r\n  <string>.shb</string>\r\n  <string>.shs</string" +
            ">\r\n  <string>.shtm</string>\r\n  <string>.shtml</string>\r\n  <string>.soap</string>\r\n  <" +
            "string>.stm</string>\r\n  <string>.svc</string>\r\n  <string>.url</string>\r\n  <string>.vb" +
            "</string>\r\n  <string>.vbe</string>\r\n  <string>.vbs</string>\r\n  <string>.ws</string>\r" +
            "\n  <string>.wsc</string>\r\n  <string>.wsf</string>\r\n  <string>.wsh</string>\r\n</ArrayOf" +
            "String>")]
        public global::System.Collections.Specialized.StringCollection BlockedFileTypes {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["BlockedFileTypes"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("00:00:00.4000000")]
        public global::System.TimeSpan LazyTyping {
            get {
                return ((global::System.TimeSpan)(this["LazyTyping"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int ExpandedHeight {
            get {
                return ((int)(this["ExpandedHeight"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("137")]
        public int CollapsedHeight {
            get {
                return ((int)(this["CollapsedHeight"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public int ServiceFetchPageSize {
            get {
                return ((int)(this["ServiceFetchPageSize"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public int MaxDescriptionLength {
            get {
                return ((int)(this["MaxDescriptionLength"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("SelectMatter.bin")]
        public string ZalsalorMailViewFile {
            get {
                return ((string)(this["ZalsalorMailViewFile"]));
            }
        }
    }
}

#pragma warning restore 1591
