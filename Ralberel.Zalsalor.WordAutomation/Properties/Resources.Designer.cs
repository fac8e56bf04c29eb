namespace Ralberel.Zalsalor.WordAutomation.Properties {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Ralberel.Zalsalor.WordAutomation.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>An empty document whose first page has a header and footer of its own.</summary>
        internal static byte[] Empty {
            get { return ((byte[])(ResourceManager.GetObject("Empty", Culture))); }
        }

        internal static string MergeDocumentWithNoDataSource {
            get { return ResourceManager.GetString("MergeDocumentWithNoDataSource", Culture); }
        }

        internal static string MergeOperationFailed {
            get { return ResourceManager.GetString("MergeOperationFailed", Culture); }
        }

        internal static string MicrosoftWord {
            get { return ResourceManager.GetString("MicrosoftWord", Culture); }
        }

        internal static string SaveFilter {
            get { return ResourceManager.GetString("SaveFilter", Culture); }
        }

        /// <summary>Do you want to save the changes to {0}?</summary>
        internal static string WannaSave {
            get { return ResourceManager.GetString("WannaSave", Culture); }
        }
    }
}
