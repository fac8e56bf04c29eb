/*
 * Describes the messages of a NAV codeunit that lists checked-out documents and checks a document
 * out, checks it in, or undoes its checkout, each picked by client, matter and document numbers.
 * The wrappers and parameters use Urn.Codeunit, while the document list inside uses the separate
 * Urn.XmlPort namespace, so both have to match what the service declares. The three file
 * operations have empty replies that carry only the wrapper element, so the caller gets nothing
 * back beyond the call completing.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.ExternalCheckOut {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    static class Urn {
        internal const string Codeunit = "urn:microsoft-dynamics-schemas/codeunit/ExternalCheckOut";
        internal const string XmlPort = "urn:microsoft-dynamics-nav/xmlports/CheckedOutDocuments";
    }

    [Serializable]
    [XmlType(Namespace=Urn.XmlPort)]
    public class Document {
        [XmlElement(Order=0)] public string ClientNo { get; set; }
        [XmlElement(Order=1)] public string ClientName { get; set; }
        [XmlElement(Order=2)] public string MatterNo { get; set; }
        [XmlElement(Order=3)] public string MatterSubject { get; set; }
        [XmlElement(Order=4)] public string DocumentID { get; set; }
        [XmlElement(Order=5)] public string Title { get; set; }
        [XmlElement(Order=6)] public string Description { get; set; }
        [XmlElement(Order=7)] public string FileURL { get; set; }
        [XmlElement(Order=8)] public string UserName { get; set; }
        /// <summary>
        /// Added has no DataType, so XmlSerializer writes it as xs:dateTime, time of day included.
        /// </summary>
        [XmlElement(Order=9)] public DateTime Added { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=Urn.XmlPort)]
    public class DocumentSet {
        /// <summary>
        /// XmlElement("Document") writes the array as repeated Document elements with no wrapping
        /// element around them.
        /// </summary>
        [XmlElement("Document", Order=0)] public Document[] Document { get; set; }
    }

    [MessageContract(WrapperName="GetCheckedOutDocuments", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class GetCheckedOutDocuments {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string query;
        /// <summary>
        /// documentResult goes out in the request as well, and the reply brings back a DocumentSet
        /// of its own in GetCheckedOutDocuments_Result. pageSize has no Specified flag, so it is
        /// always written, 0 too.
        /// </summary>
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=1)] public DocumentSet documentResult;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=2)] public int pageSize;
    }

    [MessageContract(WrapperName="GetCheckedOutDocuments_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class GetCheckedOutDocuments_Result {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public DocumentSet documentResult;
    }

    [MessageContract(WrapperName="CheckOutFile", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class CheckOutFile {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string clientNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=1)] public string matterNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=2)] public string documentID;

        public CheckOutFile() {
        }

        /// <summary>
        /// The arguments go into the body in the Order shown: clientNo, matterNo, documentID.
        /// </summary>
        public CheckOutFile(string clientNo, string matterNo, string documentID) {
            this.clientNo = clientNo;
            this.matterNo = matterNo;
            this.documentID = documentID;
        }
    }

    [MessageContract(WrapperName="CheckOutFile_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class CheckOutFile_Result {
    }

    [MessageContract(WrapperName="CheckInFile", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class CheckInFile {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string clientNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=1)] public string matterNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=2)] public string documentID;
        /// <summary>
        /// versionComment comes last, after the three numbers that pick the document.
        /// </summary>
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=3)] public string versionComment;

        public CheckInFile() {
        }

        public CheckInFile(string clientNo, string matterNo, string documentID, string versionComment) {
            this.clientNo = clientNo;
            this.matterNo = matterNo;
            this.documentID = documentID;
            this.versionComment = versionComment;
        }
    }

    [MessageContract(WrapperName="CheckInFile_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class CheckInFile_Result {
    }

    [MessageContract(WrapperName="UndoCheckOutFile", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class UndoCheckOutFile {
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=0)] public string clientNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=1)] public string matterNo;
        [MessageBodyMember(Namespace=Urn.Codeunit, Order=2)] public string documentID;

        public UndoCheckOutFile() {
        }

        public UndoCheckOutFile(string clientNo, string matterNo, string documentID) {
            this.clientNo = clientNo;
            this.matterNo = matterNo;
            this.documentID = documentID;
        }
    }

    [MessageContract(WrapperName="UndoCheckOutFile_Result", WrapperNamespace=Urn.Codeunit, IsWrapped=true)]
    public class UndoCheckOutFile_Result {
    }
}
