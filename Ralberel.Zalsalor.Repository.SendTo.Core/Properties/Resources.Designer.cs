namespace Ralberel.Zalsalor.Repository.SendTo.Core.Properties {
    
    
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ralberel.Zalsalor.Repository.SendTo.Core.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        internal static string AboutText {
            get {
                return ResourceManager.GetString("AboutText", resourceCulture);
            }
        }
        
        internal static string AboutText2 {
            get {
                return ResourceManager.GetString("AboutText2", resourceCulture);
            }
        }
        
        internal static string CheckInCaption {
            get {
                return ResourceManager.GetString("CheckInCaption", resourceCulture);
            }
        }
        
        internal static string Client {
            get {
                return ResourceManager.GetString("Client", resourceCulture);
            }
        }
        
        internal static string ConvertCaption {
            get {
                return ResourceManager.GetString("ConvertCaption", resourceCulture);
            }
        }
        
        internal static string ConvertProcess {
            get {
                return ResourceManager.GetString("ConvertProcess", resourceCulture);
            }
        }
        
        internal static string CurrentDocumentTxt {
            get {
                return ResourceManager.GetString("CurrentDocumentTxt", resourceCulture);
            }
        }
        
        internal static string EmptyCheckedOutFile {
            get {
                return ResourceManager.GetString("EmptyCheckedOutFile", resourceCulture);
            }
        }
        
        internal static string Matter {
            get {
                return ResourceManager.GetString("Matter", resourceCulture);
            }
        }
        
        internal static string NoConnection {
            get {
                return ResourceManager.GetString("NoConnection", resourceCulture);
            }
        }
        
        internal static string NotADate {
            get {
                return ResourceManager.GetString("NotADate", resourceCulture);
            }
        }
        
        internal static string NotAnEmployee {
            get {
                return ResourceManager.GetString("NotAnEmployee", resourceCulture);
            }
        }
        
        internal static string NoteMissing {
            get {
                return ResourceManager.GetString("NoteMissing", resourceCulture);
            }
        }
        
        internal static string SelectCaption {
            get {
                return ResourceManager.GetString("SelectCaption", resourceCulture);
            }
        }
        
        internal static string TryAgain {
            get {
                return ResourceManager.GetString("TryAgain", resourceCulture);
            }
        }
        
        internal static string UploadCaption {
            get {
                return ResourceManager.GetString("UploadCaption", resourceCulture);
            }
        }
        
        internal static string ScopeMine {
            get {
                return ResourceManager.GetString("ScopeMine", resourceCulture);
            }
        }
        
        internal static string ScopeRecent {
            get {
                return ResourceManager.GetString("ScopeRecent", resourceCulture);
            }
        }
        
        internal static string ScopeClients {
            get {
                return ResourceManager.GetString("ScopeClients", resourceCulture);
            }
        }
        
        internal static string ScopeMatters {
            get {
                return ResourceManager.GetString("ScopeMatters", resourceCulture);
            }
        }
        
        internal static string ScopeAllMatters {
            get {
                return ResourceManager.GetString("ScopeAllMatters", resourceCulture);
            }
        }
        
        internal static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        internal static string DescriptionMissing {
            get {
                return ResourceManager.GetString("DescriptionMissing", resourceCulture);
            }
        }
        
        internal static string DescriptionTooLong {
            get {
                return ResourceManager.GetString("DescriptionTooLong", resourceCulture);
            }
        }
        
        internal static string FileName {
            get {
                return ResourceManager.GetString("FileName", resourceCulture);
            }
        }
        
        internal static string Metadata {
            get {
                return ResourceManager.GetString("Metadata", resourceCulture);
            }
        }
        
        internal static string TimeRegistration {
            get {
                return ResourceManager.GetString("TimeRegistration", resourceCulture);
            }
        }
        
        internal static string WorkType {
            get {
                return ResourceManager.GetString("WorkType", resourceCulture);
            }
        }
        
        internal static string Minutes {
            get {
                return ResourceManager.GetString("Minutes", resourceCulture);
            }
        }
        
        internal static string Appointment {
            get {
                return ResourceManager.GetString("Appointment", resourceCulture);
            }
        }
        
        internal static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        internal static string NoTarget {
            get {
                return ResourceManager.GetString("NoTarget", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        internal static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        internal static string Failed {
            get {
                return ResourceManager.GetString("Failed", resourceCulture);
            }
        }
        
        internal static string CheckInTarget {
            get {
                return ResourceManager.GetString("CheckInTarget", resourceCulture);
            }
        }
        
        internal static string VersionComment {
            get {
                return ResourceManager.GetString("VersionComment", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap help24 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("help24", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap toolbar_find1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("toolbar_find1", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Attachemtn_remove {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Attachemtn_remove", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Attachment_checkmark {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Attachment_checkmark", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Attachment_rename {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Attachment_rename", resourceCulture)));
            }
        }
    }
}
