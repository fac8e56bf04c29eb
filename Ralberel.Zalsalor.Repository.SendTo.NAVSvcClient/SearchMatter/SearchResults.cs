/*
 * Gives the XmlSerializer shapes for a list of matter search hits in the NAV SearchResult xmlport
 * namespace. A SearchResults holds the hits as repeated SearchResult elements with nothing wrapped
 * around them, and each hit's fields are plain strings in the Order given.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter {
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace="urn:microsoft-dynamics-nav/xmlports/SearchResult")]
    public class SearchResults {
        /// <summary>
        /// A null or empty array writes no SearchResult element at all.
        /// </summary>
        [XmlElement("SearchResult", Order=0)] public SearchResult[] SearchResult { get; set; }
    }

    /// <summary>One matter, or one client when MatterNo is empty.</summary>
    [Serializable]
    [XmlType(Namespace="urn:microsoft-dynamics-nav/xmlports/SearchResult")]
    public class SearchResult {
        [XmlElement(Order=0)] public string MatterNo { get; set; }
        [XmlElement(Order=1)] public string MatterSubject { get; set; }
        [XmlElement(Order=2)] public string ClientNo { get; set; }
        [XmlElement(Order=3)] public string ClientName { get; set; }
        [XmlElement(Order=4)] public string ResponsibleLawyer { get; set; }
        [XmlElement(Order=5)] public string MatterWorker { get; set; }
        [XmlElement(Order=6)] public string Secretary { get; set; }
        [XmlElement(Order=7)] public string MatterType { get; set; }
    }
}
