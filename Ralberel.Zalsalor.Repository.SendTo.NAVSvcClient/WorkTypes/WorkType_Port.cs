/*
 * Declares a SOAP client contract for reading work type records from a page web service.
 * WorkType_Port has one ReadMultiple operation that sends filters, a bookmark key and a set size,
 * and gets back an array of WorkType records. The XmlSerializer formats every message, and the
 * Order values fix the order of the elements on the wire.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes {
    using System.ServiceModel;
    using System.Xml.Serialization;

    static class Urn {
        /// <summary>
        /// Every type and message below uses this single namespace.
        /// </summary>
        internal const string Page = "urn:microsoft-dynamics-schemas/page/worktype";
    }

    [System.Serializable]
    [XmlType(Namespace=Urn.Page)]
    public class WorkType {
        [XmlElement(Order=0)] public string Key { get; set; }
        [XmlElement(Order=1)] public string Code { get; set; }
        [XmlElement(Order=2)] public string Text { get; set; }
    }

    [XmlType(Namespace=Urn.Page)]
    public enum WorkType_Fields {
        /// <summary>
        /// XmlSerializer writes enum members by name, so these names must match the field names the
        /// service accepts.
        /// </summary>
        Code,
        Text,
    }

    [XmlType(Namespace=Urn.Page)]
    public class WorkType_Filter {
        [XmlElement(Order=0)] public WorkType_Fields Field { get; set; }
        [XmlElement(Order=1)] public string Criteria { get; set; }
    }

    [MessageContract(WrapperName="ReadMultiple", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class ReadMultiple {
        /// <summary>
        /// XmlElement writes each filter as its own repeated filter element instead of one wrapping
        /// array element.
        /// </summary>
        [XmlElement("filter")]
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public WorkType_Filter[] filter;
        [MessageBodyMember(Namespace=Urn.Page, Order=1)] public string bookmarkKey;
        [MessageBodyMember(Namespace=Urn.Page, Order=2)] public int setSize;

        public ReadMultiple() {
        }

        public ReadMultiple(WorkType_Filter[] filter, string bookmarkKey, int setSize) {
            this.filter = filter;
            this.bookmarkKey = bookmarkKey;
            this.setSize = setSize;
        }
    }

    [MessageContract(WrapperName="ReadMultiple_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class ReadMultiple_Result {
        /// <summary>
        /// With IsNullable false, null entries are left out instead of being written as nil
        /// elements.
        /// </summary>
        [XmlArrayItem(IsNullable=false)]
        [MessageBodyMember(Name="ReadMultiple_Result", Namespace=Urn.Page, Order=0)] public WorkType[] ReadMultiple_Result1;
    }

    [ServiceContract(Namespace=Urn.Page, ConfigurationName="WorkTypes.WorkType_Port")]
    public interface WorkType_Port {
        /// <summary>
        /// A ReplyAction of "*" accepts a reply with any action.
        /// </summary>
        [OperationContract(Action="urn:microsoft-dynamics-schemas/page/worktype:ReadMultiple", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        ReadMultiple_Result ReadMultiple(ReadMultiple request);
    }
}
