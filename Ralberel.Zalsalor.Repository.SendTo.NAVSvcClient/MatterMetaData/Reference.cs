/*
 * Describes the messages of a NAV codeunit that returns the metadata fields for a document of a
 * matter. GetMetadata names the client, matter, document and program, and the reply brings back a
 * MetaDataset. The message wrappers use Urn.Codeunit, while the dataset and its elements use
 * Urn.XmlPort. SaveFile declares like-shaped classes of its own, so values read here must be
 * copied over field by field before they can be sent there.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    static class Urn {
        internal const string Codeunit = "urn:microsoft-dynamics-schemas/codeunit/MatterMetaData";
        /// <summary>
        /// Same XmlPort namespace as SaveFile's MetaData types, so the XML on both sides matches
        /// even though the CLR types differ.
        /// </summary>
        internal const string XmlPort = "urn:microsoft-dynamics-nav/xmlports/MetaData";
    }

    [Serializable]
    [XmlType(Namespace=Urn.XmlPort)]
    public class MetaDataset {
        [XmlElement("MetaData", Order=0)] public MetaData[] MetaData { get; set; }
    }

    /// <summary>One metadata field of a matter's documents; with Choice its MetaDataValue lists the values to pick.</summary>
    [Serializable]
    [XmlType(Namespace=Urn.XmlPort)]
    public class MetaData {
        [XmlElement(Order=0)] public string FieldID { get; set; }
        [XmlElement(Order=1)] public string FieldName { get; set; }
        [XmlElement(Order=2)] public string DataType { get; set; }
        [XmlElement(Order=3)] public string DataContent { get; set; }
        /// <summary>
        /// Required and Choice are plain bools with no Specified flag, so they are always written,
        /// false included.
        /// </summary>
        [XmlElement(Order=4)] public bool Required { get; set; }
        [XmlElement(Order=5)] public bool Choice { get; set; }
        [XmlElement("MetaDataValue", Order=6)] public MetaDataValue[] MetaDataValue { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=Urn.XmlPort)]
    public class MetaDataValue {
        [XmlElement(Order=0)] public string Value { get; set; }
    }

    [MessageContract(WrapperName="GetMetadata", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class GetMetadata {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string clientNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=1)] public string matterNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=2)] public string documentID;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=3)] public string program;
        /// <summary>
        /// The request carries a MetaDataset too; the reply returns its own in GetMetadata_Result.
        /// </summary>
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=4)] public MetaDataset metaDataSet;
    }

    [MessageContract(WrapperName="GetMetadata_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class GetMetadata_Result {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public MetaDataset metaDataSet;
    }
}
