/*
 * These are the SOAP data types of an appointment page web service. The Appointment record's
 * elements are written in a fixed Order. The Appointment_Fields enum names the fields that an
 * Appointment_Filter may test. IsUpdated, GetRecIdFromKey and Delete are wrapped messages whose
 * only content is a record's Key. Every type carries the same page namespace, so requests and
 * replies match the service's schema.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    /// <summary>An appointment in a matter: the employee (initials) meets on Date about Description.</summary>
    [XmlType(Namespace="urn:microsoft-dynamics-schemas/page/appointment")]
    public class Appointment {
        /// <summary>
        /// This is the value that IsUpdated, GetRecIdFromKey and Delete carry to name a record.
        /// </summary>
        [XmlElement(Order=0)] public string Key { get; set; }
        [XmlElement(Order=1)] public string MatterNo { get; set; }
        /// <summary>
        /// The date type serializes the value as a bare date, so any time of day is dropped.
        /// </summary>
        [XmlElement(DataType="date", Order=2)] public DateTime Date { get; set; }
        /// <summary>
        /// XmlSerializer writes Date only while this is true, so setting Date alone sends no date.
        /// </summary>
        [XmlIgnore] public bool DateSpecified { get; set; }
        [XmlElement(Order=3)] public string EmployeeNo { get; set; }
        [XmlElement(Order=4)] public string Description { get; set; }
    }

    [XmlType(Namespace="urn:microsoft-dynamics-schemas/page/appointment")]
    public enum Appointment_Fields {
        MatterNo,
        Date,
        EmployeeNo,
        Description,
    }

    [XmlType(Namespace="urn:microsoft-dynamics-schemas/page/appointment")]
    public class Appointment_Filter {
        [XmlElement(Order=0)] public Appointment_Fields Field { get; set; }
        /// <summary>
        /// Criteria is the filter text applied to the chosen Field.
        /// </summary>
        [XmlElement(Order=1)] public string Criteria { get; set; }
    }

    [MessageContract(WrapperName="IsUpdated", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class IsUpdated {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)] public string Key;
    }

    [MessageContract(WrapperName="GetRecIdFromKey", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class GetRecIdFromKey {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)] public string Key;
    }

    [MessageContract(WrapperName="Delete", WrapperNamespace="urn:microsoft-dynamics-schemas/page/appointment", IsWrapped=true)]
    public class Delete {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/page/appointment", Order=0)] public string Key;
    }
}
