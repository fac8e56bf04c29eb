using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// A document.
    /// </summary>
    [DataContract(Namespace = Constants.WCF_NAMESPACE)]
    public class Document : Entity
    {
        /// <summary>
        /// Initializes a new instance of Document.
        /// </summary>
        public Document()
        {
        }

        /// <summary>
        /// Gets or sets the property values.
        /// </summary>
        [DataMember(Name = "Vals")]
        public IEnumerable<PropertyValue> PropertyValues { get; set; }

        /// <summary>
        /// Gets or sets the checked out user id.
        /// </summary>
        [DataMember(Name = "ChBy")]
        public string CheckedOutBy { get; set; }

        /// <summary>
        /// Gets or sets the parent ID, if any.
        /// </summary>
        [DataMember(Name = "Prnt")]
        public Guid? ParentId { get; set; }

        /// <summary>
        /// Gets or sets the number of child documents.
        /// </summary>
        [DataMember(Name = "Chld")]
        public int ChildCount { get; set; }

        #region Document versioning

        /// <summary>
        /// Document create account name.
        /// </summary>
        [DataMember(Name = "Crtr")]
        public string CreatedBy { get; set; }

        /// <summary>
        /// Document create date time.
        /// </summary>
        [DataMember(Name = "CrtD")]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Document last modified account name.
        /// </summary>
        [DataMember(Name = "Lmr")]
        public string LastModifiedBy { get; set; }

        /// <summary>
        /// Document last modified date time.
        /// </summary>
        [DataMember(Name = "LmrD")]
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// Document version label.
        /// </summary>
        [DataMember(Name = "Lbl")]
        public string VersionLabel { get; set; }

        #endregion
    }
}
