/*
 * Describes employee records of a NAV page service: the Employee type, a filter for reading many,
 * and a request and a reply message for each operation the page offers (reading one or many, key
 * and record-id lookups, create, update and delete, singly or as lists). Each message contract is
 * wrapped, so its body is one element named by WrapperName in Urn.Page, with the members inside in
 * Order sequence. Employee and Employee_Filter are written and read by XmlSerializer through their
 * XmlType and XmlElement attributes.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees {
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>
    /// Attribute arguments must be compile-time constants, which is why the namespace is a const.
    /// Every XmlType and message contract in this namespace uses it, so changing it changes the XML
    /// namespace of all of them at once.
    /// </summary>
    static class Urn {
        internal const string Page = "urn:microsoft-dynamics-schemas/page/employee";
    }

    /// <summary>
    /// XmlElement Order fixes the sequence of the child elements. Moving a property in the class
    /// leaves the XML as it was; changing an Order value changes the XML.
    /// </summary>
    [System.Serializable]
    [XmlType(Namespace=Urn.Page)]
    public class Employee {
        [XmlElement(Order=0)] public string Key { get; set; }
        [XmlElement(Order=1)] public string Initialer { get; set; }
        [XmlElement(Order=2)] public Status Status { get; set; }
        /// <summary>
        /// XmlSerializer pairs a value-type property with its ...Specified flag. While
        /// StatusSpecified is false, the Status element is not written. On reading, the flag
        /// becomes true only when the element was present. Set it together with Status, or the
        /// value is not sent.
        /// </summary>
        [XmlIgnore] public bool StatusSpecified { get; set; }
        [XmlElement(Order=3)] public string Navn { get; set; }
        [XmlElement(Order=4)] public string Titel { get; set; }
        [XmlElement(Order=5)] public Type Type { get; set; }
        /// <summary>
        /// Same rule for Type: unless TypeSpecified is true, the Type element is left out.
        /// </summary>
        [XmlIgnore] public bool TypeSpecified { get; set; }
    }

    /// <summary>
    /// One filter condition: Criteria is sent as text, paired with the field chosen by Field.
    /// </summary>
    [XmlType(Namespace=Urn.Page)]
    public class Employee_Filter {
        [XmlElement(Order=0)] public Employee_Fields Field { get; set; }
        [XmlElement(Order=1)] public string Criteria { get; set; }
    }

    [MessageContract(WrapperName="Read", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Read {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public string Initialer;
    }

    [MessageContract(WrapperName="Read_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Read_Result {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee Employee;
    }

    [MessageContract(WrapperName="ReadByRecId", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class ReadByRecId {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public string recId;
    }

    [MessageContract(WrapperName="ReadByRecId_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class ReadByRecId_Result {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee Employee;
    }

    [MessageContract(WrapperName="ReadMultiple", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class ReadMultiple {
        /// <summary>
        /// XmlElement("filter") writes each filter as its own filter element directly in the body,
        /// not inside a wrapping array element. A null or empty array writes none.
        /// </summary>
        [XmlElement("filter")]
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee_Filter[] filter;
        [MessageBodyMember(Namespace=Urn.Page, Order=1)] public string bookmarkKey;
        /// <summary>
        /// setSize has no Specified flag, so it is always written, 0 included.
        /// </summary>
        [MessageBodyMember(Namespace=Urn.Page, Order=2)] public int setSize;

        /// <summary>
        /// C# adds no parameterless constructor once another one is declared; this one keeps
        /// creating the message without arguments possible.
        /// </summary>
        public ReadMultiple() {
        }

        public ReadMultiple(Employee_Filter[] filter, string bookmarkKey, int setSize) {
            this.filter = filter;
            this.bookmarkKey = bookmarkKey;
            this.setSize = setSize;
        }
    }

    [MessageContract(WrapperName="ReadMultiple_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class ReadMultiple_Result {
        /// <summary>
        /// A C# member cannot have the name of its enclosing class, hence ReadMultiple_Result1;
        /// Name maps it back to the ReadMultiple_Result element. With IsNullable=false, null array
        /// entries are left out instead of being written as nil elements.
        /// </summary>
        [XmlArrayItem(IsNullable=false)]
        [MessageBodyMember(Name="ReadMultiple_Result", Namespace=Urn.Page, Order=0)] public Employee[] ReadMultiple_Result1;
    }

    [MessageContract(WrapperName="IsUpdated", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class IsUpdated {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public string Key;
    }

    [MessageContract(WrapperName="IsUpdated_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class IsUpdated_Result {
        /// <summary>
        /// Named with a trailing 1 for the same reason as ReadMultiple_Result1; Name gives the
        /// element its wire name.
        /// </summary>
        [MessageBodyMember(Name="IsUpdated_Result", Namespace=Urn.Page, Order=0)] public bool IsUpdated_Result1;
    }

    [MessageContract(WrapperName="GetRecIdFromKey", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class GetRecIdFromKey {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public string Key;
    }

    [MessageContract(WrapperName="GetRecIdFromKey_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class GetRecIdFromKey_Result {
        [MessageBodyMember(Name="GetRecIdFromKey_Result", Namespace=Urn.Page, Order=0)] public string GetRecIdFromKey_Result1;
    }

    [MessageContract(WrapperName="Create", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Create {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee Employee;
    }

    [MessageContract(WrapperName="Create_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Create_Result {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee Employee;
    }

    [MessageContract(WrapperName="CreateMultiple", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class CreateMultiple {
        /// <summary>
        /// Each Employee in the list becomes one item element; null entries are left out rather
        /// than sent as nil.
        /// </summary>
        [XmlArrayItem(IsNullable=false)]
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee[] Employee_List;
    }

    [MessageContract(WrapperName="CreateMultiple_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class CreateMultiple_Result {
        [XmlArrayItem(IsNullable=false)]
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee[] Employee_List;
    }

    [MessageContract(WrapperName="Update", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Update {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee Employee;
    }

    [MessageContract(WrapperName="Update_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Update_Result {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee Employee;
    }

    [MessageContract(WrapperName="UpdateMultiple", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class UpdateMultiple {
        [XmlArrayItem(IsNullable=false)]
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee[] Employee_List;
    }

    [MessageContract(WrapperName="UpdateMultiple_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class UpdateMultiple_Result {
        [XmlArrayItem(IsNullable=false)]
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public Employee[] Employee_List;
    }

    [MessageContract(WrapperName="Delete", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Delete {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public string Key;
    }

    [MessageContract(WrapperName="Delete_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Delete_Result {
        [MessageBodyMember(Name="Delete_Result", Namespace=Urn.Page, Order=0)] public bool Delete_Result1;
    }
}
