namespace Ralberel.Zalsalor.Repository.MSWord.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ralberel.Zalsalor.Repository.MSWord.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        internal static string SaveToZalsalor {
            get {
                return ResourceManager.GetString("SaveToZalsalor", resourceCulture);
            }
        }
        
        internal static string SaveToZalsalorTip {
            get {
                return ResourceManager.GetString("SaveToZalsalorTip", resourceCulture);
            }
        }
        
        internal static string JustSave {
            get {
                return ResourceManager.GetString("JustSave", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap zalsalor32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zalsalor32", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap ZalsalorModern32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ZalsalorModern32", resourceCulture)));
            }
        }
    }
}
