/*
 * Holds the request and empty reply for AddTimeEntry, which takes a matter number and a duration
 * in seconds as a decimal, so fractions of a second can be sent; the reply carries only its
 * wrapper.
 */
namespace Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistration {
    using System.ServiceModel;

    [MessageContract(WrapperName="AddTimeEntry", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/TimeRegistration", IsWrapped=true)]
    public class AddTimeEntry {
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/TimeRegistration", Order=0)] public string matterNo;
        [MessageBodyMember(Namespace="urn:microsoft-dynamics-schemas/codeunit/TimeRegistration", Order=1)] public decimal timeConsumptionInSec;
    }

    [MessageContract(WrapperName="AddTimeEntry_Result", WrapperNamespace="urn:microsoft-dynamics-schemas/codeunit/TimeRegistration", IsWrapped=true)]
    public class AddTimeEntry_Result {
    }
}
