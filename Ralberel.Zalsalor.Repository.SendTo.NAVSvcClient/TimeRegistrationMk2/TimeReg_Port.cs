/*
 * Creates time entries through a NAV page service: TimeReg_Port has one operation, Create, which
 * sends a TimeReg wrapped in Create and gets one back in Create_Result. Channel.ServicePath reads
 * the contract's namespace: urn:microsoft-dynamics-schemas/page/timereg splits on '/', "page" is
 * capitalised, and the path becomes Page/timereg, so Channel<TimeReg_Port>.Use calls that path
 * below the company's address.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistrationMk2 {
    using System;
    using System.ServiceModel;
    using System.Xml.Serialization;

    static class Urn {
        internal const string Page = "urn:microsoft-dynamics-schemas/page/timereg";
    }

    /// <summary>One time entry: Minutes of Worktype on a matter on Date; NAV numbers LineNo.</summary>
    [XmlType(Namespace=Urn.Page)]
    public class TimeReg {
        [XmlElement(Order=0)] public string Key { get; set; }
        [XmlElement(Order=1)] public string EmployeeNo { get; set; }
        /// <summary>
        /// DataType date writes only the day, as xs:date; the time of day is dropped. Set
        /// DateSpecified, LineNoSpecified and MinutesSpecified to true along with their values, or
        /// XmlSerializer leaves those elements out.
        /// </summary>
        [XmlElement(DataType="date", Order=2)] public DateTime Date { get; set; }
        [XmlIgnore] public bool DateSpecified { get; set; }
        [XmlElement(Order=3)] public int LineNo { get; set; }
        [XmlIgnore] public bool LineNoSpecified { get; set; }
        [XmlElement(Order=4)] public string Worktype { get; set; }
        [XmlElement(Order=5)] public string Description { get; set; }
        [XmlElement(Order=6)] public string MatterNo { get; set; }
        [XmlElement(Order=7)] public int Minutes { get; set; }
        [XmlIgnore] public bool MinutesSpecified { get; set; }
        [XmlElement(Order=8)] public string MatterSubject { get; set; }
        [XmlElement(Order=9)] public string UserID { get; set; }
    }

    [MessageContract(WrapperName="Create", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Create {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public TimeReg TimeReg;

        public Create() {
        }

        public Create(TimeReg TimeReg) {
            this.TimeReg = TimeReg;
        }
    }

    [MessageContract(WrapperName="Create_Result", WrapperNamespace=Urn.Page, IsWrapped=true)]
    public class Create_Result {
        [MessageBodyMember(Namespace=Urn.Page, Order=0)] public TimeReg TimeReg;
    }

    [ServiceContract(Namespace=Urn.Page, ConfigurationName="TimeRegistrationMk2.TimeReg_Port")]
    public interface TimeReg_Port {
        /// <summary>
        /// ReplyAction "*" accepts a reply with any action. XmlSerializerFormat routes the body
        /// through XmlSerializer, and with SupportFaults the fault details as well, so the XmlType
        /// and XmlElement attributes above apply.
        /// </summary>
        [OperationContract(Action="urn:microsoft-dynamics-schemas/page/timereg:Create", ReplyAction="*")]
        [XmlSerializerFormat(SupportFaults=true)]
        Create_Result Create(Create request);
    }
}
