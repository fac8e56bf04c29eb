/*
 * Describes the messages of a NAV codeunit for storing a file on a matter. SavingFile registers
 * the file and returns a URL. SavingMetadata records, for a file URL, the client, matter, mail
 * sender and recipient, a date and metadata values. NotSaved and RemoveFile each take only a file
 * URL. The metadata classes repeat those of MatterMetaData under the same XmlPort namespace but
 * are separate types; SavingMetadata accepts only these, so data from GetMetadata has to be copied
 * into them. Every reply except SavingFile's is an empty wrapper.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SaveFile {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    static class Urn {
        internal const string Codeunit = "urn:microsoft-dynamics-schemas/codeunit/SaveFile";
        /// <summary>
        /// Must stay equal to MatterMetaData's XmlPort namespace, so that the two sets of classes
        /// describe the same XML.
        /// </summary>
        internal const string XmlPort = "urn:microsoft-dynamics-nav/xmlports/MetaData";
    }

    [XmlType(Namespace=Urn.XmlPort)]
    public class MetaDataset {
        [XmlElement("MetaData", Order=0)] public MetaData[] MetaData { get; set; }
    }

    [XmlType(Namespace=Urn.XmlPort)]
    public class MetaData {
        /// <summary>
        /// Property for property and Order for Order the same as MatterMetaData.MetaData, so a copy
        /// maps each property to its namesake.
        /// </summary>
        [XmlElement(Order=0)] public string FieldID { get; set; }
        [XmlElement(Order=1)] public string FieldName { get; set; }
        [XmlElement(Order=2)] public string DataType { get; set; }
        [XmlElement(Order=3)] public string DataContent { get; set; }
        [XmlElement(Order=4)] public bool Required { get; set; }
        [XmlElement(Order=5)] public bool Choice { get; set; }
        [XmlElement("MetaDataValue", Order=6)] public MetaDataValue[] MetaDataValue { get; set; }
    }

    [XmlType(Namespace=Urn.XmlPort)]
    public class MetaDataValue {
        [XmlElement(Order=0)] public string Value { get; set; }
    }

    /// <summary>Registers a file of a matter; return_value is the URL to PUT its bytes to.</summary>
    [MessageContract(WrapperName="SavingFile", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class SavingFile {
        /// <summary>
        /// Here documentID comes first, ahead of clientNo and matterNo, unlike the other messages;
        /// the Order values, not the field layout, fix that sequence.
        /// </summary>
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string documentID;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=1)] public string clientNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=2)] public string matterNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=3)] public string fileName;
    }

    [MessageContract(WrapperName="SavingFile_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class SavingFile_Result {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string return_value;
    }

    [MessageContract(WrapperName="SavingMetadata", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class SavingMetadata {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string clientNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=1)] public string matterNo;
        /// <summary>
        /// A file URL, such as the one SavingFile returns.
        /// </summary>
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=2)] public string fileUrl;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=3)] public string mailFrom;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=4)] public string mailTo;
        /// <summary>
        /// A DateTime with no DataType attribute travels as xs:dateTime, time of day included.
        /// </summary>
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=5)] public DateTime dateToUse;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=6)] public MetaDataset metadataValues;
    }

    [MessageContract(WrapperName="SavingMetadata_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class SavingMetadata_Result {
    }

    [MessageContract(WrapperName="NotSaved", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class NotSaved {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string fileUrl;
    }

    [MessageContract(WrapperName="NotSaved_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class NotSaved_Result {
    }

    [MessageContract(WrapperName="RemoveFile", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class RemoveFile {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string fileUrl;
    }

    [MessageContract(WrapperName="RemoveFile_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class RemoveFile_Result {
    }
}
