/*
 * Defines the data contract for one search hit. It uses short wire names under the shared data
 * namespace, and its ids are nullable so a hit need not belong to a client, case or document.
 */
using System;
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    [DataContract(Namespace = Namespaces.Data, Name = "SR")]
    public class SearchResult
    {
        [DataMember(Name = "T")]
        public string Title { get; set; }
        
        [DataMember(Name = "Mod")]
        public DateTime Modified { get; set; }
        
        [DataMember(Name = "By")]
        public string ModifiedBy { get; set; }
        
        /// <summary>
        /// Has no Name, so the property name Link is used on the wire.
        /// </summary>
        [DataMember]
        public Uri Link { get; set; }
        
        [DataMember(Name = "Sum")]
        public string Summary { get; set; }
        
        [DataMember(Name = "KB")]
        public int SizeKB { get; set; }


        [DataMember(Name = "Clnt")]
        public Guid? ClientID { get; set; }

        [DataMember(Name = "Case")]
        public Guid? CaseID { get; set; }

        [DataMember(Name = "Doc")]
        public Guid? DocumentId { get; set; }


        public override string ToString()
        {
            // Null ids print as empty; a hit with no client gives "(SearchResult: ;" followed by
            // the rest.
            return "(SearchResult: " + ClientID + ";" + CaseID + ";" + DocumentId + ";" + Title + ")";
        }
    }
}
