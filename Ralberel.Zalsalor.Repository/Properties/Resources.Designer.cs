namespace Ralberel.Zalsalor.Repository.Properties {
    using System;
    
    
    /// <summary>
    ///   En stærkt indtastet ressourceklasse til søgning efter lokaliserede strenge osv.
    /// </summary>
    // Denne klasse blev genereret automatisk af klassen StronglyTypedResourceBuilder
    // med klasseværktøjet ResGen eller Visual Studio.
    // For at føje eller fjerne et medlem skal du redigere .ResX-filen og derefter køre ResGen
    // med /str-indstillingen, eller genbygge dit VS-projekt.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returnerer den cachelagrede ResourceManager-forekomst, der anvendes af denne klasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ralberel.Zalsalor.Repository.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Tilsidesætter CurrentUICulture-egenskaben for den aktuelle tråd for alle
        ///   ressource-opslag, der bruger denne stærkt indtastede ressourceklasse.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Søger efter en lokaliseret streng, der ligner {0} er en ugyldig {1}.
        /// </summary>
        internal static string EnumError {
            get {
                return ResourceManager.GetString("EnumError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Søger efter en lokaliseret streng, der ligner {0} skal være større end {1}.
        /// </summary>
        internal static string GtError {
            get {
                return ResourceManager.GetString("GtError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Søger efter en lokaliseret streng, der ligner {0} er ikke en lovmæssig Guid.
        /// </summary>
        internal static string GuidError {
            get {
                return ResourceManager.GetString("GuidError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Søger efter en lokaliseret streng, der ligner Brugernavnet skal have formatet: [\\]*brugernavn&lt;[@domæne[.extension]*&gt;].
        /// </summary>
        internal static string LogonName {
            get {
                return ResourceManager.GetString("LogonName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Søger efter en lokaliseret streng, der ligner {0} kan ikke være tom eller tom.
        /// </summary>
        internal static string NotEmptyError {
            get {
                return ResourceManager.GetString("NotEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Søger efter en lokaliseret streng, der ligner {0} er en ugyldig startindeks.
        /// </summary>
        internal static string StartIndexError {
            get {
                return ResourceManager.GetString("StartIndexError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Søger efter en lokaliseret streng, der ligner {0} er en ugyldig titel.
        /// </summary>
        internal static string TitleError {
            get {
                return ResourceManager.GetString("TitleError", resourceCulture);
            }
        }
    }
}
