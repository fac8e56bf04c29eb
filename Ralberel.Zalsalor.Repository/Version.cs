using System;
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// Represents version of a document.
    /// </summary>
    [DataContract(Name = "Ver", Namespace = Constants.WCF_NAMESPACE)]
    public class Version
    {
        /// <summary>
        /// Initializes a new instance of Version.
        /// </summary>
        public Version()
        {
        }

        /// <summary>Gets or sets display name of version.</summary>
        [DataMember(Name = "T")]
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets url a version-based resolver.
        /// </summary>
        [DataMember]
        public Uri Link { get; set; }

        /// <summary>Gets or sets version comment, if any.</summary>
        [DataMember(Name = "Com")]
        public string Comment { get; set; }

        /// <summary>Gets or sets version modification date.</summary>
        [DataMember(Name = "Mod")]
        public DateTime Modified { get; set; }

        /// <summary>Gets or sets version modification user account name</summary>
        [DataMember(Name = "By")]
        public string ModifiedBy { get; set; }

        /// <summary>Gets or sets version user-friendly internal name</summary>
        [DataMember(Name = "Lbl")]
        public string VersionLabel { get; set; }

        /// <summary>Gets or sets version has file changed flag</summary>
        [DataMember(Name = "Fil")]
        public bool FileChanged { get; set; }

        /// <summary>Returns a string concatenation of title, version label and comment</summary>
        public override string ToString()
        {
            // Null parts concatenate as nothing, so the separators always appear.
            return "(Version: " + Title + ";" + VersionLabel + ";" + Comment + ")";
        }
    }
}
